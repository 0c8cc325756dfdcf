/*
 * Loads the usage tab's data for the date selected in the calendar. LoadDataAsync first shows the
 * panel for the active view, then starts the application, timeline and IP tracking loads together
 * and waits for all three. While they run, the range is marked busy. The IP tracking load merges
 * the locally built IP list with remote insights when the org policy calls for it, then fills the
 * grid on the UI thread.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro;
using static SeldeTro.ucMyUsageTab;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        private async Task LoadDataAsync()
        {
            // The finally block clears the busy state even if any of the three loads throws.
            try
            {
                // The timeline view takes priority, so the IP tracking flag is only checked when
                // the timeline is off.
                if (_isTimelineView)
                {
                    setTimelineUI();
                }
                else
                {
                    // ===== Switch UI based on active view =====
                    if (_isIpTrackingView)
                    {
                        setIpTrackingUI();
                    }
                    else
                    {
                        setApplicationUI();

                    }
                
                }


                // Records which date these loads were started for.
                _dateRangeLoaded = ucCalendar1.SelectedDate;
                SetRangeBusy(true);

                // ===== Load data for ALL three views concurrently =====
                var loadAppUsagetask = LoadApplicationUsageDataAsync();
                var loadTimelineTask = LoadTimelineDataAsync();
                var loadIpTrackingTask = LoadIpTrackingDataAsync();
                // ===== Wait for all data loading to complete =====
                await Task.WhenAll(loadAppUsagetask, loadTimelineTask, loadIpTrackingTask);

                // ===== Load computer statistics if on timeline view =====
                if (_isTimelineView && _currentTimelineHour == 0 && _timelineSessions.Count > 0)
                {
                    // Statistics are shown only for the timeline view at hour 0 with at least one
                    // session; in every other case the panel is hidden.
                    LoadComputerStatistics();
                }
                else computerStatisticsPanel.Visible = false;
            }
            finally
            {
                // ===== Reset busy flag =====
                SetRangeBusy(false);
            }
        }

        private async Task LoadIpTrackingDataAsync()
        {
            // Without a user the method returns before touching the grid, so the grid keeps its
            // previous rows.
            if (_user == null)
            {
                return;
            }

            var ipData = await BuildRemoteIpListAsync();

            if (SeldeTro.BusinessLogic.OrgPolicy.RemoteActivityData.ShouldUseRemote(_user))
            {
                // The query covers one whole day, from midnight of the selected date up to the
                // next midnight.
                var start = ucCalendar1.SelectedDate.Date;
                var end = ucCalendar1.SelectedDate.Date.AddDays(1);
                bool isSelection = ucCalendar1.IsMultiSelect;

                // Runs the remote query on a worker thread so the UI thread is not blocked while
                // waiting.
                var remote = await Task.Run(() =>
                       SeldeTro.BusinessLogic.OrgPolicy.RemoteActivityData.GetIpInsightsQuery(remoteAppUsageContext,
                           _user, start, end, isSelection));

                if (remote.Count > 0)
                {
                    int id = 1;
                    // Rows are merged per IP, with local rows ahead of remote ones. For example, a
                    // local 09:00 row and a remote 11:00 row for one IP become a single row with
                    // When 11:00 and the local row's application, object id and host.
                    ipData = ipData
                        .Concat(remote)
                        .GroupBy(x => x.Ip)
                        .Select(g => new IpTrackingDisplay
                        {
                            Ip = g.Key,
                            Application = g.First().Application,
                            When = g.Max(x => x.When),
                            lastObjectId = g.First().lastObjectId,
                            CurrentHost = g.First().CurrentHost
                        })
                        .OrderByDescending(x => x.When)
                        .Select(x =>
                        {
                            // Ids are renumbered from 1 in newest-first order.
                            x.Id = id++;
                            return x;
                        })
                        .ToList();
                }
            }

            // The awaits may resume off the UI thread, so the grid update is marshalled back with
            // Invoke.
            if (InvokeRequired)
            {
                Invoke(() => UpdateIpTrackingGrid(ipData));
            }
            else
            {
                UpdateIpTrackingGrid(ipData);
            }
        }
    }
}
