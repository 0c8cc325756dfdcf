using System.Drawing;

namespace SeldeTro
{
    partial class frmEODReportSender
    {

        #region Windows Form Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.monthCalendar1 = new System.Windows.Forms.MonthCalendar();
            this.rbMonthlySnapshot = new System.Windows.Forms.RadioButton();
            this.lblInstruction = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grpRecipients = new System.Windows.Forms.GroupBox();
            this.chkSendToKid = new System.Windows.Forms.CheckBox();
            this.grpUserSelection = new System.Windows.Forms.GroupBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rbDayByDay = new System.Windows.Forms.RadioButton();
            this.rbWeeklySnapshot = new System.Windows.Forms.RadioButton();
            this.lblStatus = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblTitle = new System.Windows.Forms.Label();
            this.panelCalendar = new System.Windows.Forms.Panel();
            this.chkSendToParent = new System.Windows.Forms.CheckBox();
            this.lblParentEmail = new System.Windows.Forms.Label();
            this.lblKidEmail = new System.Windows.Forms.Label();
            this.grpDeliveryMode = new System.Windows.Forms.GroupBox();
            this.rbSendEmail = new System.Windows.Forms.RadioButton();
            this.rbCreatePdf = new System.Windows.Forms.RadioButton();
            this.cmbUsers = new System.Windows.Forms.ComboBox();
            this.lblSelectUser = new System.Windows.Forms.Label();
            this.lblUserEmail = new System.Windows.Forms.Label();
            this.panelEmailStatus = new System.Windows.Forms.Panel();
            this.lblDailyEmailStatus = new System.Windows.Forms.Label();
            this.lblWeeklyEmailStatus = new System.Windows.Forms.Label();
            this.lblMonthlyEmailStatus = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblTitle.Location = new System.Drawing.Point(19, 10);
            this.lblTitle.Size = new System.Drawing.Size(640, 30);
            this.lblTitle.Text = "Staff End of Day Report";
            // 
            // grpUserSelection: user list and address
            // 
            this.grpUserSelection.Location = new System.Drawing.Point(19, 45);
            this.grpUserSelection.Size = new System.Drawing.Size(460, 80);
            this.grpUserSelection.Text = "User";
            this.lblSelectUser.Location = new System.Drawing.Point(10, 22);
            this.lblSelectUser.Size = new System.Drawing.Size(90, 20);
            this.lblSelectUser.Text = "Select user";
            this.cmbUsers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUsers.Location = new System.Drawing.Point(105, 20);
            this.cmbUsers.Size = new System.Drawing.Size(340, 21);
            this.lblUserEmail.Location = new System.Drawing.Point(105, 50);
            this.lblUserEmail.Size = new System.Drawing.Size(340, 20);
            this.grpUserSelection.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblSelectUser, this.cmbUsers, this.lblUserEmail });
            // 
            // groupBox1: report type
            // 
            this.groupBox1.Location = new System.Drawing.Point(19, 135);
            this.groupBox1.Size = new System.Drawing.Size(460, 60);
            this.groupBox1.Text = "Report";
            this.rbDayByDay.Location = new System.Drawing.Point(10, 25);
            this.rbDayByDay.Size = new System.Drawing.Size(120, 20);
            this.rbDayByDay.Text = "Day by day";
            this.rbDayByDay.Checked = true;
            this.rbDayByDay.CheckedChanged += new System.EventHandler(this.rbDayByDay_CheckedChanged);
            this.rbWeeklySnapshot.Location = new System.Drawing.Point(140, 25);
            this.rbWeeklySnapshot.Size = new System.Drawing.Size(140, 20);
            this.rbWeeklySnapshot.Text = "Weekly snapshot";
            // 
            // rbMonthlySnapshot
            // 
            this.rbMonthlySnapshot.Location = new System.Drawing.Point(290, 25);
            this.rbMonthlySnapshot.Name = "rbMonthlySnapshot";
            this.rbMonthlySnapshot.Size = new System.Drawing.Size(160, 20);
            this.rbMonthlySnapshot.TabIndex = 1;
            this.rbMonthlySnapshot.TabStop = true;
            this.rbMonthlySnapshot.Text = "Monthly snapshot";
            this.rbMonthlySnapshot.UseVisualStyleBackColor = true;
            this.rbMonthlySnapshot.CheckedChanged += new System.EventHandler(this.rbMonthlySnapshot_CheckedChanged);
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] { this.rbDayByDay, this.rbWeeklySnapshot, this.rbMonthlySnapshot });
            // 
            // grpDeliveryMode
            // 
            this.grpDeliveryMode.Location = new System.Drawing.Point(19, 205);
            this.grpDeliveryMode.Size = new System.Drawing.Size(460, 60);
            this.grpDeliveryMode.Text = "Delivery";
            this.rbSendEmail.Location = new System.Drawing.Point(10, 25);
            this.rbSendEmail.Size = new System.Drawing.Size(120, 20);
            this.rbSendEmail.Text = "Send email";
            this.rbSendEmail.Checked = true;
            this.rbCreatePdf.Location = new System.Drawing.Point(140, 25);
            this.rbCreatePdf.Size = new System.Drawing.Size(120, 20);
            this.rbCreatePdf.Text = "Create PDF";
            this.grpDeliveryMode.Controls.AddRange(new System.Windows.Forms.Control[] { this.rbSendEmail, this.rbCreatePdf });
            // 
            // grpRecipients
            // 
            this.grpRecipients.Location = new System.Drawing.Point(19, 275);
            this.grpRecipients.Size = new System.Drawing.Size(460, 80);
            this.grpRecipients.Text = "Recipients";
            this.grpRecipients.Enter += new System.EventHandler(this.grpRecipients_Enter);
            this.chkSendToParent.Location = new System.Drawing.Point(10, 22);
            this.chkSendToParent.Size = new System.Drawing.Size(130, 20);
            this.chkSendToParent.Text = "Send to parent";
            this.chkSendToParent.Checked = true;
            this.lblParentEmail.Location = new System.Drawing.Point(150, 24);
            this.lblParentEmail.Size = new System.Drawing.Size(300, 20);
            this.chkSendToKid.Location = new System.Drawing.Point(10, 50);
            this.chkSendToKid.Size = new System.Drawing.Size(130, 20);
            this.chkSendToKid.Text = "Send to user";
            this.lblKidEmail.Location = new System.Drawing.Point(150, 52);
            this.lblKidEmail.Size = new System.Drawing.Size(300, 20);
            this.grpRecipients.Controls.AddRange(new System.Windows.Forms.Control[] { this.chkSendToParent, this.lblParentEmail, this.chkSendToKid, this.lblKidEmail });
            // 
            // panelCalendar
            // 
            this.panelCalendar.Location = new System.Drawing.Point(500, 45);
            this.panelCalendar.Size = new System.Drawing.Size(460, 320);
            this.panelCalendar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelCalendar_MouseDown);
            // 
            // lblInstruction
            // 
            this.lblInstruction.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblInstruction.Location = new System.Drawing.Point(10, 5);
            this.lblInstruction.Name = "lblInstruction";
            this.lblInstruction.Size = new System.Drawing.Size(440, 27);
            this.lblInstruction.TabIndex = 7;
            this.lblInstruction.Text = "Snapshot Date";
            // 
            // monthCalendar1
            // 
            this.monthCalendar1.CalendarDimensions = new System.Drawing.Size(1, 1);
            this.monthCalendar1.Location = new System.Drawing.Point(10, 40);
            this.monthCalendar1.MaxSelectionCount = 31;
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.TabIndex = 21;
            this.monthCalendar1.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar1_DateSelected);
            this.panelCalendar.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblInstruction, this.monthCalendar1 });
            // 
            // panelEmailStatus: last sends
            // 
            this.panelEmailStatus.Location = new System.Drawing.Point(19, 365);
            this.panelEmailStatus.Size = new System.Drawing.Size(460, 80);
            this.lblDailyEmailStatus.Location = new System.Drawing.Point(10, 5);
            this.lblDailyEmailStatus.Size = new System.Drawing.Size(440, 20);
            this.lblWeeklyEmailStatus.Location = new System.Drawing.Point(10, 30);
            this.lblWeeklyEmailStatus.Size = new System.Drawing.Size(440, 20);
            this.lblMonthlyEmailStatus.Location = new System.Drawing.Point(10, 55);
            this.lblMonthlyEmailStatus.Size = new System.Drawing.Size(440, 20);
            this.panelEmailStatus.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblDailyEmailStatus, this.lblWeeklyEmailStatus, this.lblMonthlyEmailStatus });
            this.groupBox2.Location = new System.Drawing.Point(500, 375);
            this.groupBox2.Size = new System.Drawing.Size(460, 10);
            this.groupBox3.Location = new System.Drawing.Point(500, 395);
            this.groupBox3.Size = new System.Drawing.Size(460, 10);
            // 
            // progress, status and buttons
            // 
            this.progressBar1.Location = new System.Drawing.Point(19, 460);
            this.progressBar1.Size = new System.Drawing.Size(940, 20);
            this.lblStatus.Location = new System.Drawing.Point(19, 490);
            this.lblStatus.Size = new System.Drawing.Size(940, 40);
            this.btnSend.Location = new System.Drawing.Point(740, 540);
            this.btnSend.Size = new System.Drawing.Size(100, 32);
            this.btnSend.Text = "Send";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            this.btnCancel.Location = new System.Drawing.Point(860, 540);
            this.btnCancel.Size = new System.Drawing.Size(100, 32);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += (s, e) => Close();
            // 
            // frmEODReportSender
            // 
            this.ClientSize = new System.Drawing.Size(992, 600);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblTitle, this.grpUserSelection, this.groupBox1, this.grpDeliveryMode, this.grpRecipients,
                this.panelCalendar, this.panelEmailStatus, this.groupBox2, this.groupBox3, this.progressBar1, this.lblStatus, this.btnSend, this.btnCancel });
            this.MaximizeBox = false;
            this.Name = "frmEODReportSender";
            this.ShowIcon = false;
            this.Text = "Staff End of Day Report";
            this.ResumeLayout(false);

        }
#endregion

    }
}
