using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using BrimeRex.Https;
using SeldeTro.Localization;
using SeldeTro.BusinessLogic;
using SeldeTro.Classes;
using SeldeTro.Db;
using SeldeTro.Forms;
using SeldeTro.Utility;
using SeldeTro.BusinessLogic.DTO;
using Timer = System.Threading.Timer;
using NLog;

namespace SeldeTro {
    public partial class Main : Form {
        #region Process Tracking
        
        public void TrackActivity(string processName,int timeInSecToAdd)
        {
            try {
                if (staticClassApplication.DebugOn) {
                    Debug.WriteLine("allSavedData db");
                }

                // Enum.Parse throws for a name that is not a ProcessNames member. The outer catch
                // then logs the error and nothing is saved.
                var newProcessName = (ProcessNames)Enum.Parse(typeof (ProcessNames), processName);
                var newRunningApp = staticClassApplication.liRunApps.FirstOrDefault(app => app.Id == (int)newProcessName);
                if (newRunningApp != null)
                {
                    string iv = "", creator= "", adder="",aid = "", all="", mgrid = "", systemTime="";
                    try
                    {
                        mgrid = Convert.ToString(new staticClassApplication().logged_in_user.Id);
                        systemTime = staticClassApplication.SystemTimeNow.ToString();

                        // A CreatedBy value containing a hyphen uses its text before the first
                        // hyphen. Any other value is passed through UDecrypt.
                        if (newRunningApp.CreatedBy.Contains("-"))
                            iv = newRunningApp.CreatedBy.Split('-')[0];
                        else iv = staticClassApplication.UDecrypt(newRunningApp.CreatedBy);
                        creator = new staticClassApplication().logged_in_user.Id.ToString();
                        adder = iv;
                        aid = creator+"-"+ systemTime;
                        all = adder + "-" + systemTime+"-"+ ((int)staticClassApplication.DevicePlatform).ToString()+"-"+staticClassApplication.AppVersion;
                    }
                    catch (Exception e) {
                        // This fallback runs if building the ids above throws. It uses the raw
                        // CreatedBy and maps "1" to the administrator, so aid and all are always
                        // filled.
                        iv = newRunningApp.CreatedBy;
                        if (iv == "1") iv = staticClassApplication.Administrator;
                        creator = iv;
                        adder = iv;
                        aid = creator + "-" + systemTime;
                        all = adder + "-" + systemTime + "-" + ((int)staticClassApplication.DevicePlatform).ToString() + "-" + staticClassApplication.AppVersion;
                    }

                    // Work continues only when these two counters sum to exactly 2. Both are then
                    // reset to 0, so later calls return here, saving nothing, until the counters
                    // are raised again.
                    if (logClosingOfApp+ logIsRemoteLogin==2) {
                    logClosingOfApp = 0;
                    logIsRemoteLogin = 0; }
                    else return;
                    if (newRunningApp.DevicePlatform == 0) {
                        newRunningApp.DevicePlatform = (int)staticClassApplication.DevicePlatform;
                        NewRunningAppRepository.CreateOrUpdate(newRunningApp);
                       }
            var wsl = new List<string>() {
                staticClassApplication.UDecrypt(dbContext.Agency.Find(staticClassApplication.AgencyID).OrgCode),
                aid, all,
                "1", staticClassApplication.idActivateTime, "16", staticClassApplication.devSittingOnHost
            };
            var ListOfAppUserCurrentUsageDayWise= UtilityCl.LoadListOfAppUserCurrentUsageDayWisesFromDb();

            foreach (var win in staticClassApplication.PCAppsProcessName) {
            var currentPcRunningApp = UtilityCl.GetNewRunningApp(win, staticClassApplication.UDecrypt(dbContext.Agency.Find(staticClassApplication.AgencyID).OrgCode), aid, all, "1", staticClassApplication.idActivateTime, "16", staticClassApplication.devSittingOnHost);
                        
                        var savedData = ListOfAppUserCurrentUsageDayWise.Where(a => a.ProcessName == currentPcRunningApp.Id.ToString()).ToList();

                var userDurationLimit = staticClassApplication.QuotaConfig.GetUserDurationLimit(staticClassApplication.loggedUserObj.RandomThoughtsInterval, (ProcessNames)currentPcRunningApp.Id);
            // Remaining allowance in milliseconds. For example, a 3600 s limit gives 3,600,000 ms;
            // with 3,700,000 ms already saved the result is -100,000, so the quota is exceeded.
            var durInMig= userDurationLimit.DurationInSecAllowed*1000 - savedData.Sum(a => a.DurationInMS);
                        if (durInMig < 0) {
                            // CheckOpenClose is only asked for a remaining safe time once the user
                            // is over quota, and a record is saved only when that time is
                            // positive.
                            var remainingSafeTime = staticClassApplication.CheckOpenClose(newProcessName, timeInSecToAdd*1000);
                            if (remainingSafeTime > 0) {
                            UtilityCl.SaveAppCurrentUsageDayWiseRecord((ProcessNames)currentPcRunningApp.Id, remainingSafeTime);
                            }
                            
            }

            // Each pass takes the earliest timestamp, sums every record sharing it and removes
            // them from the list. Because at least one record goes each time, the loop always
            // ends.
            while (savedData.Count > 0) {
                var firstToday = savedData.OrderBy(a => a.DtTimestamp).First();
                var cuw = new AppUserCurrentUsageDayWise {
                    UserId = firstToday.UserId,
                    ProcessName = firstToday.ProcessName,
                    DtTimestamp = firstToday.DtTimestamp,
                    DurationTillLastInterval= firstToday.DurationTillLastInterval
                };
                var durInDay = savedData.Where(a => a.DtTimestamp == firstToday.DtTimestamp).Sum(a => a.DurationInMS);
                cuw.DurationInMS = cuw.DurationInMS+durInDay;
                // This counts distinct calendar dates in the records still unprocessed, including
                // the current group, so the count shrinks as groups are removed.
                cuw.NoInMonth = savedData.Select(a => a.DtTimestamp.Date).ToList().Distinct().Count();
                savedData = savedData.Where(a => a.DtTimestamp != firstToday.DtTimestamp).ToList();

                // PC-level process names are grouped with the idle event type. Other processes use
                // the default grouping.
                cuw.GroupTypeMachineId= staticClassApplication.PCAppsProcessName.Contains((ProcessNames)Convert.ToInt32(cuw.ProcessName)) ? UtilityCl.NearestGroupTypeSaveAppCurrentUsageDayWiseRecord(cuw,staticClassApplication.EventTypeWindowIdle) : UtilityCl.NearestGroupTypeSaveAppCurrentUsageDayWiseRecord(cuw);


                LocalAndApiSettings.ValidateChild().SaveDataInDb(cuw);
            }


            }

            UtilityCl.SaveToFileTracking(currentRunningApp.Id, timeInSecToAdd);
             UtilityCl.SaveToFileTracking(currentRunningApp.ProcessName, _activeRunSeconds);
                        // PC-level processes save the seconds accumulated in _activeRunSeconds
                        // rather than timeInSecToAdd. The counter is reset only on this path.
                        if (staticClassApplication.PCAppsProcessName.Contains(newProcessName)) { 
                            UtilityCl.SaveAppCurrentUsageDayWiseRecord(newProcessName, _activeRunSeconds * 1000);
             UtilityCl.SaveCurrentActiveWindowProcess(currentRunningApp);
                _activeRunSeconds = 0;
                }
                        else {
                            var durationInMsSave = timeInSecToAdd * 1000;
                            (currentRunningApp,durationInMsSave)=staticClassApplication.ChkConsDurMore(currentRunningApp,durationInMsSave);
                            // The status is determined before DesktopMinutesSoFar is increased, so
                            // it sees the total as it stood before this interval.
                            var ipcEventStatus = TaskEventTrackingService.DetermineEventStatus(
                                (ProcessNames)currentRunningApp.Id, durationInMsSave,
                                desktopMinutesSoFar: staticClassApplication.DesktopMinutesSoFar);
                            // Only whole minutes are added. With integer division, 90,000 ms adds
                            // 1 and the remaining 30 seconds are dropped.
                            staticClassApplication.DesktopMinutesSoFar += durationInMsSave / 60_000;
                            UtilityCl.SaveAppCurrentUsageDayWiseRecord(currentRunningApp, durationInMsSave, eventStatus: ipcEventStatus);
                        }
            }

            if (staticClassApplication.DebugOn)
                    staticClassApplication.Logger.Info("trackActivity while running app");
            } catch (Exception e) {
                staticClassApplication.LogMe(e);
            }
            finally {
                if (staticClassApplication.DebugOn)
                    staticClassApplication.Logger.Info("trackActivity while running app complete");
            }
        }
        #endregion

