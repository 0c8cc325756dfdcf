using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SeldeTro
{
    // Compiler-made pieces the add-limit save steps name, written from their use sites.
    public partial class FrmAddAppLimit
    {
        /// <summary>Outer closure of the save loop: the picked (exe, display name, known app id).</summary>
        private sealed class SavePickClosure { public (string, string, int?) pick; }

        /// <summary>Per-pick closure: the app id the limits are written for.</summary>
        private sealed class SaveAppClosure { public SavePickClosure pickClosure; public int appId; }

        /// <summary>Per-user closure of the save loop.</summary>
        private sealed class SaveUserClosure { }

        /// <summary>State machine of the async save; only started through AsyncVoidMethodBuilder.Start.</summary>
        internal struct SaveStateMachine : IAsyncStateMachine { public void MoveNext() { } public void SetStateMachine(IAsyncStateMachine stateMachine) { } }
    }

    public partial class FrmAppLimitEditor
    {
        /// <summary>Bag holding a day row's duration combo.</summary>
        private sealed class DayComboBag { public ComboBox combo; }

        private static DayComboBag SoapAnyUriModifyAuditRule() => new DayComboBag();
    }
}
