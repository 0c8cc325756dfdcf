using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    partial class ucOffer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            tblRootLayout = new TableLayoutPanel();
            pnlLeft = new Panel();
            flpLeftContent = new FlowLayoutPanel();
            lblAppName = new Label();
            lblAppTagline = new Label();
            lblBenefitsHeading = new Label();
            flpBenefits = new FlowLayoutPanel();
            lblTaglineBottom = new Label();
            pnlRight = new Panel();
            flpRightContent = new FlowLayoutPanel();
            lblUpgradeHeading = new Label();
            lblUpgradeSubtitle = new Label();
            pnlSpacing1 = new Panel();
            btnBuyNow = new Button();
            pnlDivider = new Panel();
            lblHaveKey = new Label();
            flpActivateRow = new FlowLayoutPanel();
            txtbxOneTimeLicense = new TextBox();
            lblLicenseStatus = new Label();
            btnActivateOneTimeLicense = new Button();
            pbBusy = new PictureBox();
            tblRootLayout.SuspendLayout();
            pnlLeft.SuspendLayout();
            flpLeftContent.SuspendLayout();
            pnlRight.SuspendLayout();
            flpRightContent.SuspendLayout();
            flpActivateRow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbBusy).BeginInit();
            SuspendLayout();
            // 
            // tblRootLayout
            // 
            tblRootLayout.ColumnCount = 2;
            tblRootLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));
            tblRootLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
            tblRootLayout.Controls.Add(pnlLeft, 0, 0);
            tblRootLayout.Controls.Add(pnlRight, 1, 0);
            tblRootLayout.Dock = DockStyle.Fill;
            tblRootLayout.Margin = new Padding(0);
            tblRootLayout.Name = "tblRootLayout";
            tblRootLayout.RowCount = 1;
            tblRootLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblRootLayout.Size = new Size(832, 370);
            tblRootLayout.TabIndex = 0;
            // 
            // pnlLeft
            // 
            pnlLeft.Controls.Add(flpLeftContent);
            pnlLeft.Dock = DockStyle.Fill;
            pnlLeft.Margin = new Padding(3);
            pnlLeft.Name = "pnlLeft";
            pnlLeft.TabIndex = 0;
            // 
            // flpLeftContent
            // 
            flpLeftContent.AutoSize = true;
            flpLeftContent.Controls.Add(lblAppName);
            flpLeftContent.Controls.Add(lblAppTagline);
            flpLeftContent.Controls.Add(lblBenefitsHeading);
            flpLeftContent.Controls.Add(flpBenefits);
            flpLeftContent.Controls.Add(lblTaglineBottom);
            flpLeftContent.Dock = DockStyle.Top;
            flpLeftContent.FlowDirection = FlowDirection.TopDown;
            flpLeftContent.Name = "flpLeftContent";
            flpLeftContent.Size = new Size(351, 352);
            flpLeftContent.TabIndex = 0;
            flpLeftContent.WrapContents = false;
            // 
            // lblAppName
            // 
            lblAppName.AutoSize = true;
            lblAppName.ForeColor = Color.White;
            lblAppName.Margin = new Padding(30, 20, 3, 0);
            lblAppName.Name = "lblAppName";
            lblAppName.Size = new Size(265, 40);
            lblAppName.TabIndex = 0;
            lblAppName.Text = "Kaizen Assistant Premium";
            // 
            // lblAppTagline
            // 
            lblAppTagline.AutoSize = true;
            lblAppTagline.ForeColor = Color.White;
            lblAppTagline.Margin = new Padding(30, 8, 3, 0);
            lblAppTagline.Name = "lblAppTagline";
            lblAppTagline.Size = new Size(291, 20);
            lblAppTagline.TabIndex = 1;
            lblAppTagline.Text = "Unlock powerful features for your business";
            // 
            // lblBenefitsHeading
            // 
            lblBenefitsHeading.AutoSize = true;
            lblBenefitsHeading.ForeColor = Color.White;
            lblBenefitsHeading.Margin = new Padding(30, 16, 3, 8);
            lblBenefitsHeading.Name = "lblBenefitsHeading";
            lblBenefitsHeading.Size = new Size(236, 30);
            lblBenefitsHeading.TabIndex = 2;
            lblBenefitsHeading.Text = "What You Get with Premium:";
            // 
            // flpBenefits
            // 
            flpBenefits.AutoSize = true;
            flpBenefits.FlowDirection = FlowDirection.TopDown;
            flpBenefits.Margin = new Padding(30, 8, 3, 12);
            flpBenefits.Name = "flpBenefits";
            flpBenefits.Size = new Size(0, 0);
            flpBenefits.TabIndex = 3;
            flpBenefits.WrapContents = false;
            // 
            // lblTaglineBottom
            // 
            lblTaglineBottom.AutoSize = true;
            lblTaglineBottom.ForeColor = Color.White;
            lblTaglineBottom.Margin = new Padding(30, 12, 3, 10);
            lblTaglineBottom.Name = "lblTaglineBottom";
            lblTaglineBottom.Size = new Size(289, 20);
            lblTaglineBottom.TabIndex = 4;
            lblTaglineBottom.Text = "Tip: Keep this window open while you work";
            // 
            // pnlRight
            // 
            pnlRight.Controls.Add(flpRightContent);
            pnlRight.Dock = DockStyle.Fill;
            pnlRight.Margin = new Padding(3);
            pnlRight.Name = "pnlRight";
            pnlRight.TabIndex = 1;
            // 
            // flpRightContent
            // 
            flpRightContent.AutoSize = true;
            flpRightContent.Controls.Add(lblUpgradeHeading);
            flpRightContent.Controls.Add(lblUpgradeSubtitle);
            flpRightContent.Controls.Add(pnlSpacing1);
            flpRightContent.Controls.Add(btnBuyNow);
            flpRightContent.Controls.Add(pnlDivider);
            flpRightContent.Controls.Add(lblHaveKey);
            flpRightContent.Controls.Add(flpActivateRow);
            flpRightContent.Dock = DockStyle.Top;
            flpRightContent.FlowDirection = FlowDirection.TopDown;
            flpRightContent.Name = "flpRightContent";
            flpRightContent.Size = new Size(407, 370);
            flpRightContent.TabIndex = 0;
            flpRightContent.WrapContents = false;
            // 
            // lblUpgradeHeading
            // 
            lblUpgradeHeading.AutoSize = true;
            lblUpgradeHeading.ForeColor = Color.FromArgb(32, 33, 36);
            lblUpgradeHeading.Margin = new Padding(30, 20, 3, 0);
            lblUpgradeHeading.Name = "lblUpgradeHeading";
            lblUpgradeHeading.Size = new Size(94, 30);
            lblUpgradeHeading.TabIndex = 0;
            lblUpgradeHeading.Text = "Upgrade";
            // 
            // lblUpgradeSubtitle
            // 
            lblUpgradeSubtitle.AutoSize = true;
            lblUpgradeSubtitle.ForeColor = Color.Gray;
            lblUpgradeSubtitle.Margin = new Padding(30, 16, 3, 12);
            lblUpgradeSubtitle.Name = "lblUpgradeSubtitle";
            lblUpgradeSubtitle.Size = new Size(272, 20);
            lblUpgradeSubtitle.TabIndex = 1;
            lblUpgradeSubtitle.Text = "Get access to all Premium features today";
            // 
            // pnlSpacing1
            // 
            pnlSpacing1.BackColor = Color.WhiteSmoke;
            pnlSpacing1.Margin = new Padding(30, 12, 30, 12);
            pnlSpacing1.Name = "pnlSpacing1";
            pnlSpacing1.Size = new Size(330, 10);
            pnlSpacing1.TabIndex = 2;
            // 
            // btnBuyNow
            // 
            btnBuyNow.FlatAppearance.BorderSize = 0;
            btnBuyNow.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 104, 213);
            btnBuyNow.FlatStyle = FlatStyle.Flat;
            btnBuyNow.BackColor = Color.FromArgb(0, 123, 255);
            btnBuyNow.Cursor = Cursors.Hand;
            btnBuyNow.ForeColor = Color.White;
            btnBuyNow.Margin = new Padding(30, 12, 3, 0);
            btnBuyNow.Name = "btnBuyNow";
            btnBuyNow.Size = new Size(330, 50);
            btnBuyNow.TabIndex = 3;
            btnBuyNow.Text = "Buy Premium License";
            btnBuyNow.UseVisualStyleBackColor = true;
            // 
            // pnlDivider
            // 
            pnlDivider.BackColor = Color.WhiteSmoke;
            pnlDivider.Margin = new Padding(30, 20, 30, 12);
            pnlDivider.Name = "pnlDivider";
            pnlDivider.Size = new Size(330, 10);
            pnlDivider.TabIndex = 4;
            // 
            // lblHaveKey
            // 
            lblHaveKey.AutoSize = true;
            lblHaveKey.ForeColor = Color.FromArgb(32, 33, 36);
            lblHaveKey.Margin = new Padding(30, 12, 3, 12);
            lblHaveKey.Name = "lblHaveKey";
            lblHaveKey.Size = new Size(317, 21);
            lblHaveKey.TabIndex = 5;
            lblHaveKey.Text = "Already purchased? Enter your license key";
            // 
            // flpActivateRow
            // 
            flpActivateRow.AutoSize = true;
            flpActivateRow.Controls.Add(txtbxOneTimeLicense);
            flpActivateRow.Controls.Add(lblLicenseStatus);
            flpActivateRow.Controls.Add(btnActivateOneTimeLicense);
            flpActivateRow.Controls.Add(pbBusy);
            flpActivateRow.FlowDirection = FlowDirection.LeftToRight;
            flpActivateRow.Margin = new Padding(30, 20, 3, 12);
            flpActivateRow.Name = "flpActivateRow";
            flpActivateRow.Size = new Size(0, 0);
            flpActivateRow.TabIndex = 6;
            flpActivateRow.WrapContents = false;
            // 
            // txtbxOneTimeLicense
            // 
            txtbxOneTimeLicense.Font = new Font("Segoe UI", 9F);
            txtbxOneTimeLicense.ForeColor = Color.FromArgb(32, 33, 36);
            txtbxOneTimeLicense.Margin = new Padding(3, 3, 3, 0);
            txtbxOneTimeLicense.Name = "txtbxOneTimeLicense";
            txtbxOneTimeLicense.PlaceholderText = "Enter license key (XXXX-XXXX-XXXX-XXXX)";
            txtbxOneTimeLicense.Size = new Size(200, 23);
            txtbxOneTimeLicense.TabIndex = 0;
            // 
            // lblLicenseStatus
            // 
            lblLicenseStatus.AutoSize = true;
            lblLicenseStatus.ForeColor = Color.FromArgb(32, 33, 36);
            lblLicenseStatus.Margin = new Padding(3, 3, 0, 0);
            lblLicenseStatus.Name = "lblLicenseStatus";
            lblLicenseStatus.Padding = new Padding(0, 5, 0, 0);
            lblLicenseStatus.Size = new Size(0, 25);
            lblLicenseStatus.TabIndex = 1;
            // 
            // btnActivateOneTimeLicense
            // 
            btnActivateOneTimeLicense.FlatAppearance.BorderSize = 0;
            btnActivateOneTimeLicense.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 104, 213);
            btnActivateOneTimeLicense.FlatStyle = FlatStyle.Flat;
            btnActivateOneTimeLicense.BackColor = Color.FromArgb(0, 123, 255);
            btnActivateOneTimeLicense.Cursor = Cursors.Hand;
            btnActivateOneTimeLicense.ForeColor = Color.White;
            btnActivateOneTimeLicense.Margin = new Padding(0, 25, 0, 0);
            btnActivateOneTimeLicense.Name = "btnActivateOneTimeLicense";
            btnActivateOneTimeLicense.Padding = new Padding(10, 0, 10, 0);
            btnActivateOneTimeLicense.Size = new Size(137, 36);
            btnActivateOneTimeLicense.TabIndex = 2;
            btnActivateOneTimeLicense.Text = "Activate License";
            btnActivateOneTimeLicense.UseVisualStyleBackColor = true;
            // 
            // pbBusy
            // 
            pbBusy.Image = Properties.Resources.loading;
            pbBusy.Margin = new Padding(3);
            pbBusy.Name = "pbBusy";
            pbBusy.Size = new Size(31, 31);
            pbBusy.TabIndex = 3;
            pbBusy.TabStop = false;
            pbBusy.Visible = false;
            pbBusy.BackColor = Color.White;
            // 
            // ucOffer
            // 
            AutoScaleDimensions = new SizeF(8F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(832, 370);
            Controls.Add(tblRootLayout);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ucOffer";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Go Premium";
            tblRootLayout.ResumeLayout(false);
            pnlLeft.ResumeLayout(false);
            pnlLeft.PerformLayout();
            flpLeftContent.ResumeLayout(false);
            flpLeftContent.PerformLayout();
            pnlRight.ResumeLayout(false);
            flpRightContent.ResumeLayout(false);
            flpRightContent.PerformLayout();
            flpActivateRow.ResumeLayout(false);
            flpActivateRow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pbBusy).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tblRootLayout;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.FlowLayoutPanel flpLeftContent;
        private System.Windows.Forms.Label lblAppName;
        private System.Windows.Forms.Label lblAppTagline;
        private System.Windows.Forms.Label lblBenefitsHeading;
        private System.Windows.Forms.FlowLayoutPanel flpBenefits;
        private System.Windows.Forms.Label lblTaglineBottom;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.FlowLayoutPanel flpRightContent;
        private System.Windows.Forms.Label lblUpgradeHeading;
        private System.Windows.Forms.Label lblUpgradeSubtitle;
        private System.Windows.Forms.Panel pnlSpacing1;
        private System.Windows.Forms.Button btnBuyNow;
        private System.Windows.Forms.Panel pnlDivider;
        private System.Windows.Forms.Label lblHaveKey;
        private System.Windows.Forms.FlowLayoutPanel flpActivateRow;
        public System.Windows.Forms.TextBox txtbxOneTimeLicense;
        public System.Windows.Forms.Label lblLicenseStatus;
        private System.Windows.Forms.Button btnActivateOneTimeLicense;
        private System.Windows.Forms.PictureBox pbBusy;
    }
}
