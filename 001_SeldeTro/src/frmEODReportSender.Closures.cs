using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SeldeTro
{
    // Compiler-made closure, lambda-cache, dynamic call-site and async state-machine types that the
    // flattened steps of the report form name, written from their use sites.
    public partial class frmEODReportSender : Form
    {
        /// <summary>Cached chart paint handler.</summary>
        private sealed class ChartPaintLambdaCache
        {
            public static PaintEventHandler ChartPaintHandler;
        }

        private sealed class hy { }

        /// <summary>Closure of the timeline slot builder: raw rows of one app grouped into a slot entry.</summary>
        private sealed class SlotGroupClosure
        {
            public Func<IGrouping<int, RawActivityData>, AppUsageInSlot> ToAppUsageInSlot;
        }

        /// <summary>Per-application accumulator (seconds, first seen, last seen).</summary>
        private sealed class AppAccumulatorClosure
        {
            public List<(long Duration, DateTime FirstSeen, DateTime LastSeen)> acc = new List<(long Duration, DateTime FirstSeen, DateTime LastSeen)>();
        }

        private sealed class iy
        {
            public DateTime date;
        }

        private sealed class im { }

        private sealed class jg
        {
            public DateTime date;
        }

        private sealed class iz { }
        private sealed class ja { }
        private sealed class jb { }
        private sealed class jc { }

        /// <summary>Closure of the daily-goal count: days whose active time reaches the goal.</summary>
        private sealed class DailyGoalClosure
        {
            public int goalSeconds;

            internal bool MeetsGoal(DailyMetric d) => d.ActiveTime.TotalSeconds >= goalSeconds;
        }

        /// <summary>Closure of one top-application row of the report.</summary>
        private sealed class TopAppClosure
        {
            public aa<object, int> app;
        }

        private sealed class jl { }

        /// <summary>Dynamic call sites of the report rows.</summary>
        private static class jm
        {
            public static CallSite<Func<CallSite, object, object>> cyx;
            public static CallSite<Func<CallSite, object, object>> czh;
            public static CallSite<Func<CallSite, object, object>> czm;
            public static CallSite<Func<CallSite, object, object>> czu;
            public static CallSite<Func<CallSite, object, object>> czx;
        }

        private static class jn
        {
            public static CallSite<Func<CallSite, object, object>> dak;
            public static CallSite<Func<CallSite, object, object>> das;
            public static CallSite<Func<CallSite, object, object>> dax;
        }

        private struct jr : IAsyncStateMachine
        {
            public AsyncTaskMethodBuilder<string> builder;
            public void MoveNext() => builder.SetResult(null);
            public void SetStateMachine(IAsyncStateMachine stateMachine) => builder.SetStateMachine(stateMachine);
        }

        private struct kd : IAsyncStateMachine
        {
            public AsyncTaskMethodBuilder builder;
            public void MoveNext() => builder.SetResult();
            public void SetStateMachine(IAsyncStateMachine stateMachine) => builder.SetStateMachine(stateMachine);
        }

        private struct ke : IAsyncStateMachine
        {
            public AsyncTaskMethodBuilder builder;
            public void MoveNext() => builder.SetResult();
            public void SetStateMachine(IAsyncStateMachine stateMachine) => builder.SetStateMachine(stateMachine);
        }
    }
}
