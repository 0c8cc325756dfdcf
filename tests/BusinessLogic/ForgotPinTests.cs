using SeldeTro.BusinessLogic;
using Xunit;

namespace SeldeTro.Tests.BusinessLogic
{
    // Needs the stand-in servers (stubs/start-servers.sh): mail goes to the SMTP stand-in on
    // 127.0.0.1:2525, which writes each message to $SMTP_STUB_DIR (default /tmp/smtp-stub).
    public class ForgotPinTests
    {
        // The forgot-PIN mail reaches every address on file; once the day's mail cap is used up,
        // the limiter refuses further mail with its own message.
        [Fact]
        public async Task PinMailIsSentUntilTheDailyCapIsReached()
        {
            string dir = Environment.GetEnvironmentVariable("SMTP_STUB_DIR") is { Length: > 0 } d ? d : Path.Combine(Path.GetTempPath(), "smtp-stub");
            string tag = Guid.NewGuid().ToString("N").Substring(0, 10);
            var user = new User { Id = 1, Name = "Ana", Pin = "4321", Email = $"a{tag}@example.com; b{tag}@example.com" };

            var (ok, message) = await ForgotPinHelper.SendPinAsync(user);

            Assert.True(ok, message);
            Assert.Contains("2 machine accounts", message);
            var mails = Directory.GetFiles(dir, "*.eml").Select(File.ReadAllText).Where(t => t.Contains(tag)).ToList();
            Assert.Equal(2, mails.Count);
            Assert.All(mails, m => Assert.Contains("4321", m));

            try
            {
                bool nearSeen = false;
                for (int i = 0; i < 60 && EmailRateLimiter.Check().Result != EmailRateLimiter.CheckResult.BLOCKED; i++)
                {
                    nearSeen |= EmailRateLimiter.Check().Result == EmailRateLimiter.CheckResult.OK_NEAR_LIMIT;
                    EmailRateLimiter.RecordSendUnchecked();
                }
                var blocked = EmailRateLimiter.Check();
                Assert.True(nearSeen);
                Assert.Equal(EmailRateLimiter.CheckResult.BLOCKED, blocked.Result);
                Assert.Equal(0, blocked.Remaining);
                Assert.True(blocked.NextAvailableAt > DateTime.Now);
                var (refused, why) = await ForgotPinHelper.SendPinAsync(user);
                Assert.False(refused);
                Assert.Equal(blocked.UserMessage, why);
            }
            finally
            {
                // The cap is the process's own rolling count: later tests send mail again.
                ((Queue<DateTime>)typeof(EmailRateLimiter).GetField("_sendTimes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
            }
        }
    }
}
