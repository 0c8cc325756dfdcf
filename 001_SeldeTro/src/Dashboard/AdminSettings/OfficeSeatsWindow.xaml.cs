using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using Brush = System.Windows.Media.Brush;
using Button = System.Windows.Controls.Button;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;
using MessageBox = System.Windows.MessageBox;
using Orientation = System.Windows.Controls.Orientation;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace SeldeTro.Dashboard.AdminSettings
{
    /// <summary>
    /// "Your office seats" — a read-only seat report (master only). Refreshes the member
    /// list on open, then renders one row per PC name with its last activity / version /
    /// license state, flags PCs not seen for over a day or behind the office's rules
    /// snapshot, and shows the seat count.
    /// A remove button revokes a PC's seat server-side and asks that PC to wipe itself back
    /// to a fresh install on its next sync; it needs the calling PC's admin PIN plus the
    /// emailed one-time consent code (or OTP if email is down).
    /// </summary>
    public partial class OfficeSeatsWindow : Window
    {
        // One-off colors the theme doesn't provide — frozen so they stay cross-thread-safe and cheap.
        private static readonly Brush AmberBrush = Freeze(new SolidColorBrush(Color.FromRgb(0xF5, 0x9E, 0x0B)));
        private static readonly Brush RedInkBrush = Freeze(new SolidColorBrush(Color.FromRgb(0x99, 0x1B, 0x1B)));
        /// <summary>
        /// Freezing makes the brush immutable, so it can be shared by every row and window
        /// instance.
        /// </summary>
        private static Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }

        public OfficeSeatsWindow()
        {
            InitializeComponent();
        }

        private async void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Order matters: the sync refreshes LastMembers before the usage join, and
                // RenderMembers reads both. LoadSignedInUsersAsync catches its own errors, so a
                // failed user lookup still lets the seat list render.
                LoadingText.Visibility = Visibility.Visible;
                await OrgPolicyService.SyncNowAsync();     // fetch the latest member report
                await LoadSignedInUsersAsync();             // join against the user_usage "latest user per PC" endpoint
                RenderMembers();
            }
            catch (Exception ex) { staticClassApplication.logger?.Error("OfficeSeats load: " + ex); }
            finally { LoadingText.Visibility = Visibility.Collapsed; }
        }

        /// <summary>
        /// One lite query against the user_usage table for "latest user per PC" — fills
        /// <see cref="_signedInByPc"/> keyed by machineId so <see cref="RenderMembers"/> can
        /// show a "Signed in: …" / "Last user: …" line per row. Multiple rows for one machine
        /// are resolved by preferring a row with a non-empty currentApp; among rows that agree
        /// on that, the later lastActivityUtc wins.
        /// Errors are swallowed (logged) and the dictionary keeps its previous contents.
        /// </summary>
        private Dictionary<string, OrgUsageRow> _signedInByPc =
            new Dictionary<string, OrgUsageRow>(StringComparer.OrdinalIgnoreCase);
        private async Task LoadSignedInUsersAsync()
        {
            try
            {
                var byPc = new Dictionary<string, OrgUsageRow>(StringComparer.OrdinalIgnoreCase);
                // Lite query restricted to today.
                string today = DateTime.Now.ToString("yyyy-MM-dd");
                var q = await OrgPolicyHttp.UsageQueryAsync(
                    OrgPolicyState.OrgCode, today, today, "lite");
                if (q != null && q.ok && q.usage != null)
                {
                    foreach (var u in q.usage)
                    {
                        // Rows without a machineId can't be keyed or joined to a seat, so they are
                        // dropped.
                        if (string.IsNullOrEmpty(u.machineId)) continue;
                        if (!byPc.TryGetValue(u.machineId, out var existing))
                        {
                            byPc[u.machineId] = u;
                            continue;
                        }
                        // Same machine, multiple rows in this window: keep whichever has a
                        // non-empty currentApp (the front-most row); only fall back to
                        // "later lastActivity wins" when both rows agree on that.
                        bool uHasApp = !string.IsNullOrWhiteSpace(u.currentApp);
                        bool existingHasApp = !string.IsNullOrWhiteSpace(existing.currentApp);
                        // Tie-break for rows on one machine: a row with a current app always beats
                        // one without, whatever its time. Only when both have an app, or both lack
                        // one, does the later lastActivityUtc win. For example, a row at 10:05
                        // with no app loses to a row at 09:40 that has an app.
                        if (uHasApp && !existingHasApp) byPc[u.machineId] = u;
                        else if (uHasApp == existingHasApp && LastActiveTicks(u) > LastActiveTicks(existing))
                            byPc[u.machineId] = u;
                    }
                }
                // The field is replaced only after the whole query has been read, so a failed or
                // throwing call leaves the previous map in place rather than a half-filled one.
                _signedInByPc = byPc;
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("OfficeSeats signed-in load: " + ex.Message); }
        }

        private static long LastActiveTicks(OrgUsageRow r)
        {
            // A missing or unparsable timestamp counts as 0 ticks, so any row with a parsable time
            // wins the "later" comparison against it.
            return TryParseUtc(r?.lastActivityUtc, out var t) ? t.Ticks : 0L;
        }

        private void RenderMembers()
        {
            // Clearing first lets this run again after a removal without duplicating rows.
            SeatsPanel.Children.Clear();
            var members = OrgPolicyService.LastMembers;
            // An empty list is treated the same as a failed load. The seat count text is left as
            // it was.
            if (members == null || members.Count == 0)
            {
                SeatsPanel.Children.Add(new TextBlock
                {
                    Text = L.Get("OfficeSeats_LoadFailed"),
                    FontFamily = new FontFamily("Segoe UI"), FontSize = 14, Foreground = RedInkBrush,
                    TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 16, 0, 0)
                });
                return;
            }

            SeatCountText.Text = L.Get("Office_MembersCount", members.Count);
            string selfMachine = OrgPolicyHttp.MachineId();
            // This is an exact, case-sensitive match, unlike the case-insensitive lookup used for
            // the user line.
            foreach (var seat in members) SeatsPanel.Children.Add(BuildRow(seat, seat.machineId == selfMachine));
        }

        private UIElement BuildRow(OrgMemberRow seat, bool isSelf)
        {
            var row = new Border
            {
                BorderBrush = (Brush)FindResource("DividerBrush"),
                BorderThickness = new Thickness(0, 0, 0, 1),
                Padding = new Thickness(0, 10, 0, 10)
            };

            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(130) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(90) }); // version
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(90) }); // remove button

            // PC name + badges, with a user line under it (joined from user_usage by
            // machine_id). The line is muted grey and only shows when we have actual data —
            // it reads "Signed in" when the latest usage row has a current app, otherwise "Last user".
            var nameStack = new StackPanel { Orientation = Orientation.Vertical, VerticalAlignment = VerticalAlignment.Center };
            var titleStack = new StackPanel { Orientation = Orientation.Horizontal };
            titleStack.Children.Add(new TextBlock
            {
                Text = "🖥️ " + PcDisplay(seat),
                FontFamily = new FontFamily("Segoe UI"), FontSize = 14, FontWeight = FontWeights.SemiBold,
                Foreground = (Brush)FindResource("TitleTextBrush"), VerticalAlignment = VerticalAlignment.Center
            });
            if (seat.isMaster) titleStack.Children.Add(Badge(L.Get("OfficeSeats_Master"), (Brush)FindResource("BrandPurpleSoftBrush"), (Brush)FindResource("BrandPurpleDeepBrush")));
            if (isSelf) titleStack.Children.Add(Badge(L.Get("OfficeSeats_ThisPc"), (Brush)FindResource("TrackBgBrush"), (Brush)FindResource("SubtleTextBrush")));
            // A fresh brush for each expired row, frozen like the shared ones.
            if (seat.licenseState == "expired") titleStack.Children.Add(Badge(L.Get("OfficeSeats_LicExpired"), Freeze(new SolidColorBrush(Color.FromRgb(0xFE, 0xE2, 0xE2))), RedInkBrush));
            nameStack.Children.Add(titleStack);

            // User line — dropped silently if user_usage has nothing for this PC yet
            // or the row carries no user name.
            if (_signedInByPc.TryGetValue(seat.machineId, out var usage)
                && !string.IsNullOrWhiteSpace(usage.userName))
            {
                // The same non-empty currentApp test used to pick the row decides between "Signed
                // in" and "Last user".
                bool active = !string.IsNullOrWhiteSpace(usage.currentApp);
                nameStack.Children.Add(new TextBlock
                {
                    Text = (active ? "👤 Signed in: " : "👤 Last user: ") + usage.userName,
                    FontFamily = new FontFamily("Segoe UI"), FontSize = 12,
                    Foreground = (Brush)FindResource("SubtleTextBrush"),
                    Margin = new Thickness(0, 2, 0, 0)
                });
            }

            // Sync line — "↑ Sent X min ago   ·   ↓ Received Y min ago   [Rules behind]".
            // Hidden when neither timestamp nor applied version has ever been recorded
            // (= machine hasn't completed a single sync yet; nothing to display).
            try
            {
                // The sync line is built under its own try so a bad value on one seat drops only
                // that line, not the row or the window.
                UIElement syncLine = BuildSyncLine(seat);
                if (syncLine != null) nameStack.Children.Add(syncLine);
            }
            catch { /* keep the screen alive if the line itself misbehaves */ }
            Grid.SetColumn(nameStack, 0); grid.Children.Add(nameStack);

            var joined = new TextBlock
            {
                Text = FormatJoined(seat.joinedUtc),
                FontFamily = new FontFamily("Segoe UI"), FontSize = 13,
                Foreground = (Brush)FindResource("SubtleTextBrush"), VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(joined, 1); grid.Children.Add(joined);

            var lastTb = new TextBlock
            {
                Text = FormatLastSeen(seat.lastSeenUtc, out bool stale),
                FontFamily = new FontFamily("Segoe UI"), FontSize = 13,
                FontWeight = stale ? FontWeights.SemiBold : FontWeights.Normal,
                Foreground = stale ? AmberBrush : (Brush)FindResource("SubtleTextBrush"),
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(lastTb, 2); grid.Children.Add(lastTb);

            // Per-PC Kaizen version — amber when this PC reports a DIFFERENT version than this
            // installation (likely needs updating), and also when it hasn't reported one yet.
            string currentVer = "";
            // If the installed version can't be read, currentVer stays empty, and only PCs with no
            // reported version are flagged.
            try { currentVer = KaizenLicenseUtility.LicUtilityCl.ProductInstalledVersion ?? ""; }
            catch { }
            string pcVer = string.IsNullOrWhiteSpace(seat.version) ? "" : seat.version.Trim();
            // A PC with no reported version is always flagged. A reported version is flagged only
            // when this installation's version is known and differs as an exact string. For
            // example, "2.4.1" vs "2.4.1 " can't differ here because pcVer is trimmed, but "2.4"
            // vs "2.4.0" does differ.
            bool verDiffers = string.IsNullOrEmpty(pcVer) || (!string.IsNullOrEmpty(currentVer) && pcVer != currentVer);
            var verTb = new TextBlock
            {
                Text = string.IsNullOrEmpty(pcVer) ? "—" : pcVer,
                FontFamily = new FontFamily("Segoe UI"), FontSize = 13,
                FontWeight = verDiffers ? FontWeights.SemiBold : FontWeights.Normal,
                Foreground = verDiffers ? AmberBrush : (Brush)FindResource("SubtleTextBrush"),
                VerticalAlignment = VerticalAlignment.Center,
                ToolTip = string.IsNullOrEmpty(pcVer)
                    ? "This PC hasn't reported its version yet (older build, or not synced since updating)."
                    : (verDiffers ? "Differs from this PC's version (" + currentVer + ") — may need an update." : "Same version as this PC.")
            };
            Grid.SetColumn(verTb, 3); grid.Children.Add(verTb);

            // Master seats never get a Remove button, so the master can't be removed from this
            // screen.
            if (!seat.isMaster)
            {
                var removeBtn = new Button
                {
                    Content = "Remove",
                    Padding = new Thickness(12, 4, 12, 4),
                    Foreground = RedInkBrush,
                    Cursor = System.Windows.Input.Cursors.Hand,
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    Tag = seat,
                    ToolTip = "Unlink and wipe this PC. Admin PIN + emailed code required."
                };
                // Without the theme style the button keeps its default look but still works.
                try { removeBtn.Style = (Style)FindResource("SecondaryButtonStyle"); } catch { /* theme not loaded */ }
                removeBtn.Click += OnRemoveMemberClicked;
                Grid.SetColumn(removeBtn, 4); grid.Children.Add(removeBtn);
            }

            row.Child = grid;
            return row;
        }

        private async void OnRemoveMemberClicked(object sender, RoutedEventArgs e)
        {
            // Each Remove button carries its seat in Tag. Any other sender or tag is ignored.
            if (!(sender is FrameworkElement fe) || !(fe.Tag is OrgMemberRow seat)) return;
            string name = PcDisplay(seat);

            MessageBoxResult confirm = MessageBox.Show(
                "Remove “" + name + "” from your office?\n\n"
                + "That PC will be unlinked and wiped back to a fresh install on its next sync. This cannot be undone.",
                L.Get("Office_ConfirmCaption"), MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
            if (confirm != MessageBoxResult.Yes) return;

            // Step-up guard 1: admin PIN.
            using (var pin = new ValidateAdminPIN())
            {
                // Both checks must pass: a dialog closed with OK but an invalid PIN still aborts
                // the removal.
                if (pin.ShowDialog() != System.Windows.Forms.DialogResult.OK || !pin.IsValid) return;
            }

            // Step-up guard 2: emailed one-time consent code (OTP fallback if email is down).
            string otpGuid;
            using (var otp = new frmOfficeOtp(OrgPolicyState.OrgCode, "remove-member", name))
            {
                if (otp.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                // The code is copied out before the using block disposes the form. Cancelling this
                // dialog aborts the removal, and nothing is sent to the server.
                otpGuid = otp.OtpGuid;
            }

            try
            {
                LoadingText.Visibility = Visibility.Visible;
                var res = await OrgPolicyHttp.RemoveMemberAsync(OrgPolicyState.OrgCode, seat.machineId, otpGuid);
                // HttpStatus 0 is checked first and shown as "couldn't reach the server". Any
                // other status with ok false reports the server's status text instead.
                if (res.HttpStatus == 0 || !res.ok)
                {
                    MessageBox.Show(res.HttpStatus == 0 ? "Couldn't reach the server. Try again."
                                                        : "Couldn't remove that PC (" + res.status + ").",
                        L.Get("Office_ConfirmCaption"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                // The member list is fetched again before rendering so the removed PC drops out of
                // the list. On a failed removal the list is left unchanged.
                await OrgPolicyService.SyncNowAsync();
                RenderMembers();
            }
            catch (Exception ex) { staticClassApplication.logger?.Error($"OfficeSeats remove: {ex}"); }
            finally { LoadingText.Visibility = Visibility.Collapsed; }
        }

        private static string PcDisplay(OrgMemberRow m)
        {
            // Without a machine name the machineId stands in as the display name.
            string name = string.IsNullOrWhiteSpace(m.machineName) ? m.machineId : m.machineName;
            string id = (m.machineIdentifier ?? "").Trim();
            // The identifier is appended only when it adds something. For example, name
            // "FRONTDESK" with id "frontdesk" shows just "FRONTDESK", while id "FD-02" gives
            // "FRONTDESK  (FD-02)".
            if (id.Length > 0 && !string.Equals(id, name, StringComparison.OrdinalIgnoreCase))
                name += "  (" + id + ")";
            return name;
        }

        private static Border Badge(string text, Brush bg, Brush fg)
        {
            return new Border
            {
                Background = bg, CornerRadius = new CornerRadius(4),
                Padding = new Thickness(6, 1, 6, 1), Margin = new Thickness(8, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center,
                Child = new TextBlock
                {
                    Text = text, FontFamily = new FontFamily("Segoe UI"), FontSize = 10, FontWeight = FontWeights.Bold, Foreground = fg
                }
            };
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e) => Close();

        /// <summary>One muted line under the name — "↑ Sent … · ↓ Received … [Rules behind]". Amber badge if rules behind.</summary>
        private UIElement BuildSyncLine(OrgMemberRow seat)
        {
            // Nothing recorded yet → don't waste line-height on a blank row.
            bool hasAny = !string.IsNullOrWhiteSpace(seat.lastPushUtc)
                       || !string.IsNullOrWhiteSpace(seat.lastPullUtc)
                       || seat.appliedSnapshotVersion != null;
            // Returning null tells BuildRow to add nothing, so unsynced PCs keep a two-line row.
            if (!hasAny) return null;

            var stack = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 2, 0, 0) };

            var sb1 = new StringBuilder();
            sb1.Append("↑ ").Append(L.Get("OfficeSeats_Sent")).Append(' ').Append(Ago(seat.lastPushUtc));
            sb1.Append("  ·  ");
            sb1.Append("↓ ").Append(L.Get("OfficeSeats_Received")).Append(' ').Append(Ago(seat.lastPullUtc));
            stack.Children.Add(new TextBlock
            {
                Text = sb1.ToString(),
                FontFamily = new FontFamily("Segoe UI"), FontSize = 12,
                Foreground = (Brush)FindResource("SubtleTextBrush"),
                VerticalAlignment = VerticalAlignment.Center,
                ToolTip = AbsoluteTip(seat)
            });

            int officeVer = 0;
            try { officeVer = OrgPolicyState.LastSnapshotVersion; } catch { }
            // "Rules behind" needs both numbers: a PC that never applied a snapshot, or an office
            // version of 0 or unreadable, shows no badge. For example, applied 12 with the office
            // on 14 shows the badge, and 14 or higher does not.
            if (seat.appliedSnapshotVersion != null && officeVer > 0
                && seat.appliedSnapshotVersion.Value < officeVer)
            {
                stack.Children.Add(Badge(
                    L.Get("OfficeSeats_RulesBehind"),
                    Freeze(new SolidColorBrush(Color.FromRgb(0xFE, 0xF3, 0xC7))),  // amber-50
                    AmberBrush));
            }
            return stack;
        }

        /// <summary>Long-form tooltip — "Sent to cloud: …", "Received from cloud: …", "Rules version on this PC: 12   (office is on 14)".</summary>
        private static string AbsoluteTip(OrgMemberRow seat)
        {
            var sb = new StringBuilder();
            // Each timestamp line falls back to "—" on its own, so a missing push time doesn't
            // hide the pull time.
            sb.AppendLine(FormatAbsolute("Sent to cloud", seat.lastPushUtc));
            sb.AppendLine(FormatAbsolute("Received from cloud", seat.lastPullUtc));
            sb.Append("Rules version on this PC: ")
              .Append(seat.appliedSnapshotVersion == null ? "—" : seat.appliedSnapshotVersion.Value.ToString());
            // The office version is read under its own guard, so the tooltip still shows sent,
            // received and this PC's version if it can't be read.
            try { sb.Append("   (office is on ").Append(OrgPolicyState.LastSnapshotVersion).Append(')'); } catch { }
            return sb.ToString();
        }

        /// <summary>Relative-time formatter for an ISO timestamp — used by the sync line.</summary>
        private static string Ago(string iso)
        {
            if (!TryParseUtc(iso, out var dt)) return "—";
            var diff = DateTime.UtcNow - dt;
            // A timestamp in the future, such as a PC clock running ahead, reads as "now" rather
            // than a negative age.
            if (diff.TotalSeconds < 0) return "now";
            if (diff.TotalMinutes < 2) return "now";
            // Values are truncated, not rounded. For example, 119 minutes shows "1 h ago" and 47
            // hours shows "1 d ago".
            if (diff.TotalMinutes < 60) return $"{(int)diff.TotalMinutes} min ago";
            if (diff.TotalHours < 24) return $"{(int)diff.TotalHours} h ago";
            return $"{(int)diff.TotalDays} d ago";
        }

        private static string FormatJoined(string iso)
        {
            if (!TryParseUtc(iso, out var dt)) return "—";
            // Formatted with the current culture, so month names follow the administrator's
            // locale.
            return dt.ToLocalTime().ToString("d MMM");
        }

        private static string FormatLastSeen(string iso, out bool stale)
        {
            stale = false;
            // An unparsable last-seen value shows "—" and is never marked stale.
            if (!TryParseUtc(iso, out var dt)) return "—";
            var diff = DateTime.UtcNow - dt;
            // Stale means more than 24 hours. For example, 25 hours shows "1 d ago ⚠" plus the
            // stale label, in amber and semibold. Exactly 24 hours is not stale, yet it already
            // reads "1 d ago".
            stale = diff.TotalHours > 24;
            string rel;
            if (diff.TotalMinutes < 2) rel = "now";
            else if (diff.TotalMinutes < 60) rel = $"{(int)diff.TotalMinutes} min ago";
            else if (diff.TotalHours < 24) rel = $"{(int)diff.TotalHours} h ago";
            else rel = $"{(int)diff.TotalDays} d ago";
            return stale ? rel + " ⚠ " + L.Get("OfficeSeats_Stale") : rel;
        }

        private static bool TryParseUtc(string iso, out DateTime dt)
            => DateTime.TryParse(iso ?? "", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dt);

        /// <summary>Label + local "dd MMM yyyy HH:mm:ss" with the UTC time alongside, so a mismatch is obvious.</summary>
        internal static string FormatAbsolute(string label, string iso)
        {
            bool ok = TryParseUtc(iso, out var dt);
            return label + ": " + (ok
                ? dt.ToLocalTime().ToString("dd MMM yyyy HH:mm:ss") + "  (" + dt.ToString("HH:mm:ss") + " UTC)"
                : "—");
        }
    }
}
