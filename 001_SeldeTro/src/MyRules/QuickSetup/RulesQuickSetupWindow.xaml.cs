/*
 * A WPF window shows five preset rule profiles as clickable cards, picks one from the user's
 * school class, and on Apply replaces that user's category duration limits in the database with
 * the chosen profile's rows. The constructor builds one card per entry of Profiles and keeps each
 * Border in _cardBorders under its profile key. Clicks and the school-class match both go through
 * SelectCard, which records _selectedKey and restyles every card. Apply passes a chain of gates
 * (replace confirmation, admin PIN for kid accounts, Pro check) before ApplyPreset writes rows on
 * a background task under the shared context lock. Skip closes the window and persists the
 * dismissal flag only when the checkbox is ticked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.MyRules.QuickSetup;

public partial class RulesQuickSetupWindow : System.Windows.Window
    {
    // Tier 1 §56 — preset profile that pre-fills blocked and
    // time-limited category groups based on the chosen age/class band.
    private const string Group_UpTo3               = "Up to Class 3";
    /// <summary>
    /// These group names are also the Profiles keys, the card Tag values and the _cardBorders keys,
    /// so SelectCard calls and dictionary lookups depend on them matching exactly, because Profiles
    /// uses an ordinal comparer.
    /// </summary>
    private const string Group_Class4to8           = "Class 4 – 8";
    private const string Group_Class9to12          = "Class 9 – 12";
    private const string Group_College             = "College";
    private const string Group_WorkingProfessional = "Working Professional";

    /// <summary>
    /// Upper-case day names are written to CategoryDurationLimit.Weekday. DaysWeekday plus
    /// DaysWeekend cover the same seven days as DaysAll, so each limit group gets one row per day,
    /// just as each block group does.
    /// </summary>
    private static readonly string[]    DaysAll     = { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY", "SUNDAY" };
    private static readonly string[]    DaysWeekday = { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY" };
    private static readonly string[]    DaysWeekend = { "SATURDAY", "SUNDAY" };

    /// <summary>
    /// Each profile lists groups to block outright, groups to cap, and the cap as display text for
    /// weekdays and weekends. ApplyPreset stores that text on the rows and also converts it to
    /// seconds. BuildCards creates one card per entry, in the dictionary's enumeration order.
    /// </summary>
    private static readonly Dictionary<string, PresetProfile> Profiles = new Dictionary<string, PresetProfile>(StringComparer.Ordinal)
    {
        [Group_UpTo3] = new PresetProfile
        {
            TitleKey        = "QuickSetup_Profile_UpToClass3_Title",
            DescriptionKey  = "QuickSetup_Profile_UpToClass3_Desc",
            Block           = new[] { "Adult & Erotica", "Alcohol, Tobacco & Drugs", "Dating & Relationships", "Illegal, Risky & Questionable Content", "Security Threats & Malware", "Weapons & Tactical Equipment", "Cryptocurrency & Blockchain", "Proxy, VPN & Anonymity Services", "Political & Ideological", "Military & Defense" },
            Limit           = new[] { "Social Media & Community Platforms", "Streaming, Video & Online TV", "Virtual Worlds, Gaming & Esports", "Entertainment & Media", "User-Generated & Dynamic Content", "Humor & Satire" },
            WeekdayLimitText = "30 mins",
            WeekendLimitText = "1 hour",
        },
        [Group_Class4to8] = new PresetProfile
        {
            TitleKey        = "QuickSetup_Profile_Class4to8_Title",
            DescriptionKey  = "QuickSetup_Profile_Class4to8_Desc",
            Block           = new[] { "Adult & Erotica", "Alcohol, Tobacco & Drugs", "Dating & Relationships", "Illegal, Risky & Questionable Content", "Security Threats & Malware", "Weapons & Tactical Equipment", "Proxy, VPN & Anonymity Services" },
            Limit           = new[] { "Social Media & Community Platforms", "Streaming, Video & Online TV", "Virtual Worlds, Gaming & Esports", "Entertainment & Media", "User-Generated & Dynamic Content" },
            WeekdayLimitText = "1 hour",
            WeekendLimitText = "2 hours",
        },
        [Group_Class9to12] = new PresetProfile
        {
            TitleKey        = "QuickSetup_Profile_Class9to12_Title",
            DescriptionKey  = "QuickSetup_Profile_Class9to12_Desc",
            Block           = new[] { "Adult & Erotica", "Alcohol, Tobacco & Drugs", "Illegal, Risky & Questionable Content", "Security Threats & Malware", "Weapons & Tactical Equipment" },
            Limit           = new[] { "Social Media & Community Platforms", "Streaming, Video & Online TV", "Virtual Worlds, Gaming & Esports" },
            WeekdayLimitText = "2 hours",
            WeekendLimitText = "3 hours",
        },
        [Group_College] = new PresetProfile
        {
            TitleKey        = "QuickSetup_Profile_College_Title",
            DescriptionKey  = "QuickSetup_Profile_College_Desc",
            Block           = new[] { "Adult & Erotica", "Illegal, Risky & Questionable Content", "Security Threats & Malware" },
            Limit           = new[] { "Social Media & Community Platforms", "Streaming, Video & Online TV", "Virtual Worlds, Gaming & Esports" },
            WeekdayLimitText = "3 hours",
            WeekendLimitText = "3 hours",
        },
        [Group_WorkingProfessional] = new PresetProfile
        {
            TitleKey        = "QuickSetup_Profile_WorkingProfessional_Title",
            DescriptionKey  = "QuickSetup_Profile_WorkingProfessional_Desc",
            Block           = new[] { "Adult & Erotica", "Illegal, Risky & Questionable Content", "Security Threats & Malware" },
            Limit           = new[] { "Social Media & Community Platforms", "Streaming, Video & Online TV", "Virtual Worlds, Gaming & Esports", "Entertainment & Media" },
            WeekdayLimitText = "1 hour",
            WeekendLimitText = "3 hours",
        },
    };

    /// <summary>
    /// The user whose rules are replaced. Its Id scopes both the existing-row count and the delete,
    /// and the object itself is saved back through Users.Update.
    /// </summary>
    private readonly SeldeTro.BusinessLogic.User _user;
    /// <summary>
    /// Maps each profile key to its card, so SelectCard can restyle all cards in one pass.
    /// CreateCard fills it.
    /// </summary>
    private readonly Dictionary<string, System.Windows.Controls.Border> _cardBorders
        = new Dictionary<string, System.Windows.Controls.Border>();
    /// <summary>
    /// Null until a card is chosen. The hover handlers read it so the selected card keeps its
    /// highlight, and OnApplyClicked does nothing while it is empty.
    /// </summary>
    private string? _selectedKey;

    public RulesQuickSetupWindow(SeldeTro.BusinessLogic.User user)
    {
        _user = user;
        // InitializeComponent must run before BuildCards, because cards go into CardsPanel and use
        // resources from the XAML. AutoSelectFromSchoolClass must follow BuildCards, because
        // SelectCard restyles the cards already stored in _cardBorders.
        InitializeComponent();
        BuildCards();
        AutoSelectFromSchoolClass();
    }

    /// <summary>
    /// Cap window height to the primary work-area height minus a
    /// margin so the window always fits on screen even on small
    /// laptops without vertical scrolling.
    /// </summary>
    private void OnWindowLoaded(object sender, System.Windows.RoutedEventArgs e)
    {
        // Caps the window at 92% of the work area. For example, a 1040-pixel-high work area gives
        // maxH 956.8, so a taller XAML height is shrunk and a smaller one is left alone.
        try
        {
            var wa = System.Windows.SystemParameters.WorkArea;
            double maxH = wa.Height * 0.92;
            double maxW = wa.Width  * 0.92;
            if (Height > maxH) Height = maxH;
            if (Width  > maxW) Width  = maxW;
        }
        catch { /* swallow — window is still usable at its XAML height */ }
    }

    // ── Card building ─────────────────────────────────────────────────────────

    private void BuildCards()
    {
        foreach (var kvp in Profiles)
            CardsPanel.Children.Add(CreateCard(kvp.Key, kvp.Value));
    }

    /// <summary>
    /// Builds a bordered card with a localized title and description. The key goes into Tag so
    /// OnCardClicked can tell which profile was clicked, and the hover handlers capture key and
    /// border.
    /// </summary>
    private System.Windows.Controls.Border CreateCard(string key, PresetProfile profile)
    {
        // Font sizes are given in points and converted to WPF device-independent units at 96 per
        // inch: 11 pt becomes 11 * 96 / 72 ≈ 14.67.
        var title = new System.Windows.Controls.TextBlock
        {
            Text       = SeldeTro.Localization.L.Get(profile.TitleKey),
            FontFamily = new System.Windows.Media.FontFamily("Segoe UI"),
            FontSize   = 11 * 96.0 / 72.0,
            FontWeight = FontWeights.SemiBold,
            Foreground = (System.Windows.Media.Brush)FindResource("TitleTextBrush"),
        };
        var desc = new System.Windows.Controls.TextBlock
        {
            Text       = SeldeTro.Localization.L.Get(profile.DescriptionKey),
            FontFamily = new System.Windows.Media.FontFamily("Segoe UI"),
            FontSize   = 9.5 * 96.0 / 72.0,
            Foreground = (System.Windows.Media.Brush)FindResource("SubtleTextBrush"),
            TextWrapping = TextWrapping.Wrap,
            Margin     = new System.Windows.Thickness(0, 2, 0, 0),
        };

        var inner = new System.Windows.Controls.StackPanel
        {
            Margin = new System.Windows.Thickness(14, 10, 14, 10),
        };
        inner.Children.Add(title);
        inner.Children.Add(desc);

        var border = new System.Windows.Controls.Border
        {
            Background      = (System.Windows.Media.Brush)FindResource("CardBgBrush"),
            BorderBrush     = (System.Windows.Media.Brush)FindResource("CardBorderBrush"),
            BorderThickness = new System.Windows.Thickness(1),
            CornerRadius    = new System.Windows.CornerRadius(8),
            Margin          = new System.Windows.Thickness(0, 0, 0, 8),
            Cursor          = System.Windows.Input.Cursors.Hand,
            SnapsToDevicePixels = true,
            Child           = inner,
            Tag             = key,
        };
        border.MouseLeftButtonUp += OnCardClicked;
        // The hover tint applies only to unselected cards, so moving the mouse over or off the
        // selected card keeps the styling that SelectCard set.
        border.MouseEnter        += (s, e) =>
        {
            if (_selectedKey != key)
                border.Background = new System.Windows.Media.SolidColorBrush(
                    System.Windows.Media.Color.FromRgb(0xF8, 0xFA, 0xFC));
        };
        border.MouseLeave        += (s, e) =>
        {
            if (_selectedKey != key)
                border.Background = (System.Windows.Media.Brush)FindResource("CardBgBrush");
        };
        _cardBorders[key] = border;
        return border;
    }

    private void OnCardClicked(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // Ignores events from anything but a card Border whose Tag holds a string key.
        if (sender is not System.Windows.Controls.Border b) return;
        if (b.Tag is not string key) return;
        SelectCard(key);
    }

    private void SelectCard(string key)
    {
        _selectedKey = key;
        // Apply becomes enabled once any card is chosen, including through the school-class
        // auto-pick.
        ApplyButton.IsEnabled = true;
        // Every card is restyled, not just the new and old selections, so exactly one card shows
        // the brand border and the thicker outline.
        foreach (var kvp in _cardBorders)
        {
            bool selected = kvp.Key == key;
            kvp.Value.BorderBrush     = selected
                ? (System.Windows.Media.Brush)FindResource("BrandPurpleBrush")
                : (System.Windows.Media.Brush)FindResource("CardBorderBrush");
            kvp.Value.BorderThickness = selected
                ? new System.Windows.Thickness(2)
                : new System.Windows.Thickness(1);
            kvp.Value.Background      = selected
                ? (System.Windows.Media.Brush)FindResource("BrandPurpleSoftBrush")
                : (System.Windows.Media.Brush)FindResource("CardBgBrush");
        }
    }

    // ── School-class auto-pick ────────────────────────────────────────────────
    private void AutoSelectFromSchoolClass()
    {
        // Reads the user's free-text school class. A null user, a null class or blank text leaves
        // no card selected.
        var raw = _user?.SchoolClass?.Trim();
        if (string.IsNullOrEmpty(raw)) return;
        var lower = raw.ToLowerInvariant();

        // Pre-school words are checked first, case-insensitively through the lowered text. They
        // map to the youngest profile before any number is examined.
        if (lower.Contains("lkg") || lower.Contains("ukg") || lower.Contains("nursery") || lower.Contains("kg") || lower.Contains("prep"))
        {
            SelectCard(Group_UpTo3);
            return;
        }
        // Only the first run of digits is used: "Class 10" gives 10 and selects Class 9 – 12, and
        // "3rd" gives 3 and selects Up to Class 3. Numbers above 12, or text with no digits,
        // select nothing. College and Working Professional are never picked here.
        var match = System.Text.RegularExpressions.Regex.Match(lower, @"(\d+)");
        if (match.Success && int.TryParse(match.Groups[1].Value, out int grade))
        {
            if (grade <= 3)       SelectCard(Group_UpTo3);
            else if (grade <= 8)  SelectCard(Group_Class4to8);
            else if (grade <= 12) SelectCard(Group_Class9to12);
        }
    }

    // ── Apply ─────────────────────────────────────────────────────────────────

    private async void OnApplyClicked(object sender, System.Windows.RoutedEventArgs e)
    {
        // Does nothing unless a card is selected and its key is found in Profiles.
        if (string.IsNullOrEmpty(_selectedKey) || !Profiles.TryGetValue(_selectedKey, out var profile)) return;

        // Counts the user's current limits from the in-memory list so the warning can say how many
        // rules will be replaced. A null list counts as zero, which skips the prompt.
        int existing = (staticClassApplication.liCategoryDurationLimits ?? new List<CategoryDurationLimit>())
            .Count(l => l.UserId == (_user?.Id ?? -1));
        if (existing > 0)
        {
            // The prompt defaults to No, and any answer other than Yes cancels without changes.
            var confirm = MessageBox.Show(
                this,
                SeldeTro.Localization.L.Get("QuickSetup_ReplaceWarning_Body", existing),
                SeldeTro.Localization.L.Get("QuickSetup_ReplaceWarning_Title"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning,
                MessageBoxResult.No);
            if (confirm != MessageBoxResult.Yes) return;
        }

        // Kid-rule edit guard — a kid account needs the admin PIN
        // before its rules can be replaced.
        if (_user.IsKid)
        {
            // The dialog is disposed after use. The user must both confirm with OK and enter a PIN
            // the dialog accepts; otherwise Apply stops.
            using (var pinDialog = new ValidateAdminPIN())
            {
                if (pinDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                if (!pinDialog.IsValid) return;
            }
        }

        // The Pro check comes last among the gates. A false result aborts before any button state
        // changes.
        if (!UtilityCl.RequirePro(SeldeTro.Localization.L.Get("Pro_QuickSetup_Msg"),
                                  SeldeTro.Localization.L.Get("Pro_QuickSetup_Title"))) return;
        // Both buttons are disabled while the background write runs, so a second click cannot
        // start another replacement or close the window mid-write. The catch block turns them back
        // on.
        ApplyButton.IsEnabled = SkipButton.IsEnabled = false;
        ApplyButton.Content   = SeldeTro.Localization.L.Get("QuickSetup_Applying");

        try
        {
            // Heavy bit is the DELETE + INSERT of the rule rows.
            // Background it.
            await Task.Run(() => ApplyPreset(profile));

            // Mark the user so the wizard doesn't pop back up next launch.
            _user.QuickSetupDismissed = true;

            // Runs back on the UI thread after the await. Closing with DialogResult true tells the
            // caller that the preset was applied.
            DialogResult = true;
            Close();
        }
        catch (Exception ex)
        {
            // A failure is logged and shown with the exception message. The window stays open with
            // both buttons re-enabled, so the user can retry or skip.
            staticClassApplication.logger?.Error($"RulesQuickSetup.ApplyPreset: {ex}");
            MessageBox.Show(
                this,
                SeldeTro.Localization.L.Get("QuickSetup_ApplyFailed", ex.Message),
                SeldeTro.Localization.L.Get("QuickSetup_WindowTitle"),
                MessageBoxButton.OK,
                MessageBoxImage.Error);
            ApplyButton.IsEnabled = SkipButton.IsEnabled = true;
            // The button shows the retry label in place of the applying label set before the
            // write.
            ApplyButton.Content   = SeldeTro.Localization.L.Get("QuickSetup_ApplyContinue");
        }
    }

    /// <summary>
    /// Writes the preset Block/Limit/Duration rules via the shared
    /// staticClassApplication.ucCustomDbContextObj.
    /// </summary>
    private void ApplyPreset(PresetProfile profile)
    {
        // A null user maps to -1, and any negative Id writes nothing.
        int userId = _user?.Id ?? -1;
        if (userId < 0) return;

        // Each limit text is converted once here and reused for every row that carries it.
        int weekdaySec = UtilityCl.ConvertToSeconds(profile.WeekdayLimitText);
        int weekendSec = UtilityCl.ConvertToSeconds(profile.WeekendLimitText);

        // The block groups are written as "Blocked" on every day;
        // the limit groups get the preset's weekday / weekend time.
        // AgeGroupCategoryAllowed is set to the complement
        // (everything not blocked).
        var allCategories = Categories.CategoriesViewModel.GetAllCategoryNames();
        // Case-insensitive, so a category name that differs from a Block entry only in case is
        // still excluded when the allowed list is built.
        var blockedSet    = new HashSet<string>(profile.Block, StringComparer.OrdinalIgnoreCase);

        // All use of the shared context happens under its lock, because this code runs on a
        // thread-pool thread while other code may use the same context.
        lock (staticClassApplication.ucCustomDbContextObjLock)
        {
            // Clearing the tracker first means the query, RemoveRange and Users.Update start
            // fresh, with no entities left over from earlier work.
            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();

            // Old rows are removed and new rows are added in the same unit of work, so the single
            // SaveChanges below applies both together.
            var existing = staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits
                .Where(l => l.UserId == userId)
                .ToList();
            if (existing.Count > 0)
                staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits.RemoveRange(existing);

            // Block group — write Blocked across all 7 days.
            foreach (var group in profile.Block)
            {
                // Writes seven rows per blocked group, each with zero seconds allowed. Up to Class
                // 3 has 10 block groups, which gives 70 rows.
                foreach (var day in DaysAll)
                    staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits.Add(new CategoryDurationLimit
                    {
                        UserId               = userId,
                        CategoryName         = group,
                        Weekday              = day,
                        DurationSelectedText = "Blocked",
                        DurationInSecAllowed = 0,
                    });
            }

            // Limit group — write weekday + weekend time.
            foreach (var group in profile.Limit)
            {
                // Writes five weekday rows and two weekend rows per limit group. Up to Class 3's 6
                // limit groups give 42 rows, or 112 rows in total with the blocked ones.
                foreach (var day in DaysWeekday)
                    staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits.Add(new CategoryDurationLimit
                    {
                        UserId               = userId,
                        CategoryName         = group,
                        Weekday              = day,
                        DurationSelectedText = profile.WeekdayLimitText,
                        DurationInSecAllowed = weekdaySec,
                    });
                foreach (var day in DaysWeekend)
                    staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits.Add(new CategoryDurationLimit
                    {
                        UserId               = userId,
                        CategoryName         = group,
                        Weekday              = day,
                        DurationSelectedText = profile.WeekendLimitText,
                        DurationInSecAllowed = weekendSec,
                    });
            }

            // AgeGroupCategoryAllowed = everything not blocked.
            var allowed = allCategories.Where(c => !blockedSet.Contains(c)).ToList();
            // Log the old and new allowed lists before overwriting.
            staticClassApplication.LogCategoryAllowedChange(_user!.Id, _user.AgeGroupCategoryAllowed, string.Join('|', allowed), "QuickSetup");
            // The allowed list is the complement of Block joined with '|'. With categories A, B
            // and C and only B blocked, it becomes "A|C". Limit groups stay allowed.
            _user!.AgeGroupCategoryAllowed = string.Join('|', allowed);

            _user.QuickSetupDismissed = true;
            // Update marks the user as modified, so the allowed list and the dismissal flag are
            // saved in the same SaveChanges as the rule rows.
            staticClassApplication.ucCustomDbContextObj.Users.Update(_user);
            staticClassApplication.ucCustomDbContextObj.SaveChanges();
            // The tracker is cleared after saving so no entities stay attached to the shared
            // context. The in-memory rule list is then reloaded outside the lock.
            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
        }

        // Refresh the in-memory chain so the post-Apply DataGrid
        // shows the new rules without an app restart.
        UtilityCl.LoadListOfCategoryDurationLimitsFromDb();
    }

    private void OnSkipClicked(object sender, System.Windows.RoutedEventArgs e)
    {
        // Only remember the dismissal when the parent ticked
        // "Don't show quick setup again".
        if (DontShowCheck.IsChecked == true) PersistDismissal();
        // Skip returns false whether or not the dismissal was saved.
        DialogResult = false;
        Close();
    }

    /// <summary>
    /// Tier 1 §60 — stamps User.QuickSetupDismissed = true so the
    /// launch trigger doesn't pop the wizard again.
    /// </summary>
    private void PersistDismissal()
    {
        // Save errors are logged and swallowed, so Skip still closes the window. The flag on _user
        // is set before the save and stays set even if the save fails.
        try
        {
            _user.QuickSetupDismissed = true;
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                // Uses the same clear, update, save, clear sequence as ApplyPreset under the same
                // lock, but writes only the user row.
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                staticClassApplication.ucCustomDbContextObj.Users.Update(_user);
                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
        }
        catch (Exception ex)
        {
            staticClassApplication.logger?.Error($"RulesQuickSetup.PersistDismissal: {ex}");
        }
    }

    /// <summary>
    /// A plain field bag for one preset. TitleKey and DescriptionKey are localization keys resolved
    /// by L.Get. Block and Limit entries are stored as CategoryName and compared against
    /// GetAllCategoryNames.
    /// </summary>
    private class PresetProfile
    {
        public string   TitleKey         = "";
        public string   DescriptionKey   = "";
        public string[] Block            = Array.Empty<string>();
        public string[] Limit            = Array.Empty<string>();
        /// <summary>
        /// Display text such as "30 mins" or "2 hours". It is stored as DurationSelectedText and
        /// converted to seconds by UtilityCl.ConvertToSeconds.
        /// </summary>
        public string   WeekdayLimitText = "";
        public string   WeekendLimitText = "";
    }
}
