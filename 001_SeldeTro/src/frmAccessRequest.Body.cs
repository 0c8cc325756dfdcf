using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.Localization;

namespace SeldeTro
{
    // The form's missing body: palette and drawing helpers its controls use, the fields the send
    // flows read, the constructor the lock screen calls and a plain layout (one page a request kind:
    // site, app, channel, pause) wiring the handlers that exist.
    public partial class frmAccessRequest
    {
        private static readonly Color PageBg = Color.FromArgb(246, 247, 251), CardBg = Color.White, TrackBg = Color.FromArgb(241, 243, 248);
        private static readonly Color BorderSoft = Color.FromArgb(226, 230, 239), TextMuted = Color.FromArgb(107, 114, 128), TextMed = Color.FromArgb(75, 85, 99);
        private static readonly Color TextLight = Color.FromArgb(209, 213, 219), TitleBarDark = Color.FromArgb(17, 24, 39), ActionFg = Color.FromArgb(55, 48, 163);
        private static readonly Color Indigo = Color.FromArgb(79, 70, 229), IndigoHover = Color.FromArgb(67, 56, 202), IndigoTint = Color.FromArgb(238, 242, 255);
        private static readonly Color AmberBg = Color.FromArgb(255, 251, 235), AmberFg = Color.FromArgb(146, 64, 14);
        private static readonly Color RedBg = Color.FromArgb(254, 242, 242), RedFg = Color.FromArgb(185, 28, 28);
        private static readonly Color GreenBg = Color.FromArgb(236, 253, 245), GreenFg = Color.FromArgb(6, 95, 70);
        private const int CHAR_H = 34;
        private static readonly int[] PauseMinutes = { 15, 30, 60, 120 };
        private static Font ItemFont => new Font("Segoe UI", 9F);

        private static void Smooth(Graphics g) { g.SmoothingMode = SmoothingMode.AntiAlias; g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit; }
        // Mono's WinForms has no Control.DeviceDpi (the call fails when DeviceDpiOf is compiled): there it paints at 100%.
        private static float DpiOf(Control c) { try { return DeviceDpiOf(c) / 96f; } catch (MissingMethodException) { return 1f; } }
        private static int DeviceDpiOf(Control c) => c.DeviceDpi;

        private static GraphicsPath Rounded(RectangleF r, float radius)
        {
            var p = new GraphicsPath();
            float d = Math.Max(1f, Math.Min(radius * 2, Math.Min(r.Width, r.Height)));
            p.AddArc(r.X, r.Y, d, d, 180, 90);
            p.AddArc(r.Right - d, r.Y, d, d, 270, 90);
            p.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            p.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
            p.CloseFigure();
            return p;
        }

        private readonly User _kid;
        private readonly bool _fromLock, _officeMember;
        private bool _busy;
        private CancellationTokenSource _waitCts;
        private string _prefillUrl;
        private Banner _banner;
        private Label _lblCounter;
        private SegmentBar _segTabs, _segScope, _segWhenSite, _segWhenApp, _segPause;
        private InputBox _txtSite, _txtApp, _txtChannel, _txtReasonSite, _txtReasonApp, _txtReasonChannel, _txtReasonPause;
        private PillButton _btnSendSite, _btnSendApp, _btnSendChannel, _btnPauseEmail;
        private BlockedList _lvSite, _lvApp, _lvChannel;
        private Panel[] _pages;

        /// <summary>True once something asked for here was allowed (the lock screen then lifts).</summary>
        public bool AccessGranted { get; private set; }

        public frmAccessRequest(User kid, bool fromLock, bool officeMember)
        {
            _kid = kid;
            _fromLock = fromLock;
            _officeMember = officeMember;
            InitializeComponent();
            AccessRequestService.DecisionApplied += OnDecisionApplied;
            FormClosed += (s, e) => AccessRequestService.DecisionApplied -= OnDecisionApplied;
        }

