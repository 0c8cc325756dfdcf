using System;
using System.Linq;
using System.Text.Json;
using Microsoft.Win32;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    // Used by Dashboard/Team/TeamDashboardWindow.UserWipe.xaml.cs (the team window's delete-on-another-PC)
    public static partial class OrgWipeDirectives
    {
        /// <summary>Queues a wipe order for one user on one PC; the office document carries it (GetActive) until it expires.</summary>
        public static void Queue(string syncId, string machineId)
        {
            var all = GetActive().Where(d => !(d.syncId == syncId && d.machineId == machineId)).ToList();
            all.Add(new OrgWipeDirectiveDto { syncId = syncId ?? "", machineId = machineId ?? "", issuedUtc = DateTime.UtcNow.ToString("o") });
            using var key = Registry.CurrentUser.CreateSubKey(RegPath);
            key.SetValue(QueueValue, JsonSerializer.Serialize(all, Opts));
        }
    }
}
