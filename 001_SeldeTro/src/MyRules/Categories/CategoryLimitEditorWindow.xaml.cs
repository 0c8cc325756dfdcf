/*
 * Edits one user's per-weekday time limits for a single category. LoadState builds seven DayRowVm
 * rows, Monday first, from the cached CategoryDurationLimit list and fills the today banner. The
 * quick-set buttons and the per-row combos change these rows, and each change re-runs
 * UpdateDirtyState, which compares every row's Selected value with its InitialValue. Save passes
 * an optional admin PIN check and a Pro check. SaveAllDays then writes all seven days to the
 * shared database context on a worker thread, and the cached limit list is reloaded. Cancel asks
 * before discarding unsaved edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.MyRules.AppLimits;
using SeldeTro.Utility;

namespace SeldeTro.MyRules.Categories;

/// <summary>
/// 7-day limit editor for a whole category (CategoryDurationLimit rows).
/// Quick-set row (apply to weekdays / weekend / all week), 7-row list,
/// footer with Cancel / Save. Unsaved banner appears when rows diverge
/// from last-saved state.
/// </summary>
public partial class CategoryLimitEditorWindow : Window
{
    private readonly string _categoryName;
    private readonly User _user;
    /// <summary>
    /// When true, a kid user's save skips the admin PIN prompt.
    /// </summary>
    private readonly bool _dontAskPwd;

    /// <summary>
    /// Holds one row per weekday in DaysOrder order, so indices 0–4 are Monday–Friday and 5–6 are
    /// Saturday–Sunday; the quick-set handlers depend on this order.
    /// </summary>
    private readonly List<DayRowVm> _rows = new();
    /// <summary>
    /// Set while ApplyToIndices changes several rows, so each row's change notification does not
    /// recompute dirty state; it is recomputed once afterwards.
    /// </summary>
    private bool _suppressDirty;
    public IList<string> DurationOptions => AppLimitEditorWindow.DurationOptionsList;

    /// <summary>
    /// These keys are the DayOfWeek names in upper case, so LoadState can mark today by string
    /// equality; SaveAllDays stores them as the Weekday value.
    /// </summary>
    private static readonly string[] DaysOrder =
        { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY", "SUNDAY" };

    private static readonly string[] DaysShort = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };

    public CategoryLimitEditorWindow(string categoryName, User user, bool dontAskPwd)
    {
        _categoryName = categoryName ?? "";
        _user = user;
        _dontAskPwd = dontAskPwd;

        InitializeComponent();

        // LoadState writes to named controls, so it must run after InitializeComponent, and it
        // fills _rows before the list is bound to them.
        LoadState();
        DataContext = this;
        DayRows.ItemsSource = _rows;

        // Combo drivers for the quick-set row all share the same duration source.
        QsWeekdaysCombo.ItemsSource = AppLimitEditorWindow.DurationOptionsList;
        QsWeekendsCombo.ItemsSource = AppLimitEditorWindow.DurationOptionsList;
        QsAllWeekCombo.ItemsSource = AppLimitEditorWindow.DurationOptionsList;
        QsWeekdaysCombo.SelectedItem = "2 hours";
        QsWeekendsCombo.SelectedItem = "2 hours";
        QsAllWeekCombo.SelectedItem = "2 hours";

        // Every row starts equal to its saved value, so this hides the unsaved chip and banner and
        // disables Save.
        UpdateDirtyState();
    }

    /// <summary>Shrink the window to the screen working area.</summary>
    private void OnWindowLoaded(object sender, RoutedEventArgs e)
    {
        try
        {
            Rect wa = SystemParameters.WorkArea;
            // Caps the window at 92% of the work area; for example, a 1000-pixel-tall work area
            // limits Height to 920, and a smaller window is left unchanged.
            double maxHeight = wa.Height * 0.92;
            double maxWidth = wa.Width * 0.92;
            if (Height > maxHeight) Height = maxHeight;
            if (Width > maxWidth) Width = maxWidth;
        }
        catch { /* best-effort */ }
    }

    private void LoadState()
    {
        // -1 stands for no user, and SaveAllDays uses the same value, so reads and writes match.
        int userId = _user?.Id ?? -1;
        Title = L.Get("Categories_Editor_TitleWithName", _categoryName);
        CategoryNameSubtitle.Text = _categoryName;

        // Matches the category name case-insensitively and groups rows by upper-cased weekday; if
        // several rows share a day, the first one wins.
        var existing = (staticClassApplication.liCategoryDurationLimits ?? new List<CategoryDurationLimit>())
            .Where(l => l.UserId == userId && string.Equals(l.CategoryName, _categoryName, StringComparison.OrdinalIgnoreCase))
            .GroupBy(l => (l.Weekday ?? "").ToUpperInvariant())
            .ToDictionary(g => g.Key, g => g.First().DurationSelectedText);

        var todayName = DateTime.Now.DayOfWeek.ToString().ToUpperInvariant();
        for (int i = 0; i < 7; i++)
        {
            string key = DaysOrder[i];
            existing.TryGetValue(key, out var savedText);
            // A day with no stored row or with empty text shows as "No limit", which SaveAllDays
            // also represents by having no row.
            if (string.IsNullOrEmpty(savedText)) savedText = "No limit";

            var row = new DayRowVm
            {
                DayKey = key,
                ShortName = DaysShort[i],
                IsToday = key == todayName,
                InitialValue = savedText,
                Selected = savedText
            };
            row.PropertyChanged += OnDayRowPropertyChanged;
            _rows.Add(row);
        }

        // Today banner: show today's usage and how it relates to today's limit.
        var now = DateTime.Now;
        var today = now.Date;
        // Sums the usage seconds of every record for this user and category that is dated today.
        int weekUsage = (staticClassApplication.liCategoryDailyUsages ?? new List<CategoryDailyUsage>())
            .Where(u => u.UserId == userId
                && string.Equals(u.CategoryName, _categoryName, StringComparison.OrdinalIgnoreCase)
                && u.DtTimestamp.Date == today)
            .Sum(u => u.DurationInSecUsage);

        string todayKey = DateTime.Now.ToString("dddd");
        // DaysOrder covers every DayOfWeek, so exactly one row is today and First finds it.
        var todaySel = _rows.First(r => r.IsToday).InitialValue;
        int todayLimitSec = ConvertToSeconds(todaySel);
        string status;
        // "Blocked" is checked before the seconds value; any text that converts to 0, or fails to
        // convert, falls through to the no-limit message.
        if (todaySel.Equals("Blocked", StringComparison.OrdinalIgnoreCase))
            status = L.Get("Categories_Banner_BlockedToday");
        else if (todayLimitSec > 0)
            status = L.Get("Categories_Banner_LimitToday", FormatTime(todayLimitSec));
        else
            status = L.Get("Categories_Banner_NoLimit");

        TodayBannerTitle.Text = L.Get("Categories_Banner_Title", todayKey);
        TodayBannerBody.Text = L.Get("Categories_Banner_Body", FormatTime(weekUsage), status);
    }

    private void OnDayRowPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (_suppressDirty) return;
        if (e.PropertyName == nameof(DayRowVm.Selected))
            UpdateDirtyState();
    }

    /// <summary>
    /// Returns true as soon as one row's Selected differs from the value loaded at open, ignoring
    /// case.
    /// </summary>
    private bool IsDirty()
    {
        for (int i = 0; i < _rows.Count; i++)
            if (!string.Equals(_rows[i].Selected, _rows[i].InitialValue, StringComparison.OrdinalIgnoreCase))
                return true;
        return false;
    }

    private void UpdateDirtyState()
    {
        bool dirty = IsDirty();
        UnsavedChip.Visibility = dirty ? Visibility.Visible : Visibility.Collapsed;
        UnsavedBanner.Visibility = dirty ? Visibility.Visible : Visibility.Collapsed;
        SaveButton.IsEnabled = dirty;
        SaveButton.Content = dirty ? L.Get("Categories_SaveDirty") : L.Get("Common_Save");
    }

    // ---------- Quick-set actions ----------

    private void OnApplyWeekdaysClicked(object sender, RoutedEventArgs e) =>
        ApplyToIndices(new[] { 0, 1, 2, 3, 4 }, QsWeekdaysCombo.SelectedItem as string);

    private void OnApplyWeekendsClicked(object sender, RoutedEventArgs e) =>
        ApplyToIndices(new[] { 5, 6 }, QsWeekendsCombo.SelectedItem as string);

    private void OnBlockAllWeekClicked(object sender, RoutedEventArgs e) =>
        ApplyToIndices(new[] { 0, 1, 2, 3, 4, 5, 6 }, "Blocked");

    private void OnAllowAllWeekClicked(object sender, RoutedEventArgs e) =>
        ApplyToIndices(new[] { 0, 1, 2, 3, 4, 5, 6 }, "No limit");

    private void OnApplyAllWeekClicked(object sender, RoutedEventArgs e) =>
        ApplyToIndices(new[] { 0, 1, 2, 3, 4, 5, 6 }, QsAllWeekCombo.SelectedItem as string);

    private void ApplyToIndices(int[] indices, string? value)
    {
        // A null or empty combo selection is treated as "No limit".
        if (string.IsNullOrEmpty(value)) value = "No limit";
        _suppressDirty = true;
        try
        {
            foreach (var i in indices) _rows[i].Selected = value!;
        }
        finally
        {
            // Reset in finally so an exception in a setter cannot leave dirty tracking switched
            // off.
            _suppressDirty = false;
        }
        UpdateDirtyState();
    }

    /// <summary>
    /// async void is used as the click handler; exceptions from SaveAllDays and the cache reload
    /// are caught below and shown to the user.
    /// </summary>
    private async void OnSaveClicked(object sender, RoutedEventArgs e)
    {
        if (!IsDirty()) return;
        // Only kid users are challenged, and only when the window was not opened with _dontAskPwd;
        // a null user skips the check.
        if (_user != null && _user.IsKid && !_dontAskPwd)
        {
            using var pin = new ValidateAdminPIN();
            if (!(pin.ShowDialog() == System.Windows.Forms.DialogResult.OK && pin.IsValid))
            {
                System.Windows.MessageBox.Show(this,
                    L.Get("Categories_PinFailed_Body"),
                    L.Get("Categories_PinFailed_Title"),
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
        }

        if (!UtilityCl.RequirePro(L.Get("Pro_Web_Msg"), L.Get("Pro_Web_Title"))) return;

        // Disabled during the save so a second click cannot start a parallel write.
        SaveButton.IsEnabled = false;
        SaveButton.Content = L.Get("Categories_Saving");
        try
        {
            // Runs the database work off the UI thread; SaveAllDays reads only _rows and fields,
            // not controls.
            await Task.Run(SaveAllDays);
            UtilityCl.LoadListOfCategoryDurationLimitsFromDb();
            DialogResult = true;
            Close();
        }
        catch (Exception ex)
        {
            System.Windows.MessageBox.Show(this,
                L.Get("Categories_SaveFailed", ex.Message),
                L.Get("Categories_SaveError_Title"),
                MessageBoxButton.OK, MessageBoxImage.Error);
            staticClassApplication.logger?.Error($"CategoryLimitEditorWindow save: {ex}");
            SaveButton.IsEnabled = true;
            // Restores Save's enabled state and caption from the rows, which still hold the
            // unsaved edits.
            UpdateDirtyState();
        }
    }

    private void SaveAllDays()
    {
        int userId = _user?.Id ?? -1;
        // An EF Core DbContext must not be used from several threads at once, so all work on the
        // shared context happens inside this lock.
        lock (staticClassApplication.ucCustomDbContextObjLock)
        {
            // Clearing tracked entities first makes the lookups below load fresh rows instead of
            // returning instances left tracked by earlier work on the shared context.
            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            // Each day is written on its own; for example, Mon–Fri at a set value with Sat–Sun at
            // "No limit" gives five inserts or updates and up to two deletes.
            foreach (var row in _rows)
            {
                string text = row.Selected ?? "No limit";
                var existing = staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits
                    .FirstOrDefault(l => l.UserId == userId
                        && l.CategoryName == _categoryName
                        && l.Weekday == row.DayKey);

                // "No limit" is stored as the absence of a row: any existing row is deleted and
                // none is added.
                if (string.Equals(text, "No limit", StringComparison.OrdinalIgnoreCase))
                {
                    if (existing != null)
                        staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits.Remove(existing);
                    continue;
                }

                int seconds = ConvertToSeconds(text);
                if (existing != null)
                {
                    existing.DurationSelectedText = text;
                    existing.DurationInSecAllowed = seconds;
                    staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits.Update(existing);
                }
                else
                {
                    staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits.Add(new CategoryDurationLimit
                    {
                        UserId = userId,
                        CategoryName = _categoryName,
                        Weekday = row.DayKey,
                        DurationSelectedText = text,
                        DurationInSecAllowed = seconds
                    });
                }
            }
            // One SaveChanges commits all seven days together, and the second clear leaves no
            // entities from this save tracked on the shared context.
            staticClassApplication.ucCustomDbContextObj.SaveChanges();
            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
        }
    }

    private void OnCancelClicked(object sender, RoutedEventArgs e)
    {
        if (IsDirty())
        {
            var result = System.Windows.MessageBox.Show(this,
                L.Get("Categories_DiscardConfirm"),
                L.Get("Categories_DiscardTitle"),
                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            // No is the default button, so pressing Enter keeps the editor open with the edits in
            // place.
            if (result != MessageBoxResult.Yes) return;
        }
        DialogResult = false;
        Close();
    }

    // ---------- helpers ----------

    private static int ConvertToSeconds(string? text)
    {
        // Empty text, and any text that UtilityCl.ConvertToSeconds throws on, yields 0, which
        // callers read as having no positive limit.
        if (string.IsNullOrEmpty(text)) return 0;
        try { return UtilityCl.ConvertToSeconds(text); }
        catch { return 0; }
    }

    private static string FormatTime(int seconds)
    {
        // Worked values: 5400 gives "1h 30m", 7200 gives "2h", 90 gives "1m" because leftover
        // seconds are dropped, and 0 or less gives "0m".
        if (seconds <= 0) return "0m";
        int h = seconds / 3600;
        int m = (seconds % 3600) / 60;
        if (h > 0 && m > 0) return $"{h}h {m}m";
        if (h > 0) return $"{h}h";
        return $"{m}m";
    }
}