        /// <summary>A request of this kid answered "allow" while the form is open grants the access: the dialog
        /// answers OK and closes (the lock screen lifts on OK with AccessGranted).</summary>
        private void OnDecisionApplied(AccessRequestRecord r)
        {
            if (r.UserId != _kid.Id || (r.Status != AccessRequestStatus.AllowedToday && r.Status != AccessRequestStatus.AllowedAlways)) return;
            AccessGranted = true;
            if (IsHandleCreated) BeginInvoke(new Action(() => { DialogResult = DialogResult.OK; if (!Modal) Close(); }));   // OK ends a modal dialog (Mono's Close would turn it into Cancel)
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Text = L.Get("AccessRequest_Title");
            BackColor = PageBg;
            ClientSize = new Size(560, 560);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            TopMost = _fromLock;

            _segTabs = new SegmentBar { Dock = DockStyle.Top };
            _segTabs.SetItems(new[] { L.Get("AccessRequest_Tab_Site"), L.Get("AccessRequest_Tab_App"), L.Get("AccessRequest_Tab_Channel"), L.Get("AccessRequest_Tab_Pause") });
            _segTabs.SelectedChanged += (s, e) => ShowPage(_segTabs.SelectedIndex);
            _lblCounter = new Label { Dock = DockStyle.Top, Height = 24, ForeColor = TextMuted, Padding = new Padding(4, 4, 0, 0) };
            _banner = new Banner { Dock = DockStyle.Bottom, Visible = false };

            _txtSite = Input("AccessRequest_Site_Placeholder");
            _segScope = Segment("AccessRequest_Scope_Domain", "AccessRequest_Scope_Page");
            _segScope.SetItemEnabled(1, false);
            _segWhenSite = Segment("AccessRequest_When_Today", "AccessRequest_When_Always");
            _txtReasonSite = Input("AccessRequest_Reason_Placeholder");
            _btnSendSite = Pill("AccessRequest_Send");
            _btnSendSite.Click += btnSubmitSite_Click;
            _lvSite = new BlockedList { Dock = DockStyle.Fill, LabelOf = i => i.Target };

            _txtApp = Input("AccessRequest_App_Placeholder");
            _segWhenApp = Segment("AccessRequest_When_Today", "AccessRequest_When_Always");
            _txtReasonApp = Input("AccessRequest_Reason_Placeholder");
            _btnSendApp = Pill("AccessRequest_Send");
            _btnSendApp.Click += OnSendButtonClick;
            _lvApp = new BlockedList { Dock = DockStyle.Fill, LabelOf = i => i.Target };

            _txtChannel = Input("AccessRequest_Channel_Placeholder");
            _txtReasonChannel = Input("AccessRequest_Reason_Placeholder");
            _btnSendChannel = Pill("AccessRequest_Send");
            _btnSendChannel.Click += (s, e) => StartSendChannel();
            _lvChannel = new BlockedList { Dock = DockStyle.Fill, LabelOf = i => i.Target };

            _segPause = new SegmentBar { Dock = DockStyle.Top, Compact = true };
            _segPause.SetItems(PauseMinutes.Select(m => m + " min").ToArray());
            _txtReasonPause = Input("AccessRequest_Reason_Placeholder");
            _btnPauseEmail = Pill("AccessRequest_Send");
            _btnPauseEmail.Click += (s, e) => StartSendPause();

            _pages = new[]
            {
                Page(_lvSite, _txtSite, _segScope, _segWhenSite, _txtReasonSite, _btnSendSite),
                Page(_lvApp, _txtApp, _segWhenApp, _txtReasonApp, _btnSendApp),
                Page(_lvChannel, _txtChannel, _txtReasonChannel, _btnSendChannel),
                Page(null, _segPause, _txtReasonPause, _btnPauseEmail)
            };
            Controls.AddRange(_pages);
            Controls.Add(_lblCounter);
            Controls.Add(_segTabs);
            Controls.Add(_banner);
            ShowPage(0);
            Shown += OnFormShown;
            ResumeLayout(false);
        }

        private static InputBox Input(string placeholderKey) => new InputBox { Dock = DockStyle.Top, Placeholder = L.Get(placeholderKey) };
        private static PillButton Pill(string textKey) => new PillButton { Dock = DockStyle.Top, Primary = true, Text = L.Get(textKey) };

