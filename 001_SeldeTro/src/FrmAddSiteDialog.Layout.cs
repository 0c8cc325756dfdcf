using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.Localization;
using SeldeTro.MyRules.Sites;
using SeldeTro.Utility;

namespace SeldeTro
{
    // Constructor, layout and handlers of the "Add new site" dialog (the older WinForms path of
    // frmRunningApps.OnAddSiteClicked); detection is the same UrlAnalyzer the WPF AddSiteWindow uses.
    public partial class FrmAddSiteDialog
    {
        static FrmAddSiteDialog()
        {
            BrandPurple = Color.FromArgb(126, 99, 247);
            RedAccent = Color.FromArgb(190, 50, 50);
            GreenAccent = Color.FromArgb(40, 140, 80);
            SubtleText = Color.FromArgb(107, 114, 128);
            BorderGray = Color.FromArgb(224, 224, 224);
            DetectBg = Color.FromArgb(238, 242, 255);
            DetectFg = Color.FromArgb(55, 65, 81);
        }

        public FrmAddSiteDialog(SiteListMode mode)
        {
            _mode = mode;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var accent = _mode == SiteListMode.Allow ? GreenAccent : RedAccent;
            _tip = new ToolTip();
            _titleLabel = new Label { AutoSize = true, Font = new Font(Font.FontFamily, 12f, FontStyle.Bold), ForeColor = accent,
                Text = L.Get(_mode == SiteListMode.Allow ? "Sites_Add_Title_Allow" : "Sites_Add_Title_Block") };
            _subtitle = new Label { AutoSize = true, ForeColor = SubtleText, Text = L.Get("Sites_Add_Subtitle") };
            _inputLabel = new Label { AutoSize = true, Text = L.Get("Sites_Add_InputLabel") };
            _input = new TextBox { Width = 420, Name = "_input" };
            _detectionLabel = new Label { AutoSize = true, BackColor = DetectBg, ForeColor = DetectFg, Visible = false };
            _scopeLabel = new Label { AutoSize = true, Text = L.Get("Sites_Add_ScopeLabel") };
            _rbDomain = new RadioButton { AutoSize = true, Text = L.Get("Sites_Scope_Domain"), Checked = true };
            _rbUrl = new RadioButton { AutoSize = true, Text = L.Get("Sites_Scope_Url") };
            _rbYoutube = new RadioButton { AutoSize = true, Text = L.Get("Sites_Scope_Youtube"), Enabled = false };
            _hintDomain = new Label { AutoSize = true, ForeColor = SubtleText, Text = L.Get("Sites_Scope_Domain_Hint") };
            _hintUrl = new Label { AutoSize = true, ForeColor = SubtleText, Text = L.Get("Sites_Scope_Url_Hint") };
            _hintYoutube = new Label { AutoSize = true, ForeColor = SubtleText, Text = L.Get("Sites_Scope_Youtube_Hint") };
            _btnCancel = new Button { AutoSize = true, Text = L.Get("Common_Cancel"), DialogResult = DialogResult.Cancel };
            _btnSubmit = new Button { AutoSize = true, Text = L.Get("Sites_Add_Submit"), BackColor = BrandPurple, ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
            _btnSubmit.FlatAppearance.BorderColor = BorderGray;
            _ytLookupDebounce = new System.Windows.Forms.Timer { Interval = 600 };
            _ytLookupDebounce.Tick += OnYtLookupDebounceTick;
            _input.TextChanged += OnInputChanged;
            foreach (var rb in new[] { _rbDomain, _rbUrl, _rbYoutube })
                rb.CheckedChanged += (s, e) => { if (!_suppressOverride && ((RadioButton)s).Checked) _userOverrodeScope = true; };
            _btnSubmit.Click += OnSubmitClicked;

            var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
            buttons.Controls.AddRange(new Control[] { _btnSubmit, _btnCancel });
            var body = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(16) };
            body.Controls.AddRange(new Control[] { _titleLabel, _subtitle, _inputLabel, _input, _detectionLabel, _scopeLabel,
                _rbDomain, _hintDomain, _rbUrl, _hintUrl, _rbYoutube, _hintYoutube, buttons });
            Controls.Add(body);
            Text = _titleLabel.Text;
            ClientSize = new Size(480, 420);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = _btnSubmit;
            CancelButton = _btnCancel;
            FormClosed += (s, e) => { _ytLookupDebounce.Dispose(); try { _ytLookupCts?.Cancel(); } catch { } };
        }

