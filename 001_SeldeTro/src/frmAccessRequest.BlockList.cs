/*
 * A self-painted, double-buffered scrolling panel inside the access request form holds
 * blocked-today items, tracks hovered and selected row indexes, and maps points to fixed-height
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Newtonsoft.Json;
using SeldeTro.BusinessLogic.AccessRequests;

namespace SeldeTro

{
    public partial class frmAccessRequest : Form
    {
        internal sealed partial class BlockedList : Panel
        {
            readonly List<BlockedTodayItem> _items = new List<BlockedTodayItem>();
            /// <summary>
            /// A value of -1 means no row is hovered or selected.
            /// </summary>
            int _hover = -1, _selected = -1;
            public Func<BlockedTodayItem, string> LabelOf;
            Action<BlockedTodayItem> _itemHandler;
            const int RowH = 38; // compact rows

            static readonly Color[] Discs = new Color[]
            {
                Color.FromArgb(102,126,234), Color.FromArgb(240,147,251),
                Color.FromArgb(79,172,254),  Color.FromArgb(67,233,123),
                Color.FromArgb(250,112,154), Color.FromArgb(48,207,208)
            };

            public BlockedList()
            {
                // Painting everything in WM_PAINT into a back buffer avoids flicker, and
                // ResizeRedraw repaints the whole control when its size changes.
                SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                       | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
                BackColor = CardBg;
                AutoScroll = true;
            }

            /// <summary>
            /// RowAt divides y by RowH, so y=100 gives row 2, and it does not check the result
            /// against Total.
            /// </summary>
            public int Total => _items.Count;
            /// <summary>Index of the row under a point, or -1. Mouse x unused (single column).</summary>
            public int RowAt(Point p) => p.Y < 0 ? -1 : p.Y / RowH;
        }
    }
}
