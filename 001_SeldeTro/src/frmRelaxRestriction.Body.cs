using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    // The form's missing body: its palette, the designer part (fields and a plain InitializeComponent
    // wiring the handlers that exist), the two constructors the Shown flow (frmRelaxRestriction.Presets)
    // uses, the WinForms fallback it falls back to, and the fields of its closure FallbackUiClosure.
    public partial class frmRelaxRestriction
    {
        private static readonly Color FbTextHi = Color.FromArgb(17, 24, 39), FbTextMed = Color.FromArgb(75, 85, 99), FbTextLink = Color.FromArgb(79, 70, 229);
        private static readonly Color FbCardBg = Color.White, FbAccentTint = Color.FromArgb(238, 242, 255), FbAccentBorder = Color.FromArgb(199, 210, 254), FbAccentDeep = Color.FromArgb(55, 48, 163);
        private static readonly Color FbBrandIndigo = Color.FromArgb(79, 70, 229), FbBrandIndigoHov = Color.FromArgb(67, 56, 202);
        private static readonly Color FbAmberBg = Color.FromArgb(255, 251, 235), FbAmberBd = Color.FromArgb(253, 230, 138), FbAmberFg = Color.FromArgb(146, 64, 14);
        private static readonly Color FbGreenBg = Color.FromArgb(236, 253, 245), FbGreenBd = Color.FromArgb(167, 243, 208), FbGreenFg = Color.FromArgb(6, 95, 70);
        private static readonly Color FbRedBg = Color.FromArgb(254, 242, 242), FbRedBd = Color.FromArgb(254, 202, 202), FbRedFg = Color.FromArgb(185, 28, 28);

        private IContainer components;
        private PictureBox pictureBox1;
        private Panel panelMain, panelEmergency;
        private Label label1, label2, label3, label4, label5, label6, label7, lblMsgUpdate;
        private ComboBox cmbxRelax;
        private ToolTip toolTip1;
        private TextBox txtbxPin;
        private Button btnSubmit;
        private LinkLabel linkLabel1, linkLabel2;

        private PauseApprovalHelper _fbApprovalHelper;
        private bool _fbApprovalInFlight;
        /// <summary>Shows a state of the parent request on the fallback's request card.</summary>
        private Action<FbReqState, string> _fbShowRequest;

        /// <summary>" ;a@x, b@y" → "a@x"; null when blank.</summary>
        private static string FbFirstAddress(string raw) => (raw ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).FirstOrDefault(x => x.Length > 0);

        /// <summary>True once a pause was granted (the PIN matched, or the hosted view applied it).</summary>
        public bool IsValid { get; set; }

        /// <summary>The dialog the program shows: invisible host that opens the pause view as its proxy (see _Shown).</summary>
        public frmRelaxRestriction()
        {
            InitializeComponent();
            Opacity = 0;
        }

        /// <summary>The proxy: the pause view (Dashboard/PauseRestriction) hosted on this form.</summary>
        public frmRelaxRestriction(bool hostPauseView)
        {
            components = new Container();
            Text = L.Get("Pause_Title");
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(460, 520);
            ShowInTaskbar = false;
            if (hostPauseView) HostPauseView();
        }

        private void HostPauseView()
        {
            var view = new Dashboard.PauseRestriction.PauseRestrictionView();
            view.Completed += (s, applied) =>
            {
                IsValid = applied;
                DialogResult = applied ? DialogResult.OK : DialogResult.Cancel;
                Close();
            };
            Controls.Add(new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = view });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) components?.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            toolTip1 = new ToolTip(components);
            pictureBox1 = new PictureBox { Location = new Point(16, 16), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.Zoom, Image = new Bitmap(1, 1) };
            label1 = new Label { AutoSize = true, Location = new Point(76, 20), Font = new Font("Segoe UI", 12F, FontStyle.Bold), ForeColor = FbTextHi, Text = L.Get("Pause_Title") };
            label2 = new Label { AutoSize = true, Location = new Point(76, 46), ForeColor = FbTextMed, Text = L.Get("Pause_Subtitle") };
            label3 = new Label { AutoSize = true, Location = new Point(16, 84), Text = L.Get("Pause_Duration") };
            cmbxRelax = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(16, 104), Size = new Size(260, 24) };
            cmbxRelax.Items.AddRange(DurationMap.Keys.ToArray());
            if (cmbxRelax.Items.Count > 0) cmbxRelax.SelectedIndex = 0;
            label4 = new Label { AutoSize = true, Location = new Point(16, 138), Text = L.Get("Pause_Pin") };
            txtbxPin = new TextBox { Location = new Point(16, 158), Size = new Size(160, 24), UseSystemPasswordChar = true, MaxLength = 8 };
            txtbxPin.KeyPress += frmRelaxRestriction_KeyPress;
            btnSubmit = new Button { Location = new Point(16, 196), Size = new Size(160, 32), FlatStyle = FlatStyle.Flat, BackColor = FbBrandIndigo, ForeColor = Color.White, Text = L.Get("Pause_Request") };
            btnSubmit.FlatAppearance.BorderSize = 0;
            btnSubmit.Click += cmdRelaxRestriction_Click;
            label5 = new Label { AutoSize = true, Location = new Point(16, 240), ForeColor = FbTextMed };
            panelMain = new Panel { Dock = DockStyle.Fill, BackColor = FbCardBg };
            panelMain.Controls.AddRange(new Control[] { pictureBox1, label1, label2, label3, cmbxRelax, label4, txtbxPin, btnSubmit, label5 });
            label6 = new Label { AutoSize = true, Location = new Point(16, 8), ForeColor = FbTextHi, Text = L.Get("Pause_Emergency") };
            label7 = new Label { AutoSize = true, Location = new Point(16, 30), ForeColor = FbTextMed };
            linkLabel1 = new LinkLabel { AutoSize = true, Location = new Point(16, 52), LinkColor = FbTextLink, Text = L.Get("Pause_SendPin") };
            linkLabel1.LinkClicked += (s, e) => SendEmailOtp(lblMsgUpdate);
            linkLabel2 = new LinkLabel { AutoSize = true, Location = new Point(200, 52), LinkColor = FbTextLink, Visible = false };
            lblMsgUpdate = new Label { AutoSize = true, Location = new Point(16, 74), ForeColor = FbTextMed };
            panelEmergency = new Panel { Dock = DockStyle.Bottom, Height = 100, BackColor = FbAccentTint };
            panelEmergency.Controls.AddRange(new Control[] { label6, label7, linkLabel1, linkLabel2, lblMsgUpdate });
            AcceptButton = btnSubmit;
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = FbCardBg;
            ClientSize = new Size(420, 380);
            Controls.Add(panelMain);
            Controls.Add(panelEmergency);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = L.Get("Pause_Title");
            Shown += frmRelaxRestriction_Shown;
        }

        /// <summary>"⏳ Waiting…" → "Waiting…": the glyph and spacing a status text may start with.</summary>
        private static string FbStripLeadingDecor(string text) => new string((text ?? "").SkipWhile(c => !char.IsLetterOrDigit(c)).ToArray());

        /// <summary>Colours the request card for its state and shows the text (or the state's own text).</summary>
        private static void FbApplyRtState(Panel card, Label icon, Label title, Label desc, FbReqState state, string text)
        {
            var (bg, bd, fg, key) = state switch
            {
                FbReqState.Waiting => (FbAmberBg, FbAmberBd, FbAmberFg, "Pause_Req_Connecting"),
                FbReqState.Approved => (FbGreenBg, FbGreenBd, FbGreenFg, "Pause_Req_Approved"),
                FbReqState.Denied => (FbRedBg, FbRedBd, FbRedFg, "Pause_Req_Denied"),
                FbReqState.Error => (FbRedBg, FbRedBd, FbRedFg, "Pause_Req_Unreachable"),
                _ => (FbAccentTint, FbAccentBorder, FbAccentDeep, "Pause_Req_PickDuration")
            };
            card.BackColor = bg;
            card.Tag = bd;
            icon.ForeColor = title.ForeColor = fg;
            desc.ForeColor = FbTextMed;
            desc.Text = string.IsNullOrWhiteSpace(text) ? L.Get(key) : FbStripLeadingDecor(text);
            card.Invalidate();
        }

        /// <summary>
        /// Replaces the designer controls with the plain pause layout: duration, parent PIN, a request
        /// card for a kid (ask the parent), status line, Apply / Cancel.
        /// </summary>
        private void BuildWinFormsFallbackUi()
        {
            var c = new FallbackUiClosure { form = this };
            foreach (var old in Controls.Cast<Control>().ToList()) Controls.Remove(old);
            var root = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, AutoSize = true, Padding = new Padding(16), BackColor = FbCardBg };
            root.Controls.Add(new Label { AutoSize = true, Font = new Font("Segoe UI", 12F, FontStyle.Bold), ForeColor = FbTextHi, Text = L.Get("Pause_Title") });
            c.cmbWrap = new Panel { Height = 30, Width = 260, BackColor = Color.White };
            c.cmb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            c.cmb.Items.AddRange(DurationMap.Keys.ToArray());
            if (c.cmb.Items.Count > 0) c.cmb.SelectedIndex = 0;
            c.cmbWrap.Controls.Add(c.cmb);
            c.pinWrap = new Panel { Height = 28, Width = 160, BackColor = Color.White };
            c.txtPin = new TextBox { UseSystemPasswordChar = true, Dock = DockStyle.Fill };
            c.txtPin.KeyPress += LambdaCache.PinKeyPressHandler;
            c.pinWrap.Controls.Add(c.txtPin);
            c.rtCard = new Panel { Height = 90, Width = 380, Visible = staticClassApplication.CurrentLoggedInUser?.IsKid == true };
            c.lblRtIcon = new Label { Text = "⏳", AutoSize = true, Location = new Point(8, 8) };
            c.lblRtTitle = new Label { AutoSize = true, Location = new Point(36, 8), Text = L.Get("Pause_Req_Title") };
            c.lblRtDesc = new Label { AutoSize = true, Location = new Point(36, 30), MaximumSize = new Size(330, 0) };
            c.lnkSendRequest = new LinkLabel { AutoSize = true, Location = new Point(36, 62), Text = L.Get("Pause_Req_Send") };
            c.lnkCancelRequest = new LinkLabel { AutoSize = true, Location = new Point(200, 62), Text = L.Get("Common_Cancel") };
            c.lnkSendRequest.LinkClicked += (s, e) => cmdRelaxRestriction_Click(s, e);
            c.lnkCancelRequest.LinkClicked += (s, e) => _fbApprovalHelper?.CancelWait();
            c.rtCard.Controls.AddRange(new Control[] { c.lblRtIcon, c.lblRtTitle, c.lblRtDesc, c.lnkSendRequest, c.lnkCancelRequest });
            _fbShowRequest = (state, text) => FbApplyRtState(c.rtCard, c.lblRtIcon, c.lblRtTitle, c.lblRtDesc, state, text);
            _fbShowRequest(FbReqState.Idle, null);
            c.lblStatus = new Label { AutoSize = true, ForeColor = FbRedFg };
            c.btnApply = new Button { Text = L.Get("Common_Apply"), Size = new Size(120, 32), FlatStyle = FlatStyle.Flat, BackColor = FbBrandIndigo, ForeColor = Color.White };
            c.btnCancel = new Button { Text = L.Get("Common_Cancel"), Size = new Size(120, 32), DialogResult = DialogResult.Cancel };
            c.btnApply.Click += (s, e) => c.Apply();
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { c.btnApply, c.btnCancel });
            root.Controls.AddRange(new Control[] { c.cmbWrap, c.pinWrap, c.rtCard, c.lblStatus, buttons });
            Controls.Add(root);
            AcceptButton = c.btnApply;
            CancelButton = c.btnCancel;
        }

        private sealed partial class FallbackUiClosure
        {
            public frmRelaxRestriction form;
            public Panel cmbWrap, pinWrap, rtCard;
            public ComboBox cmb;
            public TextBox txtPin;
            public Label lblRtIcon, lblRtTitle, lblRtDesc, lblStatus;
            public LinkLabel lnkSendRequest, lnkCancelRequest;
            public Button btnApply, btnCancel;

            // Table fills the static constructor runs; the tables they would fill are read by no
            // file of the program, so there is nothing to put in them.
            private static void FileSystemRightscbSize() { }
            private static void GetRawCertDataStringGetIndexParameters() { }
            private static void SponsorshipTimeoutGetDeploymentComponentManifest() { }
            private static void RemotingFieldCachedDataRegistryAccessRule() { }
            private static void getSecurityEnabledgetStructuralEqualityComparer() { }
            private static void getRealErrorObjectErrorReportUrl() { }
            private static void EventWaitHandleInternalModuleBuilder(object state) { }

            /// <summary>
            /// Apply: the parent's PIN and a listed duration pause the rules for the active user until
            /// now + duration ("until logout": no end); a blank or wrong PIN or no duration says so.
            /// </summary>
            public void Apply()
            {
                string pin = (txtPin.Text ?? "").Trim();
                if (pin.Length == 0) { lblStatus.Text = L.Get("Pause_Status_PinBlank"); return; }
                if (!(cmb.SelectedItem is string key) || !DurationMap.TryGetValue(key, out TimeSpan duration)) { lblStatus.Text = L.Get("Pause_Status_PickDuration"); return; }
                User parent = staticClassApplication.liUsers?.FirstOrDefault(LambdaCache.ParentPredicate ?? (LambdaCache.ParentPredicate = LambdaCache.Instance.IsParent));
                if (parent == null) { lblStatus.Text = L.Get("Pause_Status_NoAdmin"); return; }
                if (parent.Pin.ToString() != pin) { lblStatus.Text = L.Get("Pause_Status_InvalidPin"); txtPin.SelectAll(); txtPin.Focus(); return; }
                DateTime until = duration == TimeSpan.MaxValue ? DateTime.MaxValue : DateTime.Now.Add(duration);
                lock (staticClassApplication.diRelaxRestrictionUpto)
                {
                    string userId = staticClassApplication.currentActiveUserId.ToString();
                    staticClassApplication.diRelaxRestrictionUpto.Remove(userId);
                    staticClassApplication.diRelaxRestrictionUpto.Add(userId, until);
                }
                form.IsValid = true;
                form.DialogResult = DialogResult.OK;
                form.Close();
            }
        }
    }
}
