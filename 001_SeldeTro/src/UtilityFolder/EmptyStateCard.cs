/*
 * Shows a placeholder card that fills its parent, with a centered icon, a message and an optional
 * button, framed by a one-pixel border. The constructor builds the child controls once. Configure
 * then sets their text, replaces every handler on CtaClicked and lays the controls out again.
 * Resizing runs the same layout. A button click is re-raised through CtaClicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro.UtilityFolder
{
    /// <summary>
    /// Reusable empty-state placeholder. Big soft icon + supportive message +
    /// optional CTA, horizontally centered. Designed to be dropped into a
    /// splitter pane / page panel whose data set is empty.
    ///
    /// Use it like:
    ///   var empty = new EmptyStateCard();
    ///   empty.Configure("📦", "Select a model on the left …", "Browse products", OnCta);
    ///   splitPanelsContainer.Panel1.Controls.Add(empty);
    /// </summary>
    public class EmptyStateCard : UserControl
    {
        private static readonly Color BG     = Color.FromArgb(249, 250, 251);
        private static readonly Color BORDER = Color.FromArgb(229, 231, 235);
        private static readonly Color TITLE  = Color.FromArgb(17, 24, 39);
        private static readonly Color MUTED  = Color.FromArgb(107, 114, 128);
        private static readonly Color ACCENT = Color.FromArgb(37, 99, 235);

        private Label  _iconLbl;
        private Label  _messageLbl;
        private Button _cta;

        public event EventHandler CtaClicked;

        public EmptyStateCard()
        {
            BuildUi();
            // With an empty message and no CTA text, the default state hides the button and leaves
            // CtaClicked with no handlers.
            Configure("📭", "", null, null);
        }

        /// <summary>
        /// Chaining to this() runs BuildUi first, so the labels and button exist before this
        /// Configure call touches them.
        /// </summary>
        public EmptyStateCard(string icon, string message, string ctaText, EventHandler onCta) : this()
        {
            Configure(icon, message, ctaText, onCta);
        }

        /// <summary>
        /// Set the icon, message, and optional CTA. An empty icon keeps the
        /// current one; an empty CTA text hides the button.
        /// </summary>
        public void Configure(string icon, string message, string ctaText, EventHandler onCta)
        {
            // A null or empty icon leaves the previous icon text in place.
            if (!string.IsNullOrEmpty(icon)) _iconLbl.Text = icon;

            _messageLbl.Text = message ?? "";

            // The invocation list is copied before unsubscribing, so afterwards only onCta
            // remains. Handlers that callers added directly with += are dropped too.
            Delegate[] existing = CtaClicked?.GetInvocationList() ?? Array.Empty<Delegate>();
            foreach (Delegate handler in existing)
                CtaClicked -= (EventHandler)handler;
            if (onCta != null) CtaClicked += onCta;

            // Whitespace-only text counts as no CTA. A hidden button keeps its old caption.
            bool hasCta = !string.IsNullOrWhiteSpace(ctaText);
            _cta.Visible = hasCta;
            if (hasCta) _cta.Text = ctaText;

            // Layout otherwise runs only on Resize, so it is redone here in case the content
            // changed.
            LayoutChildren();
        }

        private void BuildUi()
        {
            Dock        = DockStyle.Fill;
            BackColor   = BG;
            Padding     = new Padding(24);
            MinimumSize = new Size(320, 220);

            _iconLbl = new Label
            {
                Font      = new Font("Segoe UI Emoji", 40F),
                ForeColor = ACCENT,
                AutoSize  = false,
                Size      = new Size(120, 100),
                TextAlign = ContentAlignment.MiddleCenter,
                BackColor = BG,
                Text      = "📭",
            };

            _messageLbl = new Label
            {
                Font      = new Font("Segoe UI", 12F),
                Text      = "",
                ForeColor = MUTED,
                AutoSize  = false,
                TextAlign = ContentAlignment.MiddleCenter,
                BackColor = BG,
            };

            _cta = new Button
            {
                Font      = new Font("Segoe UI", 9.25F, FontStyle.Bold),
                BackColor = ACCENT,
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat,
                Cursor    = Cursors.Hand,
                Size      = new Size(220, 38),
                Visible   = false,
                Text      = "",
            };
            _cta.FlatAppearance.BorderSize = 1;
            _cta.Click += OnCtaClick;

            Controls.Add(_iconLbl);
            Controls.Add(_messageLbl);
            Controls.Add(_cta);

            Paint  += OnPaintBorder;
            Resize += (s, e) => LayoutChildren();
        }

        private void OnCtaClick(object sender, EventArgs e)
        {
            // The card, not the inner button, is passed as the sender.
            CtaClicked?.Invoke(this, EventArgs.Empty);
        }

        private void OnPaintBorder(object sender, PaintEventArgs e)
        {
            using (var pen = new Pen(BORDER, 1F))
            {
                // Width - 1 and Height - 1 keep the right and bottom edges inside the client area,
                // which DrawRectangle would otherwise draw one pixel past.
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }

        private void LayoutChildren()
        {
            int w = Width;

            _iconLbl.Location = new Point((w - _iconLbl.Width) / 2, 24);

            // The message width is the control width minus 64, capped at 480. A 400-pixel card
            // gives 336 and a 1000-pixel card gives 480. Max(0, …) stops widths under 64 from
            // going negative.
            int msgW = Math.Max(0, Math.Min(Width - 64, 480));
            _messageLbl.Size = new Size(msgW, 60);
            // Elements stack 12 pixels apart: the icon spans 24 to 124, the message 136 to 196,
            // and the button starts at 208.
            _messageLbl.Location = new Point((w - msgW) / 2, _iconLbl.Bottom + 12);

            _cta.Location = new Point((w - _cta.Width) / 2, _messageLbl.Bottom + 12);
        }
    }
}
