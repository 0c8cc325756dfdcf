/*
 * A WPF dialog that lists stored rule templates, previews which policy groups each one includes,
 * and lets the user rename, re-capture, extend, delete or apply a template to chosen users. The
 * constructor loads templates from RuleTemplateStore and builds one checkbox per user with a
 * distinct SyncId. Every store change is followed by RefreshTemplates, which rebuilds the list and
 * reselects by Id. Rename, Update, Delete, Add and Apply all pass through RequireAdminPinIfNeeded,
 * which remembers a successful PIN in _pinOk. Apply runs RuleTemplateService.Apply off the UI
 * thread, then raises TemplatesApplied and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using CheckBox = System.Windows.Controls.CheckBox;
using Color = System.Windows.Media.Color;

namespace SeldeTro.Dashboard.Rules
{
    public partial class RuleTemplateApplyWindow : Window
    {
        /// <summary>
        /// Raised only after Apply finishes, just before the window closes. Rename, update, add and
        /// delete do not raise it.
        /// </summary>
        public event EventHandler TemplatesApplied;

        private readonly User _currentUser;
        private readonly bool _dontAskPwd;
        /// <summary>
        /// Each stored row paired with its deserialized payload. RefreshTemplates rebuilds it in
        /// step with the TemplatesList items.
        /// </summary>
        private List<(RuleTemplate Row, RuleTemplatePayload Payload)> _templates = new();
        private readonly List<CheckBox> _targetChecks = new();
        /// <summary>
        /// Guards SelectAll_Changed against re-entry while SetAllChecks is toggling boxes.
        /// </summary>
        private bool _suppressSelectAll;
        /// <summary>
        /// Set by the PIN dialog's result. After one success, later protected actions skip the
        /// prompt for the life of this window.
        /// </summary>
        private bool _pinOk;

        /// <summary>
        /// InitializeComponent must run first so that TemplatesList and TargetsPanel exist before
        /// they are filled. RefreshTemplates(false, null) selects nothing, so Apply stays disabled
        /// until a template is picked.
        /// </summary>
        public RuleTemplateApplyWindow()
        {
            InitializeComponent();
            _currentUser = staticClassApplication.CurrentLoggedInUser;
            _dontAskPwd = SecurityPolicyBusiness.DontAskPasswordPopup();
            RefreshTemplates(false, null);
            BuildTargets();
        }

        /// <summary>
        /// Lets a WinForms host own this WPF window through its native handle.
        /// </summary>
        public RuleTemplateApplyWindow(System.Windows.Forms.IWin32Window owner) : this()
        {
            if (owner != null)
                new WindowInteropHelper(this).Owner = owner.Handle;
        }

        private static SolidColorBrush Slate() => new SolidColorBrush(Color.FromRgb(51, 65, 85));

        /// <summary>
        /// The two arguments decide what is selected after the reload. With keepSelectedId = 7 and
        /// templates [3, 7, 9], index becomes 1. If 7 is gone, index stays 0 and the first template
        /// is selected. Calling with (false, null) leaves nothing selected.
        /// </summary>
        private void RefreshTemplates(bool keepSelectAll, int? keepSelectedId)
        {
            _templates = RuleTemplateStore.GetAll()
                .Select(t => (t, Payload: RuleTemplateService.Deserialize(t.PayloadJson))).ToList();
            TemplatesList.Items.Clear();
            foreach (var t in _templates)
            {
                // The Id stored in Tag is how Selected() maps an item back to its entry in
                // _templates.
                TemplatesList.Items.Add(new ListBoxItem { Content = $"{t.Row.Name}  ·  {t.Row.Id}", Tag = t.Row.Id,
                    ToolTip = $"{t.Row.Name}\n{t.Row.Id}" });
            }
            if (_templates.Count == 0) return;

            int index = 0;
            if (keepSelectedId.HasValue)
            {
                int found = _templates.FindIndex(x => x.Row.Id == keepSelectedId.Value);
                if (found >= 0) index = found;
            }
            if (keepSelectAll || keepSelectedId.HasValue)
                TemplatesList.SelectedIndex = index;
        }

        /// <summary>
        /// Returns null when nothing is selected or the item's Tag is not an int. The lookup goes
        /// by Id, not by index. When no Id matches, FirstOrDefault returns a default tuple whose
        /// Row is null, and the last line turns that into null.
        /// </summary>
        private (RuleTemplate Row, RuleTemplatePayload Payload)? Selected()
        {
            if (TemplatesList.SelectedItem is not ListBoxItem item) return null;
            if (item.Tag is not int id) return null;
            var found = _templates.FirstOrDefault(x => x.Row.Id == id);
            return found.Row == null ? null : found;
        }

        /// <summary>
        /// Walks RuleTemplateSections.All rather than the payload, so sections are listed in that
        /// fixed order. Names in the payload that are not in All are not shown.
        /// </summary>
        private static string Describe(RuleTemplatePayload payload)
        {
            var included = new List<string>();
            foreach (var section in RuleTemplateSections.All)
            {
                if (payload.sections != null && payload.sections.Contains(section))
                    included.Add(section);
            }
            return included.Count > 0 ? "Includes: " + string.Join(", ", included) : "No policy groups included.";
        }

        private void BuildTargets()
        {
            // Drops users without a SyncId and keeps only the first user for each SyncId. Kids
            // sort first, then everyone is sorted by name, ignoring case. A null user list yields
            // no targets.
            var all = (staticClassApplication.liUsers ?? new List<User>())
                .Where(u => !string.IsNullOrEmpty(u.SyncId))
                .GroupBy(u => u.SyncId)
                .Select(g => g.First())
                .OrderBy(u => u.IsKid ? 0 : 1)
                .ThenBy(u => u.Name, StringComparer.OrdinalIgnoreCase)
                .ToList();

            _targetChecks.Clear();
            TargetsPanel.Children.Clear();
            foreach (var u in all)
            {
                var cb = new CheckBox
                {
                    Tag = u,
                    Content = $"{u.Name}  (ID {u.CustomIdentifier ?? u.SyncId})" + (u.IsKid ? "  · Kid" : ""),
                    Margin = new Thickness(4, 2, 4, 2),
                    Foreground = Slate(),
                    FontSize = 12.5
                };
                // Each toggle refreshes the Apply button's count and enabled state.
                cb.Checked += (_, _) => UpdateApplyLabel();
                cb.Unchecked += (_, _) => UpdateApplyLabel();
                _targetChecks.Add(cb);
                TargetsPanel.Children.Add(cb);
            }
        }

        /// <summary>
        /// Counts checked boxes even when the search has hidden them.
        /// </summary>
        private List<User> PickedTargets() => _targetChecks.Where(c => c.IsChecked == true).Select(c => c.Tag as User).Where(u => u != null).ToList();

        private void UpdateApplyLabel()
        {
            int n = _targetChecks.Count(c => c.IsChecked == true);
            ApplyBtn.Content = n == 0 ? "Apply" : $"Apply to {n} user(s)";
            // The button is enabled only when at least one user is checked and a template is
            // selected. For example, 3 checked users with a selected template shows "Apply to 3
            // user(s)".
            ApplyBtn.IsEnabled = n > 0 && TemplatesList.SelectedIndex >= 0;
        }

        #region Button handlers
        /// <summary>
        /// Also runs when RefreshTemplates resets the list, so the preview and the Apply button
        /// follow the selection.
        /// </summary>
        private void TemplatesList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cur = Selected();
            if (cur == null)
            {
                PreviewTitle.Text = "";
                PreviewText.Text = "";
            }
            else
            {
                PreviewTitle.Text = cur.Value.Row.Name;
                PreviewText.Text = Describe(cur.Value.Payload);
            }
            UpdateApplyLabel();
        }

        private void Rename_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var cur = Selected();
            if (cur == null) return;
            if (!RequireAdminPinIfNeeded()) return;

            var dlg = new RuleTemplatePromptWindow("Rename Template", "New name:", cur.Value.Row.Name) { Owner = this };
            if (dlg.ShowDialog() != true) return;
            string newName = (dlg.ResultValue ?? "").Trim();
            // A blank name, or a name that is unchanged under a case-sensitive comparison, ends
            // silently without writing to the store.
            if (newName.Length == 0 || string.Equals(newName, cur.Value.Row.Name, StringComparison.Ordinal)) return;

            var clash = RuleTemplateStore.FindByName(newName);
            // A match on the template's own Id is not treated as a clash.
            if (clash != null && clash.Id != cur.Value.Row.Id)
            {
                System.Windows.MessageBox.Show($"A template named \"{newName}\" already exists.", "Rename Template",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            RuleTemplateStore.Rename(cur.Value.Row.Id, newName);
            RefreshTemplates(false, cur.Value.Row.Id);
        }

        private void Update_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var cur = Selected();
            // A signed-in user is required because the fresh rules are captured from that user.
            if (cur == null || _currentUser == null) return;
            if (!RequireAdminPinIfNeeded()) return;

            var confirm = System.Windows.MessageBox.Show($"Overwrite template \"{cur.Value.Row.Name}\" with the current rules?", "Update Template",
                MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if (confirm != MessageBoxResult.OK) return;

            var (liveRules, liveExtra) = RuleTemplateService.CurrentRulesOf(_currentUser);
            // Reuses the template's existing section list, so the same policy groups are
            // re-captured. A null list is passed as an empty list.
            var fresh = RuleTemplateService.Capture(_currentUser, liveRules, liveExtra, cur.Value.Payload.sections ?? new List<string>());
            RuleTemplateStore.OverwritePayload(cur.Value.Row.Id, RuleTemplateService.Serialize(fresh));
            RefreshTemplates(false, cur.Value.Row.Id);
        }

        private void Delete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var cur = Selected();
            if (cur == null) return;
            if (!RequireAdminPinIfNeeded()) return;

            var rm = System.Windows.MessageBox.Show($"Delete template \"{cur.Value.Row.Name}\"?", "Delete Template",
                MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if (rm != MessageBoxResult.OK) return;
            RuleTemplateStore.Delete(cur.Value.Row.Id);
            // keepSelectAll true selects the first remaining template, or nothing if none remain.
            RefreshTemplates(true, null);
        }

        private void Search_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Case-insensitive substring match on name or SyncId; an empty query shows everyone.
            // Only visibility changes, so a checked box hidden by the filter stays checked and
            // still counts for Apply.
            string q = (TargetSearch.Text ?? "").Trim().ToLowerInvariant();
            foreach (var child in TargetsPanel.Children)
            {
                if (child is not CheckBox cb || cb.Tag is not User u) continue;
                bool match = q.Length == 0 || (u.Name?.ToLowerInvariant().Contains(q) ?? false)
                    || (u.SyncId?.ToLowerInvariant().Contains(q) ?? false);
                cb.Visibility = match ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void SetAllChecks(bool value)
        {
            foreach (var c in _targetChecks)
            {
                if (c.Visibility == Visibility.Collapsed) continue;   // leave rows hidden by the search alone
                // Boxes already in the requested state are left untouched, so they raise no
                // Checked or Unchecked event.
                if ((c.IsChecked == true) == value) continue;
                c.IsChecked = value;
            }
        }

        private void SelectAll_Changed(object sender, System.Windows.RoutedEventArgs e)
        {
            // Each box toggled by SetAllChecks still updates the label through its own handler,
            // and the label is refreshed once more at the end.
            if (_suppressSelectAll) return;
            _suppressSelectAll = true;
            SetAllChecks(SelectAllCheck.IsChecked == true);
            _suppressSelectAll = false;
            UpdateApplyLabel();
        }

        private async void Apply_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var cur = Selected();
            if (cur == null) { System.Windows.MessageBox.Show("Select a template first.", "Apply"); return; }
            var targets = PickedTargets();
            if (targets.Count == 0) { System.Windows.MessageBox.Show("Choose at least one user to apply to.", "Apply"); return; }
            // Checked before the PIN prompt, so a template the cap blocks never asks for a PIN. A
            // non-null return is the message to show.
            string capViolation = RuleTemplateService.FreeCapViolation(cur.Value.Payload);
            if (capViolation != null)
            {
                System.Windows.MessageBox.Show(capViolation, "Apply", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            if (!RequireAdminPinIfNeeded()) return;
            // Read on the UI thread before the await, so the background work gets a fixed value.
            bool replace = ModeReplace.IsChecked == true;

            var payload = cur.Value.Payload;
            // The lambda uses only the locals payload, targets and replace, not window state.
            // After the await, the handler continues on the UI thread.
            var results = await Task.Run(() => RuleTemplateService.Apply(payload, targets, replace));

            // Reflect the just-applied rules for the signed-in parent if they happen to be in the set.
            if (results.Any(r => r.Item2 && string.Equals(r.Item1.SyncId, _currentUser?.SyncId, StringComparison.Ordinal)))
            {
                var (liveRules, liveExtra) = RuleTemplateService.CurrentRulesOf(_currentUser);
                // The save is not awaited. The window closes without waiting for it, and its
                // outcome is not checked here.
                _ = new SeldeTro.BusinessLogic.Services.DashboardService()
                    .SaveSubAccountLimitsAsync(_currentUser, liveRules, liveExtra, "Rule template applied");
            }

            // Fires regardless of per-user success. The results are used only for the signed-in
            // user check above.
            TemplatesApplied?.Invoke(this, EventArgs.Empty);
            Close();
        }

        private void Template_Add(object sender, System.Windows.RoutedEventArgs e)
        {
            var cur = Selected();
            if (cur == null) { System.Windows.MessageBox.Show("Select a template first.", "Add"); return; }
            if (!RequireAdminPinIfNeeded()) return;

            var (liveRules, liveExtra) = RuleTemplateService.CurrentRulesOf(_currentUser);

            var existingSecs = cur.Value.Payload.sections ?? new List<string>();
            var unassigned = RuleTemplateSections.Unassigned(existingSecs);

            // When the template already covers every group there is nothing to add.
            if (unassigned.Count == 0)
            {
                System.Windows.MessageBox.Show("All policy groups are already covered. Use Update instead.", "Add", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // The template's existing groups are passed as fixedOn.
            var pick = new PolicyGroupPickerWindow(fixedOn: existingSecs)
            {
                Owner = this,
            };

            // A cancelled or closed picker aborts the Add; only a confirmed pick goes on to
            // overwrite the template.
            if (pick.ShowDialog() != true) { return; }

            // Captures from the signed-in user only the groups picked in the dialog.
            var added = RuleTemplateService.Capture(_currentUser, liveRules, liveExtra, pick.PickedGroupLabels);
            // The category filter keeps the template's own value when present, while the rules and
            // settings prefer the freshly captured values; sections become exactly the picked labels.
            var superset = new RuleTemplatePayload
            {
                categoryAllowed = cur.Value.Payload.categoryAllowed ?? added.categoryAllowed,
                rules = added.rules ?? cur.Value.Payload.rules,
                settings = added.settings ?? cur.Value.Payload.settings,
                sections = pick.PickedGroupLabels
            };
            RuleTemplateStore.OverwritePayload(cur.Value.Row.Id, RuleTemplateService.Serialize(superset));
            RefreshTemplates(false, cur.Value.Row.Id);
        }

        private bool RequireAdminPinIfNeeded()
        {
            // Skips the prompt when the security policy disables it or a PIN has already passed in
            // this window.
            if (_dontAskPwd || _pinOk)
            {
                return true;
            }
            var me = staticClassApplication.CurrentLoggedInUser;
            // Reads the current user afresh instead of using _currentUser. A signed-in adult
            // passes without a PIN, so the dialog appears only for a kid or when no one is signed
            // in.
            if (me != null && !me.IsKid)
            {
                return true;
            }
            using (var dlg = new ValidateAdminPIN())
            {
                dlg.ShowDialog();
                // A failed attempt sets _pinOk to false, so the next protected action prompts
                // again.
                _pinOk = dlg.IsValid;
            }
            return _pinOk;
        }
        #endregion
    }
}
