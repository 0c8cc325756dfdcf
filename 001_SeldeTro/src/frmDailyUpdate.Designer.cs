namespace SeldeTro
{
    partial class frmDailyUpdate
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tableLayoutPanel1 = new TableLayoutPanel();
            lblTitle = new Label();
            lblTodaysUpdate = new Label();
            txtTodaysUpdate = new TextBox();
            lblCharCountUpdate = new Label();
            lblMessageToManager = new Label();
            txtMessageToManager = new TextBox();
            lblCharCountMessage = new Label();
            lblAchievement = new Label();
            panelAchievement = new Panel();
            rbNotSet = new RadioButton();
            rbNo = new RadioButton();
            rbYes = new RadioButton();
            lblLastUpdated = new Label();
            panelButtons = new Panel();
            btnCancel = new Button();
            btnSave = new Button();
            tableLayoutPanel1.SuspendLayout();
            panelAchievement.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(lblTitle, 0, 0);
            tableLayoutPanel1.Controls.Add(lblTodaysUpdate, 0, 1);
            tableLayoutPanel1.Controls.Add(txtTodaysUpdate, 0, 2);
            tableLayoutPanel1.Controls.Add(lblCharCountUpdate, 0, 3);
            tableLayoutPanel1.Controls.Add(lblMessageToManager, 0, 4);
            tableLayoutPanel1.Controls.Add(txtMessageToManager, 0, 5);
            tableLayoutPanel1.Controls.Add(lblCharCountMessage, 0, 6);
            tableLayoutPanel1.Controls.Add(lblAchievement, 0, 7);
            tableLayoutPanel1.Controls.Add(panelAchievement, 0, 8);
            tableLayoutPanel1.Controls.Add(lblLastUpdated, 0, 9);
            tableLayoutPanel1.Controls.Add(panelButtons, 0, 10);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new Padding(12);
            tableLayoutPanel1.RowCount = 11;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 44F));
            tableLayoutPanel1.TabIndex = 0;
            // 
            // lblTitle
            // 
            lblTitle.Dock = DockStyle.Fill;
            lblTitle.Font = new Font("Segoe UI", 13F, FontStyle.Bold);
            lblTitle.Name = "lblTitle";
            lblTitle.Text = "Today's task";
            lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTodaysUpdate
            // 
            lblTodaysUpdate.Dock = DockStyle.Fill;
            lblTodaysUpdate.Name = "lblTodaysUpdate";
            lblTodaysUpdate.Text = "What did you do today?";
            lblTodaysUpdate.TextAlign = ContentAlignment.BottomLeft;
            // 
            // txtTodaysUpdate
            // 
            txtTodaysUpdate.Dock = DockStyle.Fill;
            txtTodaysUpdate.MaxLength = 2000;
            txtTodaysUpdate.Multiline = true;
            txtTodaysUpdate.Name = "txtTodaysUpdate";
            txtTodaysUpdate.ScrollBars = ScrollBars.Vertical;
            txtTodaysUpdate.TabIndex = 0;
            txtTodaysUpdate.TextChanged += txtTodaysUpdate_TextChanged;
            // 
            // lblCharCountUpdate
            // 
            lblCharCountUpdate.Dock = DockStyle.Fill;
            lblCharCountUpdate.ForeColor = Color.Gray;
            lblCharCountUpdate.Name = "lblCharCountUpdate";
            lblCharCountUpdate.Text = "0 / 2000";
            lblCharCountUpdate.TextAlign = ContentAlignment.TopRight;
            // 
            // lblMessageToManager
            // 
            lblMessageToManager.Dock = DockStyle.Fill;
            lblMessageToManager.Name = "lblMessageToManager";
            lblMessageToManager.Text = "Note to your manager (optional)";
            lblMessageToManager.TextAlign = ContentAlignment.BottomLeft;
            // 
            // txtMessageToManager
            // 
            txtMessageToManager.Dock = DockStyle.Fill;
            txtMessageToManager.MaxLength = 500;
            txtMessageToManager.Multiline = true;
            txtMessageToManager.Name = "txtMessageToManager";
            txtMessageToManager.ScrollBars = ScrollBars.Vertical;
            txtMessageToManager.TabIndex = 1;
            txtMessageToManager.TextChanged += txtMessageToManager_TextChanged;
            // 
            // lblCharCountMessage
            // 
            lblCharCountMessage.Dock = DockStyle.Fill;
            lblCharCountMessage.ForeColor = Color.Gray;
            lblCharCountMessage.Name = "lblCharCountMessage";
            lblCharCountMessage.Text = "0 / 500";
            lblCharCountMessage.TextAlign = ContentAlignment.TopRight;
            // 
            // lblAchievement
            // 
            lblAchievement.Dock = DockStyle.Fill;
            lblAchievement.Name = "lblAchievement";
            lblAchievement.Text = "Did you meet today's goals?";
            lblAchievement.TextAlign = ContentAlignment.BottomLeft;
            // 
            // panelAchievement
            // 
            panelAchievement.Controls.Add(rbYes);
            panelAchievement.Controls.Add(rbNo);
            panelAchievement.Controls.Add(rbNotSet);
            panelAchievement.Dock = DockStyle.Fill;
            panelAchievement.Name = "panelAchievement";
            // 
            // rbNotSet
            // 
            rbNotSet.Dock = DockStyle.Left;
            rbNotSet.Width = 100;
            rbNotSet.Name = "rbNotSet";
            rbNotSet.TabIndex = 2;
            rbNotSet.Text = "Not set";
            // 
            // rbNo
            // 
            rbNo.Dock = DockStyle.Left;
            rbNo.Width = 100;
            rbNo.Name = "rbNo";
            rbNo.TabIndex = 3;
            rbNo.Text = "No";
            // 
            // rbYes
            // 
            rbYes.Dock = DockStyle.Left;
            rbYes.Width = 100;
            rbYes.Name = "rbYes";
            rbYes.TabIndex = 4;
            rbYes.Text = "Yes";
            // 
            // lblLastUpdated
            // 
            lblLastUpdated.Dock = DockStyle.Fill;
            lblLastUpdated.ForeColor = Color.Gray;
            lblLastUpdated.Name = "lblLastUpdated";
            lblLastUpdated.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(btnCancel);
            panelButtons.Controls.Add(btnSave);
            panelButtons.Dock = DockStyle.Fill;
            panelButtons.Name = "panelButtons";
            panelButtons.Padding = new Padding(0, 6, 0, 6);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Dock = DockStyle.Right;
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 32);
            btnCancel.TabIndex = 6;
            btnCancel.Text = "Cancel";
            btnCancel.Click += btnCancel_Click;
            // 
            // btnSave
            // 
            btnSave.Dock = DockStyle.Right;
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(100, 32);
            btnSave.TabIndex = 5;
            btnSave.Text = "Save";
            btnSave.Click += btnSave_Click;
            // 
            // frmDailyUpdate
            // 
            CancelButton = btnCancel;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(468, 520);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmDailyUpdate";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Today's task";
            tableLayoutPanel1.ResumeLayout(false);
            panelAchievement.ResumeLayout(false);
            panelAchievement.PerformLayout();
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
