using System.Runtime.CompilerServices;

namespace SeldeTro
{
    // Compiler-made closure, display and state-machine types the flattened code names, written
    // from their use sites with only the members used.
    public partial class ucMyUsageTab
    {
        private sealed class xz
        {
            public static readonly xz Instance = new xz();
        }
        private sealed class ya
        {
            public ucMyUsageTab owner;
            public UsageStatistics stats;

            // The stats update runs on the UI thread with the captured figures.
            public void UpdateProfile() => owner.UpdateProfileUI(stats);
        }
        private sealed class yb
        {
            public string processName;
        }
        private sealed class ye
        {
            public System.Drawing.Color accent;
        }
        private struct ym { }
        private sealed class yn { }
        private sealed class ys
        {
            public System.DateTime currentSlotStart;
        }
        private sealed class yt
        {
            public ys slotStartScope;
            public System.DateTime currentSlotEnd;
        }
        private sealed class yw
        {
            public j<int, string> app;
            public System.Func<AppUsageInSlot, bool> cachedIsForApp;

            // Finds the slot's entry for the captured app.
            public bool IsForApp(AppUsageInSlot usage) => usage.AppId == app.Id;
        }
        private struct yy { }
        private struct yz { }
        private struct za { }
        private struct zb { }
        private struct zc { }
        private struct zd : IAsyncStateMachine
        {
            void IAsyncStateMachine.MoveNext() { }
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) { }
        }
        private struct ze { }
        private struct zf { }
        private struct zg : IAsyncStateMachine
        {
            void IAsyncStateMachine.MoveNext() { }
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) { }
        }
        private struct zh { }
        private struct zi { }
        private struct zj : IAsyncStateMachine
        {
            void IAsyncStateMachine.MoveNext() { }
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) { }
        }
        private struct ChartRenderState { }
        private struct EventMenuState { }
        private struct IpSelectionState { }
        private sealed class LabeledValue<TValue, TLabel> { }
        private sealed class TabCellInfo
        {
            public int Index;
            public string Text;
            public System.Drawing.Color ActiveBg;
        }
        public sealed class UsageStatistics
        {
            public int TotalTime { get; set; }
            public int IdleTime { get; set; }
            public int MultimediaTime { get; set; }
            public int YoutubeTime { get; set; }
            public int YoutubeShortsTime { get; set; }
            public int TotalProductiveSeconds { get; set; }
            public int TotalNonProductiveSeconds { get; set; }
            public System.DateTime FirstActivity { get; set; }
            public System.DateTime LastActivity { get; set; }
        }
        private sealed class RawActivityData
        {
            public int AppId { get; set; }
            public int Seconds { get; set; }
        }
        // The slot and IP row types (first written in the pinned ucMyUsageTab.ProfilePageVariant.cs).
        private class TimeSlotData
        {
            public DateTime SlotStart { get; set; }
            public int TotalSeconds { get; set; }
            public List<AppUsageInSlot> TopApps { get; set; } = new List<AppUsageInSlot>();
        }

        private class AppUsageInSlot
        {
            public int AppId { get; set; }
            public string AppName { get; set; } = "";
            public int TotalSeconds { get; set; }
        }

        private class IpTrackingDisplay
        {
            public string IPAddress { get; set; } = "";
            public DateTime LastChecked { get; set; }
            public DateTime FirstSeen { get; set; }
            // The other PCs' log rows (ucMyUsageTab.PcActivityView.cs, ucMyUsageTab.PunchLogVariant.cs) and the merged IP insights
            // (ucMyUsageTab.LoaderVariant.cs) fill these.
            public int Id { get; set; }
            public string? IpAddress { get; set; }
            public string? ConnectionType { get; set; }
            public DateTime? ConnectedSince { get; set; }
            public string User { get; set; } = "";
            public string MachineName { get; set; } = "";
            public string MachineDetail { get; set; } = "";
            public string StartTime { get; set; } = "";
            public string EndTime { get; set; } = "";
            public string Action { get; set; } = "";
            public string Comment { get; set; } = "";
            public string Duration { get; set; } = "";
            public int IpCount { get; set; }
            public string Ip { get; set; } = "";
            public string Application { get; set; } = "";
            public DateTime When { get; set; }
            public string lastObjectId { get; set; } = "";
            public string CurrentHost { get; set; } = "";
        }
    }
}
