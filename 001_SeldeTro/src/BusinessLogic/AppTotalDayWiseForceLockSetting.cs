namespace SeldeTro.BusinessLogic
{
    // LockForm.Lifecycle.cs reads this (a day's force-lock time; the latest row holds).
    public class AppTotalDayWiseForceLockSetting
    {
        public int Id { get; set; }
        public int LockTimeInSeconds { get; set; }
    }
}