        private static SegmentBar Segment(params string[] keysOrTexts)
        {
            var bar = new SegmentBar { Dock = DockStyle.Top, Compact = true };
            bar.SetItems(keysOrTexts.Select(k => L.Get(k)).ToArray());
            return bar;
        }

        /// <summary>One page: its inputs stacked at the top in order, the blocked-today list filling the rest.</summary>
        private static Panel Page(BlockedList list, params Control[] inputs)
        {
            var page = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12), BackColor = PageBg };
            if (list != null) page.Controls.Add(list);
            foreach (var c in inputs.Reverse()) { c.Margin = new Padding(0, 4, 0, 4); page.Controls.Add(c); }
            return page;
        }

        private void ShowPage(int index)
        {
            for (int i = 0; i < _pages.Length; i++) _pages[i].Visible = i == index;
        }

        /// <summary>Fills the lists and the counter of requests left today.</summary>
        private void PopulateAll()
        {
            RefreshBlockedLists();
            RefreshCounter();
        }

        /// <summary>A page blocked just now (the lock screen's current address) is offered as the site to ask for.</summary>
        private void ApplyPrefill()
        {
            string url = _fromLock ? staticClassApplication.currentActiveUrl : null;
            if (string.IsNullOrWhiteSpace(url)) return;
            _prefillUrl = url.Trim();
            _txtSite.Text = SeldeTro.Utility.UtilityCl.ExtractDomainInfo(_prefillUrl, true);
            _segScope.SetItemEnabled(1, true);
        }

        private void FocusMainInput() => (_pages[0].Visible ? _txtSite : _txtApp).Box.Focus();

        private void RefreshCounter()
        {
            bool left = AccessRequestService.ScopedRequestsAvailable(_kid);
            _lblCounter.Text = L.Get(left ? "AccessRequest_Counter_Left" : "AccessRequest_Counter_None");
            foreach (var b in new[] { _btnSendSite, _btnSendApp, _btnSendChannel, _btnPauseEmail }) b.Enabled = left && !_busy;
        }

        /// <summary>While busy the send buttons are off; afterwards they follow the requests left.</summary>
        private void SetBusy(bool busy, PillButton sender)
        {
            _busy = busy;
            UseWaitCursor = busy;
            RefreshCounter();
        }

        private void ShowStatus(string text, Color back, Color fore, bool bold) => _banner.Show(text, back, fore, bold);

        private int SelectedPauseMinutes() => PauseMinutes[Math.Max(0, Math.Min(PauseMinutes.Length - 1, _segPause.SelectedIndex))];

        internal sealed partial class SegmentBar
        {
            /// <summary>The selected segment; setting it to another index raises SelectedChanged.</summary>
            public int SelectedIndex
            {
                get => _selected;
                set { if (_selected == value) return; _selected = value; Invalidate(); SelectedChanged?.Invoke(this, EventArgs.Empty); }
            }
        }

        internal sealed partial class BlockedList
        {
            public void SetItems(IEnumerable<BlockedTodayItem> items)
            {
                _items.Clear();
                _items.AddRange(items ?? Enumerable.Empty<BlockedTodayItem>());
                AutoScrollMinSize = new Size(0, _items.Count * RowH);
                Invalidate();
            }

            public IReadOnlyList<BlockedTodayItem> Items => _items;

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                Smooth(e.Graphics);
                e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
                using var font = ItemFont;
                for (int i = 0; i < _items.Count; i++)
                {
                    var item = _items[i];
                    int y = i * RowH;
                    using (var disc = new SolidBrush(Discs[i % Discs.Length])) e.Graphics.FillEllipse(disc, 8, y + 9, 20, 20);
                    string status = item.Status == BlockedItemStatus.Pending ? L.Get("AccessRequest_Status_Pending")
                                  : item.Status == BlockedItemStatus.Unblocked ? L.Get("AccessRequest_Status_Allowed") : "";
                    TextRenderer.DrawText(e.Graphics, (LabelOf ?? (x => x.Target))(item), font, new Rectangle(36, y, Width - 140, RowH), TitleBarDark, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    TextRenderer.DrawText(e.Graphics, status, font, new Rectangle(Width - 100, y, 90, RowH), TextMuted, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
                }
            }
        }
    }
}
