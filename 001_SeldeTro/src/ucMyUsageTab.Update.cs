using System;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        /// <summary>
        /// Adds wall-clock time to today's total only while the app is in the foreground, in steps
        /// of at least one second.
        /// </summary>
        private void trackingHoursTimer_Tick(object sender, EventArgs e)
        {
            if (!_appIsForeground) { _lastUpdateTime = DateTime.Now; return; } // pause accrual when UT* is not foreground
            var now = DateTime.Now;
            // _lastUpdateTime is reset on each tick while the app is in the background, so the
            // first tick after coming back does not add the background gap.
            var elapsed = now - _lastUpdateTime;
            if (elapsed.TotalSeconds >= 1) // update every second
            {
                _todayTotalUsage = _todayTotalUsage.Add(elapsed);
                _lastUpdateTime = now;
            }

            var stats = new UsageStatistics();
            if (_user.IsKid)
            {
                stats = CalculateUsageStatistics(GetUserUsageData());
                var (firstActivity, lastActivity) = GetFirstLastActivityFromFullDetails();
                if (firstActivity != DateTime.MinValue)
                    stats.FirstActivity = firstActivity;
                if (lastActivity != DateTime.MinValue)
                    stats.LastActivity = lastActivity;
            }

            var rules = GetRulesBrokenCount();

            // The profile UI must be updated on the UI thread, so the update is marshalled when
            // the timer runs on another thread.
            if (InvokeRequired)
                try
                {
                    this.SafeInvoke(d => d.UpdateProfileUI(stats, rules));
                }
                catch (Exception ex)
                {
                    SimpleLogger.LogError(ex);
                }
            else
                UpdateProfileUI(stats, rules);
        }
    }
}
