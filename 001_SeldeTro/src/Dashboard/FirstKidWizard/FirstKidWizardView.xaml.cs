/*
 * Runs a six-step setup wizard for one kid: about the kid, goal, tracking hours, content packs to
 * block, app limits and daily report. The constructor seeds private fields from the kid row. Each
 * step's controls are read back into those fields only when the user leaves the step with Next or
 * Back, not with Skip. RenderStep shows one panel at a time and re-applies the goal radios and
 * pack ticks when those steps come up. Finishing writes the fields to the kid row, turns ticked
 * packs into removals from its allowed-category list, saves kid then parent, and raises Finished
 * only if both saves succeed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using UserControl = System.Windows.Controls.UserControl;
using CheckBox = System.Windows.Controls.CheckBox;
using TextBox = System.Windows.Controls.TextBox;

namespace SeldeTro.Dashboard.FirstKidWizard
{
    public partial class FirstKidWizardView : UserControl
    {
        /// <summary>
        /// Raised by Advance after FinalizeWizard completes without an exception; it is not raised
        /// when a save fails.
        /// </summary>
        public event EventHandler? Finished;

        /// <summary>
        /// The kid row that the wizard reads from in HydrateFromKid and writes into in
        /// FinalizeWizard.
        /// </summary>
        private readonly User _kid;
        /// <summary>
        /// Labels, titles, subtitles and panels are parallel arrays indexed by _stepIndex, so all
        /// four must keep the same six entries in the same order.
        /// </summary>
        private readonly string[] _stepLabels;
        private readonly string[] _stepTitles;
        private readonly string[] _stepSubtitles;
        private readonly UIElement[] _stepPanels;

        // collected data
        private int _stepIndex = 0;
        /// <summary>
        /// Null means the age was skipped or never known; FinalizeWizard copies it to the kid row
        /// as is.
        /// </summary>
        private int? _kidAge;
        private string _kidSchoolClass = string.Empty;
        /// <summary>
        /// Matched against radio button Tags and against "limit", "adult" and "all" in
        /// ApplyPackRecommendations; any other value recommends no packs.
        /// </summary>
        private string _goal = "all";
        /// <summary>
        /// Default window of 17:00 to 20:00, used unless the kid row has times or the user types
        /// parseable ones.
        /// </summary>
        private TimeSpan _trackStart = new TimeSpan(17, 0, 0);
        private TimeSpan _trackEnd = new TimeSpan(20, 0, 0);
        /// <summary>
        /// Pack keys the user wants blocked. It starts from the kid row and is rebuilt from the
        /// checkboxes by ReadPacks whenever step 3 is committed.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<string> _selectedPacks = new();
        private bool _enableReport;
        /// <summary>
        /// Set by FinalizeWizard and read by Advance to keep the wizard open after a failed save.
        /// </summary>
        private bool _saveFailed;

        public FirstKidWizardView(User kid)
        {
            _kid = kid ?? throw new ArgumentNullException(nameof(kid));

            _stepLabels = new[]
            {
                L.Get("kid_wizard_step_label_about"),
                L.Get("kid_wizard_step_label_goal"),
                L.Get("kid_wizard_step_label_hours"),
                L.Get("kid_wizard_step_label_packs"),
                L.Get("kid_wizard_step_label_app_limits"),
                L.Get("kid_wizard_step_label_report")
            };

            // The first title is formatted with the kid's name; the other titles take no
            // arguments.
            _stepTitles = new[]
            {
                L.Get("kid_wizard_step_title_about", _kid.Name),
                L.Get("kid_wizard_step_title_goal"),
                L.Get("kid_wizard_step_title_hours"),
                L.Get("kid_wizard_step_title_packs"),
                L.Get("kid_wizard_step_title_app_limits"),
                L.Get("kid_wizard_step_title_report")
            };

            _stepSubtitles = new[]
            {
                L.Get("kid_wizard_step_subtitle_about"),
                L.Get("kid_wizard_step_subtitle_goal"),
                L.Get("kid_wizard_step_subtitle_hours"),
                L.Get("kid_wizard_step_subtitle_packs"),
                L.Get("kid_wizard_step_subtitle_app_limits"),
                L.Get("kid_wizard_step_subtitle_report")
            };

            // The step controls exist only after InitializeComponent, so the panel array,
            // hydration and rendering must follow it.
            InitializeComponent();

            _stepPanels = new UIElement[]
            {
                Step0_AboutKid, Step1_Goal, Step2_Hours,
                Step3_Packs, Step4_AppLimits, Step5_Report
            };

            HydrateFromKid();
            PopulateClassCombo();
            RenderStep();
        }

        /// <summary>Seed the form from whatever the kid row already knows.</summary>
        private void HydrateFromKid()
        {
            _kidAge = _kid.Age;
            // The text box is left as it is when the age is unknown.
            if (_kidAge.HasValue) AgeBox.Text = _kidAge.GetValueOrDefault().ToString();

            _kidSchoolClass = _kid.SchoolClass ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(_kid.WizardGoal)) _goal = _kid.WizardGoal;

            var start = _kid.TrackingStartTime;
            if (start.HasValue) _trackStart = start.Value;
            var end = _kid.TrackingEndTime;
            if (end.HasValue) _trackEnd = end.Value;
            // Both boxes get a value even when the kid row has none, so step 2 opens showing the
            // 17:00–20:00 defaults.
            StartTimeBox.Text = _trackStart.ToString(@"hh\:mm");
            EndTimeBox.Text   = _trackEnd.ToString(@"hh\:mm");

            _enableReport = _kid.DailyReportEnabled;
            EnableReportCheck.IsChecked = _enableReport;

            // Shows the kid's name and the logged-in parent's submitted email as the report
            // destination.
            ReportTargetText.Text = L.Get("kid_wizard_report_target_lbl", _kid.Name, staticClassApplication.loggedUserObj.EmailSubmitted);
            AppLimitsIntro.Text = L.Get("kid_wizard_app_limits_intro", _kid.Name);

            // A pack counts as ticked when none of its categories is allowed yet.
            var allowedSet = (_kid.AgeGroupCategoryAllowed ?? string.Empty)
                .Split('|', StringSplitOptions.RemoveEmptyEntries)
                .ToHashSet();
            // Example: if the allowed string is "games|gambling", then adult and social start
            // ticked, while gambling and gaming do not.
            foreach (var key in PackKeys)
                if (PackToCategories(key).All(c => !allowedSet.Contains(c)))
                    _selectedPacks.Add(key);
        }

        // The class dropdown is also an editable field; a class that isn't in
        // the preset list is added so it still shows up.
        private void PopulateClassCombo()
        {
            // Classes 1 to 11 are offered as fixed choices.
            var classes = new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11" };
            foreach (var c in classes) ClassCombo.Items.Add(c);
            if (!string.IsNullOrEmpty(_kidSchoolClass) && !classes.Contains(_kidSchoolClass))
                ClassCombo.Items.Add(_kidSchoolClass);
            ClassCombo.Text = _kidSchoolClass ?? string.Empty;
        }

        private void RenderStep()
        {
            // Only the current step's panel stays visible; the others are collapsed so they take
            // no layout space.
            for (int i = 0; i < _stepPanels.Length; i++)
                _stepPanels[i].Visibility = (i == _stepIndex) ? Visibility.Visible : Visibility.Collapsed;

            // The counter is formatted with the 1-based step number, the total step count and the
            // short label, for example 3, 6 and the hours label.
            StepLabel.Text    = L.Get("kid_wizard_step_counter", _stepIndex + 1, _stepPanels.Length, _stepLabels[_stepIndex]);
            StepTitle.Text    = _stepTitles[_stepIndex];
            StepSubtitle.Text = _stepSubtitles[_stepIndex];

            // Progress bar across all 6 dots reads cleanly as a fill animation.
            StepProgress.Value = (_stepIndex + 1) * (100.0 / _stepPanels.Length);

            BackButton.IsEnabled = _stepIndex > 0;
            // On the last step the Next button reads Finish. The same button still calls Advance,
            // which finalizes instead of moving on.
            NextButton.Content = _stepPanels.Length - 1 == _stepIndex ? L.Get("kid_wizard_finish") : L.Get("kid_wizard_next");

            // These run on every render of the step, so the controls reflect the latest committed
            // goal and pack selection each time the user arrives.
            if (_stepIndex == 1) ApplyGoalSelection();
            if (_stepIndex == 3) ApplyPackRecommendations();
        }

        private void ApplyGoalSelection()
        {
            // Exactly the radio whose Tag equals _goal is checked. If no Tag matches, all four are
            // cleared.
            foreach (var rb in new[] { GoalLimit, GoalAdult, GoalTrack, GoalAll })
                rb.IsChecked = (rb.Tag as string) == _goal;
        }

        private string ReadGoal()
        {
            // The first checked radio wins. A non-string Tag, or no checked radio at all, keeps
            // the current goal.
            foreach (var rb in new[] { GoalLimit, GoalAdult, GoalTrack, GoalAll })
                if (rb.IsChecked == true) return rb.Tag as string ?? _goal;
            return _goal;
        }

        private void ReadPacks()
        {
            // The set is cleared first so that unticked boxes drop their pack rather than
            // lingering from the hydrated state.
            _selectedPacks.Clear();
            foreach (var box in new[] { PackAdult, PackGambling, PackSocial, PackGaming })
                if (box.IsChecked == true) _selectedPacks.Add((string)box.Tag);
        }

        /// <summary>Goal controls which packs are pre-ticked on the packs step,
        /// on top of whatever the kid row already blocks.</summary>
        private void ApplyPackRecommendations()
        {
            // Example: with goal "adult" and _selectedPacks holding "social", the boxes end up
            // ticked for adult, gambling and social.
            string[] recommended = _goal switch
            {
                "limit" => new[] { "social", "gaming" },
                "adult" => new[] { "adult", "gambling" },
                "all"   => PackKeys,
                _       => Array.Empty<string>()
            };

            var checks = new (CheckBox box, string key)[]
            {
                (PackAdult,    "adult"),
                (PackGambling, "gambling"),
                (PackSocial,   "social"),
                (PackGaming,   "gaming")
            };
            // A box is ticked if the pack is already selected or the goal recommends it. A
            // recommended pack therefore shows ticked again each time this step is rendered.
            foreach (var (box, key) in checks)
                box.IsChecked = _selectedPacks.Contains(key) || recommended.Contains(key);
        }

        /// <summary>The four pack keys; each one stands for a set of
        /// AgeGroupCategory rows.</summary>
        private static readonly string[] PackKeys = { "adult", "gambling", "social", "gaming" };

        /// <summary>
        /// Maps a pack key to the category names used in AgeGroupCategoryAllowed. Unknown keys map
        /// to nothing, so they neither block nor allow anything.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<string> PackToCategories(string pack)
        {
            return pack switch
            {
                "adult"    => new[] { "ratedAdult" },
                "gambling" => new[] { "gambling" },
                "social"   => new[] { "socialNetworks" },
                "gaming"   => new[] { "games" },
                _          => Array.Empty<string>()
            };
        }

        private TimeSpan ParseTimeOr(TimeSpan fallback, string text)
        {
            // Blank input keeps the previous value, so clearing a box does not erase the stored
            // time.
            if (string.IsNullOrWhiteSpace(text)) return fallback;
            var formats = new[] { @"h\:mm", @"hh\:mm", @"h\:mm\:ss" };
            // Accepts forms such as "9:15", "09:15" and "9:15:00" in invariant culture. Anything
            // else leaves the fallback in place.
            return TimeSpan.TryParseExact(text.Trim(), formats, CultureInfo.InvariantCulture, out var parsed) ? parsed : fallback;
        }

        // ---- Input helpers ---------------------------------------------

        private void AgeBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Text input that is not all digits is swallowed before it reaches the box.
            e.Handled = !Regex.IsMatch(e.Text, "^[0-9]+$");
        }

        private void AgeBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox tb) tb.SelectAll();
        }

        private void AgeBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // On the first click into an unfocused box, focus and select-all are done here and the
            // click is marked handled, so it does not place the caret and undo the selection.
            if (sender is TextBox tb && !tb.IsKeyboardFocusWithin)
            {
                tb.Focus();
                tb.SelectAll();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Ticking skip disables the age box. Its text is ignored at commit, where _kidAge becomes
        /// null.
        /// </summary>
        private void AgeSkipCheck_Changed(object sender, RoutedEventArgs e)
        {
            bool skip = AgeSkipCheck.IsChecked == true;
            AgeBox.IsEnabled = !skip;
            // Focus is queued on the dispatcher rather than set directly, so it runs after the
            // checkbox's own event handling has finished.
            if (!skip)
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    AgeBox.Focus();
                    AgeBox.SelectAll();
                }), DispatcherPriority.Input);
        }

        private void HoursPreset_Click(object sender, RoutedEventArgs e)
        {
            // A preset's Tag holds a start and an end separated by a dash, for example
            // "18:00-21:00". Senders without a string Tag, or with anything other than two parts,
            // are ignored.
            if (((FrameworkElement)sender).Tag is not string tag) return;
            var parts = tag.Split('-', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2) return;
            // Only the text boxes change here; the times reach the fields when step 2 is committed
            // by Next or Back.
            StartTimeBox.Text = parts[0];
            EndTimeBox.Text   = parts[1];
        }

        // ---- Navigation -----------------------------------------------

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            if (_stepIndex == 0) return;
            // The current step is committed before moving back, so edits made on it survive the
            // round trip.
            CommitCurrentStepState();
            _stepIndex--;
            RenderStep();
        }

        private void Next_Click(object sender, RoutedEventArgs e)
        {
            Advance(true);
        }

        /// <summary>"Skip for now" moves on without taking over the current step's input.</summary>
        private void SkipStep_Click(object sender, RoutedEventArgs e)
        {
            Advance(false);
        }

        private void Advance(bool commit)
        {
            // With commit false, as for Skip, the step's controls are ignored and the fields keep
            // their earlier values. This also applies on the last step, where finalizing still
            // runs.
            if (commit) CommitCurrentStepState();
            if (_stepIndex >= _stepPanels.Length - 1)
            {
                FinalizeWizard();
                // After a failed save the wizard stays on the last step without raising Finished.
                if (_saveFailed) return;
                Finished?.Invoke(this, EventArgs.Empty);
                return;
            }
            _stepIndex++;
            RenderStep();
        }

        private void CommitCurrentStepState()
        {
            switch (_stepIndex)
            {
                case 0:
                    // A parse failure, such as an empty box, keeps the previously known age rather
                    // than clearing it.
                    if (AgeSkipCheck.IsChecked == true) _kidAge = null;
                    else if (int.TryParse(AgeBox.Text?.Trim(), out int a)) _kidAge = a;
                    // A blank class entry keeps the earlier class, so the combo cannot clear a
                    // stored class.
                    if (!string.IsNullOrWhiteSpace(ClassCombo.Text)) _kidSchoolClass = ClassCombo.Text;
                    break;

                case 1:
                    _goal = ReadGoal();
                    break;

                case 2:
                    _trackStart = ParseTimeOr(_trackStart, StartTimeBox.Text);
                    _trackEnd   = ParseTimeOr(_trackEnd, EndTimeBox.Text);
                    break;

                case 3:
                    ReadPacks();
                    break;

                // Step 4 has no case; the app-limits step collects nothing into the wizard's
                // fields.
                case 5:
                    _enableReport = EnableReportCheck.IsChecked == true;
                    break;
            }
        }

        private void FinalizeWizard()
        {
            _saveFailed = false;
            try
            {
                // Write everything to the kid row in one go, then mark the wizard done.
                var is_nan = _kidAge is null;
                if (is_nan) _kid.Age = null;
                else _kid.Age = _kidAge;

                // The times are stored on the row as tick counts.
                _kid.SchoolClass            = _kidSchoolClass;
                _kid.WizardGoal             = _goal;
                _kid.TrackingStartTimeTicks = _trackStart.Ticks;
                _kid.TrackingEndTimeTicks   = _trackEnd.Ticks;
                _kid.DailyReportEnabled     = _enableReport;

                // Ticked packs are blocked: their categories leave the allowed list.
                var allowed = (_kid.AgeGroupCategoryAllowed ?? string.Empty)
                    .Split('|', StringSplitOptions.RemoveEmptyEntries)
                    .ToHashSet();
                // Every pack is reconciled: ticked packs remove their categories and unticked
                // packs add theirs. Categories that belong to no pack are left untouched. Example:
                // allowed "games|gambling" with only gaming ticked becomes gambling, ratedAdult
                // and socialNetworks.
                foreach (var pack in PackKeys)
                {
                    bool block = _selectedPacks.Contains(pack);
                    foreach (var category in PackToCategories(pack))
                    {
                        if (block) allowed.Remove(category);
                        else allowed.Add(category);
                    }
                }

                // The change is logged with the old string before the row is overwritten on the
                // next line.
                staticClassApplication.LogCategoryAllowedChange(_kid.Id, _kid.AgeGroupCategoryAllowed, string.Join('|', allowed), "FirstKidWizard");
                _kid.AgeGroupCategoryAllowed = string.Join('|', allowed);

                // The database context is shared, so access goes through its lock. Clearing the
                // change tracker after saving stops the context from keeping these entities
                // tracked.
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    var db = staticClassApplication.ucCustomDbContextObj;
                    db.Users.Update(_kid);
                    db.SaveChanges();
                    db.ChangeTracker.Clear();
                }

                var parent = staticClassApplication.loggedUserObj;
                if (_enableReport)
                    parent.MaxEmailsPerDay = Math.Max(parent.MaxEmailsPerDay.GetValueOrDefault(0), 1);
                // The parent is saved in a second step, so this flag is stored only once the kid's
                // save has succeeded.
                parent.HasSeenFirstKidWizard = true;

                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    var db = staticClassApplication.ucCustomDbContextObj;
                    db.loggedUsers.Update(parent);
                    db.SaveChanges();
                    db.ChangeTracker.Clear();
                }
            }
            catch (Exception ex)
            {
                // The error is logged and shown, and Advance does not raise Finished, so the
                // user stays on the last step and can press Finish again to retry both saves.
                staticClassApplication.logger.Error("FirstKidWizard save failed: " + ex.Message);
                _saveFailed = true;
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
    }
}
