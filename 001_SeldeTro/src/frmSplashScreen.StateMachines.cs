using System.Runtime.CompilerServices;

namespace SeldeTro
{
    public partial class frmSplashScreen
    {
        // The async-void state machines that frmSplashScreen.PointerTablesInput.cs starts through
        // StartAsyncBuilder/2/3; only what Start<T> needs of them is used there.
        private struct ow : IAsyncStateMachine
        {
            public void MoveNext() { }
            public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        }

        private struct ov : IAsyncStateMachine
        {
            public void MoveNext() { }
            public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        }

        private struct ou : IAsyncStateMachine
        {
            public void MoveNext() { }
            public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        }
    }
}
