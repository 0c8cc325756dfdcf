using System;
using System.Collections.Generic;
using System.Linq;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team
{
    // Compiler-made lambda caches and closures that the flattened builder helpers name, written
    // from their use sites.
    public static partial class TeamReportBuilder
    {
        private sealed class afu
        {
            public static Func<OrgUsageRow, string> hpc;
        }

        /// <summary>Shared instance and cached delegates of the capture-free lambdas.</summary>
        private sealed class TeamLambdaCache
        {
            public static readonly TeamLambdaCache Instance = new TeamLambdaCache();
            public static Func<OrgUsageRow, string> hpe, hqq, hqv, hsu;
            public static Func<IGrouping<string, OrgUsageRow>, List<OrgUsageRow>> hpl;
            public static Func<IGrouping<string, OrgUsageRow>, string> hqw;
            public static Func<OrgUsageRow, bool> hpn;
            public static Func<OrgUsageRow, DateTime?> hqj;
            public static Func<DateTime?, TimeSpan> hpr, hqo;
            public static Func<OrgUsageRow, int> hqb, hss;
            public static Func<string, string> hqz, hrf;
            public static Func<AttendanceRow, int> hsg, hsl;
            public static Func<TrendVm, int> hsz, hta;
            public static Func<TimeSpan, long> htd;
        }

        /// <summary>Closure of the attendance steps: the day's goal in seconds.</summary>
        private sealed class GoalClosure
        {
            public int goalSec;
        }

        private sealed class afy { }

        /// <summary>Closure of the sparkline: the largest sample, the scale's top.</summary>
        private sealed class SparkScaleClosure
        {
            public double max;
        }
    }
}
