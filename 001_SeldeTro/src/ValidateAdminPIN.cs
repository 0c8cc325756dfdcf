/*
 * A modal form that, through the callback given to TryHost, hides its designer controls behind a
 * WPF PIN view, and closes with OK once that view reports a valid PIN. Its static text is
 * localized at construction and again on every culture change, and it unsubscribes from that event
 * when closed.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SeldeTro.Dashboard.Auth;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class ValidateAdminPIN : Form
    {
        private Control _host;
        private dynamic _view;

        public ValidateAdminPIN()
        {
            InitializeComponent();
            ShowInTaskbar = false;

            SeldeTro.Dashboard.Tabs.WpfHosting.TryHost(HostWpfView);

            // Localize static UI when the form opens and on culture change.
            LocalizeUi();
            LocalizationManager.CultureChanged += Loc_CultureChanged;
            // Unsubscribing on close stops the static event from keeping this form alive or
            // calling into it after it closes.
            FormClosed += (s, e) => LocalizationManager.CultureChanged -= Loc_CultureChanged;
        }

        private void HostWpfView()
        {
            // The WinForms controls are hidden rather than removed, so LocalizeUi can still set
            // their text.
            foreach (Control control in Controls)
                control.Visible = false;

            var view = new AdminPinValidationView();
            _view = view;
            view.Validated += HandlePinValidated;

            _host = new ElementHost
            {
                Dock = DockStyle.Fill,
                AutoSize = false,
                Child = view
            };

            Controls.Add(_host);
            _host.BringToFront();

            // Measuring with unbounded size lets the view compute its natural desired size before
            // layout.
            view.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
        }

        private void HandlePinValidated(object? sender, bool isValid)
        {
            // An invalid result leaves the dialog open and IsValid false.
            if (!isValid) return;
            IsValid = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        public bool IsValid { get; private set; }

        private void LocalizeUi()
        {
            label4.Text = L.Get("ValidateAdminPin.Title");
            label2.Text = L.Get("ValidateAdminPin.Subtitle");
            linkLabel1.Text = L.Get("ValidateAdminPin.Link");
            btnSubmit.Text = L.Get("ValidateAdminPin.BtnSubmit");
            lnkSendPinByEmail.Text = L.Get("ValidateAdminPin.SendPinLink");

            toolTip1.SetToolTip(txtbxPin, L.Get("ValidateAdminPin.Tooltip.Pin"));
            toolTip1.SetToolTip(btnSubmit, L.Get("ValidateAdminPin.Tooltip.Submit"));
            toolTip1.SetToolTip(lnkSendPinByEmail, L.Get("ValidateAdminPin.Tooltip.SendPin"));
        }

        private void Loc_CultureChanged(object? sender, EventArgs e)
        {
            if (IsDisposed) return;
            // BeginInvoke moves an off-thread culture change onto the UI thread without blocking
            // the raiser.
            if (InvokeRequired) { BeginInvoke(new Action(LocalizeUi)); return; }
            LocalizeUi();
        }
    }
}
