/*
 * Paints a vertical list of request rows and maps clicks back to the row under the cursor. Each
 * row has a rounded background, a method initial, an optional hit-count badge, a coloured
 * BLOCK/UNBLOCK pill, a name line, a method and path line, and a right-aligned status, time and IP
 * line. Painting and click handling both walk _items top-down with the same row height of
 * Scale(32) plus a Scale(8, exist: true) gap, so changing one layout without the other misaligns
 * clicks. Hover colouring depends on repaints triggered by the hover handler.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using SeldeTro.BusinessLogic.AccessRequests;

namespace SeldeTro
{
    public partial class frmAccessRequest : Form
    {
        internal sealed partial class BlockedList : Panel
        {
            private void OnPaintSelf(object sender, PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                g.Clear(BackColor);
                // Device-to-96-DPI ratio used for radii and some offsets; at 144 DPI k is 1.5, so
                // the row corner radius becomes 10.5.
                float k = base.DeviceDpi / 96f;
                int num = Scale(10);
                int num2 = Scale(8, exist: true);
                int num3 = Scale(7, exist: true);
                int num4 = Scale(32);
                int num5 = Scale(8);
                Size size = new Size(Scale(62), Scale(62));
                int num6 = Scale(7);
                using Font font = new Font("CaskaydiaCove Nerd Font", 7.6f, FontStyle.Bold);
                using Font font2 = new Font("Segoe UI", 9.4f);
                using Font font3 = new Font("Segoe UI", 8.4f, FontStyle.Bold);
                using Font font4 = new Font("Segoe UI", 7.8f);
                // Running top of the current row; it grows by row height plus gap after each item.
                int num7 = 0;
                foreach (BlockedTodayItem item in _items)
                {
                    // The extra pixel of height lets the rounded path be inset by one pixel at top
                    // and bottom without shrinking the visible row.
                    Rectangle rectangle = new Rectangle(0, num7, base.ClientRectangle.Width, num4 + 1);
                    bool flag = item.Status == BlockedItemStatus.Blocked;
                    // Hover is worked out from the live cursor position at paint time rather than
                    // from stored state.
                    bool flag2 = rectangle.Contains(PointToClient(Control.MousePosition));
                    GraphicsPath graphicsPath = Rounded(new RectangleF(rectangle.X, rectangle.Y + 1, rectangle.Width, rectangle.Height - 2), 7f * k);
                    using (SolidBrush brush = new SolidBrush(flag2 ? Theme.AppTheme.hover : Theme.AppTheme.surface))
                    {
                        g.FillPath(brush, graphicsPath);
                    }
                    using (Pen pen = new Pen(Color.FromArgb(26, 255, 255, 255), 1f))
                    {
                        g.DrawPath(pen, graphicsPath);
                    }
                    Rectangle rectangle4 = new Rectangle(num, num7 + (num4 - size.Height) / 2, size.Width, size.Height);
                    // Takes only the first character of Method, so Method must be non-empty or
                    // Substring throws.
                    string s = item.Method.Substring(0, 1).ToUpperInvariant();
                    TextRenderer.DrawText(g, s, font, rectangle4, Color.White, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
                    int num8 = rectangle4.Right + (int)(10f * k);
                    // Right limit for the action pill; starts at the row's right edge minus
                    // padding and moves left when a hit badge is drawn.
                    int num9 = rectangle.Right - num3 - (int)((float)Scale(224) * k);
                    int num10 = num7 + num3;
                    int num11 = num10 + Scale(3, exist: true);
                    float num12 = 1f * k;
                    int num13 = num8 + Scale(20) / 2;
                    // A badge appears only for repeated hits; a single hit shows none.
                    if (item.Hits > 1)
                    {
                        // Hits of 5 gives "x5"; 1000 or more is capped at "999+".
                        string text = ((item.Hits >= 1000) ? "999+" : ("x" + item.Hits));
                        Size proposedSize = new Size(int.MaxValue, int.MaxValue);
                        Size size2 = TextRenderer.MeasureText(text, font2, proposedSize, TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
                        RectangleF layoutRectangle = new RectangleF(num13, num11, size2.Width, font2.GetHeight(g));
                        // Pill-shaped badge width is the measured label width plus Scale(20); its
                        // height halved is used as the radius, which gives fully round ends.
                        RectangleF rectangle2 = new RectangleF(num8, (float)num10 + ((float)(num4 - Scale(20)) - MinHeight) / 2f, size2.Width + Scale(20), Scale(20));
                        using (SolidBrush brush2 = new SolidBrush(Color.FromArgb(25, 255, 255, 255)))
                        {
                            GraphicsPath path = Rounded(rectangle2, rectangle2.Height / 2f);
                            g.FillPath(brush2, path);
                        }
                        using (SolidBrush brush3 = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                        {
                            StringFormat format = new StringFormat
                            {
                                LineAlignment = StringAlignment.Center,
                                Alignment = StringAlignment.Center,
                                FormatFlags = StringFormatFlags.NoWrap
                            };
                            g.DrawString(text, font2, brush3, layoutRectangle, format);
                        }
                        // Shifts the action pill left to leave room for the badge.
                        num9 -= Scale(45) + (int)Math.Ceiling(MinHeight) + Scale(5);
                    }
                    Color bg;
                    Color color;
                    // Blocked maps to red, Unblocked to green, and every other status falls to the
                    // orange default.
                    switch (item.Status)
                    {
                        case BlockedItemStatus.Blocked:
                            bg = RedBg;
                            color = RedFg;
                            break;
                        default:
                            bg = AppTheme.OrangeBg;
                            color = AppTheme.OrangeFg;
                            break;
                        case BlockedItemStatus.Unblocked:
                            bg = GreenBg;
                            color = GreenFg;
                            break;
                    }
                    // The label offers the opposite action: a blocked item shows UNBLOCK, anything
                    // else shows BLOCK.
                    string text2 = (flag ? "UNBLOCK" : "BLOCK");
                    float val = Scale(31) * num12;
                    // Keeps the pill tall enough for the bold font plus 10 pixels even when the
                    // scaled height is smaller.
                    float height = Math.Max(val, font3.Height + 10);
                    float width = g.MeasureString(text2, font3).Width + 20f;
                    // Pill is right-aligned so its right edge sits at num9.
                    float x = num9 - width;
                    float y = num7 + (num4 - height) / 2f;
                    RectangleF rectangle3 = new RectangleF(x, y, width, height);
                    using (SolidBrush brush4 = new SolidBrush(bg))
                    {
                        g.FillPath(brush4, ComplexRounded(rectangle3, height / 2f));
                    }
                    using (SolidBrush brush5 = new SolidBrush(color))
                    {
                        StringFormat format2 = new StringFormat
                        {
                            Alignment = StringAlignment.Center,
                            LineAlignment = StringAlignment.Center
                        };
                        g.DrawString(text2, font3, brush5, rectangle3, format2);
                    }
                    // Text area ends num5 left of the pill; name and path are both truncated to
                    // the width from num8 to here.
                    int num14 = (int)x - num5;
                    string text3 = Truncate(item.Name, font2, num14 - num8, g);
                    TextRenderer.DrawText(g, text3, font2, new Point(num8, num10), Color.FromArgb(229, 231, 235), TextFormatFlags.NoPadding);
                    // Only the path is truncated; the uppercased method prefix is added after, so
                    // the full line can be wider than the truncation width.
                    string text4 = item.Method.ToUpper() + " " + Truncate(item.Path, font4, num14 - num8, g);
                    TextRenderer.DrawText(g, text4, font4, new Point(num8, num10 + Scale(18, exist: true)), Color.FromArgb(147, 197, 253), TextFormatFlags.NoPadding);
                    string text5 = item.StatusCode + " | " + TimeAgo(item.Time) + " | BY: " + item.IP;
                    Size size3 = TextRenderer.MeasureText(text5, font);
                    // Status line is right-aligned to end num6 left of the pill, on the same
                    // baseline as the path line.
                    TextRenderer.DrawText(g, text5, font, new Point((int)x - num6 - size3.Width, num10 + Scale(18, exist: true)), Color.FromArgb(75, 85, 99), TextFormatFlags.NoPadding);
                    // Separator goes under every row except the last item in _items.
                    if (item != _items[^1])
                    {
                        using Pen pen2 = new Pen(Color.FromArgb(17, 255, 255, 255), 1f);
                        g.DrawLine(pen2, num8, num7 + num4, ClientRectangle.Width - Scale(20), num7 + num4);
                    }
                    // Advances by the same stride that MouseClickAction uses.
                    num7 += num4 + num2;
                }
                Rectangle targetRectangle = new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                using GraphicsPath graphicsPath2 = Rounded(new RectangleF(0.5f, 0.5f, targetRectangle.Width - 1, targetRectangle.Height - 1), 9f * k);
                using (Pen pen3 = new Pen(Color.FromArgb(17, 255, 255, 255), 1f))
                {
                    g.DrawPath(pen3, graphicsPath2);
                }
            }

            /// <summary>
            /// Hit-tests the click against each row using the painted layout, and passes each row
            /// that contains the point to cfi when it is set.
            /// </summary>
            private void MouseClickAction(object sender, MouseEventArgs e)
            {
                int num2 = Scale(8, exist: true);
                int num4 = 0;
                foreach (BlockedTodayItem item in _items)
                {
                    // Height here is Scale(32) without the extra pixel used in painting, so the
                    // gap between rows never triggers a callback.
                    Rectangle rectangle = new Rectangle(0, num4, base.ClientRectangle.Width, Scale(32));
                    if (rectangle.Contains(e.Location) && cfi != null)
                    {
                        cfi(item);
                    }
                    num4 += Scale(32) + num2;
                }
            }

            /// <summary>
            /// Forces a repaint so OnPaintSelf re-reads the cursor position and updates the hover
            /// background.
            /// </summary>
            private void OnMouseHover(object sender, EventArgs e)
            {
                Invalidate();
            }
        }
    }
}
