/*
 * Applies a visual theme to the end-of-day report sender form by setting colours, fonts, sizes and
 * positions on its designer controls. ApplyVisualPolish is the entry point and calls the smaller
 * helpers for the progress bar, radio buttons, calendar panel and buttons. Later calls override
 * earlier ones on the same control, so the order of calls decides the final font and colour. The
 * progress bar gets two Paint handlers: a gradient fill with a track and border, and a plain black
 * outline. The calendar setup also wires a date-change handler that writes the selected date into
 * a label and hides the preselected-date labels.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.Linq;
using System.Security.AccessControl;
using System.Text.Json;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.UtilityFolder;
using Drawing = System.Drawing;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Attaches a custom Paint handler to the designer progress bar that draws a grey track, a
        /// gradient fill for the current value and a thin border.
        /// </summary>
        private void StyleProgressBar()
        {
            // Force owner-draw on the designer progress bar
            pbarSendEODReport.Style = ProgressBarStyle.Continuous;

            // Create a themed progress bar overlay in the same position
            var pb = pbarSendEODReport;
            // Layers are drawn in order of track, fill, shimmer and border, so each one paints
            // over the one before it.
            pb.Paint += (s, e) =>
            {
                var g = e.Graphics;
                var r = pb.ClientRectangle;

                // Track background
                using var trackBrush = new SolidBrush(Color.FromArgb(229, 229, 234));
                g.FillRectangle(trackBrush, r);

                // Calculate fill width
                int range = pb.Maximum - pb.Minimum;
                // Clamps Value into the Minimum to Maximum range so the fill never goes past
                // either end of the track.
                int value = Math.Max(pb.Minimum, Math.Min(pb.Value, pb.Maximum));
                // The fill width is proportional to the value's position in the range; for
                // example, with Minimum 0, Maximum 100, Value 40 and a width of 200, the result is
                // 200*40/100 = 80 pixels. A zero range gives no fill.
                int fillW = range > 0 ? (int)(r.Width * (value - pb.Minimum) / (float)range) : 0;
                if (fillW > 0)
                {
                    // Gradient fill: indigo → violet
                    var fillRect = new Rectangle(r.X, r.Y, fillW, r.Height);
                    using var grad = new System.Drawing.Drawing2D.LinearGradientBrush(
                        fillRect, Color.FromArgb(92, 124, 216),  // Periwinkle
                        Color.FromArgb(92, 72, 143), System.Drawing.Drawing2D.LinearGradientMode.Horizontal); // Plum
                    g.FillRectangle(grad, fillRect);

                    // Shimmer highlight at top
                    var shimmerRect = new Rectangle(r.X, r.Y, fillW, r.Height / 2);
                    // Alpha 50 white over the top half of the fill lightens it for a highlight.
                    using var shimmer = new SolidBrush(Color.FromArgb(50, 255, 255, 255));
                    g.FillRectangle(shimmer, shimmerRect);
                }

                // Border
                using var borderPen = new Pen(Color.FromArgb(199, 199, 204), 1);
                // The width and height are reduced by one because a one-pixel outline extends one
                // pixel past the given size, and this keeps the border inside the client area.
                g.DrawRectangle(borderPen, r.X, r.Y, r.Width - 1, r.Height - 1);
            };

            // Forces a repaint so the new drawing shows without waiting for the next value change.
            pb.Invalidate();
        }

        private void ApplyVisualPolish()
        {
            // Panel backgrounds
            this.BackColor = Color.FromArgb(234,237,241);
            panelSendEODReport.BackColor = Color.FromArgb(234, 237, 241);
            // Adds a new emoji label at a fixed point in the panel on every call.
            panelSendEODReport.Controls.Add(new Label
            {
                Text = "📬",
                Font = new Font("Segoe UI Emoji", 28f),
                Location = new Point(170, 8),
                AutoSize = true,
                BackColor = Color.Transparent
            });

            // Progress bar — owner-draw indigo gradient
            StyleProgressBar();

            // Title
            lblTitleSendEODReport.Font = new Font("Segoe UI", 12f, FontStyle.Bold);
            lblTitleSendEODReport.ForeColor = Color.FromArgb(44, 62, 80);

            // ── Date radio buttons ──
            StyleRadioButton(rbLatestDateRange);
            StyleRadioButton(rbAllSent);
            StyleRadioButton(rbSpecificDate);
            StyleRadioButton(rbWeeklySnapshot);

            // "No data will be sent unless you select one"
            lblSelectDayNote.Font = new Font("Segoe UI", 8.0f, FontStyle.Italic);
            lblSelectDayNote.ForeColor = Color.FromArgb(153, 153, 153);

            // ── Weekly snapshot note ──
            lblNoteForWeeklySnapshot.Font = new Font("Segoe UI", 8.0f, FontStyle.Italic);
            lblNoteForWeeklySnapshot.ForeColor = Color.FromArgb(99, 102, 241);

            // ── Calendar panel + dynamic controls ──
            StyleCalendarPanel();

            // ── Fill actual report dates ≥ 8pt ──
            lblTop3FromDateLbl.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            lblTop3FromDateLbl.ForeColor = Color.FromArgb(20, 20, 20);

            lblBottom3FromDateLbl.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            lblBottom3FromDateLbl.ForeColor = Color.FromArgb(20, 20, 20);

            lblPreviousWeekDateLbl.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            lblPreviousWeekDateLbl.ForeColor = Color.FromArgb(20, 20, 20);

            // ── Primary action button — periwinkle pill ──
            StyleButton(btnSend, Color.FromArgb(92, 124, 216)); // Periwinkle

            // ── Cancel button — neutral ──
            StyleButton(btnCancel, PolishCancelBg); // Slate

            // ── Dynamic controls ──
            StyleDynamicControl(monthCalendar1);
            // Runs after StyleButton, so the send button ends up with the 9pt regular font and not
            // the 9.5pt one set there.
            StyleDynamicControl(btnSend);

            // ── Checkbox / combo styling ──
            StyleDynamicControl(chkSendToKid);
            // Set after StyleDynamicControl, which changes only the font, so this colour stays.
            chkSendToKid.ForeColor = Color.FromArgb(20, 20, 20);

            cmbUsers.BackColor = Color.White;

            // Kid-visible date-range panel — always ≥ 8pt
            StyleDynamicControl(pbarSendEODReport);
            // ── Owner-drawn pill border for the "Date Range Used For Latest Summary" chip ──
            var dr = pbarSendEODReport;
            dr.Paint += (s, e) =>
            {
                var g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
              
                // Draws a one-pixel black outline inside the bounds. It is added alongside the
                // gradient handler from StyleProgressBar, and both run on each paint in the order
                // they were added.
                g.DrawRectangle(Pens.Black, 0, 0, dr.Width - 1, dr.Height - 1);
            };
            // A fixed size and location replace the designer layout for the progress bar.
            dr.Size = new Size(288, 45);
            dr.Location = new Point(55, 160);
            // Re-apply brand colours only — font styling already handled by StyleDynamicControl
            dr.Text = ProgressMessage;
            // Overrides the 9pt font that StyleDynamicControl set a few lines earlier.
            dr.Font = new Font("Segoe UI", 8.75f, FontStyle.Bold);
            dr.ForeColor = Color.White;
            // Uses the same slate colour as the cancel button.
            dr.BackColor = PolishCancelBg;
        }

        // ── Shared helper for dynamically created controls: Inter-first + ≥ 8pt ──
        private static void StyleDynamicControl(Control ctrl)
        {
            // A null control is skipped without error.
            if (ctrl == null) return;
            ctrl.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular);
        }

        private static void StyleRadioButton(RadioButton rb)
        {
            rb.Font = new Font("Segoe UI", 9.5f, FontStyle.Regular);
            // The colour comes from the checked state at the time of the call only. Nothing here
            // runs this again when the selection changes later.
            if (rb.Checked)
                rb.ForeColor = Color.FromArgb(92, 124, 216);   // Periwinkle
            else
                rb.ForeColor = Color.FromArgb(20, 20, 20);     // near-black body text
        }

        private void StyleCalendarPanel()
        {
            // Returns before any panel layout is changed if the calendar is missing.
            if (monthCalendar1 == null) return;

            // Panel = contains label + calendar
            panelCalendar.Size = new Size(340, 280);
            panelCalendar.Location = new Point(26, 98);   // next to custom radio (y=80)
            panelCalendar.BackColor = Color.Transparent;   // gf panel bg

            // Date label — inter 8pt+ bold
            var lblCalDate = new Label
            {
                AutoSize = true,
                Font = new Font("Segoe UI", 9.5f, FontStyle.Regular),
                ForeColor = Color.FromArgb(40, 40, 40),
                Location = new Point(0, 5)
            };
            if (lblCalDate != null)
            {
                lblCalDate.Font = new Font("Segoe UI", 9.5f, FontStyle.Regular);
                lblCalDate.ForeColor = Color.FromArgb(40, 40, 40);
                lblCalDate.Location = new Point(0, 5);
            }



            // Calendar — match HTML proportions
            monthCalendar1.Location = new Point(0, 30);   // below date label
            monthCalendar1.Size = new Size(330, 230);   // compact

            // Calendar header (month/year navigation) — ≥ 8pt
            monthCalendar1.Font = new Font("Segoe UI", 9f, FontStyle.Regular);
            // Shows a single month.
            monthCalendar1.CalendarDimensions = new Size(1, 1);
            monthCalendar1.TrailingForeColor = Color.FromArgb(186, 195, 213);   // gray days
            monthCalendar1.BackColor = Color.White;

            // Selected date highlight — periwinkle (#5C7CD8) range selection
            monthCalendar1.TitleBackColor = Color.FromArgb(92, 124, 216);
            monthCalendar1.TitleForeColor = Color.White;
            monthCalendar1.SelectionBackColor = Color.FromArgb(221, 227, 249); // light lavender for each date bubble
            monthCalendar1.SelectionForeColor = Color.FromArgb(20, 20, 20);

            // Removing the handler before adding it keeps it from being attached twice if this
            // method runs more than once.
            monthCalendar1.DateChanged -= MonthCalendar_DateChanged;
            monthCalendar1.DateChanged += MonthCalendar_DateChanged;
            // Calls the handler directly once, so the date label and the visibility of the
            // preselected labels match the initial selection.
            MonthCalendar_DateChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps a label in sync with the calendar and hides the preselected-date labels.
        /// </summary>
        private void MonthCalendar_DateChanged(object sender, EventArgs e)
        {
            // Update date display label
            var firstControl = panelCalendar.Controls.OfType<System.Windows.Forms.Label>().FirstOrDefault();
            // Takes the first Label in panelCalendar's Controls in collection order. If the panel
            // holds no label, the date text is not updated.
            if (firstControl != null)
                firstControl.Text = monthCalendar1.SelectionStart.ToString("MMM dd");

            // Hide Pre-selected date labels when user picks a different date
            if (monthCalendar1.SelectionStart.Date != DateTime.Now.Date)
            {
                if (lblAsPerSelectTime != null)
                    lblAsPerSelectTime.Visible = false;
                if (lblSelectedDateLbl != null)
                    lblSelectedDateLbl.Visible = false;
            }
        }

        private void StyleButton(Button btn, Color bg)
        {
            btn.BackColor = bg;
            btn.ForeColor = Color.White;
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            // The mouse-over colour is the background made 20% lighter, and the pressed colour is
            // the background made 10% darker, both derived from the colour passed in.
            btn.FlatAppearance.MouseOverBackColor = ControlPaint.Light(bg, 0.2f);
            btn.FlatAppearance.MouseDownBackColor = ControlPaint.Dark(bg, 0.1f);
            btn.Font = new Font("Segoe UI", 9.5f, FontStyle.Regular);
            btn.Cursor = Cursors.Hand;
        }
    }
}
