/*
 * Loads today's PC activity and tracking statistics behind a modal wait dialog, and also provides
 * helpers for cross-thread label updates and card borders. The dialog's Shown handler runs the
 * refresh. The refresh runs a backfill, then loads and buckets state events and activity
 * timestamps off the UI thread, then marshals back to draw the chart and stats. The dialog closes
 * in finally, whether or not the refresh throws.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        private void LoadPcActivityStats()
        {
            int userId = General.ToInt(General.REGISTRYGetValue("Username"));

            var tabStat = new tmrTabSubscriptionAndUpdateCheck();
            tabStat.SetToday();
            DateTime start = tabStat.tDailyStart;
            // The window spans exactly one day from the daily start.
            DateTime end = start.AddDays(1.0);

            async Task RefreshAsync()
            {
                await SystemStateBackfillService.BackfillAsync();

                await Task.Run(delegate
                {
                    // A 24-hour window split into 5-minute segments gives 24 × 60 / 5 = 288
                    // segments for both bucket sets.
                    const int segmentMinutes = 5;

                    var events = SystemStateAnalytics.LoadEventsInRange(start, end);
                    var activities = SystemStateAnalytics.LoadActivityTimestampsInRange(userId, start, end);

                    var pcBuckets = SystemStateAnalytics.BuildPcStateBuckets(events, start, end, segmentMinutes);
                    var trackBuckets = SystemStateAnalytics.BuildTrackingBuckets(activities, start, end, segmentMinutes);

                    var summary = SystemStateAnalytics.BuildSummary(pcBuckets, trackBuckets, start, end, segmentMinutes);

                    // The chart and labels are UI controls, so results computed on the worker
                    // thread are posted back with BeginInvoke.
                    BeginInvoke(new Action(delegate
                    {
                        SystemStateAnalytics.PopulatePcActivityChart(chartActivityTimeline, pcBuckets, trackBuckets, start, end, segmentMinutes);
                        chartActivityTimeline.Update();
                        chartActivityTimeline.Invalidate();
                        UpdatePcActivityStats(summary);
                    }));
                });
            }

            frmPleaseWait wait = new frmPleaseWait();
            // Starting the refresh in Shown means it runs once the dialog is visible, and the
            // blocking ShowDialog returns after Close in finally.
            wait.Shown += async delegate
            {
                try
                {
                    await RefreshAsync();
                }
                catch (Exception ex)
                {
                    // Failures are only written to debug output, so the user just sees the dialog
                    // close.
                    Debug.WriteLine("[ucMyUsageTab] LoadPcActivityStats: " + ex);
                }
                finally
                {
                    wait.Close();
                }
            };
            wait.ShowDialog(this);
        }

        private void PostProfileValidationLabel(Control host, string message)
        {
            try
            {
                bool flag = host.InvokeRequired;
                if (flag)
                {
                    // Calls from other threads are queued asynchronously, so the caller does not
                    // wait for the label update.
                    host.BeginInvoke(new MethodInvoker(delegate
                    {
                        UpdateProfileValidationLabel(message);
                    }));
                }
                else
                {
                    UpdateProfileValidationLabel(message);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("[ucMyUsageTab] UpdateProfileValidationLabel: " + ex);
            }
        }

        private void AttachCardBorder(Panel card)
        {
            card.Paint += delegate (object sender, PaintEventArgs e)
            {
                using (Pen pen = new Pen(CARD_BORDER, 1f))
                {
                    // Subtracting 1 keeps the right and bottom edges inside the panel, since a
                    // 1-pixel pen draws them at x + width and y + height.
                    e.Graphics.DrawRectangle(pen, 0, 0, card.Width - 1, card.Height - 1);
                }
            };
        }

        private void AttachCardBorder(Panel card, Color accent)
        {
            card.Paint += delegate (object sender, PaintEventArgs e)
            {
                using (Pen pen = new Pen(CARD_BORDER, 1f))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, card.Width - 1, card.Height - 1);
                    using (SolidBrush brush = new SolidBrush(accent))
                    {
                        // The 4-pixel accent stripe is filled after the border, so it covers the
                        // border's left edge.
                        e.Graphics.FillRectangle(brush, 0, 0, 4, card.Height);
                    }
                }
            };
        }
    }
}
