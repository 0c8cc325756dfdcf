using System.Reflection;
using SeldeTro.BusinessLogic;
using SeldeTro.Tests.Start;
using Xunit;

namespace SeldeTro.Tests.Dashboard
{
    [Collection("DataStore")]
    public class ZenModeTests
    {
        // ZenModeCountdownWindow starts the picked set; what is not in it is to be blocked and, once the time is
        // up, Main's tracking tick ends the session as completed: ZenModeHistoryWindow reads it back, ZenModeView the set.
        [Fact]
        public void ZenSession_BlocksOthers_EndsCompleted_InHistory()
        {
            using Main main = LimitTests.Setup();
            staticClassApplication.CurrentLoggedInUser.TrackingEndTimeTicks = null;   // tracked all day
            staticClassApplication.currentActiveUserId = 3;
            var items = new List<ZenAllowedItem> { new ZenAllowedItem { ExeName = "WINWORD.EXE", DisplayName = "Word" },
                                                   new ZenAllowedItem { ExeName = "chrome.exe", Domain = "docs.example.org", DisplayName = "Docs" } };

            ZenModeService.StartWithItems(0, items, "Homework");
            staticClassApplication.currentActiveExe = "chrome.exe"; staticClassApplication.currentActiveUrl = "https://docs.example.org/d/1";
            Assert.False(ZenModeService.ShouldBlockCurrentActivity());
            staticClassApplication.currentActiveUrl = "https://games.example.com";
            Assert.True(ZenModeService.ShouldBlockCurrentActivity());

            try { typeof(Main).GetMethod("TrackingTick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null); }
            finally { staticClassApplication.CurrentLoggedInUser = null; }
            Assert.False(ZenModeService.IsActive);
            var session = staticClassApplication.ucCustomDbContextObj.ZenModeSessions.Single(s => s.UserId == 3);
            Assert.True(session.Completed);
            Assert.Equal("Word + Docs", session.AllowedApp);
            var set = ZenModeService.GetRecentSets(3).Single();
            Assert.Equal("Homework", set.Name);
            Assert.Contains("docs.example.org", set.ItemsJson);
        }
    }
}
