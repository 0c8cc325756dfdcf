using System.Net.Http;
using System.Reflection;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.OrgPolicy;
using Syncfusion.WinForms.DataGrid;
using Xunit;
using static SeldeTro.Tests.KidHome.KidHomeTests;

namespace SeldeTro.Tests.KidHome
{
    // The kid home's side-tab jobs beyond listing (opened as KidHomeTests does): the Applications
    // export, the Domains row copy, other PCs' rules broken; the screenshot viewers' delete steps;
    // Main's premium offer.
    [Collection("DataStore")]
    public class TabJobsTests
    {

        // Export (the WPF chrome's extra button, which calls ExportActiveGrid; the chrome does not
        // run under Mono) writes the shown list's rows: the not-allowed list after its button.
        [Fact]
        public void ApplicationsExportWritesTheShownListsRows()
        {
            ucKidHome home = Open((db, kid) => SeedLimitedGameAndNotes(db, kid), out _);
            ClickControl(Get<PictureBox>(home, "pictureBox5"));
            var tab = Get<ucApplicationTab>(home, "ucApplication");
            Pump(() => Rows<ApplicationViewModel>(Get<SfDataGrid>(tab, "sfdgApplicationWithRestriction")).Count == 1);
            ClickControl(Get<Button>(tab, "Application_nonWhitelist"));
            // The export opens the file (xdg-open): without a display its viewer ends at once.
            string display = Environment.GetEnvironmentVariable("DISPLAY");
            Environment.SetEnvironmentVariable("DISPLAY", null);
            string path;
            try { path = (string)typeof(ucApplicationTab).GetMethod("ExportActiveGrid", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tab, null); }
            finally { Environment.SetEnvironmentVariable("DISPLAY", display); }
            string[] lines = File.ReadAllLines(path);
            File.Delete(path);
            Assert.StartsWith("admin_nonWhitelist_", Path.GetFileName(path));
            Assert.Equal(2, lines.Length);
            Assert.Contains("game.exe", lines[1]);
            Assert.Contains("1800", lines[1]);
            Close(home);
        }

