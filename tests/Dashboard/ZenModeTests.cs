using SeldeTro.BusinessLogic;
using Xunit;

namespace SeldeTro.Tests.Dashboard
{
    [Collection("DataStore")]
    public class ZenModeTests
    {
        // ZenModeCountdownWindow starts the picked set; Main's tick blocks what is not in it and, once the time is
        // up, CheckMilestone ends the session as completed: ZenModeHistoryWindow reads it back, ZenModeView the set.
        [Fact]
        public void ZenSession_BlocksOthers_EndsCompleted_InHistory()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-zen-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            staticClassApplication.currentActiveUserId = 3;
            var items = new List<ZenAllowedItem> { new ZenAllowedItem { ExeName = "WINWORD.EXE", DisplayName = "Word" },
                                                   new ZenAllowedItem { ExeName = "chrome.exe", Domain = "docs.example.org", DisplayName = "Docs" } };

            ZenModeService.StartWithItems(0, items, "Homework");
            staticClassApplication.currentActiveExe = "chrome.exe"; staticClassApplication.currentActiveUrl = "https://docs.example.org/d/1";
            Assert.False(ZenModeService.ShouldBlockCurrentActivity());
            staticClassApplication.currentActiveUrl = "https://games.example.com";
            Assert.True(ZenModeService.ShouldBlockCurrentActivity());

            Assert.Equal("Zen_Complete", ZenModeService.CheckMilestone());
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
