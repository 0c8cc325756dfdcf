/*
 * Runs one tick of usage checking. It returns the passed usage record unchanged if any gate
 * applies: a relax period, no logged-in user, a needed SaveOurSoul check, a stale SaveOurSoul
 * timestamp, or a lock or stop flag. Otherwise it reads the active URL or process and the window
 * title, passes four listed process names to ProcessService, and records violations into the
 * record when a user URL rule matches. Exceptions are written to the console, and a fresh record
 * replaces a null one.
 */
namespace SeldeTro
{
    using System;
    using SeldeTro.Properties;
    using System.Collections.Generic;
    using System.Linq;
    using SeldeTro.BusinessLogic;
    using System.Threading.Tasks;
    using SautinSoft;
    using System.Windows.Forms;

    public partial class Main : Form
    {
        private async Task<AppUserCurrentUsageDayWise> Timer2Tick(AppUserCurrentUsageDayWise objAct)
        {
            if (IsInRelaxPeriod())
            {
                return objAct;
            }

            try
            {
                if (staticClassApplication.CurrentLoggedInUser != null)
                {
                    if (await CheckSaveOurSoulModeNeeded())
                    {
                        return objAct;
                    }

                    // Work past this point runs only while fewer than 70 seconds have passed since
                    // SaveOurSoulModeTs. A timestamp 80 seconds old returns objAct unchanged.
                    if (DateTime.Now.Subtract(staticClassApplication.SaveOurSoulModeTs).TotalSeconds >= 70)
                    {
                        return objAct;
                    }

                    if (staticClassApplication.LockFormVisible || staticClassApplication.StopDueToHeat || staticClassApplication.StopDueToNightShift || staticClassApplication.StopDueToSkeletonScreen)
                    {
                        return objAct;
                    }

                    if (ZenModeService.IsActive)
                    {
                        var milestone = ZenModeService.CheckMilestone();
                        if (milestone != null)
                        {
                            Console.WriteLine(milestone);
                        }
                    }

                    var currentUrlOrProcess = GetCurrentUrlOrProcess();
                    // The title is lowered and trimmed, or null when there is no window content or
                    // no title.
                    string activeWindowTitle = wticontent?.Title?.ToLower()?.Trim();

                    // The dictionary is rebuilt each tick. Contains is a case-sensitive substring
                    // test, so several keys can match in one tick, and each is processed in its
                    // own call.
                    foreach (var (processKey, processName) in new Dictionary<string, ProcessNames>
                             {
                                 { "kiaco.exe", ProcessNames.kiaco },
                                 { "arm64ec.exe", ProcessNames.arm64ec },
                                 { "spoolsv.exe", ProcessNames.spoolsv },
                                 { "Dropbox.exe", ProcessNames.Dropbox }
                             })
                    {
                        if (currentUrlOrProcess.Contains(processKey))
                        {
                            await new ProcessService(processHistories).ProcessBeschusskaliber(new[] { (processKey, processName) });
                        }
                    }

                    // Violation checks run only when the whitelist check returns 0.
                    if (ActiveYoutubeWhitelistMatch() == 0)
                    {
                        var matchItem = WebsiteUrlMatcher.TryMatchUserUrl(currentUrlOrProcess, activeWindowTitle, staticClassApplication.liRunApps);
                        if (matchItem != null)
                        {
                            // Each call receives the record returned by the previous call, so
                            // their updates build on each other in order.
                            objAct = CheckProcessVoilation(objAct, matchItem.exename);
                            MultimediaGuard.MaybeWarn();
                            objAct = CheckProcessVoilation(objAct, ProcessNames.SoundActiveTime.ToString());

                            if (IsActiveWindowCoveringHalfScreen())
                            {
                                objAct = CheckProcessVoilation(objAct, ProcessNames.IsActiveWindowCoveringHalfScreen.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is swallowed, and control falls through to the final return.
                Console.WriteLine(exception);
            }

            // Only this final return swaps a null record for a new one. The early returns above
            // can still pass null back.
            return objAct ?? new AppUserCurrentUsageDayWise();
        }
    }
}
