/*
 * View model for one compact card: settable display properties store through ObservableObject.Set,
 * while UserId and HasActivity are computed on read.
 */
using System;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.MyRules.Common;

namespace SeldeTro.Dashboard.Home
{
  public sealed class KidCompactCardVm : ObservableObject
  {
    public User User { get; set; }
    /// <summary>
    /// Falls back to -1 when User is null, so -1 means no user is attached.
    /// </summary>
    public int UserId => User?.Id ?? -1;

    private string? _name;
    public string? Name
    {
      get => _name;
      set => Set(ref _name, value);
    }

    private ImageSource? _avatar;
    public ImageSource? Avatar
    {
      get => _avatar;
      set => Set(ref _avatar, value);
    }

    private string? _activityText;
    public string? ActivityText
    {
      get => _activityText;
      set => Set(ref _activityText, value);
    }

    private string? _lastActiveText;
    public string? LastActiveText
    {
      get => _lastActiveText;
      set => Set(ref _lastActiveText, value);
    }

    private DateTime? _lastActiveUtc;
    public DateTime? LastActiveUtc
    {
      get => _lastActiveUtc;
      set => Set(ref _lastActiveUtc, value);
    }

    /// <summary>
    /// Reads the backing field directly and is true only when LastActiveUtc has a value, whatever
    /// the text fields say.
    /// </summary>
    public bool HasActivity => _lastActiveUtc.HasValue;

    /// <summary>
    /// Defaults to true, so a card allows removal unless it is switched off.
    /// </summary>
    private bool _canRemove = true;
    public bool CanRemove { get => _canRemove; set => Set(ref _canRemove, value); }
  }
}
