/*
 * Groups a target, a native-sized handle, arguments, an index and an int array, and the
 * constructor sets each field without checks.
 */
using System.Runtime.InteropServices;

namespace BrimeRex.UserControls
{
    /// <summary>
    /// Under auto layout these fields keep no fixed memory order.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class IntArrayEntry
    {

        public object Target;
        public nint Handle;
        public object[] Arguments;
        public int Index;
        public int[] Values;
        public IntArrayEntry(object target, nint handle, object[] arguments, int index, int[] values) { Target = target; Handle = handle; Arguments = arguments; Index = index; Values = values; }
    }
}
