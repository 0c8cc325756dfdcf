using System;
using System.Globalization;
using System.IO;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgRulesBookkeeping
    {
        // One JSON map (syncId -> last applied rules hash and stamp) beside the program's data.
        private static string FilePath => Path.Combine(staticClassApplication.appPath ?? AppDomain.CurrentDomain.BaseDirectory, "office", "rules_bookkeeping.json");

        private static DateTime StampOf(Entry e) =>
            DateTime.TryParse(e?.lastAppliedStamp, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d) ? d.ToUniversalTime() : DateTime.MinValue;
    }
}
