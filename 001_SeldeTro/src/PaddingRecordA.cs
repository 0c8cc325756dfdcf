/*
 * Holder of six public fields; Auto layout lets the runtime reorder them, which blocks native
 * marshalling.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal class PaddingRecordA
{
  public object Tag;
  public nint Handle;
  public object[] Items;
  public int Number;
  public sbyte[] Bytes;
  public int[] Numbers;

  /// <summary>
  /// Arrays are stored by reference, so later caller changes to them show here.
  /// </summary>
  public PaddingRecordA(
    object tag,
    nint handle,
    object[] items,
    int number,
    sbyte[] bytes,
    int[] numbers)
  {
    this.Tag = tag;
    this.Handle = handle;
    this.Items = items;
    this.Number = number;
    this.Bytes = bytes;
    this.Numbers = numbers;
  }
}
