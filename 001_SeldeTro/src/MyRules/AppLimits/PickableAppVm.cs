/*
 * Selectable application entry. Only IsSelected raises change notifications; DisplayName, ExeName,
 * ExePath, ExistingAppId and Icon are plain auto-properties that raise none.
 */
using System.Windows.Media;
using SeldeTro.MyRules.Common;

namespace SeldeTro.MyRules.AppLimits
{
    public sealed class PickableAppVm : ObservableObject
    {
        private bool _isSelected;
        public bool IsSelected { get => _isSelected; set => Set(ref _isSelected, value); }
        public string DisplayName { get; set; }
        public string ExeName { get; set; }
        public string ExePath { get; set; }
        public int? ExistingAppId { get; set; }

        public ImageSource? Icon { get; set; }
    }
}
