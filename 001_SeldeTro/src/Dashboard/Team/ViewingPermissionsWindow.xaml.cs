/*
 * Lets an administrator choose which users each non-admin viewer may see, and whether that viewer
 * may see themselves. Users are loaded once, deduplicated by SyncId and shown in a searchable
 * viewer list. Selecting a viewer rebuilds a searchable subject list from the same users, with
 * rows checked from a cached copy of the grants and the self-view flag. Edits are saved when the
 * selection moves to another viewer, on Save, or on Done, always through SaveCurrent. SaveCurrent
 * skips unchanged state and asks for the administrator PIN before writing to ViewGrantStore and
 * updating the cache, and an explicit save then triggers an immediate policy push.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using Color = System.Windows.Media.Color;

namespace SeldeTro.Dashboard.Team
{
    public partial class ViewingPermissionsWindow : Window
    {
        /// <summary>
        /// Snapshot built in LoadData. Both the viewer list and every subject list are built from
        /// it, so they share its order by Name.
        /// </summary>
        private List<UserRef> _users = new();
        /// <summary>
        /// Local copy of the stored grants, keyed by viewer SyncId. SaveCurrent compares against it
        /// and updates it after writing, so returning to a viewer shows the saved state without
        /// reloading.
        /// </summary>
        private Dictionary<string, HashSet<string>> _grants = new();
        private readonly ObservableCollection<ViewerVm> _viewers = new();
        private readonly ObservableCollection<SubjectVm> _subjects = new();

        /// <summary>
        /// Viewer whose subjects are shown. It still refers to the previously selected viewer while
        /// SelectionChanged saves, and changes only after that.
        /// </summary>
        private ViewerVm? _current;

        private ICollectionView? _viewersView;
        private string _peopleSearch = "";

        private ICollectionView? _subjectsView;
        private string _subjectSearch = "";

        private bool _pinOk;                       // true once the PIN prompt is confirmed

        public ViewingPermissionsWindow()
        {
            InitializeComponent();
            LoadData();
        }

        private void LoadData()
        {
            _users = new List<UserRef>();
            // Users with an empty SyncId are skipped. For duplicate SyncIds the first entry in
            // source order is kept, and the result is then sorted by Name.
            foreach (var u in staticClassApplication.liUsers
                         .Where(u => !string.IsNullOrEmpty(u.SyncId))
                         .GroupBy(u => u.SyncId)
                         .Select(g => g.First())
                         .OrderBy(u => u.Name))
            {
                // Admin status is the inverse of the user's IsKid flag.
                _users.Add(new UserRef
                {
                    SyncId = u.SyncId,
                    Name = u.Name ?? "",
                    IsAdmin = !u.IsKid,
                    Email = u.Email ?? "",
                    CustomIdentifier = u.CustomIdentifier ?? ""
                });
            }

            _grants = ViewGrantStore.GetAll();

            _viewers.Clear();
            foreach (var u in _users) _viewers.Add(new ViewerVm
            {
                SyncId = u.SyncId,
                Name = u.Name,
                Email = u.Email,
                CustomIdentifier = u.CustomIdentifier,
                IsAdmin = u.IsAdmin,
                Summary = SummaryFor(u.SyncId)
            });
            _viewersView = CollectionViewSource.GetDefaultView(_viewers);
            // The filter reads _peopleSearch on every evaluation, so the Refresh in
            // PeopleSearch_TextChanged reapplies it. It does a case-insensitive substring match on
            // name, email or custom identifier; for example "ann" matches "Joanna". A blank search
            // shows everyone.
            _viewersView.Filter = o => o is ViewerVm v
                && (string.IsNullOrWhiteSpace(_peopleSearch)
                    || v.Name.IndexOf(_peopleSearch, StringComparison.OrdinalIgnoreCase) >= 0
                    || v.Email.IndexOf(_peopleSearch, StringComparison.OrdinalIgnoreCase) >= 0
                    || v.CustomIdentifier.IndexOf(_peopleSearch, StringComparison.OrdinalIgnoreCase) >= 0);
            ViewersList.ItemsSource = _viewersView;

            _subjectsView = CollectionViewSource.GetDefaultView(_subjects);
            // Subjects match on name or on IdentifierLine, which joins the custom identifier and
            // the email.
            _subjectsView.Filter = o => o is SubjectVm s
                && (string.IsNullOrWhiteSpace(_subjectSearch)
                    || s.Name.IndexOf(_subjectSearch, StringComparison.OrdinalIgnoreCase) >= 0
                    || s.IdentifierLine.IndexOf(_subjectSearch, StringComparison.OrdinalIgnoreCase) >= 0);
            SubjectsList.ItemsSource = _subjectsView;

            // Setting the index raises SelectionChanged, which fills the right panel. With no
            // users, the panel stays empty.
            if (_viewers.Count > 0)
                ViewersList.SelectedIndex = 0;
        }

        private void PeopleSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            _peopleSearch = PeopleSearch.Text ?? "";
            _viewersView?.Refresh();
        }

        private void ViewersList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The save must run before _current changes, while it still refers to the previous
            // viewer and its rows, which PopulateRight is about to clear. The NothingToSave and
            // NoChanges outcomes just blank the status.
            var outcome = SaveCurrent();
            if (outcome == SaveOutcome.Saved || outcome == SaveOutcome.PinCancelled)
                ShowSaveStatus(outcome);
            else
                SaveStatus.Text = "";

            _current = ViewersList.SelectedItem as ViewerVm;
            PopulateRight();
        }

        private void PopulateRight()
        {
            // Cleared even when no viewer is selected, so rows from an earlier viewer are not left
            // on screen.
            _subjects.Clear();

            if (_current is null)
            {
                RightTitle.Text = "";
                RightHint.Text = "";
                return;
            }

            RightTitle.Text = $"Grant viewing access to: {_current.Name}";

            // Admin viewers still get subject rows, but RebuildSubjects checks them all and
            // IsSelectable disables them.
            RightHint.Text = _current.IsAdmin
                ? "Administrators have full visibility of all products, organisation policies and devices. Nothing to configure here."
                : "Everyone is included until select it, choose a kid or a different admin. Select all switches to a deny-all list of your choice.";
            RebuildSubjects();
        }

        private void SubjectSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            _subjectSearch = SubjectSearch.Text ?? "";
            _subjectsView?.Refresh();
        }

        private void SelectAllCheck_Click(object sender, RoutedEventArgs e) => DoSelectAll(SelectAllCheck.IsChecked.GetValueOrDefault());

        // Applies to the selectable subjects that pass the current search.
        private void DoSelectAll(bool value)
        {
            // Enumerating the view yields only rows that pass the search filter, so hidden rows
            // keep their current state.
            var targets = _subjectsView is null
                ? _subjects.Where(s => s.IsSelectable)
                : _subjectsView.OfType<SubjectVm>().Where(s => s.IsSelectable);
            foreach (var s in targets)
                s.IsChecked = value;
        }

        // Header checkbox reflects the state of the selectable subjects.
        private void SyncSelectAll()
        {
            // Counts all selectable rows, including those hidden by the search.
            var selectable = _subjects.Where(s => s.IsSelectable).ToList();
            SelectAllCheck.IsChecked = selectable.Count > 0 && selectable.All(s => s.IsChecked);
            SelectAllCheck.IsEnabled = selectable.Count > 0;
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            var outcome = SaveCurrent();
            if (outcome == SaveOutcome.Saved)
                PushGrantsNow();
            ShowSaveStatus(outcome);
        }

        private void DoneButton_Click(object sender, RoutedEventArgs e)
        {
            if (SaveCurrent() == SaveOutcome.Saved)
                PushGrantsNow();
            Close();
        }

        private static void PushGrantsNow() => OrgPolicyService.NudgeAfterPolicyEdit();

        /// <summary>
        /// NothingToSave means no viewer is selected or the viewer is an admin. NoChanges means the
        /// rows match the stored state. PinCancelled means the PIN was not validated.
        /// </summary>
        private enum SaveOutcome { NothingToSave, NoChanges, PinCancelled, Saved }

        private void ShowSaveStatus(SaveOutcome outcome)
        {
            // Saved uses one colour and every other outcome uses another.
            var color = outcome == SaveOutcome.Saved
                ? Color.FromRgb(0x17, 0x7D, 0x27)
                : Color.FromRgb(0xB3, 0x26, 0x1E);
            SaveStatus.Foreground = new SolidColorBrush(color);
            // NothingToSave falls to the default case and shows no text.
            SaveStatus.Text = outcome switch
            {
                SaveOutcome.NoChanges => "No changes to save",
                SaveOutcome.PinCancelled => "Save cancelled, the administrator PIN was not validated",
                SaveOutcome.Saved => "Access changes saved",
                _ => ""
            };
        }

        // Persist the current person's choice; requires the administrator PIN.
        private SaveOutcome SaveCurrent()
        {
            if (_current is null) return SaveOutcome.NothingToSave;
            // Admin viewers have no grants to store.
            if (_current.IsAdmin) return SaveOutcome.NothingToSave;

            // Admin subjects never reach this list because they are not selectable. The self row
            // is left out because it is stored separately as the self-view flag.
            var chosen = _subjects.Where(s => s.IsSelectable && !s.IsSelf && s.IsChecked).Select(s => s.SyncId).ToList();
            // A viewer with no stored entry is treated as having an empty set. If nothing is
            // checked for that viewer, the result is NoChanges.
            var before = _grants.TryGetValue(_current.SyncId, out var existing)
                ? existing
                : new HashSet<string>(StringComparer.Ordinal);

            var selfRow = _subjects.FirstOrDefault(s => s.IsSelf);
            bool selfBefore = ViewGrantStore.SelfViewAllowed(_current.SyncId);
            // If there is no self row, the previous flag is kept, so self-view counts as
            // unchanged.
            bool selfAfter = selfRow?.IsChecked ?? selfBefore;

            // SetEquals ignores order and duplicates: a stored set {a,b} and chosen [b,a] count as
            // equal.
            if (before.SetEquals(chosen) && selfBefore == selfAfter)
                return SaveOutcome.NoChanges;

            // On cancel, the non-self rows are reset from the stored grants and nothing is
            // written. The self row keeps its edited state.
            if (!RequireAdminPin())
            {
                foreach (var s in _subjects.Where(s => !s.IsSelf))
                    s.IsChecked = before.Contains(s.SyncId);
                return SaveOutcome.PinCancelled;
            }

            // Writes to the store first, then mirrors the same set into the cache that later
            // comparisons use.
            ViewGrantStore.SetSubjectsFor(_current.SyncId, chosen);
            _grants[_current.SyncId] = new HashSet<string>(chosen, StringComparer.Ordinal);
            ViewGrantStore.SetSelfViewAllowed(_current.SyncId, selfAfter);

            // Summary raises a change notification, so the viewer row updates in place.
            _current.Summary = SummaryFor(_current.SyncId);
            return SaveOutcome.Saved;
        }

        private bool RequireAdminPin()
        {
            // Once validated, the PIN is not asked for again while this window is open.
            if (_pinOk) return true;

            using (var dialog = new ValidateAdminPIN())
            {
                // IsValid is read after the dialog closes. A failed attempt leaves _pinOk false,
                // so the next save prompts again.
                dialog.ShowDialog();
                _pinOk = dialog.IsValid;
            }

            return _pinOk;
        }

        private void RebuildSubjects()
        {
            if (_current is null)
                return;

            var viewerIsAdmin = _current.IsAdmin;
            var granted = _grants.TryGetValue(_current.SyncId, out var grantedSubjects)
                ? grantedSubjects
                : new HashSet<string>(StringComparer.Ordinal);

            foreach (var u in _users)
            {
                bool isSelf = string.Equals(u.SyncId, _current.SyncId, StringComparison.Ordinal);
                bool isAdmin = u.IsAdmin;

                _subjects.Add(new SubjectVm
                {
                    SyncId = u.SyncId,
                    Name = u.Name,
                    IsSelf = isSelf,
                    ViewerIsAdmin = viewerIsAdmin,
                    SubjectIsAdmin = isAdmin,
                    Email = u.Email,
                    CustomIdentifier = u.CustomIdentifier,
                    IsChecked = viewerIsAdmin || (isSelf ? ViewGrantStore.SelfViewAllowed(u.SyncId) : granted.Contains(u.SyncId))
                });
            }

            // The header checkbox is updated only after all rows exist, so it sees the complete
            // list.
            SyncSelectAll();
        }

        private sealed class UserRef
        {
            public string SyncId = "";
            public string Name = "";
            public bool IsAdmin;
            public string Email = "";
            public string CustomIdentifier = "";
        }

        /// <summary>
        /// Only Summary raises change notifications. The other properties are set once, when the
        /// row is created in LoadData.
        /// </summary>
        private sealed class ViewerVm : INotifyPropertyChanged
        {
            private string _summary = "";
            public event PropertyChangedEventHandler? PropertyChanged;
            private void OnChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

            public string SyncId { get; set; } = "";
            
            public string Name { get; set; } = "";
            public string Email { get; set; } = "";
            public string CustomIdentifier { get; set; } = "";
            public bool IsAdmin { get; set; }

            public bool IsKid => !IsAdmin;

            public bool HasEmail => !string.IsNullOrWhiteSpace(Email);

            /// <summary>
            /// Joins the non-blank parts with a middle dot; for example a custom identifier "K-7"
            /// plus an email gives "K-7 · " followed by the email. If both are blank the result is
            /// empty and HasIdentifierLine is false.
            /// </summary>
            public string IdentifierLine
            {
                get
                {
                    var parts = new List<string>();
                    if (!string.IsNullOrWhiteSpace(CustomIdentifier)) parts.Add(CustomIdentifier);
                    if (!string.IsNullOrWhiteSpace(Email)) parts.Add(Email);
                    return string.Join(" · ", parts);
                }
            }

            public bool HasIdentifierLine => !string.IsNullOrWhiteSpace(IdentifierLine);

            public string Summary
            {
                get => _summary;
                set
                {
                    _summary = value;
                    OnChanged(nameof(Summary));
                }
            }
        }
        
        private sealed class SubjectVm : INotifyPropertyChanged
        {
            private bool _checked;
            public event PropertyChangedEventHandler? PropertyChanged;
            private void OnChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

            public string SyncId { get; set; } = "";
            public string Name { get; set; } = "";
            public bool IsSelf { get; set; }
            public bool ViewerIsAdmin { get; set; }
            public bool SubjectIsAdmin { get; set; }

            /// <summary>
            /// A row is locked if either the viewer or the subject is an admin.
            /// </summary>
            public bool IsSelectable => !ViewerIsAdmin && !SubjectIsAdmin;

            public string Email { get; set; } = "";
            public string CustomIdentifier { get; set; } = "";

            public string IdentifierLine
            {
                get
                {
                    var parts = new List<string>();
                    if (!string.IsNullOrWhiteSpace(CustomIdentifier)) parts.Add(CustomIdentifier);
                    if (!string.IsNullOrWhiteSpace(Email)) parts.Add(Email);
                    return string.Join(" · ", parts);
                }
            }

            public bool HasIdentifierLine => !string.IsNullOrWhiteSpace(IdentifierLine);

            public bool IsChecked
            {
                get => _checked;
                set
                {
                    // Skipping equal values avoids redundant notifications, for example when
                    // DoSelectAll sets rows that are already checked.
                    if (_checked == value) return;
                    _checked = value;
                    OnChanged(nameof(IsChecked));
                }
            }
        }
    }
}
