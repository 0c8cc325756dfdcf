/*
 * Two owner-drawn panels used by the access-request form: Card paints a rounded body over a faint
 * offset shadow, and Banner shows a wrapping label and an optional link inside a rounded box
 * filled and outlined in caller-chosen colours. Banner raises the inner link's click as its own
 * LinkClicked event. Show and Set both replace the label text, but only Show recolours the banner,
 * makes it visible and hides the link.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.Localization;

namespace SeldeTro;

public partial class frmAccessRequest : Form
{
    internal sealed partial class BlockedList : Panel
    {
    }

    private sealed class Card : Panel
    {
        public Card()
        {
            // With UserPaint and AllPaintingInWmPaint the background is not erased separately, so
            // OnPaint draws everything, including the Clear that fills the corners outside the
            // rounded shape.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = PageBg;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics; Smooth(g);
            float scale = DpiOf(this);
            g.Clear(PageBg);
            // The body is 2*scale shorter to leave room for the shadow drawn 2*scale lower; at
            // scale 1.5 and Height 100 the body is 96 tall and the shadow ends at 99.5. The 0.5
            // offset keeps the 1-pixel border inside the control.
            var rc = new RectangleF(0.5f, 0.5f, Width - 1, Height - 1 - 2 * scale);
            // Soft shadow just below the card body.
            using (var shadowFill = new SolidBrush(Color.FromArgb(16, 30, 50, 90)))
            using (var shadowPath = Rounded(new RectangleF(rc.X, rc.Y + 2 * scale, rc.Width, rc.Height), 14 * scale))
                g.FillPath(shadowFill, shadowPath);
            // Painting the body after the shadow hides all of the shadow except the strip below
            // the body.
            using var path = Rounded(rc, 14 * scale);
            using (var fill = new SolidBrush(CardBg)) g.FillPath(fill, path);
            using var pen = new Pen(BorderSoft, 1);
            g.DrawPath(pen, path);
        }
    }

    // Modern banner shown on the dialog (Brief Text + link).
    private sealed partial class Banner : Panel
    {
        private readonly Label _lbl;
        private readonly LinkLabel _lnk;

        private Color _bg = AmberBg;
        private Color _fg = AmberFg;

        public event EventHandler? LinkClicked;

        public Banner()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12, 8, 12, 8);
            BackColor = PageBg;

            _lnk = new LinkLabel
            {
                Text = L.Get("View details"),
                AutoSize = true,
                Visible = false,
                Font = new Font("Poppins", 9.5F),
                Margin = new Padding(0),
                Dock = DockStyle.Top,
                LinkBehavior = LinkBehavior.NeverUnderline,
                BackColor = Color.Transparent,
                Padding = new Padding(0, 4, 0, 0)
            };
            // The form subscribes to Banner.LinkClicked, and the sender it receives is the banner
            // rather than the inner link.
            _lnk.LinkClicked += (_, __) => LinkClicked?.Invoke(this, EventArgs.Empty);

            // A MaximumSize of width 600 and height 0 wraps the text at 600 pixels and lets the
            // height grow freely.
            _lbl = new Label
            {
                AutoSize = true,
                Font = new Font("Poppins", 9.5F),
                Margin = new Padding(0),
                Dock = DockStyle.Top,
                BackColor = Color.Transparent,
                MaximumSize = new Size(600, 0)
            };

            // Top-docked controls are laid out in reverse order of adding, so the label ends up
            // above the link.
            Controls.Add(_lnk);
            Controls.Add(_lbl);
        }

        public void ApplyTokens(Color bg, Color fg)
        {
            _bg = bg;
            _fg = fg;
            _lbl.ForeColor = fg;
            _lnk.LinkColor = fg;
            _lnk.ActiveLinkColor = fg;
            // OnPaint reads _bg and _fg, so a repaint is needed for the new colours to appear.
            Invalidate();
        }

        /// <summary>Status line: text in the given colours, bold for outcomes; the link is hidden.</summary>
        public void Show(string text, Color back, Color fore, bool bold)
        {
            ApplyTokens(back, fore);
            _lbl.Text = text;
            _lbl.Font = new Font("Poppins", 9.5F, bold ? FontStyle.Bold : FontStyle.Regular);
            _lbl.Visible = !string.IsNullOrEmpty(text);
            _lnk.Visible = false;
            Visible = true;
        }

        public void Set(string briefText, string linkText)
        {
            // Both texts go through L.Get, but visibility is judged on the untranslated arguments.
            _lbl.Text = L.Get(briefText);
            _lnk.Text = L.Get(linkText);
            _lbl.Visible = !string.IsNullOrEmpty(briefText);
            _lnk.Visible = !string.IsNullOrEmpty(linkText);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics; Smooth(g);
            var rc = new RectangleF(0.5f, 0.5f, Width - 1, Height - 1);
            using var path = Rounded(rc, 10);
            using var fill = new SolidBrush(_bg); g.FillPath(fill, path);
            using var pen = new Pen(_fg, 1); g.DrawPath(pen, path);
        }
    }
}
