using SeldeTro.Localization;

namespace SeldeTro;

partial class ucWebsiteTab
{
	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null!;
	private Panel pnlMain = null!;
	private Panel pnlDataGrid = null!;
	// Lazy-loading overlay (non-blocking)
	private Panel _gridLoadingOverlay = null!;
	private Syncfusion.WinForms.DataGrid.SfDataGrid sfdgvWebsite = null!;
	private Panel pnlFilter = null!;
	private Panel pnlSearch = null!;
	private FlowLayoutPanel flpSearch = null!;
		private DateTimePicker dtStartDate = null!;
		private DateTimePicker dtEndDate = null!;
		private Label lblSearchValidation = null!;
	private FlowLayoutPanel flpFilter = null!;
	private PictureBox pictureBox1 = null!;
	private TextBox txtFilter = null!;
	private Label lblFilterStatus = null!;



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
			pnlMain = new Panel();
		
			dtStartDate = new DateTimePicker();
			dtEndDate = new DateTimePicker();
			lblSearchValidation = new Label();
			pnlDataGrid = new Panel();
		sfdgvWebsite = new Syncfusion.WinForms.DataGrid.SfDataGrid();
		pnlFilter = new Panel();
		flpFilter = new FlowLayoutPanel();
		pictureBox1 = new PictureBox();
		txtFilter = new TextBox();
		lblFilterStatus = new Label();
		((System.ComponentModel.ISupportInitialize)sfdgvWebsite).BeginInit();
		pnlDataGrid.SuspendLayout();
		pnlFilter.SuspendLayout();
		flpFilter.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
		
		pnlSearch = new Panel();
		flpSearch = new FlowLayoutPanel();
		pnlSearch.SuspendLayout();
		flpSearch.SuspendLayout();
		
		_gridLoadingOverlay = new Panel();
		pnlMain.SuspendLayout();
		SuspendLayout();
		// 
		// pnlMain
		// 
		pnlMain.BackColor = Color.FromArgb(192, 0, 0);
		pnlMain.Controls.Add(pnlDataGrid);
		pnlMain.Controls.Add(pnlFilter);
		pnlMain.Dock = DockStyle.Fill;
		pnlMain.Location = new Point(1, 0);
		pnlMain.Margin = new Padding(0);
		pnlMain.Name = "pnlMain";
		pnlMain.Size = new Size(1152, 649);
		pnlMain.TabIndex = 2;

		// _gridLoadingOverlay
		_gridLoadingOverlay = new Panel();
		_gridLoadingOverlay.Dock = DockStyle.Fill;
		_gridLoadingOverlay.BackColor = Color.FromArgb(240, 240, 240);
		_gridLoadingOverlay.Visible = false;
		_gridLoadingOverlay.Name = "pnlGridLoadingOverlay";
		
		// 
		// pnlDataGrid
		// 
		pnlDataGrid.Controls.Add(sfdgvWebsite);
		pnlDataGrid.Controls.Add(pnlSearch);
		pnlDataGrid.Dock = DockStyle.Fill;
		pnlDataGrid.Location = new Point(0, 42);
		pnlDataGrid.Margin = new Padding(0);
		pnlDataGrid.Name = "pnlDataGrid";
		pnlDataGrid.Size = new Size(1152, 607);
		pnlDataGrid.TabIndex = 1;
		// 
		// sfdgvWebsite

