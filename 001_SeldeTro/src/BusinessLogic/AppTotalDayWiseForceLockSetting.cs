namespace SeldeTro.BusinessLogic
{
    // LockForm.6.cs reads this (a day's force-lock time; the latest row holds).
    public class AppTotalDayWiseForceLockSetting
    {
        public int Id { get; set; }
        public int LockTimeInSeconds { get; set; }
    }
}
