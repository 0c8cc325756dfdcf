/*
 * Shows an admin PIN editing dialog whose content is a hosted WPF admin settings view, closing
 * with OK or Cancel when that view reports completion. The constructor lays out the designer
 * controls, asks the WPF hosting helper to run HostWpfView, localizes the designer labels and
 * subscribes to culture changes. It unsubscribes when the form closes. Culture changes raised off
 * the UI thread are marshalled back before labels are rewritten.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SeldeTro.Dashboard.AdminSettings;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class frmEditAdminPinOnce : Form
    {
        /// <summary>
        /// Read only when HostWpfView creates the view, so assigning it after hosting does not
        /// reach the view already shown.
        /// </summary>
        public User? usr;
        private Control? _host;
        private dynamic? _view;

        // Visual language
        private static readonly Color _borderSoft = Color.FromArgb(0xDC, 0xE6, 0xEF);
        private static readonly Color _brandPrimary = Color.FromArgb(0x7E, 0x1A, 0xE5);

        // Session memory: addresses verified while this PIN edit is open (never persisted).
        private readonly HashSet<string> _sessionVerifiedEmails =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Edit Admin PIN. The form's content is the shared <see cref="AdminSettingsView"/>.
        /// </summary>
        public frmEditAdminPinOnce()
        {
            InitializeComponent();
            ShowInTaskbar = false;
            SeldeTro.Dashboard.Tabs.WpfHosting.TryHost(HostWpfView);
            LocalizeUi();
            LocalizationManager.CultureChanged += OnCultureChanged;
            // The culture event is static, so without this removal a closed form would stay
            // subscribed.
            FormClosed += (_, _) => LocalizationManager.CultureChanged -= OnCultureChanged;
        }

        /// <summary>Hosts the shared admin settings view over the whole form.</summary>
        private void HostWpfView()
        {
            // The designer controls are hidden, not removed, so LocalizeUi can still set their
            // text after hosting.
            foreach (Control c in Controls)
                c.Visible = false;

            var view = new AdminSettingsView(usr);
            _view = view;
            // Completion is the only path shown here that ends the dialog from inside the view.
            view.Completed += OnContactsCompleted;

            var host = new ElementHost
            {
                Dock = DockStyle.Fill,
            };
            host.Child = view;
            _host = host;
            Controls.Add(_host);
            // Puts the host at the top of the z-order so it covers the hidden designer controls.
            _host.BringToFront();
        }

        private void OnContactsCompleted(object? sender, bool saved)
        {
            // A saved result of true gives OK, and false gives Cancel.
            DialogResult = saved ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        private void LocalizeUi()
        {
            Text = L.Get("Edit Admin PIN");
            label4.Text = L.Get("Edit Admin PIN");
            label6.Text = L.Get("Update your admin details");
            lblSectionProfile.Text = L.Get("Edit Admin PIN pro");
            lblProfileHint.Text = L.Get("Name and contact");
            label11.Text        = L.Get("Name");
            label10.Text        = L.Get("Email");
            lblEmailTick.Text   = L.Get("Verified");
            lblEmailHint.Text   = L.Get("Use a real inbox");

            lblSectionPin.Text  = L.Get("PIN access");
            lblPinHint.Text     = L.Get("Six digits");
            label1.Text         = L.Get("Current PIN");
            label7.Text         = L.Get("New PIN");
            label2.Text         = L.Get("Confirm");
            label8.Text         = L.Get("PINs must match");

            lblSectionVerify.Text = L.Get("Verify the change");
            lblVerifyHint.Text  = L.Get("PIN goes to each address");
            label3.Text         = L.Get("PIN code");
            label9.Text         = L.Get("From the email");
            lnkForgotCurrentPin.Text = L.Get("Forgot current PIN?");

            btnSave.Text = L.Get("Save");

            // Runs the email text handler after every relabel so whatever it derives from the
            // address is refreshed too.
            OnEmailTextChanged();
        }

        private void OnCultureChanged(object? sender, EventArgs e)
        {
            // The event can still fire after disposal, and touching controls then would throw.
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                // BeginInvoke posts the relabel to the UI thread without blocking the thread that
                // raised the event.
                BeginInvoke(new Action(LocalizeUi));
                return;
            }
            LocalizeUi();
        }

        private static void DrawAccentBar(object? sender, PaintEventArgs e)
        {
            if (sender is not Control ctl)
                return;
            using var b = new SolidBrush(_brandPrimary);
            var src = e.Graphics;
            // Paints a strip 3 pixels wide down the full height of the control's left edge.
            src.FillRectangle(b, 0, 0, 3, ctl.Height);
        }

        private static void DrawCardBorder(object? sender, PaintEventArgs e)
        {
            if (sender is not Control ctl)
                return;
            using var p = new Pen(_borderSoft, 1f);
            var g = e.Graphics;
            // A 1-pixel pen draws one pixel beyond the given size, so a 200-pixel-wide control
            // needs width 199 to keep the right edge visible.
            g.DrawRectangle(p, 0, 0, ctl.Width - 1, ctl.Height - 1);
        }
    }
}
