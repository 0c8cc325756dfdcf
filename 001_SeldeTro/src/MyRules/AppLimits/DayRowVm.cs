using SeldeTro.MyRules.Common;

namespace SeldeTro.MyRules.AppLimits
{
    /// <summary>
    /// One weekday row inside a card's per-day limits table.
    /// </summary>
    public sealed class DayRowVm : ObservableObject
    {
        public string DayKey { get; set; }        // "MONDAY", "TUESDAY", etc.
        public string ShortName { get; set; }     // "Mon", "Tue", ...
        /// <summary>
        /// Plain properties without change notification, so they are expected to be set before the
        /// row is bound.
        /// </summary>
        public bool IsToday { get; set; }

        private string _selected;
        public string Selected
        {
            get => _selected;
            set => Set(ref _selected, value);
        }

        /// <summary>
        /// Value when the row was built; lets the owner tell whether Selected was changed.
        /// </summary>
        public string InitialValue { get; set; }
    }
}
