using System;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    /// <summary>The timers of the services the start polls: licence recheck, access requests, office policy (Main.PollCycles/PeriodicRecheck).</summary>
    public partial class Main : Form
    {
        partial void StartSessionTimers()
        {
            tmrLicCheckAndPing.Interval = TimeSpan.FromHours(1).TotalMilliseconds;
            tmrLicCheckAndPing.Elapsed += (s, e) => BeginInvoke(new Action(RunPeriodicLicenseRecheck));
            tmrLicCheckAndPing.Start();

            tmrAccessRequestPoll.Interval = TimeSpan.FromMinutes(1).TotalMilliseconds;
            tmrAccessRequestPoll.Elapsed += (s, e) => RefreshAccessRequestsAsync(null);
            tmrAccessRequestPoll.Start();

            tmrOrgPolicy = new System.Timers.Timer(TimeSpan.FromMinutes(5).TotalMilliseconds);
            tmrOrgPolicy.Elapsed += (s, e) => PollOrgPolicy();
            tmrOrgPolicy.Start();
        }
    }
}
