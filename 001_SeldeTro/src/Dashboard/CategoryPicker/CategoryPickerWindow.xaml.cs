/*
 * A modal dialog that lets the user pick one web category for a domain from a fixed, built-in
 * list, narrowed live by a search box. The constructor fills the list and pre-selects the current
 * category. Each keystroke rebuilds the list and keeps the previous selection if it still matches.
 * Save or double-click checks that a choice was made and treats re-picking the current category as
 * a cancel. For a kid user it also requires an admin PIN, then sets SelectedCategory and closes
 * with DialogResult true. Cancel closes with false.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SeldeTro.Localization;
using Brush = System.Windows.Media.Brush;
using Color = System.Windows.Media.Color;
namespace SeldeTro.Dashboard.CategoryPicker
{
    public partial class CategoryPickerWindow : Window
    {
        /* ── Standard brush constant for error messages. ───── */
        private static readonly Brush ErrBrush = Freeze(new SolidColorBrush(Color.FromArgb(0xFF, 0xDC, 0x35, 0x45)));

        /// Static catalogue of the web categories. Hardcoded so the
        /// picker opens instantly offline / when the network is flaky.
        private static readonly List<string> AllCategories = new()
        {
            "Academic & Education", "Adult & Erotica", "Alcohol, Tobacco & Drugs",
            "Animals & Pets", "Arts", "Automotive & Transportation",
            "Business, Finance & Economy", "Charity, Nonprofit & Community",
            "Computers, Technology & Software", "Content Delivery, Hosting & File Sharing",
            "Cryptocurrency & Blockchain", "Dating & Relationships",
            "E-Commerce & Shopping", "Entertainment", "Entertainment & Media",
            "Environment & Sustainability", "Government, Politics & Public Services",
            "Health, Medical & Wellness", "Hobbies, Leisure & Lifestyle",
            "Home, Family & Personal", "Humor & Satire", "Illegal, Risky & Questionable Content",
            "Internet, Communication & Telephony", "Jobs, Careers & Professional Networking",
            "Lifestyle, Fashion & Beauty", "Military & Defense",
            "News, Media & Broadcasting", "Online Payment & Financial Services",
            "Parked, Under Construction & Unclassified", "Political & Ideological",
            "Proxy, VPN & Anonymity Services", "Real Estate & Housing",
            "Reference, Libraries & Educational Resources", "Religion & Spirituality",
            "Science", "Search Engines & Web Portals",
            "Security Threats & Malware", "Social Media & Community Platforms",
            "Sports & Recreation", "Streaming, Video & Online TV",
            "Travel & Transportation", "URL Shorteners & Redirectors",
            "User-Generated & Dynamic Content", "Virtual Worlds, Gaming & Esports",
            "Weapons & Tactical Equipment", "Web Infrastructure & Developer Tools",
        };

        /// <summary>
        /// Freezing makes the shared static brush read-only so every window can reuse it; returning
        /// it lets the field initializer call this inline.
        /// </summary>
        static private Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }

        private readonly string _domain;
        private readonly string _currentCategory;

        /// User-selected category, or null if cancelled / not chosen yet. The caller reads this
        /// after `ShowDialog()` returns true.
        public string SelectedCategory { get; private set; }
        public CategoryPickerWindow(string domain, string currentCategory)
        {
            InitializeComponent();
            // Nulls become empty strings so the whitespace check and the equality test in
            // OnSaveClicked never see null.
            _domain = domain ?? "";
            _currentCategory = currentCategory ?? "";
            DomainLabel.Text = _domain;
            CurrentLabel.Text = string.IsNullOrWhiteSpace(_currentCategory) ? L.Get("CatPicker_None") : _currentCategory;
            // An empty filter matches every entry, so this lists the whole catalogue; it must run
            // before the pre-highlight lookup below.
            Repopulate("");
            // Pre-highlight the current category if it's in the catalogue.
            if (!string.IsNullOrWhiteSpace(_currentCategory))
            {
                // The lookup is an exact, case-sensitive match, so a current category spelled
                // differently from the catalogue leaves nothing selected.
                int idx = CategoryList.Items.IndexOf(_currentCategory);
                if (idx >= 0) CategoryList.SelectedIndex = idx;
            }
        }

        private void Repopulate(string filter)
        {
            // Trimming makes a spaces-only search list everything. For example, "tech" matches
            // only "Computers, Technology & Software", because the comparison ignores case.
            string f = (filter ?? "").Trim();
            // Read before Clear, because clearing the items drops the selection.
            var prior = CategoryList.SelectedItem as string;
            CategoryList.Items.Clear();
            foreach (var cat in AllCategories)
                if (f.Length == 0 || cat.IndexOf(f, System.StringComparison.OrdinalIgnoreCase) >= 0)
                    CategoryList.Items.Add(cat);
            // Preserve a still-matching selection so re-filtering doesn't lose
            // the highlight.
            if (prior != null)
            {
                int idx = CategoryList.Items.IndexOf(prior);
                if (idx >= 0) CategoryList.SelectedIndex = idx;
            }
        }

        private void OnSearchChanged(object sender, TextChangedEventArgs e) => Repopulate(SearchBox.Text);
        /// <summary>
        /// Double-click goes through the same checks as Save, so double-clicking empty space shows
        /// the select-a-category message.
        /// </summary>
        private void OnListDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) => OnSaveClicked(sender, new RoutedEventArgs());

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            string pick = CategoryList.SelectedItem as string;
            if (pick == null)
            {
                StatusLabel.Text = L.Get("CatPicker_SelectCategory");
                StatusLabel.Foreground = ErrBrush;
                return;
            }
            // Picking the category already assigned closes with false, so the caller sees no
            // change and a kid is not asked for a PIN.
            if (pick == _currentCategory) { DialogResult = false; Close(); return; } // no-op
            // PIN gate for kids.
            if (staticClassApplication.CurrentLoggedInUser != null && staticClassApplication.CurrentLoggedInUser.IsKid)
            {
                using var pin = new ValidateAdminPIN();
                // The dialog must return OK and report a valid PIN. Otherwise the picker stays
                // open with an error and SelectedCategory stays null.
                if (pin.ShowDialog() != System.Windows.Forms.DialogResult.OK || !pin.IsValid)
                {
                    StatusLabel.Text = L.Get("CatPicker_InvalidPin");
                    StatusLabel.Foreground = ErrBrush;
                    return;
                }
            }
            // This is the only place SelectedCategory is set, and it happens right before a true
            // DialogResult.
            SelectedCategory = pick;
            DialogResult = true;
            Close();
        }
    }
}
