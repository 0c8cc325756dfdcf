using System.Data;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    // gap: needed by LockForm.6.cs (the lock's context: latest day-wise force-lock setting, connection state)
    public partial class CustomDbContext
    {
        public DbSet<AppTotalDayWiseForceLockSetting> AppTotalDayWiseForceLockSettings { get; set; }
        public ConnectionState ContextState => Database.GetDbConnection().State;
    }
}

namespace SeldeTro.BusinessLogic
{
    // gap: needed by LockForm.6.cs (a day's force-lock time; the latest row holds)
    public class AppTotalDayWiseForceLockSetting
    {
        public int Id { get; set; }
        public int LockTimeInSeconds { get; set; }
    }

    // gap: needed by LockForm.6.cs (the day's total seconds of a usage record)
    public partial class AppUserCurrentUsageDayWise
    {
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int? TotalTime => DurationInSecUsage;
    }
}
