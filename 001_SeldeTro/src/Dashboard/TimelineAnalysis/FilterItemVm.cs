using SeldeTro.MyRules.Common;

namespace SeldeTro.Dashboard.TimelineAnalysis
{
    /// <summary>
    /// Holds one checkable app or website entry in a filter list. New entries start out checked.
    /// </summary>
    public sealed class FilterItemVm : ObservableObject
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
        private bool _isChecked = true;
        /// <summary>
        /// Only IsChecked raises change notifications. Changes to the other properties after
        /// binding are not announced.
        /// </summary>
        public bool IsChecked { get => _isChecked; set => Set(ref _isChecked, value, "IsChecked"); }

        /// <summary>"" for domain/app filters; "App" or "Web" when apps and websites are listed together.</summary>
        public string Kind { get; set; } = "";

        /// <summary>True when this row carries a Kind.</summary>
        public bool HasKind => !string.IsNullOrEmpty(Kind);
    }
}
