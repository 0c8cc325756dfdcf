/*
 * Holds one bindable row that pairs a name, a usage time in seconds and an app flag with a
 * category. Setting Category raises change notifications for Category and for the three flags
 * derived from it, so bound views update all four. The other properties raise nothing, so later
 * changes to them are not pushed to the view.
 */
namespace SeldeTro.Dashboard.CategoryManager
{
    public sealed class CategoryPolicyRow : System.ComponentModel.INotifyPropertyChanged
    {
        private ItemCategory _category;

        public string Name { get; set; }
        public int UsageSeconds { get; set; }
        public bool IsApp { get; set; }

        public ItemCategory Category
        {
            get => _category;
            set
            {
                _category = value;
                Raise(nameof(Category));
                Raise(nameof(IsProductive));
                Raise(nameof(IsUnproductive));
                Raise(nameof(IsNeutral));
            }
        }

        public bool IsProductive => _category == ItemCategory.Productive;
        public bool IsUnproductive => _category == ItemCategory.Unproductive;
        public bool IsNeutral => _category == ItemCategory.Neutral;

        /// <summary>Display string for the usage column.</summary>
        public string UsageDisplay { get; set; } = "—";

        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// When no handler is subscribed, the null-conditional call makes Raise do nothing.
        /// </summary>
        private void Raise(string p) => PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(p));
    }
}
