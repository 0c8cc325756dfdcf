/*
 * Adds or refreshes reusable pieces of interface on Windows Forms containers: a banner docked to
 * the top, an empty-state card that fills the remaining space, and a small corner info icon with a
 * tooltip. Each piece is marked with a fixed string in its Tag. FindChildByTag looks for a direct
 * child with that tag, so repeated calls update the existing control instead of stacking
 * duplicates. Banner and EmptyState re-add their control while layout is suspended, so docking is
 * recalculated in one pass. InfoIcon and AddHelpButton both route to
 * FloatingButtonAppbarConfigure, and AddHelpButton first pulls its texts from HelpText by topic.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro.UtilityFolder
{
    public static partial class UxHelpers
    {
        /// <summary>
        /// Tag values that mark the single banner, empty-state card and info-icon control per
        /// parent; FindChildByTag compares with Equals, so a control's Tag must hold this same
        /// string value.
        /// </summary>
        private static string BANNER_TAG = "__utmLimitHomeBanner";
        private static string EMPTY_TAG = "__utmEmptyState";
        private static string FLOAT_ICON_TAG = "__utmLimitInfoIcon";
        
        // Banner

        public static void Banner(Control container, string title, string message)
        {
            if (container == null) throw new ArgumentNullException(nameof(container));

            // Reuses the banner already on this container if a direct child carries the banner
            // tag; a tagged child of another type gives null, and a new banner is created.
            var existing = FindChildByTag(container, BANNER_TAG) as ScreenIntentBanner;
            var banner = existing as ScreenIntentBanner ?? new ScreenIntentBanner(title, message);
            banner.Tag = BANNER_TAG;
            // Called even for a fresh banner, so a reused banner shows the new title and message.
            banner.SetMessage(title, message);

            container.SuspendLayout();
            try
            {
                // Removing first lets the following Add behave the same whether the banner is new
                // or already a child; removing a non-child does nothing.
                container.Controls.Remove(banner);
                container.Controls.Add(banner);
                banner.Dock = DockStyle.Top;
                banner.BringToFront();
            }
            finally
            {
                // Runs in finally so layout resumes even if adding or docking throws; true
                // performs the pending layout immediately.
                container.ResumeLayout(true);
            }
        }

        // Empty state

        public static void EmptyState(Control container, string title, string description, string actionText, EventHandler actionClick)
        {
            if (container == null) throw new ArgumentNullException(nameof(container));

            var existing = FindChildByTag(container, EMPTY_TAG) as EmptyStateCard;
            var card = existing as EmptyStateCard ?? new EmptyStateCard(title, description, actionText, actionClick);
            card.Tag = EMPTY_TAG;
            card.Configure(title, description, actionText, actionClick);

            container.SuspendLayout();
            try
            {
                container.Controls.Remove(card);
                container.Controls.Add(card);
                // Fill docking takes whatever space the other docked siblings leave, and
                // BringToFront draws the card above them.
                card.Dock = DockStyle.Fill;
                card.BringToFront();
            }
            finally
            {
                container.ResumeLayout(true);
            }
        }

        public static void InfoIcon(Label iconLabel, string shortText, string detailText, int sizePx, string glyph, Color? glyphColor)
        {
            if (iconLabel == null) throw new ArgumentNullException(nameof(iconLabel));

            FloatingButtonAppbarConfigure(iconLabel, shortText, detailText, sizePx, glyph, glyphColor);
        }


        /// <summary>
        /// The defaults give a 24 px glyph in the default blue, styled exactly as InfoIcon does
        /// once HelpText supplies the texts.
        /// </summary>
        public static void AddHelpButton(Label iconLabel, string topic, int sizePx = 24, string glyph = "ⓘ", Color? glyphColor = null)
        {
            if (iconLabel == null) throw new ArgumentNullException(nameof(iconLabel));

            var entry = HelpText.PopoverFor(topic);

            FloatingButtonAppbarConfigure(iconLabel, entry.Short, entry.Detail, sizePx, glyph, glyphColor);
        }


        /// <summary>
        /// Searches direct children only, not nested ones, and returns the first whose Tag equals
        /// tag, or null.
        /// </summary>
        private static Control FindChildByTag(Control parent, string tag)
        {
            foreach (Control c in parent.Controls)
                if (Equals(c.Tag, tag)) return c;
            return null;
        }


        private static void FloatingButtonAppbarConfigure(Label iconLabel, string shortText, string detailText, int sizePx, string glyph, Color? glyphColor)
        {
            var host = iconLabel.Parent; // icon sits on your page/panel
            // A label without a parent is left untouched, since its position depends on the
            // parent's client width.
            if (host == null) return;

            var size = new Size(sizePx, sizePx);
            // For example, sizePx 24 on a 400 px wide host gives x = 400 - 24 - 14 = 362 and y =
            // 14, a 14 px margin from the top-right corner.
            iconLabel.Size = size;

            // Locate/pin to top-right
            iconLabel.Location = new Point(host.ClientSize.Width - size.Width - 14, 14);

            // Style icon
            iconLabel.Text = glyph ?? "ⓘ";
            iconLabel.ForeColor = glyphColor ?? Color.FromArgb(33, 150, 243);
            iconLabel.BackColor = Color.Transparent;
            // The font size is 70% of the box, so 24 gives 16.8 and the glyph fits inside the
            // square label.
            iconLabel.Font = new Font("Segoe UI Symbol", sizePx * 0.7f, FontStyle.Regular);
            iconLabel.TextAlign = ContentAlignment.MiddleCenter;

            // Tooltip = Short
            var tt = AddOn(host);
            tt.SetToolTip(iconLabel, shortText);

            // Ensure only one wiring per icon
            var existing = FindChildByTag(host, FLOAT_ICON_TAG) as InfoIcon;

            // At most one tagged InfoIcon exists per host: the first call adds it, and later calls
            // only replace its texts.
            if (existing == null)
            {
                var icon = new InfoIcon();

                icon.Tag = FLOAT_ICON_TAG;
                icon.ShortText = shortText;
                icon.DetailText = detailText;

                host.Controls.Add(icon);
            }
            else
            {
                existing.ShortText = shortText;
                existing.DetailText = detailText;
            }

        }

        /// <summary>
        /// AutoPopDelay keeps the tip visible for 12 seconds and InitialDelay shows it after 200
        /// ms; ShowAlways lets it appear even when the form is inactive.
        /// </summary>
        private static ToolTip AddOn(Control container)
        {
            var tip = new ToolTip
            {
                IsBalloon = false,
                ToolTipIcon = ToolTipIcon.Info,
                ToolTipTitle = "Info",
                ShowAlways = true,
                AutoPopDelay = 12000,
                InitialDelay = 200,
                ReshowDelay = 100,
                BackColor = Color.FromArgb(250, 250, 250)
            };
            return tip;
        }
    }
}
