namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Decides at start, before any window exists, whether the desktop must be covered: a lock
    /// that was up when the program last ended (stored today by PersistedLockStore) is put back
    /// by the lock screen, and the cover keeps the desktop hidden until then.
    /// </summary>
    public static class BootLockGate
    {
        public static bool Decide() => PersistedLockStore.TryLoadForRecovery() != null;
    }
}
