using System.Runtime.CompilerServices;

namespace SeldeTro
{
    // Compiler-made closure and state-machine types the flattened code names, written from their
    // use sites with only the members used.
    public partial class ucKidHome
    {
        private sealed class xf
        {
            public static readonly xf Instance = new xf();
            public static System.Func<SeldeTro.BusinessLogic.User, bool> cachedUserFilter;
        }
        private sealed class xg { }
        private struct xj : IAsyncStateMachine
        {
            void IAsyncStateMachine.MoveNext() { }
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine) { }
        }
    }
}
