/*
 * Builds a fixed-height banner that docks to the top, showing a colored dot, a bold monospaced
 * message and an InfoIcon. The constructor lays out the child controls through BuildUi. SetMessage
 * then hides the banner for blank text, or sets the label, creates the InfoIcon on first use,
 * passes it the tooltip text and shows the banner. Hovering over the message shows its full text
 * in a tooltip.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro.UtilityFolder
{
    /// <summary>
    /// Reusable, read-only intent banner with info tooltip.
    /// Used across UI to explain WHERE a screen applies (Company vs Location).
    /// NO DB / API calls here.
    /// </summary>
    public class ScreenIntentBanner : UserControl
    {
        // ================= THEME COLORS =================
        private static readonly Color BG = Color.FromArgb(241, 237, 231);   // Warm beige
        private static readonly Color ACCENT = Color.FromArgb(201, 177, 152);  // Light brown
        private static readonly Color TEXT = Color.FromArgb(62, 54, 49);    // Dark brown

        /// <summary>
        /// Drives Height, MinimumSize and MaximumSize together, so changing it changes all three.
        /// </summary>
        public const int FIXED_HEIGHT = 36;

        private Label _lblMessage;
        private Label _iconDot;
        private InfoIcon _info;
        private ToolTip _fullTextTip;

        public ScreenIntentBanner()
        {
            BuildUi();
        }

        public ScreenIntentBanner(string text, string tooltip) : this()
        {
            SetMessage(text, tooltip);
        }

        /// <summary>
        /// Update the banner message (no validation logic).
        /// </summary>
        public void SetMessage(string text, string tooltip)
        {
            // Null, empty or whitespace text only hides the banner; the label keeps its previous
            // text and the icon keeps its previous help.
            if (string.IsNullOrWhiteSpace(text))
            {
                Visible = false;
                return;
            }

            _lblMessage.Text = text;
            // The icon must exist before SetHelp, because _info stays null until the first
            // non-blank message.
            EnsureInfoIcon();
            _info.SetHelp("Where is this applied?", tooltip);
            Visible = true;
            Refresh();
        }

        private void BuildUi()
        {
            Dock = DockStyle.Top;
            Height = FIXED_HEIGHT;

            // IMPORTANT:
            // Do NOT clamp height in OnPaint (layout loops / flicker risk)
            MinimumSize = new Size(0, FIXED_HEIGHT);
            // Equal minimum and maximum heights stop docking or layout from resizing the height,
            // while width stays unrestricted.
            MaximumSize = new Size(int.MaxValue, FIXED_HEIGHT);

            DoubleBuffered = true;
            BackColor = BG;
            Padding = new Padding(8, 6, 8, 6);


            Paint += (s, e) =>
            {
                e.Graphics.SmoothingMode =
                    System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                e.Graphics.TextRenderingHint =
                    System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            };

            // Icon dot
            _iconDot = new Label
            {
                Text = "●",
                ForeColor = ACCENT,
                AutoSize = true,
                Location = new Point(8, 11),
                Font = new Font("Segoe UI", 8)
            };

            // Message text
            _lblMessage = new Label
            {
                AutoSize = true,
                ForeColor = TEXT,
                Font = new Font("Courier New", 8, FontStyle.Bold)  , // ⭐ MONO
                Location = new Point(22, 8),
                AutoEllipsis = true,
                UseMnemonic = false
            };



            _fullTextTip = new ToolTip
            {
                AutoPopDelay = 12000,
                InitialDelay = 300
            };

            // The tooltip is reset on every hover from the label's current text, so it follows
            // later SetMessage calls.
            _lblMessage.MouseHover += (s, e) =>
            {
                _fullTextTip.SetToolTip(_lblMessage, _lblMessage.Text);
            };

            Controls.Add(_lblMessage);
            Controls.Add(_iconDot);
        }

        private void EnsureInfoIcon()
        {
            // This guard keeps repeated SetMessage calls from adding a second icon.
            if (_info != null) return;

            _info = new InfoIcon
            {
                Location = new Point(650, 9)
            };
            Controls.Add(_info);
        }
    }
}
