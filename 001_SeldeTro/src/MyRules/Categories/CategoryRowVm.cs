using System.Runtime.CompilerServices;
using SeldeTro.Localization;
using SeldeTro.MyRules.Common;

namespace SeldeTro.MyRules.Categories;

/// <summary>
/// One row in the category column. Holds the category's current state
/// (allowed / limited / blocked) plus the limit summary text and "today used"
/// counter for the right pane.
/// </summary>
public sealed class CategoryRowVm : ObservableObject
{
    public enum CategoryState { Allowed, Limited, Blocked }

    /// <summary>
    /// These three are plain auto-properties and raise no change notification, so they must be set
    /// before the row is bound.
    /// </summary>
    public string CategoryName { get; set; } = null!;
    public string Emoji { get; set; }
    public int TodayUsageSeconds { get; set; }

    private CategoryState _state;
    /// <summary>
    /// Each derived property (icon, badge, the three Is* flags) reads _state, so it is raised only
    /// when Set reports an actual change; a new derived member must be added to this list or the
    /// view keeps the old value.
    /// </summary>
    public CategoryState State
    {
        get => _state;
        set { if (Set(ref _state, value))
        { Raise(nameof(StateIcon)); Raise(nameof(BadgeText)); Raise(nameof(IsAllowed)); Raise(nameof(IsLimited)); Raise(nameof(IsBlocked)); } }
    }

    /// <summary>
    /// Exactly one of these three flags is true at any time, so the view can bind each to a
    /// separate visual without extra converters.
    /// </summary>
    public bool IsAllowed => _state == CategoryState.Allowed;
    public bool IsLimited => _state == CategoryState.Limited;
    public bool IsBlocked => _state == CategoryState.Blocked;

    /// <summary>Small leading status glyph in the row.</summary>
    public string StateIcon => _state switch
    {
        CategoryState.Limited => "⏱",
        CategoryState.Blocked => "✕",
        _ => "✓"
    };

    /// <summary>Right-aligned badge caption for the current state.</summary>
    public string BadgeText => _state switch
    {
        CategoryState.Limited => L.Get("Categories_Badge_Limited"),
        CategoryState.Blocked => L.Get("Categories_Badge_Blocked"),
        _                     => L.Get("Categories_Badge_Allowed"),
    };

    private string _limitChipText = "";
    /// <summary>
    /// Raises LimitChipDisplay because the display is computed from this field and HasLimit, never
    /// stored.
    /// </summary>
    public string LimitChipText
    {
        get => _limitChipText;
        set { if (Set(ref _limitChipText, value)) Raise(nameof(LimitChipDisplay)); }
    }

    private bool _hasLimit;
    public bool HasLimit
    {
        get => _hasLimit;
        set { if (Set(ref _hasLimit, value)) Raise(nameof(LimitChipDisplay)); }
    }

    /// <summary>Gray limit-chip caption: "Set a limit" when none, the limit text when given,
    /// otherwise a "View schedule" prompt.</summary>
    public string LimitChipDisplay
    {
        // HasLimit wins over the text: a leftover chip text still shows "Set a limit" once
        // HasLimit is false. An empty or null text with a limit falls back to the schedule prompt.
        get
        {
            if (!_hasLimit) return L.Get("Categories_SetLimit");
            if (!string.IsNullOrEmpty(_limitChipText)) return _limitChipText;
            return L.Get("Categories_ViewSchedule");
        }
    }

    private string _todayUsageText = "0m today";
    public string TodayUsageText
    {
        get => _todayUsageText;
        set => Set(ref _todayUsageText, value);
    }

    private bool _hasTodayUsage;
    public bool HasTodayUsage
    {
        get => _hasTodayUsage;
        set => Set(ref _hasTodayUsage, value);
    }

    private bool _isSelected;
    public bool IsSelected
    {
        get => _isSelected;
        set => Set(ref _isSelected, value);
    }
}
