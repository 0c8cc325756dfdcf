using SeldeTro.BusinessLogic;
using Xunit;

namespace SeldeTro.Tests.BusinessLogic
{
    // The SOS quota and cooldown rules, kept in the current user's registry hive.
    public class LimitsTests
    {
        private static int NewId() => new Random().Next(100000, int.MaxValue);

        // With the defaults (10 presses in 24 h), the tenth press is accepted and the eleventh refused.
        [Fact]
        public void CooldownRefusesThePressAfterTheWindowIsFull()
        {
            int id = NewId();
            DateTime now = DateTime.Now;
            for (int i = 0; i < 10; i++)
                Assert.True(SosCooldownStore.TryRecordPress(id, now.AddSeconds(i), out int used, out _) && used == i + 1);
            Assert.False(SosCooldownStore.TryRecordPress(id, now.AddSeconds(11), out int full, out string reason));
            Assert.Equal(("max_per_window", 10), (reason, full));
            Assert.False(SosCooldownStore.TryRecordPress(0, now, out _, out string invalid));
            Assert.Equal("invalid_employee", invalid);
        }

        // A confirmed SOS counts against the user's daily limit; a limit of 0 means SOS is off.
        [Fact]
        public void DailyLimitIsReachedAfterTheAllowedPresses()
        {
            var kid = new User { Id = NewId(), IsKid = true, SosMaxPerDay = 2 };
            Assert.False(SosDailyLimitStore.LimitReached(kid));
            SosCooldownStore.MarkUsed(kid.Id);
            Assert.Equal(1, SosDailyLimitStore.Remaining(kid));
            SosCooldownStore.MarkUsed(kid.Id);
            Assert.True(SosDailyLimitStore.LimitReached(kid));
            Assert.Equal(0, SosDailyLimitStore.Remaining(kid));
            Assert.True(SosDailyLimitStore.LimitReached(new User { Id = NewId(), SosMaxPerDay = 0 }));
        }
    }
}
