using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    // Compiler-made pieces the form's tables name, written from their use sites.
    public partial class frmRelaxRestriction
    {
        /// <summary>Colour bag read through GetBrandPrimary.</summary>
        private sealed class BrandColors
        {
            public Color BrandPrimary = Color.FromArgb(126, 99, 247);
        }

        /// <summary>Request bag whose text is read back through the table.</summary>
        private sealed class lq
        {
            public string text;
        }

        // State machines of async void steps; only started through AsyncVoidMethodBuilder.Start.
        private struct ln : IAsyncStateMachine { public void MoveNext() { } public void SetStateMachine(IAsyncStateMachine stateMachine) { } }
        private struct lp : IAsyncStateMachine { public void MoveNext() { } public void SetStateMachine(IAsyncStateMachine stateMachine) { } }

        /// <summary>Lambda cache: the parent-account predicate and the digits-only PIN key filter.</summary>
        private sealed class LambdaCache
        {
            public static readonly LambdaCache Instance = new LambdaCache();
            public static Func<User, bool> ParentPredicate;
            public static KeyPressEventHandler PinKeyPressHandler = Instance.AllowDigitsOnly;

            internal bool IsParent(User u) => u != null && !u.IsKid;

            private void AllowDigitsOnly(object sender, KeyPressEventArgs e)
            {
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) e.Handled = true;
            }
        }
    }
}
