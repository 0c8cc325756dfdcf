using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.Tests.Start;
using Xunit;

namespace SeldeTro.Tests.Rules
{
    [Collection("DataStore")]
    public class AllowanceTests
    {
        // Revoke an allowance (the app card's Revoke, AppLimitsView): an app allowed today by a
        // request runs past its "Blocked" limit; revoked, the main window's check locks it again.
        [Fact]
        public void RevokedAllowanceLetsTheLimitLockAgain()
        {
            using Main main = LimitTests.Setup((LimitTests.Day(0), 0, "Blocked"));
            int kid = staticClassApplication.CurrentLoggedInUser.Id;
            using (var db = new CustomDbContext())
            {
                db.AppAllowances.Add(new AppAllowance { UserId = kid, exename = "GAME.exe", Source = "request-today:" + DateTime.Today.ToString("yyyy-MM-dd") });
                db.SaveChanges();
            }
            try
            {
                LimitTests.Tick(main);
                Assert.False(staticClassApplication.LockFormVisible);
                AccessRequestService.RevokeAppAllowance(kid, "game.exe");
                LimitTests.Tick(main);
                Assert.True(staticClassApplication.LockFormVisible);
            }
            finally { LimitTests.Unlock(); }
        }

        // A pause in force (PauseEverything, as the pause view and a granted request start it) lets a
        // used-up limit run; once its end has lapsed the main window's check locks again.
        [Fact]
        public void PauseInForceLiftsTheLimitUntilItLapses()
        {
            using Main main = LimitTests.Setup((LimitTests.Day(0), 10, "10 secs"));
            int kid = staticClassApplication.CurrentLoggedInUser.Id;
            try
            {
                PauseEverything.Start(kid, TimeSpan.FromMinutes(1), "test", false);
                LimitTests.Tick(main);
                Assert.False(staticClassApplication.LockFormVisible);
                lock (staticClassApplication.diRelaxRestrictionUpto)
                    staticClassApplication.diRelaxRestrictionUpto[kid.ToString()] = DateTime.Now.AddMilliseconds(200);
                Thread.Sleep(300);
                LimitTests.Tick(main);
                Assert.True(staticClassApplication.LockFormVisible);
            }
            finally { staticClassApplication.diRelaxRestrictionUpto.Remove(kid.ToString()); LimitTests.Unlock(); }
        }
    }
}