		// 
		sfdgvWebsite.AccessibleName = "Table";
		sfdgvWebsite.AllowEditing = false;
		sfdgvWebsite.AllowGrouping = true;
		sfdgvWebsite.AllowResizingColumns = true;
		sfdgvWebsite.AllowResizingHiddenColumns = true;
		sfdgvWebsite.AllowSelectionOnMouseDown = true;
		sfdgvWebsite.AllowTriStateSorting = true;
		sfdgvWebsite.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
		sfdgvWebsite.DetailsViewPadding = new Padding(50, 0, 0, 0);
		sfdgvWebsite.Dock = DockStyle.Fill;
		sfdgvWebsite.Font = new Font("Segoe UI", 10.8F);
		sfdgvWebsite.HeaderRowHeight = 35;
		sfdgvWebsite.Location = new Point(0, 0);
		sfdgvWebsite.Margin = new Padding(4);
		sfdgvWebsite.Name = "sfdgvWebsite";
		sfdgvWebsite.PasteOption = Syncfusion.WinForms.DataGrid.Enums.PasteOptions.Values;
		sfdgvWebsite.PreviewRowHeight = 60;
		sfdgvWebsite.RowHeight = 35;
		// Set base style information for grid
		Syncfusion.WinForms.DataGrid.Styles.GridBordersInfo gridBorderInfo1 = new Syncfusion.WinForms.DataGrid.Styles.GridBordersInfo();
		sfdgvWebsite.Style.CellStyle.Borders = gridBorderInfo1;
		sfdgvWebsite.Style.CellStyle.Font.Bold = true;
		sfdgvWebsite.Style.CellStyle.Font.Italic = false;
		sfdgvWebsite.Style.CellStyle.Font.Size = 10.8F;
		sfdgvWebsite.Style.CellStyle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
		// Set checkBox style information for grid
		sfdgvWebsite.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
		sfdgvWebsite.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
		sfdgvWebsite.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
		// Set current cell information for grid
		sfdgvWebsite.Style.CurrentCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
		// Set header style information for grid
		sfdgvWebsite.Style.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
		Syncfusion.WinForms.DataGrid.Styles.GridBordersInfo gridBorderInfo2 = new Syncfusion.WinForms.DataGrid.Styles.GridBordersInfo();
		sfdgvWebsite.Style.HeaderStyle.Borders = gridBorderInfo2;
		sfdgvWebsite.Style.HeaderStyle.Font.Bold = true;
		sfdgvWebsite.Style.HeaderStyle.Font.Italic = false;
		sfdgvWebsite.Style.HeaderStyle.TextColor = System.Drawing.Color.White;
		// Set hyperlink style information for grid
		sfdgvWebsite.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
		sfdgvWebsite.TabIndex = 0;
		// 
		// pnlFilter
		// 
		pnlFilter.BackColor = Color.FromArgb(220, 220, 220);
		pnlFilter.BorderStyle = BorderStyle.FixedSingle;
		pnlFilter.Controls.Add(flpFilter);
		pnlFilter.Dock = DockStyle.Top;
		pnlFilter.Location = new Point(0, 0);
		pnlFilter.Margin = new Padding(0);
		pnlFilter.Name = "pnlFilter";
		pnlFilter.Size = new Size(1152, 42);
		pnlFilter.TabIndex = 0;
		// 
		// flpFilter
		// 
		flpFilter.AutoSize = true;
		flpFilter.Controls.Add(pictureBox1);
		flpFilter.Controls.Add(txtFilter);
		flpFilter.Controls.Add(lblFilterStatus);
		flpFilter.Dock = DockStyle.Left;
		flpFilter.Location = new Point(0, 0);
		flpFilter.Margin = new Padding(0);
		flpFilter.Name = "flpFilter";
		flpFilter.Padding = new Padding(5, 0, 0, 0);
		flpFilter.Size = new Size(410, 42);
		flpFilter.TabIndex = 0;
		// 
		// pictureBox1

		// 
		pictureBox1.BackgroundImage = Properties.Resources.icon_search_32;
		pictureBox1.BackgroundImageLayout = ImageLayout.Center;
		pictureBox1.BorderStyle = BorderStyle.FixedSingle;
		pictureBox1.Location = new Point(5, 5);
		pictureBox1.Margin = new Padding(0);
		pictureBox1.Name = "pictureBox1";
		pictureBox1.Size = new Size(35, 30);
		pictureBox1.TabIndex = 0;
		pictureBox1.TabStop = false;

		// 
		// txtFilter
		// 
		txtFilter.Location = new Point(39, 2);
		txtFilter.Margin = new Padding(0);
		txtFilter.Name = "txtFilter";
		txtFilter.BorderStyle = BorderStyle.None;
		txtFilter.AcceptsReturn = false;
		txtFilter.AcceptsTab = false;
		txtFilter.Multiline = false;
		txtFilter.Size = new Size(350, 38);
		txtFilter.TextAlign = HorizontalAlignment.Left;
		txtFilter.Padding = new Padding(10, 5, 10, 5);
		txtFilter.BackColor = Color.White;
		txtFilter.Font = new Font("Segoe UI", 10F);
		txtFilter.TabIndex = 1;
		txtFilter.TextChanged += others_TextChanged;
		txtFilter.Enter += (s, e) => {
			if (txtFilter.Text == L.Get("Type something to filter..."))
			{
				txtFilter.Clear();
				txtFilter.ForeColor = Color.FromArgb(64, 64, 64);
			}
		};
		txtFilter.Leave += (s, e) => {
			if (string.IsNullOrWhiteSpace(txtFilter.Text))
			{
				txtFilter.Text = L.Get("Type something to filter...");
				txtFilter.ForeColor = Color.FromArgb(128, 128, 128);
			}
		};
		txtFilter.TextChanged += (s, e) => {
			if (txtFilter.Text != L.Get("Type something to filter...") && !string.IsNullOrWhiteSpace(txtFilter.Text))
			{
				txtFilter.ForeColor = Color.FromArgb(64, 64, 64);
			}
		};

