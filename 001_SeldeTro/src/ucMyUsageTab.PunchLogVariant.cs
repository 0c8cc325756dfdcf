/*
 * Renders the activity chart for a requested date range and returns a Base64 capture of it, and
 * loads remote activity rows for the current range into IpTrackingDisplay items. Both methods use
 * the dtStart and dtEnd fields. The render method overrides them, waits for any pending chart job
 * and the next paint, captures the chart, then restores the saved range and view flags.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        /// <summary>
        /// Returns an empty string when there is no chart control. Each wait, first for the
        /// previous chart job and then for a paint, is capped at about three seconds, so a paint
        /// that never comes still yields a capture instead of hanging.
        /// </summary>
        private async Task<string> RenderChartAndCaptureAsync(DateTime startDate, DateTime endDate)
        {
            if (this.chartActivityTimeline == null)
                return string.Empty;

            // The range and view flags are saved here so the control goes back to the caller's
            // range and view after the capture.
            bool savedTimelineView = this._isTimelineView;
            bool savedIpTrackingView = this._isIpTrackingView;
            DateTime savedStart = this.dtStart;
            DateTime savedEnd = this.dtEnd;

            this.dtStart = startDate;
            this.dtEnd = endDate;

            Task previousSave = _chartActivityExecuteJob.Task;
            if (!previousSave.IsCompleted)
                await Task.WhenAny(previousSave, Task.Delay(3000));

            // A new completion source is made on each call so an earlier signal can't end this
            // wait. The paint handler is attached before Invalidate so the paint it triggers is
            // seen.
            this._renderCompleteTcs = new TaskCompletionSource<bool>();
            this.chartActivityTimeline.Paint += this.OnChartPainted_SignalCompletion;
            this.chartActivityTimeline.Invalidate();

            await Task.WhenAny(this._renderCompleteTcs.Task, Task.Delay(3000));

            string image = CaptureChartAsBase64();

            this.dtStart = savedStart;
            this.dtEnd = savedEnd;
            this._isTimelineView = savedTimelineView;
            this._isIpTrackingView = savedIpTrackingView;

            return image;
        }

        private async Task<List<IpTrackingDisplay>> ExecuteLogQueryAsync()
        {
            try
            {
                RemoteActivityData.FetchOutcome outcome = await RemoteActivityData.FetchAsync(this.dtStart, this.dtEnd);

                List<IpTrackingDisplay> result = [];

                // Only rows returned by RemoteActivityData.OtherPcs are converted.
                foreach (OrgUsageRow dr in RemoteActivityData.OtherPcs(outcome.Rows))
                {
                    // Rows whose comment marks no captured file or empty raw data are skipped.
                    if (GetCellStr(dr, "comments") is "nofilecapured" or "emptyrawdata")
                        continue;

                    DateTime actDate = GetCellDateTime(dr, "startingtime");

                    int ips_int = 0;
                    string ipsCount = GetCellStr(dr, "ips_count");
                    // This sentinel text is not parsed as a number, and IpCount stays 0 for such
                    // rows.
                    if (ipsCount != "No IPs non-whitelist.")
                        ips_int = GetCellInt(dr, "ips_count");

                    result.Add(new IpTrackingDisplay
                    {
                        User          = GetCellStr(dr, "username"),
                        MachineName   = GetCellStr(dr, "machinename"),
                        MachineDetail = GetCellStr(dr, "machinedetail"),
                        StartTime     = actDate.ToString("f"),
                        EndTime       = GetCellDateTime(dr, "endingtime").ToString("f"),
                        Action        = GetCellStr(dr, "punchaction"),
                        Comment       = GetCellStr(dr, "comments"),
                        Duration      = GetCellStr(dr, "duration"),
                        IpCount       = ips_int,
                    });
                }

                return result;
            }
            catch (Exception ex)
            {
                // Any failure is written to the console and an empty list is returned, so callers
                // never receive the exception.
                Console.WriteLine("ExecuteLogQueryAsync Exception: " + ex.Message);
                Console.WriteLine("ExecuteLogQueryAsync Exception details: " + ex);
                return [];
            }
        }
    }
}
