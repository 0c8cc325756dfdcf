namespace SeldeTro
{
    partial class ucDomainTab
    {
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
            sfdgvDomain = new Syncfusion.WinForms.DataGrid.SfDataGrid();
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
            SuspendLayout();
            sfdgvDomain.Name = "sfdgvDomain";
            sfdgvDomain.Dock = DockStyle.Fill;
            sfdgvDomain.AllowEditing = false;
            pnlDataGrid.Dock = DockStyle.Fill;
            pnlDataGrid.Controls.Add(sfdgvDomain);
            pictureBox1.Size = new Size(24, 24);
            txtFilter.Name = "txtFilter";
            txtFilter.Width = 240;
            lblFilterStatus.AutoSize = true;
            flpFilter.Dock = DockStyle.Fill;
            flpFilter.Controls.AddRange(new Control[] { pictureBox1, txtFilter, lblFilterStatus });
            pnlFilter.Dock = DockStyle.Top;
            pnlFilter.Height = 36;
            pnlFilter.Controls.Add(flpFilter);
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
            pnlSearch.Controls.Add(flpSearch);
            pnlSearch.Controls.Add(lblSearchValidation);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Controls.Add(pnlDataGrid);
            pnlMain.Controls.Add(pnlFilter);
            pnlMain.Controls.Add(pnlSearch);
            Controls.Add(pnlMain);
            Name = "ucDomainTab";
            Size = new Size(1100, 650);
            ResumeLayout(false);
        }
    }
}