		// lblFilterStatus (displays filter results count)

		// Search panel controls (start/end date/time)
		// 

		dtStartDate.Format = DateTimePickerFormat.Custom;
		dtStartDate.CustomFormat = "yyyy/MM/dd HH:mm";
		dtStartDate.Location = new Point(3, 2);
		dtStartDate.Margin = new Padding(0);
		dtStartDate.Name = "dtStartDate";
		dtStartDate.ShowCheckBox = true;
		dtStartDate.Size = new Size(200, 23);
		dtStartDate.TabIndex = 0;
		dtStartDate.Checked = false;
		dtEndDate.ShowCheckBox = true;
		dtEndDate.Checked = false;
		// 

		dtStartDate.Leave += (s, e) =>
		{
			if (dtStartDate.Checked)
			{
				var start = dtStartDate.Value;
				var end = dtEndDate.Checked ? dtEndDate.Value : DateTime.Now;
				ValidateDateRange(start, end, lblSearchValidation);
			}
		};

	dtStartDate.ValueChanged += (s, e) =>
		{
			// keep end >= start when both provided
			
			if (dtStartDate.Checked && dtEndDate.Checked && dtEndDate.Value < dtStartDate.Value)
			{
				dtEndDate.Value = dtStartDate.Value;
			}
			// An unticked end means now (as on Leave); an unticked start takes the end
			var end = dtEndDate.Checked ? dtEndDate.Value : DateTime.Now;
			var start = dtStartDate.Checked ? dtStartDate.Value : end;
			ValidateDateRange(start, end, lblSearchValidation);
		};

		lblSearchValidation.Dock = DockStyle.Top;
		lblSearchValidation.ForeColor = System.Drawing.Color.DarkRed;
		lblSearchValidation.Text = "";
	
		lblFilterStatus.AutoSize = true;
		lblFilterStatus.Font = new Font("Segoe UI", 9F);
		lblFilterStatus.ForeColor = Color.FromArgb(64, 64, 64);
		lblFilterStatus.Location = new Point(379, 11);
		lblFilterStatus.Margin = new Padding(0);
		lblFilterStatus.Name = "lblFilterStatus";
		lblFilterStatus.Size = new Size(0, 15);
		lblFilterStatus.TextAlign = ContentAlignment.MiddleLeft;
		lblFilterStatus.TabIndex = 2;
		lblFilterStatus.Visible = false;


		// 
		// ucWebsiteTab
		// 
		AutoScaleDimensions = new SizeF(7F, 15F);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(pnlMain);
		Margin = new Padding(2, 1, 2, 1);
		Name = "ucWebsiteTab";
		Size = new Size(1153, 649);
		flpSearch.Dock = DockStyle.Right;
		flpSearch.Location = new Point(752, 0);
		flpSearch.Margin = new Padding(0);
		flpSearch.Name = "flpSearch";
		flpSearch.Padding = new Padding(5, 0, 5, 0);
		flpSearch.Size = new Size(400, 42);
		flpSearch.TabIndex = 1;
	
		flpSearch.WrapContents = false;
		flpSearch.Controls.Add(dtStartDate);
		flpSearch.Controls.Add(dtEndDate);
		
		((System.ComponentModel.ISupportInitialize)sfdgvWebsite).EndInit();
		pnlDataGrid.ResumeLayout(false);
		pnlFilter.ResumeLayout(false);
		pnlFilter.PerformLayout();
		flpFilter.ResumeLayout(false);
		flpFilter.PerformLayout();
		((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
		pnlFilter.ResumeLayout(false);
		pnlFilter.PerformLayout();
		flpSearch.ResumeLayout(false);
		flpSearch.PerformLayout();
		pnlSearch.ResumeLayout(false);
		pnlSearch.PerformLayout();
		
		pnlMain.ResumeLayout(false);
		pnlSearch.Controls.Add(flpSearch);
		pnlSearch.Controls.Add(lblSearchValidation);
		pnlSearch.Dock = DockStyle.Top;
		pnlSearch.BackColor = Color.Transparent;
		pnlSearch.BorderStyle = BorderStyle.FixedSingle;
		pnlSearch.Height = 42;
		pnlSearch.TabIndex = 2;
		ResumeLayout(false);
		PerformLayout();
	}

	#endregion
}
