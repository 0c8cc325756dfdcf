using System.Diagnostics.Eventing.Reader;
using System.Management;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    partial class frmSplashScreen
    {
        private System.Windows.Forms.TableLayoutPanel _accountsPanel;
        private System.Windows.Forms.TextBox _txtAdminName;
        private System.Windows.Forms.TextBox _txtAdminPin;
        private System.Windows.Forms.TextBox _txtAdminConfirm;
        private System.Windows.Forms.TextBox _txtSubName;
        private System.Windows.Forms.TextBox _txtSubPin;
        private System.Windows.Forms.TextBox _txtSubConfirm;
        private System.Windows.Forms.Label _lblAccountsStatus;
        private System.Windows.Forms.Button _btnAccountsContinue;
        private System.Windows.Forms.Label _lblAccountsTitle;
        private System.Windows.Forms.Label _lblAccountsIntro;
        private System.Windows.Forms.Label _lblAdminCardTitle;
        private System.Windows.Forms.Label _lblAdminCardTagline;
        private System.Windows.Forms.Label _lblSubCardTitle;
        private System.Windows.Forms.Label _lblSubCardTagline;
        private System.Windows.Forms.Label _lblAccountsHint;
        private readonly System.Collections.Generic.List<System.Windows.Forms.Label> _fieldLabelsName = new System.Collections.Generic.List<System.Windows.Forms.Label>();
        private readonly System.Collections.Generic.List<System.Windows.Forms.Label> _fieldLabelsPin = new System.Collections.Generic.List<System.Windows.Forms.Label>();
        private readonly System.Collections.Generic.List<System.Windows.Forms.Label> _fieldLabelsConfirm = new System.Collections.Generic.List<System.Windows.Forms.Label>();

        // ----- Table-based accounts UI -----
        private static readonly Color AcBg = Color.FromArgb(248, 250, 253);       // #F8FAFD
        private static readonly Color AcCardBg = Color.White;
        private static readonly Color AcCardBorder = Color.FromArgb(232, 238, 248);
        private static readonly Color AcAdminAccent = Color.FromArgb(37, 99, 235);  // #2563EB blue
        private static readonly Color AcSubAccent = Color.FromArgb(168, 85, 247);  // #A855F7 purple
        private static readonly Color AcText = Color.FromArgb(17, 97, 175);        // #1161AF
        private static readonly Color AcMuted = Color.FromArgb(100, 116, 139);
        private static readonly Color AcButtonBg = Color.FromArgb(201, 32, 36);     // #C92024

        private bool step1Complete = false;
        public bool step2Complete = false;
        public bool step3Complete = false;
        private System.Windows.Forms.Timer pinInputTimer;
        private System.Windows.Forms.Timer saveStatusTimer;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSplashScreen));
            label1 = new Label();
            label2 = new Label();
            flpStep1 = new Panel();
            panel2 = new Panel();
            chkbxSendEmailAlert = new CheckBox();
            label8 = new Label();
            label7 = new Label();
            txtbxConfirmPin = new TextBox();
            label3 = new Label();
            txtbxPin = new TextBox();
            label4 = new Label();
            btnSave = new Button();
            lblSaveStatus = new Label();
            txtbxName = new TextBox();
            txtbxEmail = new TextBox();
            label10 = new Label();
            label11 = new Label();
            flowLayoutPanel2 = new FlowLayoutPanel();
            flpStep2 = new Panel();
            label5 = new Label();
            label6 = new Label();
            panel3 = new Panel();
            lblSaveStatusUser = new Label();
            btnSaveUser = new Button();
            txtbxConfirmPinUser = new TextBox();
            label15 = new Label();
            txtbxPinUser = new TextBox();
            label16 = new Label();
            label13 = new Label();
            label14 = new Label();
            chkbxSendEmailAlertUser = new CheckBox();
            txtbxNameUser = new TextBox();
            txtbxEmailUser = new TextBox();
            label9 = new Label();
            label12 = new Label();
            panel4 = new Panel();
            pictureBox1 = new PictureBox();
            pictureBox2 = new PictureBox();
            flowLayoutPanel4 = new FlowLayoutPanel();
            flpStep3 = new FlowLayoutPanel();
            label17 = new Label();
            label18 = new Label();
            label19 = new Label();
            label20 = new Label();
            flowLayoutPanel3 = new FlowLayoutPanel();
            btnRestriction = new Button();
            lblFrmRunningOpenStatus = new Label();
            flpStep1.SuspendLayout();
            panel2.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            flpStep2.SuspendLayout();
            panel3.SuspendLayout();
            panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).BeginInit();
            flowLayoutPanel4.SuspendLayout();
            flpStep3.SuspendLayout();
            flowLayoutPanel3.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(5, 5);
            label1.Margin = new Padding(5);
            label1.Name = "label1";
            label1.Size = new Size(80, 19);
            label1.TabIndex = 0;
            label1.Text = "Do yourself";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(3, 0);
            label2.Margin = new Padding(3, 0, 3, 8);
            label2.Name = "label2";
            label2.Size = new Size(115, 19);
            label2.TabIndex = 2;
            label2.Text = "Microsoft Account";
            // 
            // flpStep1
            // 
            flpStep1.Controls.Add(label2);
            flpStep1.Controls.Add(panel2);
            flpStep1.Dock = DockStyle.Top;
            flpStep1.Location = new Point(50, 40);
            flpStep1.Margin = new Padding(50);
            flpStep1.Name = "flpStep1";
            flpStep1.Size = new Size(1426, 2258);
            flpStep1.TabIndex = 3;
            // 
            // panel2
            // 
            panel2.Controls.Add(chkbxSendEmailAlert);
            panel2.Controls.Add(label8);
            panel2.Controls.Add(label7);
            panel2.Controls.Add(txtbxConfirmPin);
            panel2.Controls.Add(label3);
            panel2.Controls.Add(txtbxPin);
            panel2.Controls.Add(label4);
            panel2.Controls.Add(btnSave);
            panel2.Controls.Add(lblSaveStatus);
            panel2.Controls.Add(txtbxName);
            panel2.Controls.Add(txtbxEmail);
            panel2.Controls.Add(label10);
            panel2.Controls.Add(label11);
            panel2.Location = new Point(3, 83);
            panel2.Name = "panel2";
            panel2.Size = new Size(888, 1402);
            panel2.TabIndex = 3;
            // 
            // chkbxSendEmailAlert
            // 
            chkbxSendEmailAlert.AutoSize = true;
            chkbxSendEmailAlert.Checked = true;
            chkbxSendEmailAlert.CheckState = CheckState.Checked;
            chkbxSendEmailAlert.Location = new Point(155, 453);
            chkbxSendEmailAlert.Name = "chkbxSendEmailAlert";
            chkbxSendEmailAlert.Size = new Size(273, 23);
            chkbxSendEmailAlert.TabIndex = 11;
            chkbxSendEmailAlert.Text = "Does App Alert will send to Email?";
            chkbxSendEmailAlert.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            label8.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label8.AutoSize = true;
            label8.ForeColor = Color.Red;
            label8.Location = new Point(81, 358);
            label8.Name = "label8";
            label8.Size = new Size(122, 19);
            label8.TabIndex = 10;
            label8.Text = "(to be confirmed)";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(14, 358);
            label7.Name = "label7";
            label7.Size = new Size(54, 19);
            label7.TabIndex = 9;
            label7.Text = "Confirm";
            // 
            // txtbxConfirmPin
            // 
            txtbxConfirmPin.CharacterCasing = CharacterCasing.Upper;
            txtbxConfirmPin.Location = new Point(155, 366);
            txtbxConfirmPin.MaxLength = 4;
            txtbxConfirmPin.Multiline = false;
            txtbxConfirmPin.Name = "txtbxConfirmPin";
            txtbxConfirmPin.PasswordChar = '*';
            txtbxConfirmPin.Size = new Size(441, 66);
            txtbxConfirmPin.TabIndex = 8;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(14, 289);
            label3.Name = "label3";
            label3.Size = new Size(30, 19);
            label3.TabIndex = 7;
            label3.Text = "Pin";
            // 
            // txtbxPin
            // 
            txtbxPin.CharacterCasing = CharacterCasing.Upper;
            txtbxPin.Location = new Point(155, 297);
            txtbxPin.MaxLength = 4;
            txtbxPin.Multiline = false;
            txtbxPin.Name = "txtbxPin";
            txtbxPin.PasswordChar = '*';
            txtbxPin.Size = new Size(441, 66);
            txtbxPin.TabIndex = 6;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(14, 220);
            label4.Name = "label4";
            label4.Size = new Size(42, 19);
            label4.TabIndex = 5;
            label4.Text = "Email";
            // 
            // btnSave
            // 
            btnSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSave.BackgroundImage = Properties.Resources.btnWindowsLive_Background_1;
            btnSave.BackgroundImageLayout = ImageLayout.Stretch;
            btnSave.Location = new Point(137, 1313);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(614, 71);
            btnSave.TabIndex = 4;
            btnSave.Text = "Save";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += btnSave_Click;
            // 
            // lblSaveStatus
            // 
            lblSaveStatus.ForeColor = Color.Green;
            lblSaveStatus.Location = new Point(14, 31);
            lblSaveStatus.Margin = new Padding(3, 10, 3, 0);
            lblSaveStatus.MaximumSize = new Size(904, 0);
            lblSaveStatus.MinimumSize = new Size(900, 0);
            lblSaveStatus.Name = "lblSaveStatus";
            lblSaveStatus.Size = new Size(900, 40);
            lblSaveStatus.TabIndex = 3;
            // 
            // txtbxName
            // 
            txtbxName.CharacterCasing = CharacterCasing.Upper;
            txtbxName.Location = new Point(155, 80);
            txtbxName.Multiline = true;
            txtbxName.Name = "txtbxName";
            txtbxName.Size = new Size(441, 66);
            txtbxName.TabIndex = 2;
            // 
            // txtbxEmail
            // 
            txtbxEmail.Location = new Point(155, 213);
            txtbxEmail.Multiline = true;
            txtbxEmail.Name = "txtbxEmail";
            txtbxEmail.Size = new Size(441, 66);
            txtbxEmail.TabIndex = 0;
            // 
            // label10
            // 
            label10.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label10.AutoSize = true;
            label10.ForeColor = Color.Red;
            label10.Location = new Point(81, 221);
            label10.Name = "label10";
            label10.Size = new Size(122, 19);
            label10.TabIndex = 1;
            label10.Text = "(to be confirmed)";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(14, 151);
            label11.Name = "label11";
            label11.Size = new Size(48, 19);
            label11.TabIndex = 0;
            label11.Text = "Name";
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.Controls.Add(flpStep1);
            flowLayoutPanel2.Controls.Add(flpStep2);
            flowLayoutPanel2.Controls.Add(flpStep3);
            flowLayoutPanel2.Dock = DockStyle.Fill;
            flowLayoutPanel2.Location = new Point(0, 140);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(1540, 2496);
            flowLayoutPanel2.TabIndex = 5;
            // 
            // flpStep2
            // 
            flpStep2.Controls.Add(label5);
            flpStep2.Controls.Add(label6);
            flpStep2.Controls.Add(panel3);
            flpStep2.Dock = DockStyle.Top;
            flpStep2.Location = new Point(50, 2298);
            flpStep2.Margin = new Padding(50);
            flpStep2.Name = "flpStep2";
            flpStep2.Size = new Size(1426, 2270);
            flpStep2.TabIndex = 4;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(5, 5);
            label5.Margin = new Padding(5);
            label5.Name = "label5";
            label5.Size = new Size(115, 19);
            label5.TabIndex = 0;
            label5.Text = "Microsoft Account";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(3, 0);
            label6.Margin = new Padding(3, 0, 3, 8);
            label6.Name = "label6";
            label6.Size = new Size(80, 19);
            label6.TabIndex = 2;
            label6.Text = "Designatred";
            // 
            // panel3
            // 
            panel3.Controls.Add(lblSaveStatusUser);
            panel3.Controls.Add(btnSaveUser);
            panel3.Controls.Add(txtbxConfirmPinUser);
            panel3.Controls.Add(label15);
            panel3.Controls.Add(txtbxPinUser);
            panel3.Controls.Add(label16);
            panel3.Controls.Add(label13);
            panel3.Controls.Add(label14);
            panel3.Controls.Add(chkbxSendEmailAlertUser);
            panel3.Controls.Add(txtbxNameUser);
            panel3.Controls.Add(txtbxEmailUser);
            panel3.Controls.Add(label9);
            panel3.Controls.Add(label12);
            panel3.Location = new Point(3, 83);
            panel3.Name = "panel3";
            panel3.Size = new Size(888, 1142);
            panel3.TabIndex = 3;
            // 
            // lblSaveStatusUser
            // 
            lblSaveStatusUser.ForeColor = Color.Green;
            lblSaveStatusUser.Location = new Point(14, 31);
            lblSaveStatusUser.Margin = new Padding(3, 10, 3, 0);
            lblSaveStatusUser.MaximumSize = new Size(904, 0);
            lblSaveStatusUser.MinimumSize = new Size(900, 0);
            lblSaveStatusUser.Name = "lblSaveStatusUser";
            lblSaveStatusUser.Size = new Size(900, 40);
            lblSaveStatusUser.TabIndex = 12;
            // 
            // btnSaveUser
            // 
            btnSaveUser.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSaveUser.BackgroundImage = Properties.Resources.btnWindowsLive_Background_1;
            btnSaveUser.BackgroundImageLayout = ImageLayout.Stretch;
            btnSaveUser.Location = new Point(137, 1055);
            btnSaveUser.Name = "btnSaveUser";
            btnSaveUser.Size = new Size(614, 71);
            btnSaveUser.TabIndex = 11;
            btnSaveUser.Text = "Save";
            btnSaveUser.UseVisualStyleBackColor = true;
            btnSaveUser.Click += btnSaveUser_Click;
            // 
            // txtbxConfirmPinUser
            // 
            txtbxConfirmPinUser.CharacterCasing = CharacterCasing.Upper;
            txtbxConfirmPinUser.Location = new Point(155, 962);
            txtbxConfirmPinUser.MaxLength = 4;
            txtbxConfirmPinUser.Multiline = false;
            txtbxConfirmPinUser.Name = "txtbxConfirmPinUser";
            txtbxConfirmPinUser.PasswordChar = '*';
            txtbxConfirmPinUser.Size = new Size(441, 66);
            txtbxConfirmPinUser.TabIndex = 8;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(14, 962);
            label15.Name = "label15";
            label15.Size = new Size(54, 19);
            label15.TabIndex = 9;
            label15.Text = "Confirm";
            // 
            // txtbxPinUser
            // 
            txtbxPinUser.CharacterCasing = CharacterCasing.Upper;
            txtbxPinUser.Location = new Point(155, 893);
            txtbxPinUser.MaxLength = 4;
            txtbxPinUser.Multiline = false;
            txtbxPinUser.Name = "txtbxPinUser";
            txtbxPinUser.PasswordChar = '*';
            txtbxPinUser.Size = new Size(441, 66);
            txtbxPinUser.TabIndex = 6;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new Point(14, 893);
            label16.Name = "label16";
            label16.Size = new Size(30, 19);
            label16.TabIndex = 7;
            label16.Text = "Pin";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(14, 224);
            label13.Name = "label13";
            label13.Size = new Size(48, 19);
            label13.TabIndex = 0;
            label13.Text = "Name";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(14, 151);
            label14.Name = "label14";
            label14.Size = new Size(42, 19);
            label14.TabIndex = 5;
            label14.Text = "Email";
            // 
            // chkbxSendEmailAlertUser
            // 
            chkbxSendEmailAlertUser.AutoSize = true;
            chkbxSendEmailAlertUser.Checked = true;
            chkbxSendEmailAlertUser.CheckState = CheckState.Checked;
            chkbxSendEmailAlertUser.Location = new Point(155, 1049);
            chkbxSendEmailAlertUser.Name = "chkbxSendEmailAlertUser";
            chkbxSendEmailAlertUser.Size = new Size(273, 23);
            chkbxSendEmailAlertUser.TabIndex = 11;
            chkbxSendEmailAlertUser.Text = "Does App Alert will send to Email?";
            chkbxSendEmailAlertUser.UseVisualStyleBackColor = true;
            // 
            // txtbxNameUser
            // 
            txtbxNameUser.CharacterCasing = CharacterCasing.Upper;
            txtbxNameUser.Location = new Point(155, 212);
            txtbxNameUser.Multiline = true;
            txtbxNameUser.Name = "txtbxNameUser";
            txtbxNameUser.Size = new Size(441, 66);
            txtbxNameUser.TabIndex = 2;
            // 
            // txtbxEmailUser
            // 
            txtbxEmailUser.Location = new Point(155, 145);
            txtbxEmailUser.Multiline = true;
            txtbxEmailUser.Name = "txtbxEmailUser";
            txtbxEmailUser.Size = new Size(441, 66);
            txtbxEmailUser.TabIndex = 0;
            // 
            // label9
            // 
            label9.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label9.AutoSize = true;
            label9.ForeColor = Color.Red;
            label9.Location = new Point(81, 153);
            label9.Name = "label9";
            label9.Size = new Size(122, 19);
            label9.TabIndex = 1;
            label9.Text = "(to be confirmed)";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(14, 83);
            label12.Name = "label12";
            label12.Size = new Size(30, 19);
            label12.TabIndex = 7;
            label12.Text = "Pin";
            // 
            // panel4
            // 
            panel4.Controls.Add(pictureBox1);
            panel4.Controls.Add(pictureBox2);
            panel4.Dock = DockStyle.Top;
            panel4.Location = new Point(3, 8);
            panel4.Margin = new Padding(3, 8, 3, 0);
            panel4.Name = "panel4";
            panel4.Size = new Size(1416, 116);
            panel4.TabIndex = 0;
            // 
            // pictureBox1
            // 
            pictureBox1.BackgroundImage = Properties.Resources.imgLogo;
            pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBox1.Location = new Point(3, 13);
            pictureBox1.Margin = new Padding(3, 5, 3, 5);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(35, 39);
            pictureBox1.TabIndex = 6;
            pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            pictureBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pictureBox2.BackgroundImage = Properties.Resources.imgGallaRo;
            pictureBox2.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBox2.Location = new Point(44, 13);
            pictureBox2.Margin = new Padding(3, 5, 3, 5);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(1365, 39);
            pictureBox2.TabIndex = 7;
            pictureBox2.TabStop = false;
            // 
            // flowLayoutPanel4
            // 
            flowLayoutPanel4.Controls.Add(panel4);
            flowLayoutPanel4.Dock = DockStyle.Top;
            flowLayoutPanel4.Location = new Point(0, 0);
            flowLayoutPanel4.Name = "flowLayoutPanel4";
            flowLayoutPanel4.Size = new Size(1540, 140);
            flowLayoutPanel4.TabIndex = 6;
            // 
            // flpStep3
            // 
            flpStep3.Controls.Add(label17);
            flpStep3.Controls.Add(label18);
            flpStep3.Controls.Add(label19);
            flpStep3.Controls.Add(label20);
            flpStep3.Dock = DockStyle.Top;
            flpStep3.Location = new Point(3, 2578);
            flpStep3.Name = "flpStep3";
            flpStep3.Size = new Size(1426, 261);
            flpStep3.TabIndex = 6;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new Point(3, 16);
            label17.Margin = new Padding(3, 16, 3, 0);
            label17.Name = "label17";
            label17.Size = new Size(853, 190);
            label17.TabIndex = 0;
            label17.Text = resources.GetString("label17.Text");
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new Point(3, 224);
            label18.Margin = new Padding(3, 16, 3, 0);
            label18.Name = "label18";
            label18.Size = new Size(73, 190);
            label18.TabIndex = 1;
            label18.Text = resources.GetString("label18.Text");
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new Point(3, 432);
            label19.Margin = new Padding(3, 16, 3, 0);
            label19.Name = "label19";
            label19.Size = new Size(868, 171);
            label19.TabIndex = 2;
            label19.Text = resources.GetString("label19.Text");
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new Point(3, 619);
            label20.Margin = new Padding(3, 16, 3, 0);
            label20.Name = "label20";
            label20.Size = new Size(593, 57);
            label20.TabIndex = 3;
            label20.Text = resources.GetString("label20.Text");
            // 
            // flowLayoutPanel3
            // 
            flowLayoutPanel3.Controls.Add(btnRestriction);
            flowLayoutPanel3.Controls.Add(lblFrmRunningOpenStatus);
            flowLayoutPanel3.Dock = DockStyle.Bottom;
            flowLayoutPanel3.Location = new Point(0, 2636);
            flowLayoutPanel3.Name = "flowLayoutPanel3";
            flowLayoutPanel3.Padding = new Padding(50, 40, 50, 50);
            flowLayoutPanel3.Size = new Size(1540, 152);
            flowLayoutPanel3.TabIndex = 7;
            // 
            // btnRestriction
            // 
            btnRestriction.BackgroundImage = Properties.Resources.btnWindowsLive_Background_1;
            btnRestriction.BackgroundImageLayout = ImageLayout.Stretch;
            btnRestriction.Location = new Point(1156, 53);
            btnRestriction.Margin = new Padding(3, 3, 0, 3);
            btnRestriction.Name = "btnRestriction";
            btnRestriction.Size = new Size(334, 71);
            btnRestriction.TabIndex = 5;
            btnRestriction.Text = "Restriction";
            btnRestriction.UseVisualStyleBackColor = true;
            btnRestriction.Click += btnRestriction_Click;
            // 
            // lblFrmRunningOpenStatus
            // 
            lblFrmRunningOpenStatus.AutoSize = true;
            lblFrmRunningOpenStatus.ForeColor = Color.Red;
            lblFrmRunningOpenStatus.Location = new Point(50, 43);
            lblFrmRunningOpenStatus.Margin = new Padding(0, 3, 0, 0);
            lblFrmRunningOpenStatus.Name = "lblFrmRunningOpenStatus";
            lblFrmRunningOpenStatus.Size = new Size(215, 19);
            lblFrmRunningOpenStatus.TabIndex = 8;
            lblFrmRunningOpenStatus.Text = "App is Running in other process.";
            // 
            // frmSplashScreen
            // 
            AutoScaleDimensions = new SizeF(7F, 19F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1540, 2788);
            Controls.Add(flowLayoutPanel2);
            Controls.Add(flowLayoutPanel4);
            Controls.Add(flowLayoutPanel3);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(3, 4, 3, 4);
            Name = "frmSplashScreen";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "For initial application";
            FormClosing += frmSplashScreen_FormClosing;
            Load += frmSplashScreen_Load;
            flpStep1.ResumeLayout(false);
            flpStep1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            flpStep2.ResumeLayout(false);
            flpStep2.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).EndInit();
            flowLayoutPanel4.ResumeLayout(false);
            flpStep3.ResumeLayout(false);
            flpStep3.PerformLayout();
            flowLayoutPanel3.ResumeLayout(false);
            flowLayoutPanel3.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
        private Label label1;
        private Label label2;
        private Panel flpStep1;
        private Panel panel2;
        private Label label8;
        private Label label7;
        private TextBox txtbxConfirmPin;
        private Label label3;
        private TextBox txtbxPin;
        private Label label4;
        private Button btnSave;
        private Label lblSaveStatus;
        private TextBox txtbxName;
        private TextBox txtbxEmail;
        private Label label10;
        private Label label11;
        private CheckBox chkbxSendEmailAlert;
        private FlowLayoutPanel flowLayoutPanel2;
        private Panel flpStep2;
        private Label label5;
        private Label label6;
        private Panel panel3;
        private CheckBox chkbxSendEmailAlertUser;
        private TextBox txtbxNameUser;
        private TextBox txtbxEmailUser;
        private Label label9;
        private Label label12;
        private Label label13;
        private Label label14;
        private TextBox txtbxConfirmPinUser;
        private Label label15;
        private TextBox txtbxPinUser;
        private Label label16;
        private Button btnSaveUser;
        private Label lblSaveStatusUser;
        private Panel panel4;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private FlowLayoutPanel flowLayoutPanel4;
        private FlowLayoutPanel flpStep3;
        private Label label17;
        private Label label18;
        private Label label19;
        private Label label20;
        private FlowLayoutPanel flowLayoutPanel3;
        private Button btnRestriction;
        private Label lblFrmRunningOpenStatus;
    }
}
