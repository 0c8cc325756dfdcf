/*
 * Pairs a target, a native-sized handle, arguments and an index with both an sbyte array and an
 * int array, all public and writable.
 */
using System.Runtime.InteropServices;

namespace BrimeRex.Forms
{
    /// <summary>
    /// Auto layout lets the runtime reorder these fields in memory.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class MixedArrayEntry
    {

        public object Target;
        public nint Handle;
        public object[] Arguments;
        public int Index;
        public sbyte[] ByteValues;
        public int[] IntValues;
        public MixedArrayEntry(object target, nint handle, object[] arguments, int index, sbyte[] byteValues, int[] intValues) { Target = target; Handle = handle; Arguments = arguments; Index = index; ByteValues = byteValues; IntValues = intValues; }
    }
}
