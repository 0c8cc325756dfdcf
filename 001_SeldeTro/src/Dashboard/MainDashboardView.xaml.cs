/*
 * Builds the main rules dashboard as a set of tabs, each holding a sub-view built with the same
 * user, parent window and password-skip flag. Settings changes and applied templates both lead to
 * one reload routine, which refreshes the category and app-limit views, the only sub-views kept in
 * fields. The template save and apply actions open from a button's context menu. They are gated by
 * a PIN check that, once passed, stays passed for the life of this control. The host calls
 * HideLoadingOverlay after it has loaded, to remove the spinner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using SeldeTro.Dashboard.Schedules;
using SeldeTro.Dashboard.Settings;
using SeldeTro.MyRules.AppGroups;
using SeldeTro.MyRules.AppLimits;
using SeldeTro.MyRules.Categories;
using SeldeTro.MyRules.Sites;

namespace SeldeTro.Dashboard
{
    public partial class MainDashboardView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Kept in fields so that OnRulesChangedExternally can call Reload on them; the other
        /// sub-views are only assigned to tab content.
        /// </summary>
        private readonly AppLimitsView _appLimitsView;
        private readonly CategoriesView _categoriesView;
        private readonly BusinessLogic.User _user;
        private readonly System.Windows.Forms.IWin32Window _parentWindow;
        private readonly bool _dontAskPwd;
        /// <summary>
        /// Set to true after a successful PIN dialog and never cleared, so later template actions
        /// on this instance skip the prompt.
        /// </summary>
        private bool _templatesPinOk;

        /// <summary>
        /// Passes a null user and window, so both template handlers return at once because _user is
        /// null.
        /// </summary>
        public MainDashboardView() : this(null, null, false) { }

        public MainDashboardView(BusinessLogic.User user, System.Windows.Forms.IWin32Window parentWindow, bool dontAskPwd)
        {
            InitializeComponent();
            _user = user;
            _parentWindow = parentWindow;
            _dontAskPwd = dontAskPwd;

            // Apps
            _appLimitsView = new AppLimitsView(user, parentWindow, dontAskPwd);
            SubAppsIndividual.Content = _appLimitsView;
            SubAppsGrouped.Content = new AppGroupsView(user, parentWindow, dontAskPwd);

            // Web
            _categoriesView = new CategoriesView(user, parentWindow, dontAskPwd);
            SubWebByCategory.Content = _categoriesView;
            SubWebBySite.Content = new SitesView(SiteListMode.Both, user, parentWindow, dontAskPwd);

            // Schedule. Both tabs share SchedulesView with a mode flag.
            SubScheduleLock.Content = new SchedulesView(TimeSlotMode.Downtime, user, parentWindow, dontAskPwd);
            SubScheduleFree.Content = new SchedulesView(TimeSlotMode.FreeTime, user, parentWindow, dontAskPwd);

            // Settings — RulesChanged is listened to so the rule views reload
            // without a restart.
            var settings = new SettingsView(user, parentWindow, dontAskPwd);
            // The handler ignores sender and args and reloads the views in place, with no restart.
            settings.RulesChanged += (s, e) => OnRulesChangedExternally();
            TabSettings.Content = settings;

            // Opens on the Apps tab with its Individual sub-tab selected.
            TabApps.IsSelected = true;
            SubAppsIndividual.IsSelected = true;
        }

        /// <summary>
        /// Called by the host window once it's fully loaded. Hides the initial
        /// full-dashboard spinner overlay (XAML sets Visibility="Visible").
        /// </summary>
        public void HideLoadingOverlay()
        {
            // ContextIdle priority runs the collapse only after pending rendering and input work
            // has gone through the dispatcher, so the overlay stays up until the UI has caught up.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                LoadingOverlay.Visibility = System.Windows.Visibility.Collapsed;
            }), System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        /// <summary>
        /// Reached from both the settings RulesChanged event and the template TemplatesApplied
        /// event. Each reload has its own try, so a failing category reload still lets the app
        /// limits reload; errors are swallowed without logging.
        /// </summary>
        private void OnRulesChangedExternally()
        {
            try { _categoriesView?.Reload(); } catch { }
            try { _appLimitsView?.Reload(); } catch { }
        }

        private void OnTemplatesClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (TemplatesBtn.ContextMenu == null) return;
            // Anchors the menu below the button rather than at the mouse point, which is the
            // ContextMenu default.
            TemplatesBtn.ContextMenu.PlacementTarget = TemplatesBtn;
            TemplatesBtn.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            TemplatesBtn.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Returns true with no prompt when password asking is off, when the PIN was already
        /// validated, when no user is logged in, or when the logged-in user (not _user) isn't a
        /// kid. Only a kid session sees the dialog, and it needs both an OK result and IsValid.
        /// </summary>
        private bool EnsureAdminForTemplates()
        {
            // Templates are a power-user feature; require PIN only for kids so
            // admins can iterate freely. When asking for the password is turned off, skip.
            if (_dontAskPwd || _templatesPinOk) return true;
            var current = staticClassApplication.CurrentLoggedInUser;
            if (current == null || !current.IsKid) return true;
            using (var pin = new ValidateAdminPIN())
            {
                if (pin.ShowDialog() == System.Windows.Forms.DialogResult.OK && pin.IsValid)
                {
                    _templatesPinOk = true;
                    return true;
                }
            }
            return false;
        }

        private void OnSaveTemplate(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_user == null) return;
            if (!EnsureAdminForTemplates()) return;
            try
            {
                // Save gets the dashboard user; apply gets only the parent window.
                var win = new SeldeTro.Dashboard.Rules.RuleTemplateSaveWindow(_user, _parentWindow);
                win.ShowDialog();
            }
            catch (Exception ex) { staticClassApplication.logger?.Error($"RuleTemplateSaveWindow: {ex}"); }
        }

        private void OnApplyTemplate(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_user == null) return;
            if (!EnsureAdminForTemplates()) return;
            try
            {
                var win = new SeldeTro.Dashboard.Rules.RuleTemplateApplyWindow(_parentWindow);
                // Reloads the category and app-limit views once templates have been applied, so
                // the new rules show without reopening.
                win.TemplatesApplied += (s, ev) => OnRulesChangedExternally();
                win.ShowDialog();
            }
            catch (Exception ex) { staticClassApplication.logger?.Error($"RuleTemplateApplyWindow: {ex}"); }
        }
    }
}
