using System.Runtime.InteropServices;

namespace BrimeRex.Forms
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class SByteArrayEntry
    {

        public object Target;
        public nint Handle;
        public object[] Arguments;
        public int Index;
        public sbyte[] Values;
        public SByteArrayEntry(object target, nint handle, object[] arguments, int index, sbyte[] values) { Target = target; Handle = handle; Arguments = arguments; Index = index; Values = values; }
    }
}
