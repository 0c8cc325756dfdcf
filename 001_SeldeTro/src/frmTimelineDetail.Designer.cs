namespace SeldeTro
{
    partial class frmTimelineDetail
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            rbApplications = new RadioButton();
            rbWebsites = new RadioButton();
            rbCombined = new RadioButton();
            rbViewCategorized = new RadioButton();
            rbViewIndividual = new RadioButton();
            pnlViewMode = new Panel();
            clbProcesses = new CheckedListBox();
            txtSearch = new TextBox();
            lblSearchIcon = new Label();
            btnSelectAll = new Button();
            btnDeselectAll = new Button();
            btnInvertSelection = new Button();
            lblStartDate = new Label();
            dtpStartDate = new DateTimePicker();
            dtpStartTime = new DateTimePicker();
            lblEndDate = new Label();
            dtpEndDate = new DateTimePicker();
            dtpEndTime = new DateTimePicker();
            chkShowLegend = new CheckBox();
            chkShowDataLabels = new CheckBox();
            chkShowGrid = new CheckBox();
            chkStackedView = new CheckBox();
            chkShowDomainOnly = new CheckBox();
            btnApply = new Button();
            btnReset = new Button();
            btnExport = new Button();
            btnClose = new Button();
            btnManageCategories = new Button();
            lblStatus = new Label();
            toolTip1 = new ToolTip();
            SuspendLayout();
            // 
            // rbApplications
            // 
            rbApplications.AutoSize = true;
            rbApplications.Checked = true;
            rbApplications.Location = new Point(24, 16);
            rbApplications.Margin = new Padding(3, 5, 3, 5);
            rbApplications.Name = "rbApplications";
            rbApplications.Size = new Size(87, 19);
            rbApplications.TabIndex = 1;
            rbApplications.TabStop = true;
            rbApplications.Text = "Applications";
            rbApplications.UseVisualStyleBackColor = true;
            rbApplications.CheckedChanged += Radio_CheckedChanged;
            // 
            // rbWebsites
            // 
            rbWebsites.AutoSize = true;
            rbWebsites.Location = new Point(140, 16);
            rbWebsites.Margin = new Padding(3, 5, 3, 5);
            rbWebsites.Name = "rbWebsites";
            rbWebsites.Size = new Size(68, 19);
            rbWebsites.TabIndex = 2;
            rbWebsites.Text = "Websites";
            rbWebsites.UseVisualStyleBackColor = true;
            rbWebsites.CheckedChanged += Radio_CheckedChanged;
            // 
            // rbCombined
            // 
            rbCombined.AutoSize = true;
            rbCombined.Location = new Point(232, 16);
            rbCombined.Margin = new Padding(3, 5, 3, 5);
            rbCombined.Name = "rbCombined";
            rbCombined.Size = new Size(74, 19);
            rbCombined.TabIndex = 3;
            rbCombined.Text = "Combined";
            rbCombined.UseVisualStyleBackColor = true;
            rbCombined.CheckedChanged += Radio_CheckedChanged;
            // 
            // rbViewCategorized
            // 
            rbViewCategorized.AutoSize = true;
            rbViewCategorized.Checked = true;
            rbViewCategorized.Location = new Point(24, 0);
            rbViewCategorized.Margin = new Padding(3, 5, 3, 5);
            rbViewCategorized.Name = "rbViewCategorized";
            rbViewCategorized.Size = new Size(80, 19);
            rbViewCategorized.TabIndex = 5;
            rbViewCategorized.TabStop = true;
            rbViewCategorized.Text = "Categorized";
            rbViewCategorized.UseVisualStyleBackColor = true;
            rbViewCategorized.CheckedChanged += Radio_CheckedChanged;
            // 
            // rbViewIndividual
            // 
            rbViewIndividual.AutoSize = true;
            rbViewIndividual.Location = new Point(112, 0);
            rbViewIndividual.Margin = new Padding(3, 5, 3, 5);
            rbViewIndividual.Name = "rbViewIndividual";
            rbViewIndividual.Size = new Size(77, 19);
            rbViewIndividual.TabIndex = 6;
            rbViewIndividual.Text = "Individual";
            rbViewIndividual.UseVisualStyleBackColor = true;
            rbViewIndividual.CheckedChanged += Radio_CheckedChanged;
            // 
            // pnlViewMode
            // 
            pnlViewMode.Location = new Point(0, 37);
            pnlViewMode.Name = "pnlViewMode";
            pnlViewMode.Size = new Size(200, 24);
            pnlViewMode.TabIndex = 4;
            // 
            // clbProcesses
            // 
            clbProcesses.CheckOnClick = true;
            clbProcesses.FormattingEnabled = true;
            clbProcesses.Location = new Point(22, 90);
            clbProcesses.Margin = new Padding(3, 5, 3, 5);
            clbProcesses.Name = "clbProcesses";
            clbProcesses.Size = new Size(556, 116);
            clbProcesses.TabIndex = 12;
            // 
            // txtSearch
            // 
            txtSearch.BorderStyle = BorderStyle.FixedSingle;
            txtSearch.Location = new Point(22, 67);
            txtSearch.Margin = new Padding(3, 5, 3, 5);
            txtSearch.Name = "txtSearch";
            txtSearch.PlaceholderText = "Search...";
            txtSearch.Size = new Size(533, 19);
            txtSearch.TabIndex = 11;
            // 
            // lblSearchIcon
            // 
            lblSearchIcon.AutoSize = true;
            lblSearchIcon.Location = new Point(565, 67);
            lblSearchIcon.Margin = new Padding(3, 5, 3, 5);
            lblSearchIcon.Name = "lblSearchIcon";
            lblSearchIcon.Size = new Size(13, 15);
            lblSearchIcon.TabIndex = 0;
            lblSearchIcon.Text = "\U0001F50E";
            // 
            // btnSelectAll
            // 
            btnSelectAll.FlatStyle = FlatStyle.Flat;
            btnSelectAll.Location = new Point(131, 211);
            btnSelectAll.Margin = new Padding(3, 5, 3, 5);
            btnSelectAll.Name = "btnSelectAll";
            btnSelectAll.Size = new Size(82, 24);
            btnSelectAll.TabIndex = 13;
            btnSelectAll.Text = "☑ Select All";
            btnSelectAll.UseVisualStyleBackColor = true;
            btnSelectAll.Click += btnSelectAll_Click;
            // 
            // btnDeselectAll
            // 
            btnDeselectAll.AutoSize = true;
            btnDeselectAll.FlatStyle = FlatStyle.Flat;
            btnDeselectAll.Location = new Point(239, 211);
            btnDeselectAll.Margin = new Padding(3, 5, 3, 5);
            btnDeselectAll.Name = "btnDeselectAll";
            btnDeselectAll.Size = new Size(85, 24);
            btnDeselectAll.TabIndex = 14;
            btnDeselectAll.Text = "☐ Deselect All";
            btnDeselectAll.UseVisualStyleBackColor = true;
            btnDeselectAll.Click += btnDeselectAll_Click;
            // 
            // btnInvertSelection
            // 
            btnInvertSelection.FlatStyle = FlatStyle.Flat;
            btnInvertSelection.Location = new Point(351, 211);
            btnInvertSelection.Margin = new Padding(3, 5, 3, 5);
            btnInvertSelection.Name = "btnInvertSelection";
            btnInvertSelection.Size = new Size(103, 24);
            btnInvertSelection.TabIndex = 15;
            btnInvertSelection.Text = "↕️ Invert Selection";
            btnInvertSelection.UseVisualStyleBackColor = true;
            btnInvertSelection.Click += btnInvertSelection_Click;
            // 
            // lblStartDate
            // 
            lblStartDate.AutoSize = true;
            lblStartDate.Location = new Point(22, 240);
            lblStartDate.Margin = new Padding(3, 0, 3, 0);
            lblStartDate.Name = "lblStartDate";
            lblStartDate.Size = new Size(91, 15);
            lblStartDate.TabIndex = 16;
            lblStartDate.Text = "New window start:";
            // 
            // dtpStartDate
            // 
            dtpStartDate.CustomFormat = "yyyy-MM-dd";
            dtpStartDate.Format = DateTimePickerFormat.Custom;
            dtpStartDate.Location = new Point(131, 234);
            dtpStartDate.Margin = new Padding(3, 5, 3, 5);
            dtpStartDate.Name = "dtpStartDate";
            dtpStartDate.Size = new Size(123, 23);
            dtpStartDate.TabIndex = 17;
            // 
            // dtpStartTime
            // 
            dtpStartTime.Format = DateTimePickerFormat.Time;
            dtpStartTime.Location = new Point(287, 234);
            dtpStartTime.Margin = new Padding(3, 5, 3, 5);
            dtpStartTime.Name = "dtpStartTime";
            dtpStartTime.ShowUpDown = true;
            dtpStartTime.Size = new Size(76, 23);
            dtpStartTime.TabIndex = 18;
            // 
            // lblEndDate
            // 
            lblEndDate.AutoSize = true;
            lblEndDate.Location = new Point(393, 240);
            lblEndDate.Margin = new Padding(3, 0, 3, 0);
            lblEndDate.Name = "lblEndDate";
            lblEndDate.Size = new Size(86, 15);
            lblEndDate.TabIndex = 19;
            lblEndDate.Text = "New window end:";
            // 
            // dtpEndDate
            // 
            dtpEndDate.CustomFormat = "yyyy-MM-dd";
            dtpEndDate.Format = DateTimePickerFormat.Custom;
            dtpEndDate.Location = new Point(479, 234);
            dtpEndDate.Margin = new Padding(3, 5, 3, 5);
            dtpEndDate.Name = "dtpEndDate";
            dtpEndDate.Size = new Size(100, 23);
            dtpEndDate.TabIndex = 20;
            // 
            // dtpEndTime
            // 
            dtpEndTime.Format = DateTimePickerFormat.Time;
            dtpEndTime.Location = new Point(585, 234);
            dtpEndTime.Margin = new Padding(3, 5, 3, 5);
            dtpEndTime.Name = "dtpEndTime";
            dtpEndTime.ShowUpDown = true;
            dtpEndTime.Size = new Size(70, 23);
            dtpEndTime.TabIndex = 21;
            // 
            // chkShowLegend
            // 
            chkShowLegend.AutoSize = true;
            chkShowLegend.Checked = true;
            chkShowLegend.CheckState = CheckState.Checked;
            chkShowLegend.Location = new Point(22, 280);
            chkShowLegend.Margin = new Padding(3, 5, 3, 5);
            chkShowLegend.Name = "chkShowLegend";
            chkShowLegend.Size = new Size(111, 19);
            chkShowLegend.TabIndex = 22;
            chkShowLegend.Text = "Show chart legend";
            chkShowLegend.UseVisualStyleBackColor = true;
            // 
            // chkShowDataLabels
            // 
            chkShowDataLabels.AutoSize = true;
            chkShowDataLabels.Location = new Point(160, 280);
            chkShowDataLabels.Margin = new Padding(3, 5, 3, 5);
            chkShowDataLabels.Name = "chkShowDataLabels";
            chkShowDataLabels.Size = new Size(124, 19);
            chkShowDataLabels.TabIndex = 23;
            chkShowDataLabels.Text = "Show fragment labels";
            chkShowDataLabels.UseVisualStyleBackColor = true;
            // 
            // chkShowGrid
            // 
            chkShowGrid.AutoSize = true;
            chkShowGrid.Checked = true;
            chkShowGrid.CheckState = CheckState.Checked;
            chkShowGrid.Location = new Point(318, 280);
            chkShowGrid.Margin = new Padding(3, 5, 3, 5);
            chkShowGrid.Name = "chkShowGrid";
            chkShowGrid.Size = new Size(80, 19);
            chkShowGrid.TabIndex = 24;
            chkShowGrid.Text = "Show grid";
            chkShowGrid.UseVisualStyleBackColor = true;
            // 
            // chkStackedView
            // 
            chkStackedView.AutoSize = true;
            chkStackedView.Location = new Point(22, 303);
            chkStackedView.Margin = new Padding(3, 5, 3, 5);
            chkStackedView.Name = "chkStackedView";
            chkStackedView.Size = new Size(89, 19);
            chkStackedView.TabIndex = 25;
            chkStackedView.Text = "Stacked view";
            chkStackedView.UseVisualStyleBackColor = true;
            // 
            // chkShowDomainOnly
            // 
            chkShowDomainOnly.AutoSize = true;
            chkShowDomainOnly.Location = new Point(160, 303);
            chkShowDomainOnly.Margin = new Padding(3, 5, 3, 5);
            chkShowDomainOnly.Name = "chkShowDomainOnly";
            chkShowDomainOnly.Size = new Size(120, 19);
            chkShowDomainOnly.TabIndex = 26;
            chkShowDomainOnly.Text = "Show Domain Only";
            chkShowDomainOnly.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            btnApply.DialogResult = DialogResult.OK;
            btnApply.Location = new Point(263, 339);
            btnApply.Margin = new Padding(3, 5, 3, 5);
            btnApply.Name = "btnApply";
            btnApply.Size = new Size(88, 24);
            btnApply.TabIndex = 27;
            btnApply.Text = "Apply";
            btnApply.UseVisualStyleBackColor = true;
            // 
            // btnReset
            // 
            btnReset.Location = new Point(361, 339);
            btnReset.Margin = new Padding(3, 5, 3, 5);
            btnReset.Name = "btnReset";
            btnReset.Size = new Size(88, 24);
            btnReset.TabIndex = 28;
            btnReset.Text = "Reset";
            btnReset.UseVisualStyleBackColor = true;
            btnReset.Click += btnReset_Click;
            // 
            // btnExport
            // 
            btnExport.Location = new Point(460, 339);
            btnExport.Margin = new Padding(3, 5, 3, 5);
            btnExport.Name = "btnExport";
            btnExport.Size = new Size(88, 24);
            btnExport.TabIndex = 29;
            btnExport.Text = "Export";
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += btnExport_Click;
            // 
            // btnClose
            // 
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(557, 339);
            btnClose.Margin = new Padding(3, 5, 3, 5);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(85, 24);
            btnClose.TabIndex = 30;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // btnManageCategories
            // 
            btnManageCategories.Location = new Point(22, 339);
            btnManageCategories.Margin = new Padding(3, 5, 3, 5);
            btnManageCategories.Name = "btnManageCategories";
            btnManageCategories.Size = new Size(94, 24);
            btnManageCategories.TabIndex = 31;
            btnManageCategories.Text = "Categories...";
            btnManageCategories.UseVisualStyleBackColor = true;
            btnManageCategories.Click += btnManageCategories_Click;
            // 
            // lblStatus
            // 
            lblStatus.AutoSize = true;
            lblStatus.Location = new Point(131, 343);
            lblStatus.Margin = new Padding(3, 0, 3, 0);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(12, 15);
            lblStatus.TabIndex = 32;
            lblStatus.Text = " ";
            // 
            // frmTimelineDetail
            // 
            AcceptButton = btnApply;
            CancelButton = btnClose;
            ClientSize = new Size(664, 372);
            Controls.Add(lblStatus);
            Controls.Add(btnManageCategories);
            Controls.Add(btnClose);
            Controls.Add(btnExport);
            Controls.Add(btnReset);
            Controls.Add(btnApply);
            Controls.Add(chkShowDomainOnly);
            Controls.Add(chkStackedView);
            Controls.Add(chkShowGrid);
            Controls.Add(chkShowDataLabels);
            Controls.Add(chkShowLegend);
            Controls.Add(dtpEndTime);
            Controls.Add(dtpEndDate);
            Controls.Add(lblEndDate);
            Controls.Add(dtpStartTime);
            Controls.Add(dtpStartDate);
            Controls.Add(lblStartDate);
            Controls.Add(btnInvertSelection);
            Controls.Add(btnDeselectAll);
            Controls.Add(btnSelectAll);
            Controls.Add(lblSearchIcon);
            Controls.Add(txtSearch);
            Controls.Add(clbProcesses);
            pnlViewMode.Controls.Add(rbViewIndividual);
            pnlViewMode.Controls.Add(rbViewCategorized);
            Controls.Add(pnlViewMode);
            Controls.Add(rbCombined);
            Controls.Add(rbWebsites);
            Controls.Add(rbApplications);
            MinimumSize = new Size(680, 407);
            Name = "frmTimelineDetail";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Timeline Filters";
            ResumeLayout(false);
            PerformLayout();
        }

        private RadioButton rbApplications;
        private RadioButton rbWebsites;
        private RadioButton rbCombined;
        private RadioButton rbViewCategorized;
        private RadioButton rbViewIndividual;
        private Panel pnlViewMode;
        private CheckedListBox clbProcesses;
        private TextBox txtSearch;
        private Label lblSearchIcon;
        private Button btnSelectAll;
        private Button btnDeselectAll;
        private Button btnInvertSelection;
        private Label lblStartDate;
        private DateTimePicker dtpStartTime;
        private Label lblEndDate;
        private DateTimePicker dtpEndDate;
        private DateTimePicker dtpEndTime;
        private CheckBox chkShowLegend;
        private CheckBox chkShowDataLabels;
        private CheckBox chkShowGrid;
        private CheckBox chkStackedView;
        private CheckBox chkShowDomainOnly;
        private Button btnApply;
        private Button btnReset;
        private Button btnExport;
        private Button btnClose;
        private Button btnManageCategories;
        private Label lblStatus;
        private ToolTip toolTip1;
    }
}
