/*
 * Sets up eight child controls with a shared image resource and reloads their data when the
 * control is built and on every culture change. A timer checks every two seconds for enabled kid
 * users whose remaining usage has run out and disables them. The culture handler moves onto the
 * control's thread before reloading. The timer is restarted only after each check finishes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Dialogs;
using KaizenLicenseUtility;

namespace SeldeTro
{
    public partial class ucKidHome : UserControl
    {
        public ucKidHome()
        {
            InitializeComponent();
            
            // Initialize all tab controls with embedded image resource
            ucApplication.Initialize(DEFAULT_IMAGE_RESOURCE);
            ucScreenshot.Initialize(DEFAULT_IMAGE_RESOURCE);
            ucRulesBroken.Initialize(DEFAULT_IMAGE_RESOURCE);
            ucWebsite.Initialize(DEFAULT_IMAGE_RESOURCE);
            ucDomain.Initialize(DEFAULT_IMAGE_RESOURCE);
            ucAppTitle.Initialize(DEFAULT_IMAGE_RESOURCE);
            ucProfile.Initialize(DEFAULT_IMAGE_RESOURCE);
            ucMyUsage.Initialize(DEFAULT_IMAGE_RESOURCE);
            
            // Subscribe to culture changes to refresh tab titles
            LocalizationManager.CultureChanged += OnCultureChanged;

            _lockStatusTimer = new System.Windows.Forms.Timer();
            // TimeSpan.FromSeconds(2).TotalMilliseconds gives 2000.0, which is cast to an int
            // interval of 2000 ms.
            _lockStatusTimer.Interval = (int)TimeSpan.FromSeconds(2).TotalMilliseconds;
            _lockStatusTimer.Tick += async (_, _) => await RefreshLockStatusAsync();
            _lockStatusTimer.Start();
            // Disposing the control also disposes the timer, and the tick path checks IsDisposed
            // before restarting it.
            Disposed += (_, _) => _lockStatusTimer.Dispose();
            
            // ReloadAllTabsAsync contains no await, so all eight reloads complete before the
            // constructor returns.
            ReloadAllTabsAsync().ConfigureAwait(false);
        }
        public async Task ReloadAllTabsAsync()
        {
            ucApplication.ReloadData();
            ucScreenshot.ReloadData();
            ucRulesBroken.ReloadData();
            ucWebsite.ReloadData();
            ucDomain.ReloadData();
            ucAppTitle.ReloadData();
            ucProfile.ReloadData();
            ucMyUsage.ReloadData();


        }
        private async void OnCultureChanged(object? sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Invoke runs this handler again on the control's thread and waits for it, and the
                // return keeps the reloads from running twice.
                this.Invoke(new Action(() => OnCultureChanged(sender, e)));
                return;
            }
            
            // Re-apply tab text with new culture
            ucApplication.ReloadData();
            ucScreenshot.ReloadData();
            ucRulesBroken.ReloadData();
            ucWebsite.ReloadData();
            ucDomain.ReloadData();
            ucAppTitle.ReloadData();
            ucProfile.ReloadData();
            ucMyUsage.ReloadData();
            
            
            
        }

        private async Task RefreshLockStatusAsync()
        {
            _lockStatusTimer.Stop();
            var users = User.GetAll().Where(kk => kk.IsKid).ToList();
            foreach (var user in users)
            {
                var userStat = UserProfile.UserStatus.Get(user.Id);
                // A user is disabled only if a status record exists, the user is still enabled and
                // remaining usage is zero or less. For example, a remaining value of 0 disables
                // the user and 5 does not.
                if (userStat != null && user.IsEnabled==true && userStat.CalculateRemainingUsage(DateTime.Now) <= 0)
                {
                    // Users are disabled one at a time, and each call is awaited before the next
                    // user is checked.
                    await MainForm.Instance.SetUserEnabledAsync(user.Id, false);
                }
            }

            // The timer is stopped while a check runs and started again afterwards, so the lock
            // check repeats about every two seconds without overlapping.
            if (!IsDisposed)
                _lockStatusTimer.Start();


        }

    }
}
