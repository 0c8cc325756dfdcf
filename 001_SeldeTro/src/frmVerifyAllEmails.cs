/*
 * Hosts a WPF VerifyEmailsView inside a fixed WinForms dialog, giving the view the user and the
 * selected emails. The dialog closes with OK when the view raises Completed or when Verify is
 * clicked, and callers then read VerifiedEmails. The title follows the current culture through a
 * CultureChanged subscription that is removed on FormClosed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.AdminSettings;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class frmVerifyAllEmails : Form
    {
        /// <summary>
        /// A default only: HostWpfView replaces it with the view's own set.
        /// </summary>
        private HashSet<string> _verifiedEmails = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private ElementHost _host;
        private VerifyEmailsView _view;

        public HashSet<string> VerifiedEmails => _verifiedEmails;

        public frmVerifyAllEmails(User u, IEnumerable<string> selectedEmails)
        {
            InitializeComponent();
            ShowInTaskbar = false;
            HostWpfView(u, selectedEmails);
            Text = L.Get("VERIFYALLEMAILS");
            LocalizationManager.CultureChanged += OnCultureChanged;
            FormClosed += frmVerifyAllEmails_FormClosed;
        }

        private void HostWpfView(User u, IEnumerable<string> selectedEmails)
        {
            foreach (System.Windows.Forms.Control ctrl in pnlCards.Controls)
            {
                ctrl.Visible = true;
            }

            _view = new VerifyEmailsView(u, selectedEmails);
            // Keeps a reference to the view's set rather than a copy, so emails the view adds
            // later are visible through VerifiedEmails.
            _verifiedEmails = _view.VerifiedEmails;

            // The success flag is ignored: any completion closes the dialog with OK.
            _view.Completed += (_, hasSuccess) =>
            {
                DialogResult = DialogResult.OK;
                Close();
            };

            _host = new ElementHost() { Dock = DockStyle.Fill };
            _host.Child = _view;
            pnlCards.Controls.Add(_host);
            _host.BringToFront();
        }

        private void OnCultureChanged(object sender, EventArgs e)
        {
            // Guards against a culture change arriving after the form is disposed.
            if (IsDisposed) return;
            // The event may be raised off the UI thread, so the title update is marshalled back to
            // it.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Text = L.Get("VERIFYALLEMAILS")));
                return;
            }
            Text = L.Get("VERIFYALLEMAILS");
        }

        private void frmVerifyAllEmails_FormClosed(object sender, FormClosedEventArgs e)
        {
            LocalizationManager.CultureChanged -= OnCultureChanged;
        }

        private void pnlHero_Paint(object sender, PaintEventArgs e)
        {
            using (var pen = new Pen(_borderSoft, 1f))
            {
                // Uses Height - 1 so the line lands on the last visible pixel row instead of just
                // below it.
                e.Graphics.DrawLine(pen, 0, pnlHero.Height - 1, pnlHero.Width, pnlHero.Height - 1);
            }
            using (var brush = new SolidBrush(_brandPrimary))
            {
                // Draws a 4-pixel brand-coloured strip down the left edge.
                e.Graphics.FillRectangle(brush, 0, 0, 4, pnlHero.Height);
            }
        }

        private void pnlActions_Paint(object sender, PaintEventArgs e)
        {
            using (var pen = new Pen(_borderSoft, 1f))
            {
                e.Graphics.DrawLine(pen, 0, 0, pnlActions.Width, 0);
            }
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
