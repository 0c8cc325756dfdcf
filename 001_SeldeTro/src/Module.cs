/// <summary>
/// Holds one process-wide byte shared by all callers; it is 0 until assigned.
/// </summary>
internal class Module
{
  public static byte Seed;
}
