namespace SeldeTro
{
    // Used by Utility/UtilityCl.ReleaseLocks.cs (ReleaseAllLocks): the lock screen mails the admin once
    // per lock; releasing every lock lets the next lock mail again.
    public partial class LockForm
    {
        internal static bool lockEmailSent;

        public static void ResetLockEmailGuard() => lockEmailSent = false;
    }
}
