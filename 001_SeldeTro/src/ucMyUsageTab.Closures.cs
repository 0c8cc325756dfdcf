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
        private sealed class ya { }
        private sealed class yb { }
        private sealed class ye { }
        private struct ym { }
        private sealed class ys { }
        private sealed class yt { }
        private sealed class yw { }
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
        private sealed class TabCellInfo { }
        public sealed class UsageStatistics { }
        private sealed class RawActivityData { }
    }
}
