/*
 * Two plain holders with the same five public fields, each filled in one step by its constructor.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Auto layout lets the runtime reorder fields, so this class can't be marshaled by layout.
/// </summary>
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal class SecondaryEntry {
    public object Value;
    public int Count;
    public nint Handle;
    public int[] Numbers;
    public object[] Items;

    /// <summary>
    /// Arguments run value, handle, items, count, numbers, not field order; the arrays are kept by
    /// reference.
    /// </summary>
    public SecondaryEntry(object propValue, nint propHandle, object[] propItems, int propCount, int[] propNumbers) {
        Value = propValue;
        Count = propCount;
        Handle = propHandle;
        Numbers = propNumbers;
        Items = propItems;
    }
}

[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal class PrimaryEntry {
    public object Value;
    public int Count;
    public object[] Items;
    public nint Handle;
    public int[] Numbers;

    /// <summary>
    /// Same argument order as SecondaryEntry.
    /// </summary>
    public PrimaryEntry(object propValue, nint propHandle, object[] propItems, int propCount, int[] propNumbers) {
        Value = propValue;
        Count = propCount;
        Items = propItems;
        Handle = propHandle;
        Numbers = propNumbers;
    }
}
