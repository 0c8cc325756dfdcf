using System.Windows.Forms;
using Xunit;

namespace SeldeTro.Tests.Rules
{
    public class SiteDialogTests
    {
        // The older add-site path (frmRunningApps.OnAddSiteClicked): a pasted page with
        // "whole site" picked stores the bare domain; a page left as a page keeps its path.
        [Fact]
        public void AddSiteDialogReturnsDomainOrPage()
        {
            using var dlg = new FrmAddSiteDialog(SiteListMode.Block);
            var input = (TextBox)Find(dlg, "_input");
            var submit = (Button)dlg.AcceptButton;
            dlg.Show();
            input.Text = "https://www.example.com/";
            submit.PerformClick();
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            Assert.Equal("example.com", dlg.ResultUrl);
            Assert.True(dlg.ResultFullDomain);

            using var page = new FrmAddSiteDialog(SiteListMode.Allow);
            page.Show();
            ((TextBox)Find(page, "_input")).Text = "example.com/news?id=7";
            ((Button)page.AcceptButton).PerformClick();
            Assert.Equal("example.com/news?id=7", page.ResultUrl);
            Assert.False(page.ResultFullDomain);
        }

        private static Control Find(Control root, string name) => root.Controls.Find(name, true)[0];
    }
}
