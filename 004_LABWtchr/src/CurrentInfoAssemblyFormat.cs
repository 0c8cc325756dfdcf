/// <summary>
/// Holds one static boolean field shared program-wide, false until assigned.
/// </summary>
internal class CurrentInfoAssemblyFormat
{
    internal static bool flag;
}