        // Copy a row: the row menu and Ctrl+C put the selected domain and its last visit on the clipboard.
        [Fact]
        public void DomainsCopyPutsTheSelectedRowOnTheClipboard()
        {
            DateTime at = DateTime.Today.AddHours(8);
            ucKidHome home = Open((db, kid) => db.DomainVisitedLists.Add(new DomainVisitedList { UserId = kid.Id, Domain = "learn.example.org", DtTimestamp = at }), out _);
            var grid = Get<SfDataGrid>(Get<ucDomainTab>(home, "ucDomain"), "sfdgvDomain");
            Pump(() => Rows<DomainViewModel>(grid).Count == 1);
            grid.SelectedItem = Rows<DomainViewModel>(grid).Single();
            string expected = "learn.example.org\t" + at.ToString("yyyy-MM-dd HH:mm:ss");
            Clipboard.SetText("-");
            grid.ContextMenuStrip.Items[0].PerformClick();
            Assert.Equal(expected, Clipboard.GetText());
            Clipboard.SetText("-");
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Control | Keys.C) });
            Assert.Equal(expected, Clipboard.GetText());
            Close(home);
        }

        // Rules broken of other PCs: when the shown kid is not the one signed in here and this PC is
        // in an office, the tab's load adds the kid's breaks that another PC pushed to the office
        // (the stand-in web server) to the local ones, newest first.
        [Fact]
        public void RulesBrokenTabAddsOtherPcsBreaks()
        {
            string sync = "kid-rb-" + Guid.NewGuid().ToString("N");
            ucKidHome home = Open((db, kid) =>
            {
                kid.SyncId = sync;
                db.RulesBrokens.Add(new RulesBroken { UserId = kid.Id, exename = "game.exe", RuleBreakMessage = "Time limit reached", DtTimestamp = DateTime.Today });
            }, out User kid);
            var tab = Get<ucRulesBrokenTab>(home, "ucRulesBroken");
            var grid = Get<SfDataGrid>(tab, "sfdgvRulebroken");
            Pump(() => Rows<RulesBrokenViewModel>(grid).Count == 1);
            OrgPolicyState.Clear();
            try
            {
                PushBreakFromOtherPc(sync);
                staticClassApplication.CurrentLoggedInUser = new User { Id = kid.Id + 100, Name = "Dad" };
                tab.ReloadData();
                Pump(() => Rows<RulesBrokenViewModel>(grid).Count == 2);
                Assert.Equal(new[] { "chat.exe: Blocked app", "game.exe: Time limit reached" },
                    Rows<RulesBrokenViewModel>(grid).Select(r => r.exename + ": " + r.RuleBreakMessage));
                Assert.Equal("2 record(s)", Get<Label>(tab, "lblFilterStatus").Text);
            }
            finally { OrgPolicyState.Clear(); Close(home); }
        }

        // Two loads close together (a filter typed quickly, or the refresh during a load) show the
        // other PC's breaks once, not once per load.
        [Fact]
        public void RulesBrokenTabOverlappingLoadsAddOtherPcsBreaksOnce()
        {
            string sync = "kid-rb2-" + Guid.NewGuid().ToString("N");
            ucKidHome home = Open((db, kid) =>
            {
                kid.SyncId = sync;
                db.RulesBrokens.Add(new RulesBroken { UserId = kid.Id, exename = "game.exe", RuleBreakMessage = "Time limit reached", DtTimestamp = DateTime.Today });
            }, out User kid);
            var tab = Get<ucRulesBrokenTab>(home, "ucRulesBroken");
            var grid = Get<SfDataGrid>(tab, "sfdgvRulebroken");
            OrgPolicyState.Clear();
            try
            {
                PushBreakFromOtherPc(sync);
                staticClassApplication.CurrentLoggedInUser = new User { Id = kid.Id + 100, Name = "Dad" };
                tab.ReloadData();
                tab.ReloadData();
                Thread.Sleep(300); // both local reads end before either merge
                Pump(() => Rows<RulesBrokenViewModel>(grid).Count >= 2);
                for (int i = 0; i < 150; i++) { Context.RunPosted(); Application.DoEvents(); Thread.Sleep(10); }
                Assert.Equal(new[] { "chat.exe", "game.exe" }, Rows<RulesBrokenViewModel>(grid).Select(r => r.exename));
            }
            finally { OrgPolicyState.Clear(); Close(home); }
        }

        // Makes this PC an office and has PC-B join it and push the kid's break "chat.exe: Blocked app"
        // of a second after midnight.
        private static void PushBreakFromOtherPc(string sync)
        {
            string rules = "[{\"ts\":\"" + DateTime.Today.AddSeconds(1).ToUniversalTime().ToString("o") + "\",\"msg\":\"Blocked app\",\"exe\":\"chat.exe\"}]";
            Task.Run(async () =>
            {
                var (ok, code) = await OrgPolicyService.FetchMyCodeAsync();
                Assert.True(ok, code);
                Assert.Equal(OrgPolicyService.CreateOutcome.Success, await OrgPolicyService.CreateOfficeAsync(code, "PC-A"));
                using var http = new HttpClient();
                foreach (string fn in new[] { "azFnOfficeJoin", "azFnOfficeUsagePush" })
                {
                    string body = "{\"officeCode\":\"" + OrgPolicyState.OrgCode + "\",\"machineId\":\"PC-B\",\"machineName\":\"PC-B\",\"usageDays\":[{\"syncId\":\"" + sync
                        + "\",\"usageDate\":\"" + DateTime.Today.ToString("yyyy-MM-dd") + "\",\"rulesJson\":" + Newtonsoft.Json.JsonConvert.SerializeObject(rules) + "}]}";
                    (await http.PostAsync(ApiConfig.OpBaseUrl + "/" + fn + "?code=k", new StringContent(body))).EnsureSuccessStatusCode();
                }
            }).GetAwaiter().GetResult();
        }

        // The detail viewer's and frmImgShow's delete steps (their windows ask the admin PIN, which no
        // PIN passes under Mono): five deletes a day per user; a deleted picture keeps its size, blacked out.
        [Fact]
        public void ScreenshotDeleteBlanksThePictureFiveTimesADay()
        {
            string shot = Path.Combine(Path.GetTempPath(), "brimerex-del-" + Guid.NewGuid().ToString("N") + ".png");
            using (var bmp = new System.Drawing.Bitmap(60, 40)) { using (var g = System.Drawing.Graphics.FromImage(bmp)) g.Clear(System.Drawing.Color.White); bmp.Save(shot); }
            int user = new Random().Next(100000, 900000);
            var blank = typeof(frmImgShow).GetMethod("ReplaceWithDeletedText", BindingFlags.NonPublic | BindingFlags.Static);
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(5 - i, staticClassApplication.GetScreenshotDeletesRemaining(user));
                blank.Invoke(null, new object[] { shot });
                staticClassApplication.IncrementScreenshotDeleteCount(user);
            }
            Assert.Equal(0, staticClassApplication.GetScreenshotDeletesRemaining(user));
            Assert.Equal(5, staticClassApplication.GetScreenshotDeletesRemaining(user + 1));
            using (var bmp = new System.Drawing.Bitmap(shot))
                Assert.Equal((60, 40, System.Drawing.Color.Black.ToArgb()), (bmp.Width, bmp.Height, bmp.GetPixel(0, 0).ToArgb()));
            File.Delete(shot);
        }

        // Main's Go Pro link opens the premium offer (its WinForms part under Mono); closed, the
        // licence is checked again: the stand-in refuses, so no Pro (the link stays to offer again).
        [Fact]
        public void GoProOffersPremiumAndStaysWhileTheLicenceIsRefused()
        {
            using Main main = Start.LimitTests.Setup();
            _ = main.Handle;
            staticClassApplication.isUserPro = false;
            staticClassApplication.CurrentFeatures = null;
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(Context);
            try
            {
                bool offered = false;
                AdminPin.ExitPinTests.WhenOpen<ucOffer>(f => { offered = f.Controls.Find("btnBuyNow", true).Any(); f.Close(); });
                ClickLink(Get<LinkLabel>(main, "lnklblGoPro"));
                Assert.True(offered);
                Pump(() => staticClassApplication.CurrentFeatures != null, 1500);
                Assert.False(staticClassApplication.isUserPro);
            }
            finally { WindowsFormsSynchronizationContext.AutoInstall = true; staticClassApplication.CurrentLoggedInUser = null; }
        }
    }
}
