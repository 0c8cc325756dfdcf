namespace SeldeTro
{
    partial class ucScreenshotTab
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
            pnlListView = new Panel();
            lvScreenshot = new ListView();
            imglstScreenshot = new ImageList(components);
            pnlFilter = new Panel();
            flpFilter = new FlowLayoutPanel();
            pictureBox1 = new PictureBox();
            txtFilter = new TextBox();
            lblFilterStatus = new Label();
            pnlSearch = new Panel();
            lblSearchValidation = new Label();
            flpSearch = new FlowLayoutPanel();
            dtStartDate = new DateTimePicker();
            label1 = new Label();
            dtEndDate = new DateTimePicker();
            btnSearch = new Button();
            pnlPagination = new Panel();
            flpPagination = new FlowLayoutPanel();
            btnFirst = new Button();
            btnPrevious = new Button();
            lblPageInfo = new Label();
            btnNext = new Button();
            btnLast = new Button();
            SuspendLayout();
            // search row: date range and Search
            dtStartDate.Format = DateTimePickerFormat.Short;
            dtStartDate.Width = 120;
            label1.AutoSize = true;
            label1.Text = "to";
            dtEndDate.Format = DateTimePickerFormat.Short;
            dtEndDate.Width = 120;
            btnSearch.Text = "Search";
            btnSearch.AutoSize = true;
            flpSearch.Dock = DockStyle.Fill;
            flpSearch.Controls.AddRange(new Control[] { dtStartDate, label1, dtEndDate, btnSearch });
            lblSearchValidation.Dock = DockStyle.Right;
            lblSearchValidation.AutoSize = true;
            lblSearchValidation.ForeColor = Color.Red;
            lblSearchValidation.Visible = false;
            pnlSearch.Dock = DockStyle.Top;
            pnlSearch.Height = 36;
            pnlSearch.Controls.Add(flpSearch);
            pnlSearch.Controls.Add(lblSearchValidation);
            // filter row
            pictureBox1.Size = new Size(24, 24);
            txtFilter.Width = 240;
            lblFilterStatus.AutoSize = true;
            flpFilter.Dock = DockStyle.Fill;
            flpFilter.Controls.AddRange(new Control[] { pictureBox1, txtFilter, lblFilterStatus });
            pnlFilter.Dock = DockStyle.Top;
            pnlFilter.Height = 36;
            pnlFilter.Controls.Add(flpFilter);
            // list
            imglstScreenshot.ImageSize = new Size(160, 90);
            lvScreenshot.Dock = DockStyle.Fill;
            lvScreenshot.LargeImageList = imglstScreenshot;
            pnlListView.Dock = DockStyle.Fill;
            pnlListView.Controls.Add(lvScreenshot);
            // pager
            btnFirst.Text = "<<";
            btnPrevious.Text = "<";
            btnNext.Text = ">";
            btnLast.Text = ">>";
            foreach (var b in new[] { btnFirst, btnPrevious, btnNext, btnLast })
            {
                b.AutoSize = true;
                b.FlatStyle = FlatStyle.Flat;
            }
            lblPageInfo.AutoSize = true;
            lblPageInfo.Padding = new Padding(6);
            btnFirst.Click += btnFirst_Click;
            btnPrevious.Click += btnPrevious_Click;
            btnNext.Click += btnNext_Click;
            btnLast.Click += btnLast_Click;
            flpPagination.Dock = DockStyle.Fill;
            flpPagination.Controls.AddRange(new Control[] { btnFirst, btnPrevious, lblPageInfo, btnNext, btnLast });
            pnlPagination.Dock = DockStyle.Bottom;
            pnlPagination.Height = 40;
            pnlPagination.Controls.Add(flpPagination);
            // main
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Controls.Add(pnlListView);
            pnlMain.Controls.Add(pnlPagination);
            pnlMain.Controls.Add(pnlFilter);
            pnlMain.Controls.Add(pnlSearch);
            Controls.Add(pnlMain);
            Name = "ucScreenshotTab";
            Size = new Size(1100, 650);
            ResumeLayout(false);
        }
    }
}
