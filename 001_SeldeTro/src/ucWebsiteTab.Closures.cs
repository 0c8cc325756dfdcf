using System.Runtime.CompilerServices;

namespace SeldeTro
{
    // Compiler-made closure and state-machine types the flattened code names, written from their
    // use sites with only the members used.
    public partial class ucWebsiteTab
    {
        private struct zs { }
        private sealed class zt { }
        private sealed class zu
        {
            public string message;
            public System.Windows.Forms.Timer timer;
        }
        private struct zv : IAsyncStateMachine
        {
            void IAsyncStateMachine.MoveNext() { }
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) { }
        }
    }
}
