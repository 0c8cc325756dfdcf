using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;

namespace SeldeTro
{
    // Compiler-made closure and lambda-cache classes that the flattened report steps name,
    // written from their use sites. The application rows of a report period are per-app day
    // summaries (z<AppId, TotalDuration, FirstSeen, LastSeen>) held as object.
    public partial class AutomaticReportSender
    {
        /// <summary>Shared, capture-free lambdas and their cached delegates.</summary>
        private sealed class ReportLambdaCache
        {
            public static readonly ReportLambdaCache Instance = new ReportLambdaCache();

            public static Func<RawActivityData, int> bmu;
            public static Func<AppUserCurrentUsageDayWise, int> bmz;
            public static Func<IGrouping<int, AppUserCurrentUsageDayWise>, z<int, int, DateTime, DateTime>> AppDaySummarySelector;
            public static Func<DailyMetric, int> ActiveSecondsSelector;
            public static Func<RulesBroken, DateTime> BrokenAtSelector;

            private static z<int, int, DateTime, DateTime> Row(object o) => (z<int, int, DateTime, DateTime>)o;

            // Daily metrics: usage seconds, active days and first/last activity.
            internal int TotalSecondsOf(DailyMetric d) => (int)d.TotalTime.TotalSeconds;
            internal int ActiveSecondsOf(DailyMetric d) => (int)d.ActiveTime.TotalSeconds;
            internal int ActiveSecondsOrderKey(DailyMetric d) => (int)d.ActiveTime.TotalSeconds;
            internal bool HasActiveTime(DailyMetric d) => d.ActiveTime > TimeSpan.Zero;
            internal TimeSpan ActiveTimeOf(DailyMetric d) => d.ActiveTime;
            internal bool HasTotalTime(DailyMetric d) => d.TotalTime > TimeSpan.Zero;
            internal TimeSpan TotalTimeOf(DailyMetric d) => d.TotalTime;
            internal bool HasFirstActivity(DailyMetric d) => d.FirstActivity != DateTime.MinValue;
            internal DateTime FirstActivityOf(DailyMetric d) => d.FirstActivity;
            internal bool HasLastActivity(DailyMetric d) => d.LastActivity != DateTime.MinValue;
            internal DateTime LastActivityOf(DailyMetric d) => d.LastActivity;
            internal long TicksOf(TimeSpan t) => t.Ticks;

            // Application ranking: group key, totals, order.
            internal object AppKeyOf(object o) => Row(o).AppId;
            internal aa<object, int> SumAppKeyDuration(IGrouping<object, object> g) => new aa<object, int>(g.Key, g.Sum(o => Row(o).TotalDuration));
            internal int SummedDurationOf(aa<object, int> a) => a.TotalDuration;
            internal bool HasDuration(object o) => Row(o).TotalDuration > 0;
            internal int AppIdOf(object o) => Row(o).AppId;
            internal ac<int, int> SumAppIdDuration(IGrouping<int, object> g) => new ac<int, int>(g.Key, g.Sum(o => Row(o).TotalDuration));
            internal int SummedDurationByIdOf(ac<int, int> a) => a.TotalDuration;

            // Domain ranking: host of the visited url, visits and seconds; ordered by visits.
            internal string SiteHostOf(WebsiteViewModel w) => Uri.TryCreate(w.Url ?? "", UriKind.Absolute, out var u) ? u.Host : (w.Url ?? "");
            internal ab<string, int, int> SiteVisitsAndSeconds(IGrouping<string, WebsiteViewModel> g) => new ab<string, int, int>(g.Key, g.Count(), g.Sum(w => w.DurationInSec));
            internal int VisitsOf(ab<string, int, int> a) => a.Visits;

            internal DateTime BrokenAtOf(RulesBroken r) => r.BrokenDateandTime;
        }

        /// <summary>Closure of one user's period report.</summary>
        private sealed class PeriodReportClosure
        {
            public User user;
            public DateTime startDate;
            public DateTime endDate;
            public HashSet<int> excludedAppIds;

            internal bool IsNotExcludedApp(object o) => !excludedAppIds.Contains(((z<int, int, DateTime, DateTime>)o).AppId);
            internal bool IsBrokenInPeriod(RulesBroken r) => r.BrokenDateandTime >= startDate && r.BrokenDateandTime < endDate.Date.AddDays(1);
            internal bool IsBrokenInPeriodByUser(RulesBroken r) => IsBrokenInPeriod(r) && string.Equals(r.EmailID, user.Email, StringComparison.OrdinalIgnoreCase);
        }

        private sealed class SlotStartClosure
        {
            public DateTime currentSlotStart;
        }

        /// <summary>Closure of the timeline slot loop: the cached "app used in slot" predicate.</summary>
        private sealed class SlotUsageClosure
        {
            public Func<AppUsageInSlot, bool> UsedInSlotPredicate;

            internal bool IsUsedInSlot(AppUsageInSlot a) => a.DurationInSeconds > 0;
        }

        private sealed class UserDayClosure
        {
            public int userId;
            public DateTime d0;
        }

        private sealed class fb
        {
            public static Func<object, bool> buw;
        }

        /// <summary>Result of the PC-activity asset builder (named by the step tables' builder type).</summary>
        private sealed class PcActivityAssets { }

        private sealed class eh { }
        private sealed class em { }
        private sealed class eq { }
        private sealed class er { }
        private sealed class es { }
        private sealed class eu { }

        // Async state machines started from the step tables.
        private struct fj : IAsyncStateMachine
        {
            public AsyncTaskMethodBuilder builder;
            public void MoveNext() => builder.SetResult();
            public void SetStateMachine(IAsyncStateMachine stateMachine) => builder.SetStateMachine(stateMachine);
        }

        private struct fk : IAsyncStateMachine
        {
            public AsyncTaskMethodBuilder builder;
            public void MoveNext() => builder.SetResult();
            public void SetStateMachine(IAsyncStateMachine stateMachine) => builder.SetStateMachine(stateMachine);
        }

        private struct fo : IAsyncStateMachine
        {
            public AsyncTaskMethodBuilder builder;
            public void MoveNext() => builder.SetResult();
            public void SetStateMachine(IAsyncStateMachine stateMachine) => builder.SetStateMachine(stateMachine);
        }
    }
}
