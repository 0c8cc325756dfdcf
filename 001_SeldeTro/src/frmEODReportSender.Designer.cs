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
            this.SuspendLayout();
            // 
            // monthCalendar1
            // 
            this.monthCalendar1.CalendarDimensions = new System.Drawing.Size(1, 1);
            this.monthCalendar1.Location = new System.Drawing.Point(19, 78);
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.TabIndex = 21;
            this.monthCalendar1.Visible = false;
            this.monthCalendar1.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar1_DateSelected);
            // 
            // rbMonthlySnapshot
            // 
            this.rbMonthlySnapshot.Location = new System.Drawing.Point(22, 35);
            this.rbMonthlySnapshot.Name = "rbMonthlySnapshot";
            this.rbMonthlySnapshot.Size = new System.Drawing.Size(181, 20);
            this.rbMonthlySnapshot.TabIndex = 1;
            this.rbMonthlySnapshot.TabStop = true;
            this.rbMonthlySnapshot.Text = "rbMonthlySnapshot";
            this.rbMonthlySnapshot.UseVisualStyleBackColor = true;
            this.rbMonthlySnapshot.Visible = false;
            this.rbMonthlySnapshot.CheckedChanged += new System.EventHandler(this.rbMonthlySnapshot_CheckedChanged);
            // 
            // lblInstruction
            // 
            this.lblInstruction.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblInstruction.Location = new System.Drawing.Point(19, 18);
            this.lblInstruction.Name = "lblInstruction";
            this.lblInstruction.Size = new System.Drawing.Size(640, 27);
            this.lblInstruction.TabIndex = 7;
            this.lblInstruction.Text = "Snapshot Date";
            this.lblInstruction.Visible = false;
            
            // 
            // frmEODReportSender
            // 
            this.ClientSize = new System.Drawing.Size(992, 722);
            this.Controls.Add(this.lblInstruction);
            this.Controls.Add(this.rbMonthlySnapshot);
            this.Controls.Add(this.monthCalendar1);

            this.MaximizeBox = false;
            this.Name = "frmEODReportSender";
            this.ShowIcon = false;
            this.Text = "Staff End of Day Report";
            this.ResumeLayout(false);

        }
#endregion

    }
}
