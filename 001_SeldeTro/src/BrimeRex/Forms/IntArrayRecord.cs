/*
 * Bundles a target, a native-sized handle, arguments, an index and an int array in one mutable
 * record.
 */
using System.Runtime.InteropServices;

namespace BrimeRex.Forms
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class IntArrayRecord
    {

        public object Target;
        public nint Handle;
        public object[] Arguments;
        public int Index;
        public int[] Values;
        /// <summary>
        /// Keeps the passed arrays by reference, so later edits by callers show through these
        /// fields.
        /// </summary>
        public IntArrayRecord(object target, nint handle, object[] arguments, int index, int[] values) { Target = target; Handle = handle; Arguments = arguments; Index = index; Values = values; }
    }
}
