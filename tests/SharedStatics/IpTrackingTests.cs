using Microsoft.EntityFrameworkCore;
using SeldeTro.Utility;
using Xunit;

namespace SeldeTro.Tests.SharedStatics
{
    // Needs the stand-in servers (stubs/start-servers.sh): public IP and place come from
    // http://127.0.0.1:5080 through ApiConfig and the licence client's IP-info function.
    [Collection("DataStore")]
    public class IpTrackingTests
    {
        // As the program does (Main creates the service, the usage timer tracks the active user):
        // the address and its place are logged for the user; the same address again the same day
        // adds no row unless forced.
        [Fact]
        public async Task PublicIpAndPlaceAreLoggedPerUser()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-shared-" + Guid.NewGuid().ToString("N"));
            using (staticClassDataBaseInit.InitDatabase()) { }
            int userId = new Random().Next(100000, int.MaxValue);
            var service = new IpTrackingService(null);

            Assert.True(await service.TrackUserIpAsync(userId, false));
            Assert.True(await service.TrackUserIpAsync(userId, false));

            using var db = new CustomDbContext();
            var rows = await db.IpTrackingLogs.Where(l => l.UserId == userId).ToListAsync();
            var row = Assert.Single(rows);
            Assert.Equal("127.0.0.1", row.IPAddress);
            Assert.Equal("Local, Local, Local", row.IpCityStateCountry);
            Assert.Contains("Local", row.Details);

            Assert.True(await service.TrackUserIpAsync(userId, true));
            Assert.Equal(2, await db.IpTrackingLogs.CountAsync(l => l.UserId == userId));
        }
    }
}
