namespace SeldeTro
{
    partial class ucKidHome
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucKidHome));
            this.pnlLoadingOverlay = new System.Windows.Forms.Panel();
            this.pnlLoading = new System.Windows.Forms.Panel();
            this.lblLoadingUser = new System.Windows.Forms.Label();
            this.lblLoading = new System.Windows.Forms.Label();
            this.pictureBox12 = new System.Windows.Forms.PictureBox();
            this.pictureBox11 = new System.Windows.Forms.PictureBox();
            this.pictureBox10 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.lblNameUserStats = new System.Windows.Forms.Label();
            this.pbUserStats = new System.Windows.Forms.PictureBox();
            this.pnlTabApplication = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pbTitle = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbApplication = new System.Windows.Forms.PictureBox();
            this.pnlTabWebsite = new System.Windows.Forms.Panel();
            this.pbWebsite = new System.Windows.Forms.PictureBox();
            this.pnlTabScreenshot = new System.Windows.Forms.Panel();
            this.pbScreenshot = new System.Windows.Forms.PictureBox();
            this.pnlTabRulesbroken = new System.Windows.Forms.Panel();
            this.pbRulesbroken = new System.Windows.Forms.PictureBox();
            this.pnlTabDomain = new System.Windows.Forms.Panel();
            this.pbDomain = new System.Windows.Forms.PictureBox();
            this.pnlTabProfile = new System.Windows.Forms.Panel();
            this.pbProfile = new System.Windows.Forms.PictureBox();
            this.pnlTabRestriction = new System.Windows.Forms.Panel();
            this.pbRestriction = new System.Windows.Forms.PictureBox();
            this.pnlTabMyUsage = new System.Windows.Forms.Panel();
            this.pbMyUsage = new System.Windows.Forms.PictureBox();
            this.pnlTabZenMode = new System.Windows.Forms.Panel();
            this.pbZenMode = new System.Windows.Forms.PictureBox();
            this.lblZenMode = new System.Windows.Forms.Label();
            this.lblLockStatus = new System.Windows.Forms.Label();
            this.pnlEmployeeMode = new System.Windows.Forms.FlowLayoutPanel();
            this.pictureBox16 = new System.Windows.Forms.PictureBox();
            this.pictureBox15 = new System.Windows.Forms.PictureBox();
            this.pictureBox14 = new System.Windows.Forms.PictureBox();
            this.pictureBox13 = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblViewingUser = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.lblTitleUserStats = new System.Windows.Forms.Label();
            this.pnlTabTitle = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlLoadingOverlay.SuspendLayout();
            this.pnlLoading.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLoadingOverlay
            // 
            this.pnlLoadingOverlay.AutoScroll = true;
            this.pnlLoadingOverlay.BackColor = System.Drawing.Color.White;
            this.pnlLoadingOverlay.Controls.Add(this.pnlLoading);
            this.pnlLoadingOverlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLoadingOverlay.Location = new System.Drawing.Point(0, 41);
            this.pnlLoadingOverlay.Margin = new System.Windows.Forms.Padding(2);
            this.pnlLoadingOverlay.Name = "pnlLoadingOverlay";
            this.pnlLoadingOverlay.Size = new System.Drawing.Size(419, 363);
            this.pnlLoadingOverlay.TabIndex = 12;
            this.pnlLoadingOverlay.Visible = false;
            // 
            // pnlLoading
            // 
            this.pnlLoading.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlLoading.AutoScroll = true;
            this.pnlLoading.Controls.Add(this.lblLoadingUser);
            this.pnlLoading.Controls.Add(this.lblLoading);
            this.pnlLoading.Location = new System.Drawing.Point(6, 110);
            this.pnlLoading.Margin = new System.Windows.Forms.Padding(2);
            this.pnlLoading.Name = "pnlLoading";
            this.pnlLoading.Size = new System.Drawing.Size(404, 84);
            this.pnlLoading.TabIndex = 13;
            // 
            // lblLoadingUser
            // 
            this.lblLoadingUser.AutoSize = true;
            this.lblLoadingUser.BackColor = System.Drawing.Color.Transparent;
            this.lblLoadingUser.Font = new System.Drawing.Font("Microsoft JhengHei UI", 16F);
            this.lblLoadingUser.Location = new System.Drawing.Point(128, 42);
            this.lblLoadingUser.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblLoadingUser.Name = "lblLoadingUser";
            this.lblLoadingUser.Size = new System.Drawing.Size(237, 32);
            this.lblLoadingUser.TabIndex = 1;
            this.lblLoadingUser.Text = "Kid {0}\'s User";
            // 
            // lblLoading
            // 
            this.lblLoading.AutoSize = true;
            this.lblLoading.BackColor = System.Drawing.Color.Transparent;
            this.lblLoading.Font = new System.Drawing.Font("Microsoft JhengHei UI", 16F);
            this.lblLoading.Location = new System.Drawing.Point(128, 3);
            this.lblLoading.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(210, 32);
            this.lblLoading.TabIndex = 0;
            this.lblLoading.Text = "Loading Kid {0}";
            // 
            // pictureBox12
            // 
            this.pictureBox12.Image = global::SeldeTro.Properties.Resources.EmployeeMode;
            this.pictureBox12.Location = new System.Drawing.Point(8, 2);
            this.pictureBox12.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.Size = new System.Drawing.Size(25, 24);
            this.pictureBox12.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox12.TabIndex = 0;
            this.pictureBox12.TabStop = false;
            // 
            // pictureBox11
            // 
            this.pictureBox11.Image = global::SeldeTro.Properties.Resources.Web;
            this.pictureBox11.Location = new System.Drawing.Point(8, 2);
            this.pictureBox11.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox11.Name = "pictureBox11";
            this.pictureBox11.Size = new System.Drawing.Size(25, 24);
            this.pictureBox11.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox11.TabIndex = 0;
            this.pictureBox11.TabStop = false;
            // 
            // pictureBox10
            // 
            this.pictureBox10.Image = global::SeldeTro.Properties.Resources.Profile;
            this.pictureBox10.Location = new System.Drawing.Point(8, 2);
            this.pictureBox10.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.Size = new System.Drawing.Size(25, 24);
            this.pictureBox10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox10.TabIndex = 0;
            this.pictureBox10.TabStop = false;
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = global::SeldeTro.Properties.Resources.Application;
            this.pictureBox5.Location = new System.Drawing.Point(8, 2);
            this.pictureBox5.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(25, 24);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox5.TabIndex = 0;
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox9
            // 
            this.pictureBox9.Image = global::SeldeTro.Properties.Resources.DomainInactive;
            this.pictureBox9.Location = new System.Drawing.Point(8, 2);
            this.pictureBox9.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.Size = new System.Drawing.Size(25, 24);
            this.pictureBox9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox9.TabIndex = 0;
            this.pictureBox9.TabStop = false;
            // 
            // pictureBox8
            // 
            this.pictureBox8.Image = global::SeldeTro.Properties.Resources.Time_Limit_Day;
            this.pictureBox8.Location = new System.Drawing.Point(8, 2);
            this.pictureBox8.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(25, 24);
            this.pictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox8.TabIndex = 0;
            this.pictureBox8.TabStop = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.Image = global::SeldeTro.Properties.Resources.ZenMode;
            this.pictureBox7.Location = new System.Drawing.Point(8, 2);
            this.pictureBox7.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(25, 24);
            this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox7.TabIndex = 0;
            this.pictureBox7.TabStop = false;
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = global::SeldeTro.Properties.Resources.User;
            this.pictureBox6.Location = new System.Drawing.Point(8, 2);
            this.pictureBox6.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(25, 24);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox6.TabIndex = 0;
            this.pictureBox6.TabStop = false;
            // 
            // lblNameUserStats
            // 
            this.lblNameUserStats.AutoSize = true;
            this.lblNameUserStats.BackColor = System.Drawing.Color.Transparent;
            this.lblNameUserStats.Font = new System.Drawing.Font("Microsoft JhengHei UI", 16F);
            this.lblNameUserStats.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(98)))), ((int)(((byte)(0)))));
            this.lblNameUserStats.Location = new System.Drawing.Point(3, 32);
            this.lblNameUserStats.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblNameUserStats.Name = "lblNameUserStats";
            this.lblNameUserStats.Size = new System.Drawing.Size(111, 32);
            this.lblNameUserStats.TabIndex = 1;
            this.lblNameUserStats.Text = "UserName";
            // 
            // pbUserStats
            // 
            this.pbUserStats.Image = ((System.Drawing.Image)(resources.GetObject("pbUserStats.Image")));
            this.pbUserStats.Location = new System.Drawing.Point(3, 3);
            this.pbUserStats.Margin = new System.Windows.Forms.Padding(2);
            this.pbUserStats.Name = "pbUserStats";
            this.pbUserStats.Size = new System.Drawing.Size(26, 27);
            this.pbUserStats.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbUserStats.TabIndex = 0;
            this.pbUserStats.TabStop = false;
            // 
            // pnlTabApplication
            // 
            this.pnlTabApplication.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTabApplication.Location = new System.Drawing.Point(0, 41);
            this.pnlTabApplication.Margin = new System.Windows.Forms.Padding(2);
            this.pnlTabApplication.Name = "pnlTabApplication";
            this.pnlTabApplication.Size = new System.Drawing.Size(419, 363);
            this.pnlTabApplication.TabIndex = 11;
            this.pnlTabApplication.Visible = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = false;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft JhengHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblTitle.Location = new System.Drawing.Point(73, 5);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(200, 32);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Title";
            // 
            // pbTitle
            // 
            this.pbTitle.Image = global::SeldeTro.Properties.Resources.Application;
            this.pbTitle.Location = new System.Drawing.Point(45, 5);
            this.pbTitle.Margin = new System.Windows.Forms.Padding(2);
            this.pbTitle.Name = "pbTitle";
            this.pbTitle.Size = new System.Drawing.Size(25, 24);
            this.pbTitle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbTitle.TabIndex = 0;
            this.pbTitle.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::SeldeTro.Properties.Resources.Domain;
            this.pictureBox2.Location = new System.Drawing.Point(8, 2);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(25, 24);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(45, 64);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(26, 3);
            this.panel1.TabIndex = 3;
            // 
            // pbApplication
            // 
            this.pbApplication.Image = ((System.Drawing.Image)(resources.GetObject("pbApplication.Image")));
            this.pbApplication.Location = new System.Drawing.Point(8, 3);
            this.pbApplication.Margin = new System.Windows.Forms.Padding(2);
            this.pbApplication.Name = "pbApplication";
            this.pbApplication.Size = new System.Drawing.Size(32, 27);
            this.pbApplication.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbApplication.TabIndex = 0;
            this.pbApplication.TabStop = false;
            // 
            // pnlTabWebsite
            // 
            this.pnlTabWebsite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTabWebsite.Location = new System.Drawing.Point(0, 41);
            this.pnlTabWebsite.Margin = new System.Windows.Forms.Padding(2);
            this.pnlTabWebsite.Name = "pnlTabWebsite";
            this.pnlTabWebsite.Size = new System.Drawing.Size(419, 363);
            this.pnlTabWebsite.TabIndex = 13;
            this.pnlTabWebsite.Visible = false;
            // 
            // pbWebsite
            // 
            this.pbWebsite.Image = global::SeldeTro.Properties.Resources.Web;
            this.pbWebsite.Location = new System.Drawing.Point(8, 2);
            this.pbWebsite.Margin = new System.Windows.Forms.Padding(2);
            this.pbWebsite.Name = "pbWebsite";
            this.pbWebsite.Size = new System.Drawing.Size(25, 24);
            this.pbWebsite.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbWebsite.TabIndex = 0;
            this.pbWebsite.TabStop = false;
            // 
            // pnlTabScreenshot
            // 
            this.pnlTabScreenshot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTabScreenshot.Location = new System.Drawing.Point(0, 41);
            this.pnlTabScreenshot.Margin = new System.Windows.Forms.Padding(2);
            this.pnlTabScreenshot.Name = "pnlTabScreenshot";
            this.pnlTabScreenshot.Size = new System.Drawing.Size(419, 363);
            this.pnlTabScreenshot.TabIndex = 14;
            this.pnlTabScreenshot.Visible = false;
            // 
            // pbScreenshot
            // 
            this.pbScreenshot.Image = global::SeldeTro.Properties.Resources.Screenshot;
            this.pbScreenshot.Location = new System.Drawing.Point(8, 2);
            this.pbScreenshot.Margin = new System.Windows.Forms.Padding(2);
            this.pbScreenshot.Name = "pbScreenshot";
            this.pbScreenshot.Size = new System.Drawing.Size(25, 24);
            this.pbScreenshot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbScreenshot.TabIndex = 0;
            this.pbScreenshot.TabStop = false;
            // 
            // pnlTabRulesbroken
            // 
            this.pnlTabRulesbroken.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTabRulesbroken.Location = new System.Drawing.Point(0, 41);
            this.pnlTabRulesbroken.Margin = new System.Windows.Forms.Padding(2);
            this.pnlTabRulesbroken.Name = "pnlTabRulesbroken";
            this.pnlTabRulesbroken.Size = new System.Drawing.Size(419, 363);
            this.pnlTabRulesbroken.TabIndex = 15;
            this.pnlTabRulesbroken.Visible = false;
            // 
            // pbRulesbroken
            // 
            this.pbRulesbroken.Image = global::SeldeTro.Properties.Resources.Broke_Rule;
            this.pbRulesbroken.Location = new System.Drawing.Point(8, 2);
            this.pbRulesbroken.Margin = new System.Windows.Forms.Padding(2);
            this.pbRulesbroken.Name = "pbRulesbroken";
            this.pbRulesbroken.Size = new System.Drawing.Size(25, 24);
            this.pbRulesbroken.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbRulesbroken.TabIndex = 0;
            this.pbRulesbroken.TabStop = false;
            // 
            // pnlTabDomain
            // 
            this.pnlTabDomain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTabDomain.Location = new System.Drawing.Point(0, 41);
            this.pnlTabDomain.Margin = new System.Windows.Forms.Padding(2);
            this.pnlTabDomain.Name = "pnlTabDomain";
            this.pnlTabDomain.Size = new System.Drawing.Size(419, 363);
            this.pnlTabDomain.TabIndex = 16;
            this.pnlTabDomain.Visible = false;
            // 
            // pbDomain
            // 
            this.pbDomain.Image = ((System.Drawing.Image)(resources.GetObject("pbDomain.Image")));
            this.pbDomain.Location = new System.Drawing.Point(8, 3);
            this.pbDomain.Margin = new System.Windows.Forms.Padding(2);
            this.pbDomain.Name = "pbDomain";
            this.pbDomain.Size = new System.Drawing.Size(32, 27);
            this.pbDomain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbDomain.TabIndex = 0;
            this.pbDomain.TabStop = false;
            // 
            // pnlTabProfile
            // 
            this.pnlTabProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTabProfile.Location = new System.Drawing.Point(0, 41);
            this.pnlTabProfile.Margin = new System.Windows.Forms.Padding(2);
            this.pnlTabProfile.Name = "pnlTabProfile";
            this.pnlTabProfile.Size = new System.Drawing.Size(419, 363);
            this.pnlTabProfile.TabIndex = 17;
            this.pnlTabProfile.Visible = false;
            // 
            // pbProfile
            // 
            this.pbProfile.Image = ((System.Drawing.Image)(resources.GetObject("pbProfile.Image")));
            this.pbProfile.Location = new System.Drawing.Point(8, 2);
            this.pbProfile.Margin = new System.Windows.Forms.Padding(2);
            this.pbProfile.Name = "pbProfile";
            this.pbProfile.Size = new System.Drawing.Size(25, 24);
            this.pbProfile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbProfile.TabIndex = 0;
            this.pbProfile.TabStop = false;
            // 
            // pnlTabRestriction
            // 
            this.pnlTabRestriction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTabRestriction.Location = new System.Drawing.Point(0, 41);
            this.pnlTabRestriction.Margin = new System.Windows.Forms.Padding(2);
            this.pnlTabRestriction.Name = "pnlTabRestriction";
            this.pnlTabRestriction.Size = new System.Drawing.Size(419, 363);
            this.pnlTabRestriction.TabIndex = 18;
            this.pnlTabRestriction.Visible = false;
            // 
            // pbRestriction
            // 
            this.pbRestriction.Image = global::SeldeTro.Properties.Resources.Time_Limit_Day;
            this.pbRestriction.Location = new System.Drawing.Point(8, 2);
            this.pbRestriction.Margin = new System.Windows.Forms.Padding(2);
            this.pbRestriction.Name = "pbRestriction";
            this.pbRestriction.Size = new System.Drawing.Size(25, 24);
            this.pbRestriction.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbRestriction.TabIndex = 0;
            this.pbRestriction.TabStop = false;
            // 
            // pnlTabMyUsage
            // 
            this.pnlTabMyUsage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTabMyUsage.Location = new System.Drawing.Point(0, 41);
            this.pnlTabMyUsage.Margin = new System.Windows.Forms.Padding(2);
            this.pnlTabMyUsage.Name = "pnlTabMyUsage";
            this.pnlTabMyUsage.Size = new System.Drawing.Size(419, 363);
            this.pnlTabMyUsage.TabIndex = 19;
            this.pnlTabMyUsage.Visible = false;
            // 
            // pbMyUsage
            // 
            this.pbMyUsage.Image = ((System.Drawing.Image)(resources.GetObject("pbMyUsage.Image")));
            this.pbMyUsage.Location = new System.Drawing.Point(8, 2);
            this.pbMyUsage.Margin = new System.Windows.Forms.Padding(2);
            this.pbMyUsage.Name = "pbMyUsage";
            this.pbMyUsage.Size = new System.Drawing.Size(25, 24);
            this.pbMyUsage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbMyUsage.TabIndex = 0;
            this.pbMyUsage.TabStop = false;
            // 
            // pnlTabZenMode
            // 
            this.pnlTabZenMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTabZenMode.Location = new System.Drawing.Point(0, 41);
            this.pnlTabZenMode.Margin = new System.Windows.Forms.Padding(2);
            this.pnlTabZenMode.Name = "pnlTabZenMode";
            this.pnlTabZenMode.Size = new System.Drawing.Size(419, 363);
            this.pnlTabZenMode.TabIndex = 20;
            this.pnlTabZenMode.Visible = false;
            // 
            // pbZenMode
            // 
            this.pbZenMode.Image = global::SeldeTro.Properties.Resources.ZenMode;
            this.pbZenMode.Location = new System.Drawing.Point(8, 2);
            this.pbZenMode.Margin = new System.Windows.Forms.Padding(2);
            this.pbZenMode.Name = "pbZenMode";
            this.pbZenMode.Size = new System.Drawing.Size(25, 24);
            this.pbZenMode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbZenMode.TabIndex = 0;
            this.pbZenMode.TabStop = false;
            // 
            // lblZenMode
            // 
            this.lblZenMode.AutoSize = true;
            this.lblZenMode.Location = new System.Drawing.Point(37, 6);
            this.lblZenMode.Name = "lblZenMode";
            this.lblZenMode.Text = "Zen mode";
            // 
            // lblLockStatus (the focus-lock state of the viewed user; hidden while there is none)
            // 
            this.lblLockStatus.AutoSize = true;
            this.lblLockStatus.Location = new System.Drawing.Point(33, 40);
            this.lblLockStatus.Name = "lblLockStatus";
            this.lblLockStatus.Visible = false;
            // 
            // pnlEmployeeMode
            // 
            this.pnlEmployeeMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlEmployeeMode.Location = new System.Drawing.Point(0, 92);
            this.pnlEmployeeMode.Margin = new System.Windows.Forms.Padding(2);
            this.pnlEmployeeMode.Name = "pnlEmployeeMode";
            this.pnlEmployeeMode.Size = new System.Drawing.Size(419, 36);
            this.pnlEmployeeMode.TabIndex = 21;
            this.pnlEmployeeMode.Visible = false;
            // 
            // pictureBox16
            // 
            this.pictureBox16.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox16.Image")));
            this.pictureBox16.InitialImage = null;
            this.pictureBox16.Location = new System.Drawing.Point(375, 12);
            this.pictureBox16.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox16.Name = "pictureBox16";
            this.pictureBox16.Size = new System.Drawing.Size(27, 25);
            this.pictureBox16.TabIndex = 4;
            this.pictureBox16.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox16, "Go Back");
            this.pictureBox16.Click += new System.EventHandler(this.pictureBox16_Click);
            this.pictureBox16.MouseEnter += new System.EventHandler(this.pictureBox16_MouseEnter);
            // 
            // pictureBox15
            // 
            this.pictureBox15.Image = global::SeldeTro.Properties.Resources.Exit;
            this.pictureBox15.Location = new System.Drawing.Point(400, 12);
            this.pictureBox15.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox15.Name = "pictureBox15";
            this.pictureBox15.Size = new System.Drawing.Size(17, 25);
            this.pictureBox15.TabIndex = 5;
            this.pictureBox15.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox15, "Close Application");
            this.pictureBox15.Click += new System.EventHandler(this.pictureBox15_Click);
            this.pictureBox15.MouseEnter += new System.EventHandler(this.pictureBox15_MouseEnter);
            // 
            // pictureBox14
            // 
            this.pictureBox14.Image = global::SeldeTro.Properties.Resources.Refresh;
            this.pictureBox14.Location = new System.Drawing.Point(350, 12);
            this.pictureBox14.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox14.Name = "pictureBox14";
            this.pictureBox14.Size = new System.Drawing.Size(17, 25);
            this.pictureBox14.TabIndex = 6;
            this.pictureBox14.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox14, "Reload Information of the User");
            this.pictureBox14.Click += new System.EventHandler(this.pictureBox14_Click);
            this.pictureBox14.MouseEnter += new System.EventHandler(this.pictureBox14_MouseEnter);
            // 
            // pictureBox13
            // 
            this.pictureBox13.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox13.Image")));
            this.pictureBox13.Location = new System.Drawing.Point(325, 13);
            this.pictureBox13.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox13.Name = "pictureBox13";
            this.pictureBox13.Size = new System.Drawing.Size(20, 25);
            this.pictureBox13.TabIndex = 7;
            this.pictureBox13.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox13, "Home Page of the User");
            this.pictureBox13.Click += new System.EventHandler(this.pictureBox13_Click);
            this.pictureBox13.MouseEnter += new System.EventHandler(this.pictureBox13_MouseEnter);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblViewingUser);
            this.panel3.Controls.Add(this.pictureBox4);
            this.panel3.Controls.Add(this.lblTitleUserStats);
            this.panel3.Controls.Add(this.pbUserStats);
            this.panel3.Controls.Add(this.lblNameUserStats);
            this.panel3.Controls.Add(this.lblLockStatus);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(419, 60);
            this.panel3.TabIndex = 9;
            // 
            // lblViewingUser
            // 
            this.lblViewingUser.Font = new System.Drawing.Font("Microsoft JhengHei UI", 13F);
            this.lblViewingUser.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(98)))), ((int)(((byte)(0)))));
            this.lblViewingUser.Location = new System.Drawing.Point(226, 10);
            this.lblViewingUser.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblViewingUser.Name = "lblViewingUser";
            this.lblViewingUser.Size = new System.Drawing.Size(188, 48);
            this.lblViewingUser.TabIndex = 4;
            this.lblViewingUser.Text = "Kid {1}\'s View";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(3, 3);
            this.pictureBox4.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(27, 25);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox4.TabIndex = 3;
            this.pictureBox4.TabStop = false;
            // 
            // lblTitleUserStats
            // 
            this.lblTitleUserStats.AutoSize = true;
            this.lblTitleUserStats.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleUserStats.Font = new System.Drawing.Font("Microsoft JhengHei UI", 16F);
            this.lblTitleUserStats.ForeColor = System.Drawing.Color.Black;
            this.lblTitleUserStats.Location = new System.Drawing.Point(33, 3);
            this.lblTitleUserStats.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTitleUserStats.Name = "lblTitleUserStats";
            this.lblTitleUserStats.Size = new System.Drawing.Size(84, 32);
            this.lblTitleUserStats.TabIndex = 2;
            this.lblTitleUserStats.Text = "SCREEN";
            // 
            // pnlTabTitle
            // 
            this.pnlTabTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTabTitle.Location = new System.Drawing.Point(0, 60);
            this.pnlTabTitle.Margin = new System.Windows.Forms.Padding(2);
            this.pnlTabTitle.Name = "pnlTabTitle";
            this.pnlTabTitle.Size = new System.Drawing.Size(419, 32);
            this.pnlTabTitle.TabIndex = 10;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 2000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // ucKidHome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            // Each side tab's view fills that tab's content panel; "pnlTabAppTitle" reuses
            // pnlTabApplication (see ShowTabByName).
            this.ucApplication = new ucApplicationTab();
            this.ucScreenshot = new ucScreenshotTab();
            this.ucRulesBroken = new ucRulesBrokenTab();
            this.ucWebsite = new ucWebsiteTab(staticClassApplication.CurrentLoggedInUser);
            this.ucDomain = new ucDomainTab();
            this.ucAppTitle = new ucAppTitleTab();
            this.ucProfile = new ucProfileTab();
            this.ucMyUsage = new ucMyUsageTab();
            this.ucMyRules = new ucMyRules(staticClassApplication.CurrentLoggedInUser);
            this.ucZenMode = new ucZenModeTab();
            AddTabView(this.pnlTabApplication, this.ucApplication);
            AddTabView(this.pnlTabApplication, this.ucAppTitle);
            AddTabView(this.pnlTabScreenshot, this.ucScreenshot);
            AddTabView(this.pnlTabRulesbroken, this.ucRulesBroken);
            AddTabView(this.pnlTabWebsite, this.ucWebsite);
            AddTabView(this.pnlTabDomain, this.ucDomain);
            AddTabView(this.pnlTabProfile, this.ucProfile);
            AddTabView(this.pnlTabRestriction, this.ucMyRules);
            AddTabView(this.pnlTabMyUsage, this.ucMyUsage);
            AddTabView(this.pnlTabZenMode, this.ucZenMode);
            this.Controls.Add(this.pnlLoadingOverlay);
            this.Controls.Add(this.pnlTabApplication);
            this.Controls.Add(this.pnlTabWebsite);
            this.Controls.Add(this.pnlTabScreenshot);
            this.Controls.Add(this.pnlTabRulesbroken);
            this.Controls.Add(this.pnlTabDomain);
            this.Controls.Add(this.pnlTabProfile);
            this.Controls.Add(this.pnlTabRestriction);
            this.Controls.Add(this.pnlTabMyUsage);
            this.Controls.Add(this.pnlTabZenMode);
            this.Controls.Add(this.pictureBox16);
            this.Controls.Add(this.pictureBox15);
            this.Controls.Add(this.pictureBox14);
            this.Controls.Add(this.pictureBox13);
            this.Controls.Add(this.pnlEmployeeMode);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.pnlTabTitle);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ucKidHome";
            this.Size = new System.Drawing.Size(419, 404);
            // The side-tab icons of the tab strip (pnlEmployeeMode) open their tabs.
            this.pictureBox5.Click += new System.EventHandler(this.pictureBox5_Click);
            this.pictureBox11.Click += new System.EventHandler(this.pictureBox11_Click);
            this.pictureBox12.Click += new System.EventHandler(this.pictureBox12_Click);
            this.pictureBox4.Click += new System.EventHandler(this.pictureBox4_Click);
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            this.pictureBox10.Click += new System.EventHandler(this.pictureBox10_Click);
            this.pictureBox8.Click += new System.EventHandler(this.pictureBox8_Click);
            this.pictureBox6.Click += new System.EventHandler(this.pictureBox6_Click);
            this.pictureBox7.Click += new System.EventHandler(this.pictureBox7_Click);
            this.Load += new System.EventHandler(this.ucKidHome_Load);
            this.pnlLoadingOverlay.ResumeLayout(false);
            this.pnlLoading.ResumeLayout(false);
            this.pnlLoading.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private static void AddTabView(System.Windows.Forms.Panel panel, System.Windows.Forms.Control view)
        {
            view.Dock = System.Windows.Forms.DockStyle.Fill;
            panel.Controls.Add(view);
        }

        private System.Windows.Forms.PictureBox pictureBox16;
        private System.Windows.Forms.PictureBox pictureBox15;
        private System.Windows.Forms.PictureBox pictureBox14;
        private System.Windows.Forms.PictureBox pictureBox13;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Label lblTitleUserStats;
        private System.Windows.Forms.Label lblLoadingUser;
    }
}
