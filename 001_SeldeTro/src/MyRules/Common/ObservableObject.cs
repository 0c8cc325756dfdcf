using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SeldeTro.MyRules.Common;

/// <summary>
/// Tier 1 §41 Phase A2 — minimal observable-object base.
/// Subclass when you want WPF / MVVM bindings without adding
/// the full CommunityToolkit.Mvvm dependency. Returns true
/// from Set when the property actually changed, so callers
/// can branch on whether to fire follow-up work cheaply.
/// </summary>
public abstract class ObservableObject : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Equals handles null on either side. When the value is unchanged, no event fires and the
    /// method returns false.
    /// </summary>
    protected bool Set<T>(ref T? field, T? value, [CallerMemberName] string? propertyName = null)
    {
        if (Equals(field, value)) return false;
        field = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        return true;
    }

    /// <summary>
    /// Use for computed properties that have no backing field passed to Set.
    /// </summary>
    protected void Raise([CallerMemberName] string? propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