        private static Detection AnalyzePastedUrl(string raw)
        {
            var d = UrlAnalyzer.Analyze(raw);
            return new Detection { CanonicalUrl = d.CanonicalUrl, CleanedDomain = d.CleanedDomain, IsDomainOnly = d.IsDomainOnly,
                IsYouTubeChannel = d.IsYouTubeChannel, IsYouTubeVideo = d.IsYouTubeVideo, YouTubeName = d.YouTubeName };
        }

        private void SetScope(RadioButton rb)
        {
            _suppressOverride = true;
            try { rb.Checked = true; } finally { _suppressOverride = false; }
        }

        private void OnInputChanged(object? sender, EventArgs e)
        {
            string text = (_input.Text ?? "").Trim();
            try { _ytLookupCts?.Cancel(); } catch { }
            _ytLookupDebounce.Stop();
            if (text.Length == 0) { _detectionLabel.Visible = false; return; }

            var d = AnalyzePastedUrl(text);
            _rbYoutube.Enabled = d.IsYouTubeChannel;
            if (d.IsYouTubeChannel) _lastDetectedChannel = d.YouTubeName;
            if (!_userOverrodeScope) SetScope(d.IsYouTubeChannel ? _rbYoutube : d.IsDomainOnly ? _rbDomain : _rbUrl);

            _detectionLabel.Text = d.IsYouTubeChannel ? L.Get("Sites_Detect_YoutubeChannel", d.YouTubeName)
                : d.IsYouTubeVideo ? L.Get("Sites_Detect_YoutubeVideo")
                : d.IsDomainOnly ? L.Get("Sites_Detect_Domain", d.CleanedDomain)
                : L.Get("Sites_Detect_SinglePage", d.CleanedDomain);
            _detectionLabel.Visible = true;
            if (UrlAnalyzer.LooksLikeYouTubeUrl(text)) _ytLookupDebounce.Start();
        }

        private async Task RunYouTubeLookup()
        {
            string input = (_input.Text ?? "").Trim();
            if (!UrlAnalyzer.LooksLikeYouTubeUrl(input)) return;
            try { _ytLookupCts?.Cancel(); } catch { }
            _ytLookupCts = new CancellationTokenSource();
            var token = _ytLookupCts.Token;

            string? channel = null;
            try { channel = await UtilityCl.ExtractYoutubeChannelId(input); }
            catch (Exception ex) { staticClassApplication.logger?.Error("FrmAddSiteDialog YT lookup failed: " + ex.Message); }
            if (token.IsCancellationRequested || IsDisposed) return;
            if (!string.Equals((_input.Text ?? "").Trim(), input, StringComparison.Ordinal)) return;

            if (!string.IsNullOrWhiteSpace(channel))
            {
                _lastDetectedChannel = channel;
                _rbYoutube.Enabled = true;
                _detectionLabel.Text = L.Get("Sites_Detect_YoutubeChannelFound", channel);
            }
        }

        private void OnSubmitClicked(object? sender, EventArgs e)
        {
            string text = (_input.Text ?? "").Trim();
            if (text.Length == 0) return;
            var d = AnalyzePastedUrl(text);
            if (_rbYoutube.Checked)
            {
                if (string.IsNullOrWhiteSpace(_lastDetectedChannel) && !d.IsYouTubeChannel)
                {
                    MessageBox.Show(this, L.Get("Sites_ChannelNotDetected_Body"), L.Get("Sites_ChannelNotDetected_Caption"));
                    return;
                }
                ResultUrl = d.CanonicalUrl ?? text;
                ResultFullYoutubeChannel = true;
                ResultYoutubeChannelName = !string.IsNullOrWhiteSpace(_lastDetectedChannel) ? _lastDetectedChannel : d.YouTubeName;
            }
            else
            {
                ResultFullDomain = _rbDomain.Checked;
                ResultUrl = (_rbDomain.Checked ? d.CleanedDomain : d.CanonicalUrl) ?? text;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
