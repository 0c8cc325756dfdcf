/*
 * Lets the active user delete their rule-break records by age, in three date buckets: today, the
 * seven days before today, and anything older. RefreshCounts builds those buckets from the
 * in-memory list staticClassApplication.liRulesBrokens, writes localized labels and enables only
 * non-empty checkboxes. OnDeleteClicked first checks that a bucket is chosen, then asks kid users
 * for an admin PIN, then asks for confirmation. It deletes through the shared database context
 * under its lock, reloads the list and recounts. DataDeleted tells the opener whether any delete
 * was saved.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Utility;
using Brush = System.Windows.Media.Brush;
using Color = System.Windows.Media.Color;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.Dashboard.RulesBroken
{
    /// <summary>
    /// Clears Rules Broken rows for the active user by time bucket. Kid
    /// sessions require admin PIN validation before delete.
    /// </summary>
    public partial class RulesBrokenCleanupWindow : Window
    {
        /// <summary>
        /// Frozen brushes are immutable, so one static instance can be shared by every window of
        /// this type.
        /// </summary>
        private static readonly Brush RedBrush = Freeze(new SolidColorBrush(Color.FromRgb(220, 53, 69)));
        private static readonly Brush GreenBrush = Freeze(new SolidColorBrush(Color.FromRgb(25, 135, 84)));

        /// <summary>
        /// Bucket sizes from the last RefreshCounts; OnDeleteClicked reuses them to show the total
        /// in the confirmation prompt.
        /// </summary>
        private int _countToday;
        private int _countWeek;
        private int _countOlder;

        private static Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }

        /// <summary>
        /// Set true after a successful SaveChanges, even if zero rows matched, and never set back
        /// to false.
        /// </summary>
        public bool DataDeleted { get; private set; }

        public RulesBrokenCleanupWindow()
        {
            InitializeComponent();
            // Counting waits for Loaded so the named labels and checkboxes exist before they are
            // written.
            Loaded += (_, _) => RefreshCounts();
        }

        private void RefreshCounts()
        {
            try
            {
                int userId = staticClassApplication.currentActiveUserId;
                DateTime today = DateTime.Now.Date;
                DateTime weekAgo = today.AddDays(-7);

                // A null list counts as empty, which makes all three counts zero and disables
                // every checkbox.
                var rows = (staticClassApplication.liRulesBrokens ?? new System.Collections.Generic.List<SeldeTro.BusinessLogic.RulesBroken>())
                           .Where(r => r.UserId == userId).ToList();

                _countToday = rows.Count(r => r.DtTimestamp.Date == today);
                // Bucket edges use calendar dates: a row from exactly seven days ago falls here,
                // and one from eight days ago falls in the older bucket.
                _countWeek = rows.Count(r => r.DtTimestamp.Date >= weekAgo && r.DtTimestamp.Date < today);
                _countOlder = rows.Count(r => r.DtTimestamp.Date < weekAgo);

                // The singular keys take no count argument; every other count, including zero,
                // uses the plural form.
                LblToday.Text = _countToday == 1
                    ? L.Get("RulesBroken_Bucket_Today_One")
                    : L.Get("RulesBroken_Bucket_Today_Many", _countToday);
                LblWeek.Text = _countWeek == 1
                    ? L.Get("RulesBroken_Bucket_Week_One")
                    : L.Get("RulesBroken_Bucket_Week_Many", _countWeek);
                LblOlder.Text = _countOlder == 1
                    ? L.Get("RulesBroken_Bucket_Older_One")
                    : L.Get("RulesBroken_Bucket_Older_Many", _countOlder);

                ChkToday.IsEnabled = _countToday > 0;
                ChkWeek.IsEnabled = _countWeek > 0;
                ChkOlder.IsEnabled = _countOlder > 0;
            }
            catch (Exception ex)
            {
                // On failure the labels and cached counts keep their previous values.
                staticClassApplication.logger?.Error($"RulesBrokenCleanup.RefreshCounts: {ex}");
            }
        }

        private void OnDeleteClicked(object sender, RoutedEventArgs e)
        {
            bool today = ChkToday.IsChecked == true;
            bool week = ChkWeek.IsChecked == true;
            bool older = ChkOlder.IsChecked == true;

            // If nothing is checked, the method stops here and shows no dialogs.
            if (!today && !week && !older)
            {
                StatusLabel.Text = L.Get("RulesBroken_Status_SelectOption");
                StatusLabel.Foreground = RedBrush;
                return;
            }

            // Only a logged-in kid needs the PIN; with no logged-in user this check is skipped.
            if (staticClassApplication.CurrentLoggedInUser != null &&
                staticClassApplication.CurrentLoggedInUser.IsKid)
            {
                using var dlg = new ValidateAdminPIN();
                // The dialog must both return OK and report IsValid; cancelling or entering a
                // wrong PIN ends the method here.
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK || !dlg.IsValid)
                {
                    StatusLabel.Text = L.Get("RulesBroken_Status_AdminPinRequired");
                    StatusLabel.Foreground = RedBrush;
                    return;
                }
            }

            // This total comes from the cached counts, so it can differ from the number of rows
            // the queries below actually remove.
            int totalToDelete = (today ? _countToday : 0) + (week ? _countWeek : 0) + (older ? _countOlder : 0);
            string body = totalToDelete == 1
                ? L.Get("RulesBroken_Confirm_Body_One")
                : L.Get("RulesBroken_Confirm_Body_Many", totalToDelete);
            var confirm = MessageBox.Show(this,
                body,
                L.Get("RulesBroken_Confirm_Caption"),
                MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
            // No is the default button, so any answer other than Yes leaves the data unchanged.
            if (confirm != MessageBoxResult.Yes) return;

            try
            {
                DeleteButton.IsEnabled = false;
                DeleteButton.Content = L.Get("RulesBroken_Deleting");

                int userId = staticClassApplication.currentActiveUserId;
                DateTime today2 = DateTime.Now.Date;
                DateTime weekAgo = today2.AddDays(-7);

                int deletedCount = 0;
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    // Clearing tracked entities first means RemoveRange and SaveChanges affect
                    // only the rows loaded in this block.
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();

                    var baseQuery = staticClassApplication.ucCustomDbContextObj.RulesBrokens
                                       .Where(r => r.UserId == userId);

                    // With all three buckets chosen, one query without a date filter removes every
                    // row for the user.
                    if (today && week && older)
                    {
                        var all = baseQuery.ToList();
                        staticClassApplication.ucCustomDbContextObj.RulesBrokens.RemoveRange(all);
                        deletedCount = all.Count;
                    }
                    else
                    {
                        if (today)
                        {
                            // Delete filters compare raw timestamps with midnight boundaries, so
                            // this one takes everything at or after midnight today.
                            var b1 = baseQuery.Where(r => r.DtTimestamp >= today2).ToList();
                            staticClassApplication.ucCustomDbContextObj.RulesBrokens.RemoveRange(b1);
                            deletedCount += b1.Count;
                        }
                        if (week)
                        {
                            var b2 = baseQuery.Where(r => r.DtTimestamp >= weekAgo && r.DtTimestamp < today2).ToList();
                            staticClassApplication.ucCustomDbContextObj.RulesBrokens.RemoveRange(b2);
                            deletedCount += b2.Count;
                        }
                        if (older)
                        {
                            var b3 = baseQuery.Where(r => r.DtTimestamp < weekAgo).ToList();
                            staticClassApplication.ucCustomDbContextObj.RulesBrokens.RemoveRange(b3);
                            deletedCount += b3.Count;
                        }
                    }

                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    // Clearing again keeps the removed entities out of the tracker for other users
                    // of the shared context.
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }

                // RefreshCounts reads the in-memory list, so this reload must run before the
                // recount.
                SeldeTro.Utility.UtilityCl.LoadListOfRulesBrokenFromDb();

                DataDeleted = true;
                StatusLabel.Text = deletedCount == 1
                    ? L.Get("RulesBroken_Status_Deleted_One")
                    : L.Get("RulesBroken_Status_Deleted_Many", deletedCount);
                StatusLabel.Foreground = GreenBrush;

                RefreshCounts();
                // Checkboxes are cleared after the recount, so a second click with nothing
                // selected only shows the prompt to choose.
                ChkToday.IsChecked = false;
                ChkWeek.IsChecked = false;
                ChkOlder.IsChecked = false;

                DeleteButton.IsEnabled = true;
                DeleteButton.Content = L.Get("RulesBroken_DeleteSelected");
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"RulesBrokenCleanup.OnDeleteClicked: {ex}");
                // The exception text is shown to the user, and the button is re-enabled so they
                // can try again.
                StatusLabel.Text = L.Get("Common_Error") + ": " + ex.Message;
                StatusLabel.Foreground = RedBrush;
                DeleteButton.IsEnabled = true;
                DeleteButton.Content = L.Get("RulesBroken_DeleteSelected");
            }
        }

        /// <summary>
        /// Closing does not change DataDeleted, so the caller still learns about any earlier
        /// delete.
        /// </summary>
        private void OnCancelClicked(object sender, RoutedEventArgs e) => Close();
    }
}