        #region exit code

        public void ToHighlightRecord()
        {
            }

        public void DailyTaskUpdation() {
    
        }

        #endregion

        #region Trackings
        public static List<HourlyWebsiteUsage> Data { get; set; }


        /// <summary>
        /// A window counts as full-screen only if its size equals the primary screen bounds
        /// exactly. Windows filling a secondary monitor of a different size are not matched.
        /// </summary>
        static bool IsAnyFullScreenAppRunning()
        {
            var windows = UtilityCl.GetWindows();
            foreach (var window in windows)
            {
                if (window.rect.Width == Screen.PrimaryScreen.Bounds.Width &&
                    window.rect.Height == Screen.PrimaryScreen.Bounds.Height)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region FIND IP
        private async Task FindIp(string ipAddress)
        {
        
        }
        #endregion

        public class HourlyAppUsage
        {
            public string ApplicationName { get; set; }
            public int TimeSpent { get; set; }
            public DateTime RecordedAt { get; set; }
        }



        public class HourlyWebsiteUsage
        {
            public string Domain { get; set; }
            public int TimeSpent { get; set; }
            public DateTime RecordedAt { get; set; }
        }

        public class AppUsageInfo
        {
            public string ApplicationName { get; set; }
            public int TotalTimeSpent { get; set; }
        }

        public class WebsiteUsageInfo
        {
            public string Domain { get; set; }
            public int TotalTimeSpent { get; set; }
        }

        /// <summary>
        /// Returns immediately, so no periodic quota action runs.
        /// </summary>
        public void PeriodicActionsQuota()
        {
            return;
        }



        #region heat map generation
        private async void asyncRemoteUpdate() {
        }

        private async void asyncRemoteUpdateUsageDayWise() {
        }

        #endregion
        #region Methods
        /// <summary>
        /// Always reports that no deny window applies, whatever dates are passed.
        /// </summary>
        public async Task<bool> CheckDenyWindow(DateTime? fromDate = null, DateTime? toDate = null)
        {
            return false;
    }
/// <summary>
/// Always returns false, so access is never denied.
/// </summary>
public async Task<bool> CheckAccessDenied()
{
    return false;

}
#endregion
}
}
