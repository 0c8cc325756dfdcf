/*
 * Holds a single internal static flag that any code in the assembly can read or set.
 */
namespace Microsoft.Win32.SafeHandles;

internal class StoreOperationInstallDeploymentSafeHandleZeroOrMinusOneIsInvalid
{
    /// <summary>
    /// Static, so one value is shared by every caller; starts false.
    /// </summary>
    internal static bool isSet;
}
