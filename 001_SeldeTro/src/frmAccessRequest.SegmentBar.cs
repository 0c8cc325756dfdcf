/*
 * Two owner-drawn WinForms controls nested in the form: a segmented pill selector (SegmentBar) and
 * a pill-shaped button (PillButton). SegmentBar keeps a list of labels, a parallel list of enabled
 * flags, and selected and hover indexes. Its mouse handlers hit-test the pointer against evenly
 * split segment rectangles and call Invalidate, and OnPaint redraws everything from that state.
 * PillButton tracks hover and pressed flags from mouse events and picks its fill, border and text
 * colors from those flags plus Enabled and Primary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class frmAccessRequest : Form
    {
        #region Custom Controls

        /// <summary>
        /// Segment control tự vẽ cho tab chọn loại cấp quyền (pill).
        /// </summary>
        internal sealed partial class SegmentBar : Control
        {
            /// <summary>
            /// UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer skips the separate
            /// background erase, which avoids flicker. ResizeRedraw is needed because segment
            /// widths are derived from Width.
            /// </summary>
            public SegmentBar()
            {
                Height = 36;
                Cursor = Cursors.Hand;
                DoubleBuffered = true;
                SetStyle(ControlStyles.AllPaintingInWmPaint
                       | ControlStyles.OptimizedDoubleBuffer
                       | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            }

            /// <summary>
            /// Replaces the labels and marks every one enabled, so _enabled stays the same length
            /// as _items and can be indexed safely by HitTest and OnPaint.
            /// </summary>
            public void SetItems(string[] items)
            { _items.Clear(); _items.AddRange(items); _enabled.Clear();
              while (_enabled.Count < _items.Count) _enabled.Add(true);
              // Picks the first item only when nothing is selected yet; an existing selection
              // index is left as is.
              if (_selected < 0 && _items.Count > 0) _selected = 0;
              Invalidate(); }

            /// <summary>
            /// Sets the selection without any range or enabled check and without raising
            /// SelectedChanged.
            /// </summary>
            public void SelectIndex(int i) { _selected = i; Invalidate(); }

            /// <summary>Bật/tắt 1 segment.</summary>
            public void SetItemEnabled(int i, bool enabled)
            {
                // Out-of-range indexes are ignored silently.
                if (i < 0 || i >= _enabled.Count) return;
                _enabled[i] = enabled;
                Invalidate();
            }

            public bool IsItemEnabled(int i) => i >= 0 && i < _enabled.Count && _enabled[i];

            /// <summary>Gán trạng thái bật/chọn cho 1 segment.</summary>
            public void SetItemState(int i, bool enabled, bool selected)
            {
                if (i < 0 || i >= _enabled.Count) return;
                _enabled[i] = enabled;
                // Passing selected = false leaves the current selection untouched rather than
                // clearing it.
                if (selected) _selected = i;
                Invalidate();
            }

            /// <summary>Chủ động đổi tab bằng code; tab disabled bị bỏ qua, không phát SelectedChanged.</summary>
            public bool TrySelectIndex(int i)
            {
                // Returns false, with no repaint or event, for an index that is disabled, out of
                // range or already selected. Otherwise it raises SelectedChanged after requesting
                // a repaint.
                if (!IsItemEnabled(i) || _selected == i) return false;
                _selected = i;
                Invalidate();
                SelectedChanged?.Invoke(this, EventArgs.Empty);
                return true;
            }

            /// <summary>
            /// Splits the width minus 4px padding on each side evenly. For example, Width 200,
            /// Height 36 and three items give seg = (200 - 8) / 3 = 64, so the segments start at x
            /// = 4, 68 and 132, each 64 wide and 28 high.
            /// </summary>
            private RectangleF[] SegmentRects()
            {
                var rects = new RectangleF[_items.Count];
                // Returns the empty array before the division by the item count.
                if (_items.Count == 0) return rects;
                float w = Width, h = Height, pad = 4f;
                float seg = (w - pad * 2) / _items.Count;
                float segH = h - pad * 2;
                for (int i = 0; i < _items.Count; i++)
                {
                    rects[i] = new RectangleF(pad + seg * i, pad, seg, segH);
                }
                return rects;
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                int h = HitTest(e.Location);
                // Repaints only when the hovered segment actually changes, not on every mouse
                // move.
                if (h != _hover)
                {
                    _hover = h;
                    // Shows the hand cursor only over an enabled segment; the padding and disabled
                    // segments get the default cursor.
                    Cursor = h < 0 || !_enabled[h] ? Cursors.Default : Cursors.Hand;
                    Invalidate();
                }
            }
            protected override void OnMouseLeave(EventArgs e)
            { _hover = -1; Invalidate(); base.OnMouseLeave(e); }
            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                int h = HitTest(e.Location);
                // Clicks on the padding or on a disabled segment do nothing.
                if (h >= 0 && _enabled[h])
                    SelectedIndex = h;
            }
            private int HitTest(Point p)
            {
                var rs = SegmentRects();
                for (int i = 0; i < rs.Length; i++)
                    if (rs[i].Contains(p)) return i;
                return -1;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Smooth(e.Graphics);
                float k = DpiOf(this);
                float pad = 4f;

                // Width - 1 and Height - 1 keep the right and bottom border stroke inside the
                // client area. A radius of half the height makes the ends fully round.
                var track = new RectangleF(0, 0, Width - 1, Height - 1);
                using (var trackPath = Rounded(track, track.Height / 2f))
                {
                    // The normal style draws a card fill with a DPI-scaled border; compact mode
                    // draws only the track fill.
                    if (!Compact)
                    {
                        using (var b = new SolidBrush(CardBg)) e.Graphics.FillPath(b, trackPath);
                        using (var p = new Pen(BorderSoft, 1f * k)) e.Graphics.DrawPath(p, trackPath);
                    }
                    else
                    {
                        using var b = new SolidBrush(TrackBg);
                        e.Graphics.FillPath(b, trackPath);
                    }
                }

                var rects = SegmentRects();
                var r0 = ClientRectangle;
                // Half of the inner height, matching segH in SegmentRects, so each segment is
                // itself a pill.
                float corner = (r0.Height - pad * 2) / 2f;
                using var font = ItemFont;
                for (int i = 0; i < _items.Count; i++)
                {
                    bool sel = (i == _selected);
                    bool hov = (i == _hover);
                    bool on = _enabled[i];
                    using var path = Rounded(rects[i], corner);
                    // Selection takes precedence over hover, and the hover tint is drawn only on
                    // enabled segments.
                    if (sel) { using var b = new SolidBrush(Indigo); e.Graphics.FillPath(b, path); }
                    else if (hov && on) { using var b = new SolidBrush(IndigoTint); e.Graphics.FillPath(b, path); }
                    // Selected text is white even when that segment is disabled. Other disabled
                    // segments use BorderSoft, and hover darkens the text.
                    Color fg = sel ? Color.White
                                   : (!on ? BorderSoft : (hov ? TextMed : TextMuted));
                    TextRenderer.DrawText(e.Graphics, _items[i], font, Rectangle.Round(rects[i]), fg,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
        }

        // PillButton: Primary = pill tô đậm + chữ trắng;
        // không Primary (default) = pill nhạt có viền.
        internal sealed partial class PillButton : Control
        {
            public bool Primary;
            private bool _hover, _down;
            public PillButton()
            {
                Cursor = Cursors.Hand;
                DoubleBuffered = true;
                Font = new Font("Segoe UI", 9.5f);
                Height = CHAR_H;
            }

            protected override void OnMouseEnter(EventArgs e) { _hover = true; Invalidate(); base.OnMouseEnter(e); }
            /// <summary>
            /// Leaving the control also clears the pressed flag, so dragging out while holding the
            /// button does not leave it drawn pressed.
            /// </summary>
            protected override void OnMouseLeave(EventArgs e) { _hover = _down = false; Invalidate(); base.OnMouseLeave(e); }
            protected override void OnMouseDown(MouseEventArgs e)
            { if (e.Button == MouseButtons.Left) { _down = true; Invalidate(); } base.OnMouseDown(e); }
            protected override void OnMouseUp(MouseEventArgs e) { _down = false; Invalidate(); base.OnMouseUp(e); }

            protected override void OnPaint(PaintEventArgs e)
            {
                Smooth(e.Graphics);
                float k = DpiOf(this);
                var r = new RectangleF(0, 0, Width, Height);
                using var path = Rounded(r, Height / 2f);
                Color fill, border, fore;
                if (Primary)
                {
                    // Disabled overrides everything else, and pressed and hover share the same
                    // color.
                    fill = !Enabled ? BorderSoft : (_down || _hover) ? IndigoHover : Indigo;
                    border = Color.Empty;
                    fore = Enabled ? Color.White : TextMuted;
                }
                else
                {
                    // Precedence is disabled, then pressed, then hover with a fixed RGB tint, then
                    // the card background.
                    fill = !Enabled ? TrackBg : _down ? BorderSoft : _hover ? Color.FromArgb(253, 242, 248) : CardBg;
                    border = !Enabled ? BorderSoft : _down ? TextMuted : TextLight;
                    fore = !Enabled ? TextMuted : _down ? TitleBarDark : ActionFg;
                }
                using (var b = new SolidBrush(fill)) e.Graphics.FillPath(b, path);
                // Primary sets the border to Color.Empty to mean no outline, so the stroke is
                // skipped.
                if (!border.IsEmpty)
                    using (var p = new Pen(border, 1.2f * k)) e.Graphics.DrawPath(p, path);
                // WordBreak lets a long label wrap inside the pill instead of being cut off on one
                // line.
                TextRenderer.DrawText(e.Graphics, Text, Font, Rectangle.Round(r), fore,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
        }
        #endregion
    }
}
