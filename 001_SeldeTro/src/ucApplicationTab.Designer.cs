namespace SeldeTro
{
    partial class ucApplicationTab
    {
        private System.ComponentModel.IContainer components = null;
        private SeldeTro.BusinessLogic.User _user;
        private DateTime dtStart = DateTime.Today;
        private DateTime dtEnd = DateTime.Today;
        private string filterText = string.Empty;
        private int _loadSeq;
        private System.Windows.Forms.Control _chromeHost;
        private dynamic _chrome;
        private Panel _gridLoadingOverlay;

        private Panel pnlMain;
        private Panel pnlDataGrid;
        private Syncfusion.WinForms.DataGrid.SfDataGrid sfdgApplicationWithoutRestriction;
        private Syncfusion.WinForms.DataGrid.SfDataGrid sfdgApplicationWithRestriction;
        private Panel pnlFilter;
        private FlowLayoutPanel flpFilter;
        private PictureBox pictureBox1;
        private TextBox txtFilter;
        private Label lblFilterStatus;
        private Panel pnlSearch;
        private Label lblSearchValidation;
        private FlowLayoutPanel flpSearch;
        private DateTimePicker dtStartDate;
        private DateTimePicker dtEndDate;
        private Button btnSearch;
        private Button Application_whitelist;
        private Button Application_nonWhitelist;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            pnlMain = new Panel();
            pnlDataGrid = new Panel();
            sfdgApplicationWithoutRestriction = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            sfdgApplicationWithRestriction = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            pnlFilter = new Panel();
            flpFilter = new FlowLayoutPanel();
            pictureBox1 = new PictureBox();
            txtFilter = new TextBox();
            lblFilterStatus = new Label();
            pnlSearch = new Panel();
            lblSearchValidation = new Label();
            flpSearch = new FlowLayoutPanel();
            dtStartDate = new DateTimePicker();
            dtEndDate = new DateTimePicker();
            btnSearch = new Button();
            Application_whitelist = new Button();
            Application_nonWhitelist = new Button();
            SuspendLayout();
            // grids: the unrestricted (whitelist) one shows first
            sfdgApplicationWithoutRestriction.Name = "sfdgApplicationWithoutRestriction";
            sfdgApplicationWithoutRestriction.Dock = DockStyle.Fill;
            sfdgApplicationWithoutRestriction.AllowEditing = false;
            sfdgApplicationWithRestriction.Name = "sfdgApplicationWithRestriction";
            sfdgApplicationWithRestriction.Dock = DockStyle.Fill;
            sfdgApplicationWithRestriction.AllowEditing = false;
            sfdgApplicationWithRestriction.Visible = false;
            pnlDataGrid.Dock = DockStyle.Fill;
            pnlDataGrid.Controls.Add(sfdgApplicationWithoutRestriction);
            pnlDataGrid.Controls.Add(sfdgApplicationWithRestriction);
            // list switch and filter row
            Application_whitelist.Name = "Application_whitelist";
            Application_whitelist.AutoSize = true;
            Application_whitelist.FlatStyle = FlatStyle.Flat;
            Application_whitelist.Click += Application_whitelist_Click;
            Application_nonWhitelist.Name = "Application_nonWhitelist";
            Application_nonWhitelist.AutoSize = true;
            Application_nonWhitelist.FlatStyle = FlatStyle.Flat;
            Application_nonWhitelist.Click += Application_nonWhitelist_Click;
            pictureBox1.Size = new Size(24, 24);
            txtFilter.Name = "txtFilter";
            txtFilter.Width = 240;
            lblFilterStatus.AutoSize = true;
            flpFilter.Dock = DockStyle.Fill;
            flpFilter.Controls.AddRange(new Control[] { Application_whitelist, Application_nonWhitelist, pictureBox1, txtFilter, lblFilterStatus });
            pnlFilter.Dock = DockStyle.Top;
            pnlFilter.Height = 40;
            pnlFilter.Controls.Add(flpFilter);
            // search row
            dtStartDate.Format = DateTimePickerFormat.Short;
            dtEndDate.Format = DateTimePickerFormat.Short;
            btnSearch.Text = "Search";
            btnSearch.AutoSize = true;
            flpSearch.Dock = DockStyle.Fill;
            flpSearch.Controls.AddRange(new Control[] { dtStartDate, dtEndDate, btnSearch });
            lblSearchValidation.Dock = DockStyle.Right;
            lblSearchValidation.AutoSize = true;
            lblSearchValidation.ForeColor = Color.Red;
            lblSearchValidation.Visible = false;
            pnlSearch.Dock = DockStyle.Top;
            pnlSearch.Height = 36;
            pnlSearch.Visible = false;
            pnlSearch.Controls.Add(flpSearch);
            pnlSearch.Controls.Add(lblSearchValidation);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Controls.Add(pnlDataGrid);
            pnlMain.Controls.Add(pnlFilter);
            pnlMain.Controls.Add(pnlSearch);
            Controls.Add(pnlMain);
            Name = "ucApplicationTab";
            Size = new Size(1100, 650);
            ResumeLayout(false);
        }
    }
}
