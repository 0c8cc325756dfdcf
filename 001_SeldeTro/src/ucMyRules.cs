/*
 * Shows a card whose button or hosted WPF view opens the rules dialog. On Load, HostWpfEntry is
 * passed to WpfHosting.TryHost, and hosting replaces every designer control with an ElementHost
 * that fills the card. Both entry points end in OpenRulesDialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.MyRulesEntry;

namespace SeldeTro
{
    public partial class ucMyRules : UserControl
    {
        private User _user;
        // Typed by their base: a field of a WPF/ElementHost type stops Mono loading the card (the kid home creates it).
        private Control _wpfHost;
        /// <summary>
        /// Holds the hosted MyRulesEntryView; it is null until hosting runs.
        /// </summary>
        private dynamic _wpfView;
        /// <summary>
        /// Set only after hosting completes, so a later Load does not rebuild the view again.
        /// </summary>
        private bool _wpfHosted;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnMyRules;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblEncouragement;
        private System.Windows.Forms.Panel pnlCard;
        private System.Windows.Forms.PictureBox pbIcon;

        public ucMyRules(User user)
        {
            _user = user;
            InitializeComponent();
            Load += (_, _) =>
            {
                if (!_wpfHosted)
                    SeldeTro.Dashboard.Tabs.WpfHosting.TryHost(HostWpfEntry);
            };
        }

        private void HostWpfEntry()
        {
            // Controls is copied first because removing items while enumerating the collection
            // would change it mid-loop.
            var existing = new List<Control>();
            foreach (Control control in Controls)
                existing.Add(control);
            foreach (var control in existing)
                Controls.Remove(control);

            var view = new MyRulesEntryView();
            _wpfView = view;
            view.OpenRequested += (_, _) => OpenRulesDialog();
            _wpfHost = new ElementHost
            {
                Dock = DockStyle.Fill,
                Child = view
            };
            Controls.Add(_wpfHost);
            _wpfHosted = true;
        }

        private void OpenRulesDialog()
        {
            // ShowDialog blocks until the form closes, and the using block then disposes the form.
            using (var form = new frmRunningApps(_user, false))
            {
                form.ShowDialog();
            }
        }

        private void btnMyRules_Click(object sender, EventArgs e)
        {
            OpenRulesDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pnlCard = new System.Windows.Forms.Panel();
            btnMyRules = new System.Windows.Forms.Button();
            pbIcon = new System.Windows.Forms.PictureBox();
            lblTitle = new System.Windows.Forms.Label();
            lblDescription = new System.Windows.Forms.Label();
            lblEncouragement = new System.Windows.Forms.Label();
            pnlCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbIcon).BeginInit();
            SuspendLayout();
            //
            // pnlCard
            //
            pnlCard.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pnlCard.BackColor = System.Drawing.Color.FromArgb(30, 33, 40);
            pnlCard.Controls.Add(btnMyRules);
            pnlCard.Controls.Add(pbIcon);
            pnlCard.Controls.Add(lblTitle);
            pnlCard.Controls.Add(lblDescription);
            pnlCard.Controls.Add(lblEncouragement);
            pnlCard.Location = new System.Drawing.Point(0, 0);
            pnlCard.Name = "pnlCard";
            pnlCard.Size = new System.Drawing.Size(372, 234);
            pnlCard.TabIndex = 0;
            //
            // btnMyRules
            //
            btnMyRules.BackColor = System.Drawing.Color.FromArgb(24, 28, 38);
            btnMyRules.Cursor = System.Windows.Forms.Cursors.Hand;
            btnMyRules.FlatAppearance.BorderSize = 0;
            btnMyRules.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(18, 22, 32);
            btnMyRules.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(18, 22, 32);
            btnMyRules.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnMyRules.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            btnMyRules.ForeColor = System.Drawing.Color.White;
            btnMyRules.Location = new System.Drawing.Point(127, 202);
            btnMyRules.Name = "btnMyRules";
            btnMyRules.Size = new System.Drawing.Size(125, 28);
            btnMyRules.TabIndex = 3;
            btnMyRules.Text = "Login clean";
            btnMyRules.UseVisualStyleBackColor = false;
            btnMyRules.Click += btnMyRules_Click;
            btnMyRules.MouseEnter += btnMyRules_MouseEnter;
            btnMyRules.MouseLeave += btnMyRules_MouseLeave;
            //
            // pbIcon
            //
            pbIcon.Image = SeldeTro.Properties.Resources.RestrictionInactive;
            pbIcon.Location = new System.Drawing.Point(20, 16);
            pbIcon.Name = "pbIcon";
            pbIcon.Size = new System.Drawing.Size(70, 70);
            pbIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            pbIcon.TabIndex = 0;
            pbIcon.TabStop = false;
            //
            // lblTitle
            //
            lblTitle.AutoSize = true;
            lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            lblTitle.ForeColor = System.Drawing.Color.White;
            lblTitle.Location = new System.Drawing.Point(108, 24);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new System.Drawing.Size(111, 19);
            lblTitle.TabIndex = 1;
            lblTitle.Text = "Volatility risk";
            lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblDescription
            //
            lblDescription.AutoSize = true;
            lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            lblDescription.ForeColor = System.Drawing.Color.FromArgb(180, 186, 194);
            lblDescription.Location = new System.Drawing.Point(18, 100);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new System.Drawing.Size(334, 72);
            lblDescription.TabIndex = 2;
            lblDescription.Text = "Use the same 15 minute loss limit you always use. No line movement, \r"
                + "no hedging demand, no volatility tax. Set it for today only. Expires when you \r"
                + "prove today flat or sometime tomorrow. One tap, runs clean until termination \r"
                + "signal.";
            //
            // lblEncouragement
            //
            lblEncouragement.AutoSize = true;
            lblEncouragement.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            lblEncouragement.ForeColor = System.Drawing.Color.FromArgb(128, 203, 196);
            lblEncouragement.Location = new System.Drawing.Point(18, 180);
            lblEncouragement.Name = "lblEncouragement";
            lblEncouragement.Size = new System.Drawing.Size(118, 14);
            lblEncouragement.TabIndex = 3;
            lblEncouragement.Text = "Clean. Direct. Yours.";
            //
            // ucMyRules
            //
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(17, 19, 24);
            Controls.Add(pnlCard);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            Name = "ucMyRules";
            Size = new System.Drawing.Size(372, 234);
            Load += ucMyRules_Load;
            pnlCard.ResumeLayout(false);
            pnlCard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pbIcon).EndInit();
            ResumeLayout(false);
        }
    }
}
