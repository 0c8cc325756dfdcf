using System;
using System.Runtime.CompilerServices;

namespace SeldeTro
{
    /// <summary>
    /// The compiler-made pieces Main's obfuscated parts name: the closure classes (qd .. sz) with
    /// the members their use sites read, and the interface members of the async state machines
    /// tm (Main.Async.cs + Main.Designer.cs) and CategoryBlockStateMachine (Main.CategoryBlockSteps.cs).
    /// </summary>
    public partial class Main
    {
        private partial struct tm
        {
            public void MoveNext() { }
            public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        }

        private partial struct CategoryBlockStateMachine
        {
            public int machineState;
            public AsyncTaskMethodBuilder<bool> builder;
            public Main owner;

            public void MoveNext() { }
            public void SetStateMachine(IAsyncStateMachine stateMachine) { }

            /// <summary>The static constructor's call (Main.CategoryBlockSteps.cs); CategoryBlockStateMachine's step table is not among the given pieces, so there is nothing to fill.</summary>
            private static void GetConfigurationBytesLifetimeEntry() { }
        }

        private sealed partial class qd
        {
            public static readonly qd emj = new qd();
            public static Func<SeldeTro.BusinessLogic.RulesBroken, RulesBrokenData> eoc;
        }

        private sealed class qc
        {
            public static Action emi;
        }
        private sealed class ql { public Action esc; }
        private sealed class CategoryLookupClosure { public string hostname; public Func<SeldeTro.BusinessLogic.WebsiteCategory, bool> matchesHost; }
        private sealed class ProcessClosure { public Func<SeldeTro.BusinessLogic.NewRunningApp, bool> matchesProcess; }
        private sealed class DayClosure
        {
            public int appId;
            public string curDay;
            public Func<SeldeTro.BusinessLogic.AppUserCurrentUsageDayWise, bool> matchesUsage;
            public Func<SeldeTro.BusinessLogic.AppUserDurationLimit, bool> matchesLimit;
        }
        private sealed class qs { public string prcN; public string processName; }
        private sealed class qt { public string domain; }
        private sealed class qu { }
        private sealed class qw { }
        private sealed class qx { public string processName; }
        private sealed class qy { public string processName; }
        private sealed class rf { }
        private sealed class rh { }
        private sealed class rl { }
        private sealed class rm { }
        private sealed class ru { }
        private sealed class sk { }
        private sealed class sm { }
        private sealed class sn { }
        private sealed class so { }
        private sealed class sp { }
        private sealed class sy { }
        private sealed class sz { }
    }
}
