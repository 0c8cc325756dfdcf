using System;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    // The designer part and the (User) constructor of frmEditAdminPinOnce, used by Dashboard/Auth/AdminPinValidationView
    // ("forgot" opens it for the admin) and Main.Links (change admin PIN); the hosted AdminSettingsView covers these controls.
    public partial class frmEditAdminPinOnce
    {
        private Label label1, label2, label3, label4, label6, label7, label8, label9, label10, label11;
        private Label lblSectionProfile, lblProfileHint, lblEmailTick, lblEmailHint, lblSectionPin, lblPinHint, lblSectionVerify, lblVerifyHint;
        private LinkLabel lnkForgotCurrentPin;
        private Button btnSave;
        private FlowLayoutPanel pnlCard;

        public frmEditAdminPinOnce(User user)
        {
            usr = user;
            InitializeComponent();
            ShowInTaskbar = false;
            SeldeTro.Dashboard.Tabs.WpfHosting.TryHost(HostWpfView);
            LocalizeUi();
            LocalizationManager.CultureChanged += OnCultureChanged;
            FormClosed += (_, _) => LocalizationManager.CultureChanged -= OnCultureChanged;
        }

        /// <summary>The email tick shows once the admin's (first) address was verified in this session.</summary>
        private void OnEmailTextChanged()
        {
            string first = (usr?.Email ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries) is { Length: > 0 } a ? a[0].Trim() : "";
            lblEmailTick.Visible = first.Length > 0 && _sessionVerifiedEmails.Contains(first);
        }

        private void InitializeComponent()
        {
            Label New(bool section = false)
            {
                var l = new Label { AutoSize = true, Margin = new Padding(section ? 8 : 4, section ? 12 : 4, 4, 4) };
                if (section) { l.Font = new Font(Font, FontStyle.Bold); l.Paint += DrawAccentBar; }
                return l;
            }
            label4 = New(true); label6 = New();
            lblSectionProfile = New(true); lblProfileHint = New(); label11 = New(); label10 = New(); lblEmailTick = New(); lblEmailHint = New();
            lblSectionPin = New(true); lblPinHint = New(); label1 = New(); label7 = New(); label2 = New(); label8 = New();
            lblSectionVerify = New(true); lblVerifyHint = New(); label3 = New(); label9 = New();
            lnkForgotCurrentPin = new LinkLabel { AutoSize = true };
            btnSave = new Button { AutoSize = true };
            pnlCard = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(12) };
            pnlCard.Paint += DrawCardBorder;
            pnlCard.Controls.AddRange(new Control[] { label4, label6, lblSectionProfile, lblProfileHint, label11, label10, lblEmailTick, lblEmailHint,
                lblSectionPin, lblPinHint, label1, label7, label2, label8, lblSectionVerify, lblVerifyHint, label3, label9, lnkForgotCurrentPin, btnSave });
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(720, 640);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(pnlCard);
            ResumeLayout(false);
        }
    }
}
