/*
 * Like PaddingRecordA without the int array; the runtime may reorder its five fields.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal class PaddingRecordB
{
  public object Tag;
  public nint Handle;
  public object[] Items;
  public int Number;
  public sbyte[] Bytes;

  /// <summary>
  /// Stores the arguments unchecked, so null arrays are kept as null.
  /// </summary>
  public PaddingRecordB(
    object tag,
    nint handle,
    object[] items,
    int number,
    sbyte[] bytes)
  {
    this.Tag = tag;
    this.Handle = handle;
    this.Items = items;
    this.Number = number;
    this.Bytes = bytes;
  }
}
