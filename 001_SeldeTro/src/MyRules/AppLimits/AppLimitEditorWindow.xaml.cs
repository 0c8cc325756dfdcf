using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Utility;
using MessageBox = System.Windows.MessageBox;
using OrgPolicy = SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.MyRules.AppLimits
{
    /// <summary>
    /// Per-app, all-days limit editor (v0.5.64). Opened from the Apps list row's
    /// "View" button. Two views of the same limit data:
    ///
    ///   - Quick Set strip at the top — two dropdowns ("Weekdays" + "Weekends")
    ///     plus an Apply button so 80% of users (those who want the same limit
    ///     every weekday and every weekend) can finish in two clicks.
    ///   - Seven-row day-by-day grid below — Mon through Sun, each with its
    ///     own dropdown. Today is marked with a small pill so the kid sees
    ///     "today" without having to read the day name.
    ///
    /// Save flow: every day's combobox value is compared to what the DB had
    /// when the editor opened to decide whether there is anything to save;
    /// Save then writes all seven days. The unsaved-changes marker in the
    /// header surfaces in-flight edits.
    ///
    /// Custom-website handling: if the row is for a User_Website (not a
    /// built-in tracker website), a Delete button appears next to Save and
    /// also removes the Website_detail_Running_App row.
    /// </summary>
    public partial class AppLimitEditorWindow : Window
    {
        public static readonly string[] DurationOptionsList = new string[]
        {
            "No limit",
            "Blocked",
            "1 min", "5 mins", "15 mins", "30 mins", "45 mins",
            "1 hour", "1 hour 15 mins", "1 hour 30 mins", "1 hour 45 mins",
            "2 hours", "2 hours 15 mins", "2 hours 30 mins", "2 hours 45 mins",
            "3 hours", "3 hours 15 mins", "3 hours 30 mins", "3 hours 45 mins",
            "4 hours", "4 hours 15 mins", "4 hours 30 mins", "4 hours 45 mins",
            "5 hours", "5 hours 15 mins", "5 hours 30 mins", "5 hours 45 mins",
            "6 hours", "6 hours 15 mins", "6 hours 30 mins", "6 hours 45 mins",
            "7 hours", "7 hours 15 mins", "7 hours 30 mins", "7 hours 45 mins",
            "8 hours", "9 hours", "10 hours", "11 hours", "12 hours",
            "Full Day (24 hours)"
        };

        // Same Monday→Sunday week order the old combined view used. Index
        // into AppUserDurationLimits.Weekday which is uppercase.
        private static readonly string[] DaysOrder = { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY", "SUNDAY" };
        private static readonly string[] DaysShort = { "Mon",    "Tue",     "Wed",       "Thu",      "Fri",    "Sat",      "Sun" };

        private readonly int _appId;
        private readonly User _user;
        private readonly bool _dontAskPwd;
        private readonly List<DayRowVm> _rows = new List<DayRowVm>();

        // Suppress dirty-state recompute while we apply Quick Set bulk
        // values. Saves N over-recomputations per apply.
        private bool _suppressDirty;

        // Commit-6 (v0.5.64) — true when the editey row is a user-added
        // Website_detail_Running_App that we're allowed to delete (NOT a built-
        // in website tracker, NOT a system-captured program). Drives the
        // Delete button's Visibility in the header.
        private bool _isUserWebsite;

        public IList<string> DurationOptions => DurationOptionsList;

        public AppLimitEditorWindow(int appId, User user, bool dontAskPwd)
        {
            _appId = appId;
            _user = user;
            _dontAskPwd = dontAskPwd;

            InitializeComponent();
            // LoadState runs before DataContext is set and before the list is bound. The rows
            // already exist when the template binds, so no collection-change notification is
            // needed for them.
            LoadState();
            DataContext = this;
            DayRows.ItemsSource = _rows;

            // Populate the two Quick Set dropdowns from the same canonical
            // duration list as every other dropdown in the app.
            QsWeekdaysCombo.ItemsSource = DurationOptionsList;
            QsWeekendsCombo.ItemsSource = DurationOptionsList;
            // The starter value only fills the Quick Set boxes. No day row changes until Apply is
            // pressed, so the dialog opens clean.
            QsWeekdaysCombo.SelectedItem = "2 hours";   // reasonable starter
            QsWeekendsCombo.SelectedItem = "2 hours";

            // Called once after loading so the chip, banner and Save state start out matching "not
            // dirty".
            UpdateDirtyState();
        }

        /// <summary>
        /// Shrink the window to fit the screen's working area (taskbar
        /// excluded). Default XAML is 980×940, but users on 1366×768 /
        /// 1920×1080 panels with taskbar-reduced working areas lose the
        /// Save / Cancel footer. Cap window Height + Width to 92% of WorkArea
        /// so the full window (buttons included) stays on-screen.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Sizing only ever shrinks the window, to 92% of the work area. For example, on a
            // 728-pixel-high work area the maximum height is about 670 instead of 940.
            try
            {
                Rect workArea = SystemParameters.WorkArea;
                double maxHeight = workArea.Height * 0.92;
                double maxWidth = workArea.Width * 0.92;
                if (Height > maxHeight) Height = maxHeight;
                if (Width > maxWidth) Width = maxWidth;
            }
            catch
            {
                // Defensive — never break the dialog over a sizing nicety.
            }
        }

        private void LoadState()
        {
            // With no user, -1 is used so that the filters below match no rows. The editor then
            // opens with every day set to "No limit".
            var userId = _user?.Id ?? -1;

            string appName = L.Get("AppLimits_DefaultAppName");
            var run = staticClassApplication.liRunApps?
                .FirstOrDefault(a => a.Id == _appId);
            // Title preference: for Website_Detail rows the customname (the page
            // <title> captured at scrape time) wins over the hostname-derived
            // label — that's how websites like ChatGPT show as "ChatGPT" instead
            // of "Chat Gpt". For program rows, ToDisplayName strips .exe and
            // applies the KnownApps lookup first, falling back to the raw
            // exename so the kid + admin see something readable either way.
            if (run != null)
            {
                // The URL kind is matched without regard to case, against the enum name's text.
                bool isWebsite = string.Equals(run.appOrUrlOrDomain,
                    AppOrUrlOrDomain.URL.ToString(), StringComparison.OrdinalIgnoreCase);
                if (isWebsite && !string.IsNullOrWhiteSpace(run.customname))
                    appName = run.customname;
                else
                    appName = frmRunningApps.ToDisplayName(run.exename) ?? run.exename ?? appName;
            }

            Title = L.Get("AppLimits_Editor_TitleWithApp", appName);
            // Subtitle under the editor title — formerly a transient pill
            // that faded after 6s; now a permanent element so the user can
            // see which app + site they're editing all the time, the way
            // every other settings/preferences dialog shows its subject.
            AppNameSubtitle.Text = appName;

            // Kind chip — wire it up from the row so the kid sees at-a-glance
            // what type of app/site they're editing. The chip stays hidden if
            // no run app was found for the row.
            if (run != null)
            {
                string category = WebsiteUrlMatcher.ClassifyAppKind(run);
                var (glyph, label, tooltip) = WebsiteUrlMatcher.GetKindChipInfo(category);
                KindChipGlyph.Text    = glyph;
                KindChipLabel.Text    = label;
                KindChipTooltipText.Text = tooltip;
                KindChip.Visibility   = Visibility.Visible;
            }

            // Per-row Delete button gate: only user-added websites get the
            // Delete button.
            _isUserWebsite = run != null
                && string.Equals(run.appOrUrlOrDomain,
                    AppOrUrlOrDomain.URL.ToString(), StringComparison.OrdinalIgnoreCase)
                && !WebsiteUrlMatcher.IsBuiltInWebsiteExename(run.exename)
                && !WebsiteUrlMatcher.IsTrackerExename(run.exename);
            // This one flag also gates OnDeleteClicked, so a hidden button cannot delete a row
            // that is not a user website.
            DeleteButton.Visibility = _isUserWebsite ? Visibility.Visible : Visibility.Collapsed;

            // Build a dayKey → durationText dictionary from the user's existing
            // limits, defaulting to "No limit" for days that aren't set.
            var existingByDay = (staticClassApplication.liAppUserDurationLimits ?? new List<AppUserDurationLimit>())
                .Where(l => l.UserId == userId && l.AppId == _appId)
                .GroupBy(l => (l.Weekday ?? "").ToUpperInvariant())
                .ToDictionary(g => g.Key, g => g.First().DurationSelectedText);

            // DayOfWeek names are English regardless of culture, so uppercasing them yields keys
            // that match DaysOrder. For example, Wednesday becomes "WEDNESDAY".
            string todayKey = DateTime.Now.DayOfWeek.ToString().ToUpperInvariant();

            for (int i = 0; i < 7; i++)
            {
                string key = DaysOrder[i];
                // Weekday keys are uppercased and grouped, and only the first row per day is used.
                // Duplicate rows for the same day do not break the dictionary.
                existingByDay.TryGetValue(key, out string existingValue);
                if (string.IsNullOrEmpty(existingValue))
                    existingValue = "No limit";

                var row = new DayRowVm
                {
                    DayKey = key,
                    ShortName = DaysShort[i],
                    IsToday = key == todayKey,
                    InitialValue = existingValue,
                    Selected = existingValue,
                };
                row.PropertyChanged += OnDayRowPropertyChanged;
                _rows.Add(row);
            }

            // Today banner copy.
            var today = DateTime.Now.Date;
            // Only entries whose timestamp falls on today's local date are summed. Earlier days'
            // tallies for the same app are ignored.
            int usageSecondsToday = (staticClassApplication.liAppUserCurrentUsageDayWises ?? new List<AppUserCurrentUsageDayWise>())
                .Where(u => u.UserId == userId && u.AppId == _appId && u.DtTimestamp.Date == today)
                .Sum(u => u.DurationInSecUsage);
            // v0.5.90 — Today banner usage seconds: local tally plus remote
            // usage the kid earned on other Windows machines today.
            usageSecondsToday += OrgPolicy.RemoteTodayUsage.SecondsFor(_user,
                run, run == null ? "" : (frmRunningApps.ToDisplayName(run.exename) ?? ""));

            // This uses the current culture's day name for display only. todayKey above stays
            // culture-independent for matching.
            string todayDayName = DateTime.Now.ToString("dddd");
            // Exactly one of the seven rows matches todayKey, so First cannot throw here.
            string todayLimit = _rows.First(r => r.IsToday).InitialValue;
            int todaySeconds = ConvertToSeconds(todayLimit);
            string limitText;
            // "Blocked" is checked before the seconds, so it gets its own wording whatever
            // ConvertToSeconds returns for it. Any other limit of 0 seconds, including "No limit",
            // reads as no limit set.
            if (todayLimit.Equals("Blocked", StringComparison.OrdinalIgnoreCase))
                limitText = L.Get("AppLimits_Banner_BlockedToday");
            else if (todaySeconds > 0)
                limitText = FormatTime(todaySeconds);
            else
                limitText = L.Get("AppLimits_Banner_NoLimitSet");

            TodayBannerTitle.Text = L.Get("AppLimits_Banner_Title", todayDayName);
            TodayBannerBody.Text = L.Get("AppLimits_Banner_Body", FormatTime(usageSecondsToday), limitText);
        }

        private void OnDayRowPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_suppressDirty) return;
            if (e.PropertyName == nameof(DayRowVm.Selected))
                UpdateDirtyState();
        }

        private bool IsDirty()
        {
            for (int i = 0; i < _rows.Count; i++)
            {
                // The comparison ignores case, so picking a value that differs from the stored
                // text only in case does not count as a change.
                if (!string.Equals(_rows[i].Selected, _rows[i].InitialValue, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        private void UpdateDirtyState()
        {
            bool dirty = IsDirty();
            UnsavedChip.Visibility = dirty ? Visibility.Visible : Visibility.Collapsed;
            UnsavedBanner.Visibility = dirty ? Visibility.Visible : Visibility.Collapsed;
            SaveButton.IsEnabled = dirty;
            // Save button text reverts to plain "Save" when there are no
            // unsaved changes — an eye-catching asterisk implies an action
            // is pending, which isn't the case on a freshly-loaded dialog.
            SaveButton.Content = dirty
                ? L.Get("AppLimits_Editor_SaveDirty")
                : L.Get("Common_Save");
        }

        // ---- Quick Set handlers --------------------------------------------

        private void OnApplyWeekdaysClicked(object sender, RoutedEventArgs e)
        {
            // The indices follow DaysOrder: 0–4 is Monday to Friday, and 5–6 is Saturday and
            // Sunday.
            ApplyToIndices(new[] { 0, 1, 2, 3, 4 }, QsWeekdaysCombo.SelectedItem as string);
        }

        private void OnApplyWeekendsClicked(object sender, RoutedEventArgs e)
        {
            ApplyToIndices(new[] { 5, 6 }, QsWeekendsCombo.SelectedItem as string);
        }

        private void ApplyToIndices(int[] indices, string value)
        {
            // A null combo selection (for example, a non-string item) is applied as "No limit",
            // which clears those days on Save.
            if (string.IsNullOrEmpty(value)) value = "No limit";
            // Each of up to five row assignments would otherwise fire UpdateDirtyState. The flag
            // is reset in finally, so an exception mid-loop cannot leave dirty tracking off.
            _suppressDirty = true;
            try
            {
                foreach (int i in indices) _rows[i].Selected = value;
            }
            finally
            {
                _suppressDirty = false;
            }
            UpdateDirtyState();
        }

        // ---- Save / Delete / Cancel ----------------------------------------
        //
        // Save and Delete dispatch the DB write to Task.Run so the kid's UI
        // thread stays responsive. For a typical 7-day save the write is a
        // few ms; for the per-app delete cascade (duration limits +
        // Website_Detail row) it's tens of ms. Either way, never block the
        // WPF dispatcher.

        private async void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            // Save is also reachable through Enter, because IsDefault is set. This guard makes a
            // clean dialog a no-op even though the button is disabled.
            if (!IsDirty()) return;
            // The PIN is asked only for kid accounts, and only when the caller did not pass
            // dontAskPwd. Admin and null users skip straight to the Pro check.
            if (_user != null && _user.IsKid && !_dontAskPwd)
            {
                using var pinForm = new ValidateAdminPIN();
                if (pinForm.ShowDialog() != System.Windows.Forms.DialogResult.OK || !pinForm.IsValid)
                {
                    MessageBox.Show(this, L.Get("AppLimits_PinFailed_Save"),
                        L.Get("AppLimits_SaveCancelledCaption"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            // Per-user limits editing is a Pro feature. Free + Pro-expired
            // kid users with the editor open in another window or after a
            // stale plan state must hit the gate at save time.
            if (!UtilityCl.RequirePro(L.Get("Pro_Apps_Msg"), L.Get("Pro_Apps_Title"))) return;

            SaveButton.IsEnabled = false;
            SaveButton.Content = L.Get("AppLimits_Editor_Saving");

            try
            {
                // SaveAllDays reads _rows and _user off the UI thread. This is possible only
                // because Save is disabled while the task runs, so no combo edit can race it.
                await Task.Run(SaveAllDays);
                // Company-set floors may have been raised while this dialog
                // was open — re-clamp the in-memory caps (and re-sync the
                // Limit Interface if it's open).
                UtilityCl.RefreshAppUserDurationCaps();
                DialogResult = true;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, L.Get("AppLimits_SaveFailed", ex.Message), L.Get("AppLimits_SaveErrorCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                staticClassApplication.logger?.Error($"AppLimitEditorWindow save failed: {ex.Message}");
                // This re-enables Save and restores its label on failure. UpdateDirtyState then
                // recomputes both from the unchanged rows.
                SaveButton.IsEnabled = true;
                UpdateDirtyState();
            }
        }

        private void SaveAllDays()
        {
            // All access to the shared context goes through this lock. The lock is held for the
            // whole read-modify-save so another thread cannot interleave writes between the lookup
            // and SaveChanges.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                // The context is shared and long-lived. Clearing tracked entities first stops
                // stale copies from an earlier operation from being saved along with these rows.
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                foreach (var row in _rows)
                {
                    // A null selection is treated as "No limit", so that day's row is removed
                    // rather than saved with an empty text.
                    string value = row.Selected ?? "No limit";
                    var existing = staticClassApplication.ucCustomDbContextObj.AppUserDurationLimits
                        .FirstOrDefault(l => l.UserId == _user.Id && l.AppId == _appId && l.Weekday == row.DayKey);

                    // "No limit" is stored as the absence of a row, not as a row with zero
                    // seconds. Deleting here is what clears a day that previously had a limit.
                    if (string.Equals(value, "No limit", StringComparison.OrdinalIgnoreCase))
                    {
                        if (existing != null)
                            staticClassApplication.ucCustomDbContextObj.AppUserDurationLimits.Remove(existing);
                        continue;
                    }

                    // "Blocked" is a stored row too, so its seconds come from this conversion. A
                    // text the converter rejects becomes 0 instead of throwing.
                    int secs = ConvertToSeconds(value);
                    if (existing != null)
                    {
                        existing.DurationSelectedText = value;
                        existing.DurationInSecAllowed = secs;
                        staticClassApplication.ucCustomDbContextObj.AppUserDurationLimits.Update(existing);
                    }
                    else
                    {
                        staticClassApplication.ucCustomDbContextObj.AppUserDurationLimits.Add(new AppUserDurationLimit
                        {
                            UserId = _user.Id,
                            AppId = _appId,
                            Weekday = row.DayKey,
                            DurationSelectedText = value,
                            DurationInSecAllowed = secs,
                        });
                    }
                }
                // v0.5.69 — suppress intranet mirroring for the bulk save.
                // The user-triggered Save fires 7 INSERT/UPDATEs through this
                // per-day loop; without the counter, each write's
                // wrapper-method post-hook fires a remote re-sync that
                // compares against the still-un-persisted remote state
                // (SaveChanges hasn't run yet) and writes the local data
                // BACK to the remote server. Net effect was also the user-
                // reported flip-back: the older remote re-sync existing local
                // rows for any (user,app,day) the welcome flow hadn't pushed.
                // ApplyAll upstream of this call already mirrored the same
                // data under the user's consent — Save would have re-written
                // the same values even after our fix. SaveChanges below
                // commits the local writes even with the counter raised.
                UtilityCl.SuppressLimitMirrorGlobal++;
                // The counter is raised before SaveChanges and is always lowered in finally. If it
                // were not lowered on a failed save, all later mirroring would stay suppressed.
                try
                {
                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    // This clears the tracker again after a successful commit, so the next user of
                    // the shared context starts with no tracked rows from this save.
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }
                finally
                {
                    UtilityCl.SuppressLimitMirrorGlobal--;
                }
            }
        }

        private async void OnDeleteClicked(object sender, RoutedEventArgs e)
        {
            // Repeats the visibility rule, so a delete is impossible for rows that are not user
            // websites even if the handler is invoked.
            if (_isUserWebsite)
            {
                var name = AppNameSubtitle.Text ?? L.Get("AppLimits_ThisWebsite");
                var msg = L.Get("AppLimits_DeleteConfirm", name);
                // The default answer is No, so pressing Enter on the prompt does not delete.
                if (MessageBox.Show(this, msg, L.Get("AppLimits_DeleteWebsiteCaption"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No)
                    != MessageBoxResult.Yes)
                    return;

                if (_user != null && _user.IsKid && !_dontAskPwd)
                {
                    using var pinForm = new ValidateAdminPIN();
                    if (pinForm.ShowDialog() != System.Windows.Forms.DialogResult.OK || !pinForm.IsValid)
                    {
                        MessageBox.Show(this, L.Get("AppLimits_PinFailed_Delete"), L.Get("AppLimits_DeleteCancelledCaption"), MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }

                DeleteButton.IsEnabled = false;
                DeleteButton.Content = L.Get("AppLimits_Editor_Deleting");

                try
                {
                    // Limits for every user are removed along with the website row, not just this
                    // user's. The confirmation above is the only guard for other users' data.
                    await Task.Run(DeleteUserWebsite);
                    // Repopulate both lists so the Apps page reflects the
                    // cleanup (the per-app row + its duration limits are
                    // gone from DB).
                    UtilityCl.LoadListOfRunningAppsFromDb();
                    UtilityCl.LoadListOfAppUserDurationLimitsFromDb();
                    DialogResult = true;
                    Close();
                }
                catch (Exception ex)
                {
                    staticClassApplication.logger?.Error($"AppLimitEditorWindow delete: {ex}");
                    MessageBox.Show(this, L.Get("AppLimits_DeleteFailed", ex.Message),
                        L.Get("AppLimits_DeleteFailedCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                    DeleteButton.IsEnabled = true;
                    DeleteButton.Content = L.Get("AppLimits_Editor_DeleteWebsite");
                }
            }
        }

        private void DeleteUserWebsite()
        {
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();

                // Cascade-delete the duration limits of this app for every
                // user so no limit row is left behind without its
                // Website_Detail row.
                var orphanLimits = staticClassApplication.ucCustomDbContextObj.AppUserDurationLimits
                    .Where(l => l.AppId == _appId)
                    .ToList();
                // Limits are removed in the same SaveChanges as the app row, so a failure leaves
                // both in place rather than orphaning limit rows.
                if (orphanLimits.Count > 0)
                    staticClassApplication.ucCustomDbContextObj.AppUserDurationLimits.RemoveRange(orphanLimits);

                // Find after ChangeTracker.Clear queries the database. A row that is already gone
                // is skipped and the limits are still committed.
                var appRow = staticClassApplication.ucCustomDbContextObj.RunningApps.Find(_appId);
                if (appRow != null)
                    staticClassApplication.ucCustomDbContextObj.RunningApps.Remove(appRow);

                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
        }

        // ---- Cancel --------------------------------------------------------

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            // The user is asked only when something changed. A clean dialog closes immediately.
            if (IsDirty())
            {
                var confirm = MessageBox.Show(this,
                    L.Get("AppLimits_DiscardConfirm"),
                    L.Get("AppLimits_DiscardCaption"),
                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                if (confirm != MessageBoxResult.Yes) return;
            }
            DialogResult = false;
            Close();
        }

        // ---- Helpers -------------------------------------------------------

        private static int ConvertToSeconds(string text)
        {
            // A null or empty text counts as 0 seconds, and any parse failure also returns 0.
            // Callers treat 0 as "no limit set".
            if (string.IsNullOrEmpty(text)) return 0;
            try { return UtilityCl.ConvertToSeconds(text); }
            catch { return 0; }
        }

        private static string FormatTime(int seconds)
        {
            // Zero or negative seconds show as "0m". Seconds below a whole minute are dropped:
            // 3725 s gives 1h 2m, and 3600 s gives "1h".
            if (seconds <= 0) return "0m";
            int h = seconds / 3600;
            int m = (seconds % 3600) / 60;
            if (h > 0 && m > 0) return $"{h}h {m}m";
            if (h > 0) return $"{h}h";
            return $"{m}m";
        }
    }
}
