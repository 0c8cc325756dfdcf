using System.Data;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;

namespace SeldeTro
{
    public partial class CustomDbContext
    {
        // LockForm.Lifecycle.cs reads these (the lock's context: latest day-wise force-lock setting, connection state).
        public DbSet<AppTotalDayWiseForceLockSetting> AppTotalDayWiseForceLockSettings { get; set; }
        public ConnectionState ContextState => Database.GetDbConnection().State;

        // ucWebsiteTab.cs reads these.
        public DbSet<AllowedKeyword> AllowedKeywords { get; set; }
        // The website rows the filter query reads (keyless, read through FromSqlRaw only).
        public DbSet<WebsiteViewModel> WebsiteViewModels => Set<WebsiteViewModel>();
    }
}
