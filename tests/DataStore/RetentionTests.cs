using Microsoft.Win32;
using SeldeTro.BusinessLogic;
using Xunit;

namespace SeldeTro.Tests.DataStore
{
    [Collection("DataStore")]
    public class RetentionTests
    {
        // The daily retention run removes rows and screenshot files older than the retention days
        // (100 by default) and keeps newer ones; a second run on the same day does nothing.
        [Fact]
        public void RemovesOldRowsAndFilesOncePerDay()
        {
            string dir = StoreTests.NewDataPath();
            string shots = Path.Combine(dir, "shots");
            Directory.CreateDirectory(shots);
            staticClassApplication.DirectoryScreenshots = shots;
            File.WriteAllText(Path.Combine(shots, "old.png"), "");
            File.SetLastWriteTime(Path.Combine(shots, "old.png"), DateTime.Now.AddDays(-200));
            File.WriteAllText(Path.Combine(shots, "new.png"), "");
            using (var k = Registry.CurrentUser.CreateSubKey(@"Software\BrimeRex")) k.DeleteValue("LastRetentionDate", false);

            DateTime old = DateTime.Now.AddDays(-200), recent = DateTime.Now.AddDays(-1);
            using (CustomDbContext db = staticClassDataBaseInit.InitDatabase())
            {
                db.DomainVisitedLists.AddRange(new DomainVisitedList { DtTimestamp = old }, new DomainVisitedList { DtTimestamp = recent });
                db.RulesBrokens.AddRange(new RulesBroken { DtTimestamp = old }, new RulesBroken { DtTimestamp = recent });
                db.SystemStateEvents.AddRange(new SystemStateEvent { Timestamp = old }, new SystemStateEvent { Timestamp = recent });
                db.SaveChanges();
            }

            RetentionCleanupService.RunIfDue();

            using (var db = new CustomDbContext())
            {
                Assert.Equal(recent, db.DomainVisitedLists.Single().DtTimestamp);
                Assert.Equal(recent, db.RulesBrokens.Single().DtTimestamp);
                Assert.Equal(recent, db.SystemStateEvents.Single().Timestamp);
                db.RulesBrokens.Add(new RulesBroken { DtTimestamp = old });
                db.SaveChanges();
            }
            Assert.Equal(new[] { "new.png" }, Directory.GetFiles(shots).Select(Path.GetFileName));

            RetentionCleanupService.RunIfDue();
            using (var db = new CustomDbContext())
                Assert.Equal(2, db.RulesBrokens.Count());
        }
    }
}
