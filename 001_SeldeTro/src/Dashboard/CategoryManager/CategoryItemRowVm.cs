using SeldeTro.MyRules.Common;

namespace SeldeTro.Dashboard.CategoryManager
{
    /// <summary>ViewModel per row in the Category Manager's process / domain grids.
    /// MVVM <see cref="ObservableObject"/>.</summary>
    public sealed class CategoryItemRowVm : ObservableObject
    {
        public string Identifier { get; set; }
        public string DisplayName { get; set; }
        public int UsageSeconds { get; set; }
        private ItemCategory _category;
        /// <summary>Azure Web Filter category paths from the last refresh, `|` separated.
        /// Empty when not fetched yet or the cloud lookup failed. <b>Distinct from
        /// <see cref="ItemCategory"/>:</b> that value applies when classifying
        /// (Productive/Unproductive/Neutral); this displays Microsoft's own label.</summary>
        public string AzureCategoryRaw { get; set; } = "";
        /// <summary>The member Azure filed the site under (text before any `|` parent
        /// chain). Empty when Azure hasn't classified the site.</summary>
        public string AzureCategoryPrimary
        {
            get
            {
                if (string.IsNullOrEmpty(AzureCategoryRaw)) return "";
                int sep = AzureCategoryRaw.IndexOf('|');
                // A leading `|` gives sep 0, so the whole raw string is returned, trimmed.
                return (sep > 0 ? AzureCategoryRaw.Substring(0, sep) : AzureCategoryRaw).Trim();
            }
        }
        /// <summary>Compact display form of the Azure category for the grid's narrow column —
        /// the member Azure filed the site under (text before any `|` parent chain),
        /// cut at the first `&` or `,` so long names like “Computers, Technology & Software”
        /// fit (“Computers”).</summary>
        public string AzureCategoryShort
        {
            get
            {
                string full = AzureCategoryPrimary;
                if (full.Length == 0) return "";
                // A cut at index 0 is ignored, so a name that starts with `&` or `,` stays whole.
                int cut = full.IndexOfAny(new[] { '&', ',' });
                return (cut > 0 ? full.Substring(0, cut) : full).Trim();
            }
        }
        /// <summary>Whether any `|`-separated Azure category entry equals
        /// <paramref name="category"/> (trimmed, case-insensitive). Powers the
        /// Category Manager's Azure-member chart filter.</summary>
        public bool MatchesAzureCategory(string category)
        {
            if (string.IsNullOrEmpty(AzureCategoryRaw) || string.IsNullOrEmpty(category)) return false;
            // Each path is trimmed but the argument is not, so a caller passing padded text gets
            // no match.
            foreach (string path in AzureCategoryRaw.Split('|'))
            {
                if (string.Equals(path.Trim(), category, System.StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }
        public ItemCategory Category
        {
            get => _category;
            set
            {
                // The three flags are raised only when the value really changes, which keeps bound
                // checkboxes in step with Category.
                if (Set(ref _category, value))
                {
                    Raise(nameof(IsProductive));
                    Raise(nameof(IsUnproductive));
                    Raise(nameof(IsNeutral));
                }
            }
        }
        public bool IsProductive { get => _category == ItemCategory.Productive; }
        public bool IsUnproductive { get => _category == ItemCategory.Unproductive; }
        public bool IsNeutral { get => _category == ItemCategory.Neutral; }
        private bool _isSelected;
        /// <summary>Whether Azure's web-filter taxonomy has a verdict on this site;
        /// `false` means "Not classified". Reads straight off AzureCategoryRaw.</summary>
        public bool HasAzureCategory => !string.IsNullOrEmpty(AzureCategoryRaw);
        public bool IsSelected { get => _isSelected; set => Set(ref _isSelected, value); }
        public string UsageDisplay { get; set; }  // pre-formatted "12m" / "1h 30m" for the Screen Time column
    }
}
