/// <summary>
/// One process-wide flag, false until set, with no locking around reads or writes.
/// </summary>
internal class RuntimeState
{
  internal static bool Flag;
}
