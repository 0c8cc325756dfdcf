using System.Runtime.CompilerServices;

namespace SeldeTro
{
    // Compiler-made closure, display and state-machine types the flattened code names, written
    // from their use sites with only the members used.
    public partial class ucMyUsageTab
    {
        private sealed class xz
        {
            public static readonly xz ftf = new xz();
        }
        private sealed class ya
        {
            public ucMyUsageTab owner;
            public UsageStatistics stats;

            // The stats update runs on the UI thread with the captured figures.
            public void fvd() => owner.UpdateProfileUI(stats);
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
        private sealed class ys
        {
            public System.DateTime currentSlotStart;
        }
        private sealed class yt
        {
            public ys fwr;
            public System.DateTime currentSlotEnd;
        }
        private sealed class yw
        {
            public j<int, string> app;
            public System.Func<AppUsageInSlot, bool> fwv;

            // Finds the slot's entry for the captured app.
            public bool fww(AppUsageInSlot usage) => usage.AppId == app.Id;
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
    }
}
