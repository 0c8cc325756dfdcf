/*
 * Nested controls for the access request form: a header band that paints itself and holds a title,
 * a subtitle and a counter text, and a segment bar that keeps labels with per-segment enabled
 * flags and tracks the selected and hovered indices.
 */
using System;
using System.Drawing.Drawing2D;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace SeldeTro
{
    public partial class frmAccessRequest : Form
    {
        #region Events

        private sealed class HeaderBand : Control
        {
            public string Title;
            public string Subtitle;
            private string _counter;
            internal HeaderBand()
            {
                // Drawing happens only in the paint handler, double-buffered so it doesn't
                // flicker, and any resize triggers a full repaint.
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.ResizeRedraw, true);
            }
        }
        #endregion
        #region Items

        internal sealed partial class SegmentBar : Control
        {
            readonly List<string> _items = new List<string>();
            /// <summary>
            /// Parallel to _items: index i in both lists describes the same segment, so they must
            /// always change together.
            /// </summary>
            readonly List<bool> _enabled = new List<bool>();
            int _selected;
            int _hover;
            public bool Compact;

            public event EventHandler SelectedChanged;

            /// <summary>Replace the segment list with a new set of labels. All segments start enabled.</summary>
            public void SetItems(List<string> items)
            {
                // Both lists are cleared and refilled together so their lengths stay equal.
                _items.Clear();
                _enabled.Clear();
                foreach (string item in items)
                {
                    _items.Add(item);
                    _enabled.Add(true);
                }
                // Schedules a repaint so the new labels appear.
                Invalidate();
            }
        }
        #endregion
    }
}
