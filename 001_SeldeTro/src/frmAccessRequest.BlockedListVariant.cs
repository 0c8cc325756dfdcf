/*
 * Draws today's blocked items as a stack of fixed-height rows, each row `RowH` pixels tall, inside
 * a double-buffered panel. Clicks and hover both map the pointer's Y coordinate to a row index. A
 * click passes that row's item to `cfi` when `cfi` is set. Every mouse move triggers a full
 * repaint. `OnPaint` works out the hovered row from the live cursor position, so no hover state is
 * stored between paints.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text.Json;
using System.Windows.Forms;
using SeldeTro.BusinessLogic.AccessRequests;

namespace SeldeTro
{
    public partial class frmAccessRequest : Form
    {
        // ───────────────── BLOCKED LIST ─────────────────
        internal sealed partial class BlockedList : Panel
        {
            public BlockedList(System.Collections.Generic.List<BlockedTodayItem> items)
            {
                _items = items;
                DoubleBuffered = true;
                BackColor = CardBg;
                MouseClick += (_, e) =>
                {
                    // Integer division turns Y into a row: with `RowH` 40, a click at Y=95 gives
                    // row 2. Clicks below the last row fail the range check and are ignored.
                    int idx = e.Y / RowH;
                    if (idx >= 0 && idx < _items.Count) cfi?.Invoke(_items[idx]);
                };
                MouseMove += (_, e) =>
                {
                    // Repainting on every move is what lets `OnPaint` move the hover highlight,
                    // since hover is never stored.
                    Cursor = e.Y / RowH < _items.Count ? Cursors.Hand : Cursors.Default;
                    Invalidate();
                };
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                var g = e.Graphics; Smooth(g);
                float Dpi = DpiOf(this);
                g.Clear(CardBg);

                // With no items, one italic message fills the panel instead of rows.
                if (_items.Count == 0)
                {
                    using var emptyFont = new Font("Segoe UI", 9f, FontStyle.Italic);
                    TextRenderer.DrawText(g, "✓  No blocked apps today", emptyFont,
                        new Rectangle(14, 0, Width - 28, Height),
                        TextMuted, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                    return;
                }

                for (int i = 0; i < _items.Count; i++)
                {
                    var item = _items[i];
                    int y = i * RowH;
                    var rect = new Rectangle(0, y, Width - 1, RowH - 1);
                    // Pending requests take the tinted background even when hovered. Hover only
                    // changes rows that are not pending.
                    bool hover = PointToClient(Cursor.Position).Y / RowH == i;
                    bool pending = item.Request.IsPending;

                    using var bg = new SolidBrush(pending ? IndigoTint : hover ? HoverBg : CardBg);
                    g.FillRectangle(bg, rect);

                    // Divider
                    using var divider = new Pen(BorderLight, Dpi);
                    // The divider sits on each row's last pixel line, so rows never overlap it.
                    g.DrawLine(divider, 0, (i + 1) * RowH - 1, Width, (i + 1) * RowH - 1);

                    int pad = (int)(14 * Dpi);
                    int px = pad;

                    // App icon (10×10 colour dot)
                    var iconRect = new Rectangle(px, y + (RowH - 10) / 2, 10, 10);
                    using var iconPath = RoundRect(iconRect, 3);
                    using var iconBrush = new SolidBrush(item.AccentColor);
                    g.FillPath(iconBrush, iconPath);
                    px += 18;

                    // The name limit depends on the DPI scale: below 1.2 it is 20 characters,
                    // otherwise 28. The text rectangle leaves 80 pixels on the right for the
                    // badge.
                    string appLabel = Trunc(item.AppName, Dpi < 1.2f ? 20 : 28);
                    TextRenderer.DrawText(g, appLabel, FHeading,
                        new Rectangle(px, y, Width - px - pad - 80, RowH),
                        TextHi, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);

                    // Status badge (right)
                    var (bgBadge, fgBadge) = item.StatusKey switch
                    {
                        "blocked" => (DangerBg, Danger),
                        "running" => (SuccessBg, Success),
                        "paused" => (AmberBg, Amber),
                        "idle" => (BorderLight, TextMuted),
                        _ => (BorderLight, TextMuted),
                    };

                    // Build status text
                    TimeSpan span = TimeSpan.FromMilliseconds(item.UsageMs);
                    string badgeText;
                    // A blocked item with a parseable `LockedUntil` shows the time left, e.g. 2h
                    // 5m remaining gives "Locked 2h 05m". Once that time has passed, it shows
                    // "Blocked". Any other item shows its usage instead.
                    if (item.StatusKey == "blocked" && !string.IsNullOrEmpty(item.LockedUntil)
                        && DateTime.TryParse(item.LockedUntil, out var lockUntil))
                    {
                        TimeSpan remain = lockUntil - DateTime.Now;
                        badgeText = remain.TotalSeconds > 0
                            ? $"Locked {remain.Hours}h {remain.Minutes:D2}m"
                            : "Blocked";
                    }
                    else
                    {
                        // Usage of 90 minutes reads "1h 30m · label". Under an hour, only minutes
                        // appear, e.g. "45m · label".
                        string usageStr = span.Hours > 0
                            ? $"{span.Hours}h {span.Minutes:D2}m"
                            : $"{span.Minutes}m";
                        badgeText = $"{usageStr} · {item.StatusLabel}";
                    }

                    var badgeSize = TextRenderer.MeasureText(g, badgeText, FCaption,
                        Size.Empty, TextFormatFlags.NoPadding);
                    // The badge is the measured text width plus 10 scaled pixels of padding. It is
                    // right-aligned one `pad` in from the panel's edge and vertically centred in
                    // the row.
                    int bw = badgeSize.Width + (int)(10 * Dpi);
                    int bh = (int)(18 * Dpi);
                    int bx = Width - pad - bw;

                    var badgeRect = new Rectangle(bx, y + (RowH - bh) / 2, bw, bh);
                    using var bgPath = RoundRect(badgeRect, 9);
                    using var bgBrush = new SolidBrush(bgBadge);
                    g.FillPath(bgBrush, bgPath);
                    TextRenderer.DrawText(g, badgeText, FCaption, badgeRect, fgBadge,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
        }
    }
}
