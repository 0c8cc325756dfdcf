/*
 * Draws a small round "i" badge that shows a hover tooltip with the short text and, on click,
 * opens a popover with the detail text. Setting HelpKey looks up both texts through
 * HelpText.PopoverFor and passes them through the same property setters that SetContent uses.
 * Mouse enter and leave flip a hover flag and call Invalidate, so OnPaint redraws the badge with
 * the matching fill colour.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SeldeTro.UtilityFolder
{
    public class InfoIcon : Control
    {
        private static readonly Color BRAND_PRIMARY = Color.FromArgb(5, 26, 92);
        private static readonly Color BRAND_HOVER = Color.FromArgb(148, 163, 184);

        private string _shortText;
        private string _detailText;
        private bool _hover;
        private readonly ToolTip _tip = new ToolTip();
        private string _helpKey;

        public InfoIcon()
        {
            // Transparent background support must be turned on before BackColor is set to
            // Color.Transparent below, or WinForms rejects that colour.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            BackColor = Color.Transparent;
            Size = new Size(18, 18);
            Cursor = Cursors.Hand;
            TabStop = false;

            _tip.AutoPopDelay = 12000;
            _tip.InitialDelay = 200;
            _tip.ReshowDelay = 100;
            _tip.ShowAlways = true;
            _tip.IsBalloon = false;
        }

        public string ShortText
        {
            get => _shortText;
            // The tooltip is registered again on each set, so the text shown on hover matches the
            // property.
            set { _shortText = value; _tip.SetToolTip(this, _shortText); }
        }

        public string DetailText
        {
            get => _detailText;
            set => _detailText = value;
        }

        public string HelpKey
        {
            get => _helpKey;
            set
            {
                _helpKey = value;
                // The entry's Short and Detail texts go through both setters, so the tooltip is
                // updated too; PopoverTitle is left as it was.
                HelpText.Entry entry = HelpText.PopoverFor(value);
                ShortText = entry.Short;
                DetailText = entry.Detail;
            }
        }

        public string PopoverTitle { get; set; }

        public void SetContent(string shortText, string detailText)
        {
            ShortText = shortText;
            DetailText = detailText;
        }

        public void SetHelp(string shortText, string detailText) => SetContent(shortText, detailText);

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            _hover = true;
            Invalidate();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            _hover = false;
            Invalidate();
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            string detail = _detailText;
            // With null, empty or whitespace detail a click does nothing, though the tooltip still
            // works from ShortText.
            if (string.IsNullOrWhiteSpace(detail)) return;
            InfoPopover.ShowFor(this, PopoverTitle, detail);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            Color bg = _hover ? BRAND_HOVER : BRAND_PRIMARY;
            // The ellipse fills the whole client area, so a size that is not square draws an oval.
            Rectangle circle = new Rectangle(0, 0, Width, Height);

            using (SolidBrush bgBrush = new SolidBrush(bg))
            {
                g.FillEllipse(bgBrush, circle);
            }

            // The font size follows the height minus 8, with a floor of 6: the default 18 pixel
            // height gives 10, and a 12 pixel icon gives 6.
            float fontSize = System.Math.Max(6f, Height - 8f);
            using (var font = new Font("Georgia", fontSize, FontStyle.Italic))
            {
                var sf = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                };
                using (SolidBrush brush = new SolidBrush(Color.White))
                {
                    g.DrawString("i", font, brush, new RectangleF(0, 0, Width, Height), sf);
                }
            }
        }
    }
}
