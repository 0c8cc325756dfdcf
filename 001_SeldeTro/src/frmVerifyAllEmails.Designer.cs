namespace SeldeTro
{
    partial class frmVerifyAllEmails
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private static readonly System.Drawing.Color _borderSoft = System.Drawing.Color.FromArgb(225, 227, 232);
        private static readonly System.Drawing.Color _brandPrimary = System.Drawing.Color.FromArgb(20, 76, 169);

        private System.Windows.Forms.Panel pnlHero;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblHeroTitle;
        private System.Windows.Forms.Label lblHeroSub;

        private System.Windows.Forms.FlowLayoutPanel pnlCards;

        private System.Windows.Forms.Panel pnlActions;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblFooterStatus;

        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        ///  Clean up any resources being used.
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

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            pnlHero = new System.Windows.Forms.Panel();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            lblHeroTitle = new System.Windows.Forms.Label();
            lblHeroSub = new System.Windows.Forms.Label();

            pnlCards = new System.Windows.Forms.FlowLayoutPanel();

            pnlActions = new System.Windows.Forms.Panel();
            btnDone = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            lblFooterStatus = new System.Windows.Forms.Label();

            toolTip1 = new System.Windows.Forms.ToolTip(components);

            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();

            pnlHero.SuspendLayout();
            pnlActions.SuspendLayout();
            SuspendLayout();

            // ===== Hero panel =====
            pnlHero.BackColor = System.Drawing.Color.White;
            pnlHero.Controls.Add(pictureBox1);
            pnlHero.Controls.Add(lblHeroTitle);
            pnlHero.Controls.Add(lblHeroSub);
            pnlHero.Dock = System.Windows.Forms.DockStyle.Top;
            pnlHero.Name = "pnlHero";
            pnlHero.Height = 96;
            pnlHero.Padding = new System.Windows.Forms.Padding(22, 20, 22, 20);
            pnlHero.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlHero_Paint);

            // Shield icon
            pictureBox1.Image = Properties.Resources.cyber_security_technology_concept_shield_with_keyhole_icon_personal_data;
            pictureBox1.Location = new System.Drawing.Point(32, 28);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(40, 40);
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            pictureBox1.TabStop = false;

            // Title + subtitle
            lblHeroTitle.AutoSize = true;
            lblHeroTitle.Font = new System.Drawing.Font("Segoe UI Semibold", 12.5F, System.Drawing.FontStyle.Bold);
            lblHeroTitle.ForeColor = System.Drawing.Color.FromArgb(17, 24, 39);
            lblHeroTitle.Location = new System.Drawing.Point(98, 28);
            lblHeroTitle.Name = "lblHeroTitle";
            lblHeroTitle.Text = "Verify RADIUS Teachers";

            lblHeroSub.AutoSize = false;
            lblHeroSub.Font = new System.Drawing.Font("Segoe UI", 9F);
            lblHeroSub.ForeColor = System.Drawing.Color.FromArgb(107, 114, 128);
            lblHeroSub.Location = new System.Drawing.Point(98, 54);
            lblHeroSub.Name = "lblHeroSub";
            lblHeroSub.Size = new System.Drawing.Size(500, 22);
            lblHeroSub.Text = "Review and confirm the teacher accounts that will receive RADIUS access.";

            // ===== Cards container =====
            pnlCards.AutoScroll = true;
            pnlCards.BackColor = System.Drawing.Color.Transparent;
            pnlCards.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlCards.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            pnlCards.Name = "pnlCards";
            pnlCards.Padding = new System.Windows.Forms.Padding(22, 22, 22, 22);
            pnlCards.WrapContents = false;

            // ===== Actions panel =====
            pnlActions.BackColor = System.Drawing.Color.White;
            pnlActions.Controls.Add(lblFooterStatus);
            pnlActions.Controls.Add(btnCancel);
            pnlActions.Controls.Add(btnDone);
            pnlActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlActions.Name = "pnlActions";
            pnlActions.Height = 56;
            pnlActions.Padding = new System.Windows.Forms.Padding(18, 11, 18, 11);
            pnlActions.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlActions_Paint);

            // Verify button (primary)
            btnDone.UseVisualStyleBackColor = false;
            btnDone.BackColor = _brandPrimary;
            btnDone.ForeColor = System.Drawing.Color.White;
            btnDone.Cursor = System.Windows.Forms.Cursors.Hand;
            btnDone.FlatAppearance.BorderSize = 0;
            btnDone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnDone.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold);
            btnDone.Size = new System.Drawing.Size(142, 36);
            btnDone.Dock = System.Windows.Forms.DockStyle.Right;
            btnDone.Name = "btnVerify";
            btnDone.TabIndex = 0;
            btnDone.Text = "Verify";
            btnDone.Click += new System.EventHandler(this.btnDone_Click);

            // Cancel button (secondary)
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.BackColor = System.Drawing.Color.White;
            btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnCancel.FlatAppearance.BorderColor = _borderSoft;
            btnCancel.FlatAppearance.BorderSize = 1;
            btnCancel.Size = new System.Drawing.Size(96, 34);
            btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            btnCancel.Name = "btnCancel";
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Close";

            lblFooterStatus.AutoSize = false;
            lblFooterStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            lblFooterStatus.Font = new System.Drawing.Font("Segoe UI", 9F);
            lblFooterStatus.ForeColor = System.Drawing.Color.FromArgb(107, 114, 128);
            lblFooterStatus.Name = "lblFooterStatus";
            lblFooterStatus.Padding = new System.Windows.Forms.Padding(6, 9, 0, 9);
            lblFooterStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // ===== Form =====
            AcceptButton = btnDone;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // Subtle background so cards pop.
            BackColor = System.Drawing.Color.FromArgb(246, 248, 252);
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(620, 408);
            Controls.Add(pnlCards);
            Controls.Add(pnlActions);
            Controls.Add(pnlHero);
            Font = new System.Drawing.Font("Segoe UI", 9F);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmVerifyAllEmails";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Verify RADIUS Teachers";

            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            pnlHero.ResumeLayout(false);
            pnlHero.PerformLayout();
            pnlActions.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
