using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SeldeTro.BusinessLogic;
using UserControl = System.Windows.Controls.UserControl;
using Orientation = System.Windows.Controls.Orientation;

namespace SeldeTro.Dashboard.Team
{
    /// <summary>
    /// "My Activity Report" view shown inside the team-detail content area.
    /// The user picks a date range and a report type, then either emails the
    /// report or generates it as a PDF through <see cref="frmEODReportSender"/>.
    /// </summary>
    public partial class MyActivityReportView : UserControl
    {
        private frmEODReportSender? _engine;
        private User? _target;

        public MyActivityReportView()
        {
            InitializeComponent();
            // Defaults: last 7 days (today and 6 days back), per the design.
            ToPicker.SelectedDate = DateTime.Today;
            FromPicker.SelectedDate = DateTime.Today.AddDays(-6);

            // Release the report engine when the view goes away.
            Unloaded += (_, _) =>
            {
                _engine?.Dispose();
                _engine = null;
            };
        }

        public void PrepareForUser(User? user)
        {
            // A null user means the signed-in user is viewing their own report.
            _target = user ?? staticClassApplication.CurrentLoggedInUser;

            // The designed heading is "Report for <Subordinate Name>" - the viewer's
            // own name only ever shows up via the recipients block as the cc target.
            ForWhomText.Text = "Report for " + (_target?.Name ?? "—");

            PopulateRecipientInfo();
        }

        /// <summary>
        /// Refreshes the recipients block with the parent's email (if any) plus the
        /// cc target for "Send to my email also".
        /// </summary>
        private void PopulateRecipientInfo()
        {
            // Cleared first so repeated PrepareForUser calls don't stack duplicate rows.
            RecipientsPanel.Children.Clear();

            AddRecipientRow("Sending to:", "Children of " + (_target?.Name ?? "—"));

            var parentEmail = ResolveParentEmail();
            if (!string.IsNullOrWhiteSpace(parentEmail))
                AddRecipientRow("CC: Parent:", parentEmail!);

            AddRecipientRow("CC: You:", staticClassApplication.CurrentLoggedInUser?.Name + " <the authenticated user>");
        }

        private void AddRecipientRow(string label, string value)
        {
            var row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 2, 0, 0) };
            row.Children.Add(new TextBlock
            {
                Text = label,
                Width = 130,
                Foreground = (System.Windows.Media.Brush)FindResource("SecondaryTextBrush"),
                FontSize = 12
            });
            row.Children.Add(new TextBlock
            {
                Text = value,
                Foreground = (System.Windows.Media.Brush)FindResource("PrimaryTextBrush"),
                FontSize = 12
            });
            RecipientsPanel.Children.Add(row);
        }

        /// <summary>
        /// Looks up the viewed user in the already-loaded users list
        /// (<see cref="staticClassApplication.liUsers"/>).
        /// </summary>
        private string? ResolveParentEmail()
        {
            var current = _target ?? staticClassApplication.CurrentLoggedInUser;
            if (current == null) return null;
            var allUsers = staticClassApplication.liUsers;
            // Prefers the entry from the loaded users list, falling back to the passed object when
            // it isn't found or the list is null.
            var user = allUsers?.FirstOrDefault(x => x.Id == current.Id) ?? current;
            if (!user.IsKid) return null;

            // The parent address isn't modeled on the user; returning null hides
            // the recipients row.
            return null;
        }

        // ============================================================
        // Action handlers
        // ============================================================

        private void ReportMode_Checked(object sender, RoutedEventArgs e)
        {
            // Raised while the layout is still loading, before the other parts exist.
            if (RecipientsPanel == null || ActionButton == null) return;

            // A null IsChecked counts as unchecked, which switches the view to PDF mode.
            var sendEmail = EmailRadio.IsChecked.GetValueOrDefault();
            RecipientsPanel.Visibility = sendEmail ? Visibility.Visible : Visibility.Collapsed;
            ActionButton.Content = sendEmail ? "Send Email" : "Download PDF";
        }

        private async void ActionButton_Click(object sender, RoutedEventArgs e)
        {
            // Sign-in is checked before the Pro flag so a signed-out user sees the sign-in message
            // rather than the upgrade one.
            if (staticClassApplication.CurrentLoggedInUser == null)
            {
                StatusText.Text = "Please sign in to create a report.";
                return;
            }

            if (!staticClassApplication.isUserPro)
            {
                StatusText.Text = "Activity reports are a Pro feature.";
                return;
            }

            // A cleared picker falls back to the same seven-day default the constructor sets, so
            // the engine never receives a null date.
            var fromDate = FromPicker.SelectedDate ?? DateTime.Today.AddDays(-6);
            var toDate = ToPicker.SelectedDate ?? DateTime.Today;
            // A reversed range is swapped rather than rejected, so picking To before From still
            // produces a report over the same span of days.
            if (toDate < fromDate) (fromDate, toDate) = (toDate, fromDate);

            // Maps the combo's fixed item order (0 All, 1 YouTube, 2 Apps) to engine keys;
            // reordering the XAML items silently changes which report runs, and any index outside
            // 1 or 2 yields "all".
            var reportType = TypeCombo.SelectedIndex == 2 ? "apps" : TypeCombo.SelectedIndex == 1 ? "youtube" : "all";

            var sendEmail = EmailRadio.IsChecked == true;
            // The recipient check only applies in email mode; PDF generation ignores both
            // checkboxes.
            if (sendEmail && SendParentCheck.IsChecked != true && SendMeCheck.IsChecked != true)
            {
                StatusText.Text = "Choose at least one recipient.";
                return;
            }

            // The button stays disabled across the await so a second click cannot start an
            // overlapping run on the shared engine; the finally block re-enables it on success and
            // failure alike.
            ActionButton.IsEnabled = false;
            StatusText.Text = sendEmail ? "Generating report…" : "Generating PDF…";

            try
            {
                // The engine is created lazily and reused across clicks, but re-targeted on every
                // run so it always reports on the current _target.
                if (_engine == null) _engine = new frmEODReportSender();
                _engine.PrepareForUser(_target);

                if (sendEmail)
                    await _engine.RunEmailReportAsync(fromDate, toDate, reportType, SendParentCheck.IsChecked == true, SendMeCheck.IsChecked == true);
                else
                    await _engine.RunPdfReportAsync(fromDate, toDate, reportType);

                StatusText.Text = sendEmail
                    ? "Email sent: report attached + cc'd"
                    : "PDF generated - open via Outlook or external viewer";
            }
            catch (Exception ex)
            {
                // Any failure from the engine ends up here because an async void handler has no
                // caller to propagate to.
                StatusText.Text = "Error: " + ex.Message;
            }
            finally
            {
                ActionButton.IsEnabled = true;
            }
        }
    }
}
