using SeldeTro.BusinessLogic;
using Xunit;

namespace SeldeTro.Tests.DataStore
{
    [Collection("DataStore")]
    public class StoreTests
    {
        internal static string NewDataPath()
        {
            string dir = Path.Combine(Path.GetTempPath(), "brimerex-store-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.appPath = dir;
            return dir;
        }

        // The start creates the store at the program's data path; users, usage, rules broken and
        // system events written through one context are read back through a new one.
        [Fact]
        public void StoreIsCreatedAtDataPathAndKeepsRows()
        {
            string dir = NewDataPath();
            using (CustomDbContext db = staticClassDataBaseInit.InitDatabase())
            {
                db.Users.Add(new User { Username = "kid" });
                db.AppUserCurrentUsageDayWises.Add(new AppUserCurrentUsageDayWise { Date = DateTime.Today });
                db.RulesBrokens.Add(new RulesBroken { AppName = "game.exe", BrokenDateandTime = DateTime.Now });
                db.SystemStateEvents.Add(new SystemStateEvent { Timestamp = DateTime.Now, EventType = "SHUTDOWN" });
                db.SaveChanges();
            }
            Assert.True(File.Exists(Path.Combine(dir, "baseuser.sqlite")));
            using var read = new CustomDbContext();
            Assert.Equal("kid", read.Users.Single().Username);
            Assert.Equal(1, read.AppUserCurrentUsageDayWises.Count());
            Assert.Equal("game.exe", read.RulesBrokens.Single().AppName);
            Assert.Equal("SHUTDOWN", read.SystemStateEvents.Single().EventType);
        }
    }
}
