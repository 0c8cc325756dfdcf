using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Forms;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.BusinessLogic.Auth;
using SeldeTro.BusinessLogic.Lifecycle;
using SeldeTro.UI.Helpers;

namespace SeldeTro
{
    public partial class frmAccessRequest : Form
    {
        private sealed class Banner : Panel
        {
            private Color _bg;
            private Color _fg;
            public event EventHandler? RefreshClicked;
            public Banner()
            {
                // Double buffering avoids flicker from the clear-then-fill repaint.
                DoubleBuffered = true;
                Height = UIScale.S(64);
                Dock = DockStyle.Top;
                ApplyScheme();
            }
            public void ApplyScheme()
            {
                var p = AppPalette.Current;
                _bg = p.PageHeader;
                _fg = p.Approve;
                BackColor = _bg;
                // Only the first Label and first LinkLabel child are recolored; any further ones
                // keep their old colors.
                var lbl = Controls.OfType<Label>().FirstOrDefault();
                if (lbl != null) lbl.ForeColor = _fg;
                var lnk = Controls.OfType<LinkLabel>().FirstOrDefault();
                if (lnk != null)
                {
                    lnk.LinkColor = p.Approve;
                    lnk.ActiveLinkColor = p.CheckMark;
                    lnk.VisitedLinkColor = p.Approve;
                }
                Invalidate();
            }
            protected override void OnPaint(PaintEventArgs e)
            {
                var g = e.Graphics;
                Smooth(g);
                float d = DpiOf(this);
                var rect = new RectangleF(0, 0, Width - 1, Height - 1);
                using var path = Rounded(rect, BorderRadius);
                // Clearing to PageBg first keeps the corners outside the rounded path from showing
                // stale pixels or the panel's own BackColor.
                g.Clear(PageBg);
                using var bgBrush = new SolidBrush(_bg);
                g.FillPath(bgBrush, path);
            }
        }

        private async void OnFormShown(object? sender, EventArgs e)
        {
            // Only a kid with no pending requests gets the form filled, prefilled and focused;
            // otherwise the form is left unpopulated while pending requests are polled and
            // applied.
            if (!AccessRequestService.HasPending(_kid.Id))
            {
                PopulateAll();
                ApplyPrefill();
                FocusMainInput();
                return;
            }
            await AccessRequestService.PollAndApplyAsync(true);
            // Runs after the poll completes so the blocked lists and counter reflect the requests
            // just applied.
            RefreshBlockedLists();
            RefreshCounter();
        }

        /// <summary>
        /// The button, menu item and banner handlers all run the same send, so a change there
        /// reaches all three.
        /// </summary>
        private async void OnSendButtonClick(object? sender, EventArgs e)
        {
            await SendAppAsync();
        }

        private async void OnSendMenuItemClick(object? sender, EventArgs e)
        {
            await SendAppAsync();
        }

        private async void OnBannerSendClick(object? sender, EventArgs e)
        {
            await SendAppAsync();
        }
    }
}
