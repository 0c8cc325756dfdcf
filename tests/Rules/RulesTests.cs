using SeldeTro.MyRules.AppLimits;
using SeldeTro.MyRules.Sites;
using Xunit;

namespace SeldeTro.Tests.Rules
{
    public class RulesTests
    {
        // Block/allow a site: what is pasted decides what is stored - a bare domain (www.
        // dropped), a single page (path + query kept), or a YouTube channel / video.
        [Fact]
        public void PastedSiteIsClassifiedAsDomainPageOrYouTube()
        {
            var domain = UrlAnalyzer.Analyze("  https://www.Example.com/ ");
            Assert.True(domain.IsDomainOnly);
            Assert.Equal("example.com", domain.CleanedDomain);

            var page = UrlAnalyzer.Analyze("example.com/news?id=7");
            Assert.False(page.IsDomainOnly);
            Assert.Equal("example.com/news?id=7", page.CanonicalUrl);

            var channel = UrlAnalyzer.Analyze("https://www.youtube.com/@SomeChannel/videos");
            Assert.True(channel.IsYouTubeChannel);
            Assert.Equal("@SomeChannel", channel.YouTubeName);

            Assert.True(UrlAnalyzer.Analyze("youtu.be/abc").IsYouTubeVideo);
            Assert.False(UrlAnalyzer.Analyze("notyoutube.com/watch").IsYouTubeVideo);
        }

        // Hide a card: the hidden set is kept per user and read back on the next load; a
        // damaged file reads as nothing hidden.
        [Fact]
        public void HiddenCardsAreKeptPerUser()
        {
            const int a = 987651, b = 987652;
            HiddenAppsStore.Save(a, new[] { 3, 5, 5 });
            HiddenAppsStore.Save(b, new int[0]);
            Assert.Equal(new[] { 3, 5 }, HiddenAppsStore.Load(a).OrderBy(i => i));
            Assert.Empty(HiddenAppsStore.Load(b));

            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BrimeRex", "Preferences", $"hidden-app-cards-{a}.json");
            File.WriteAllText(path, "{not json");
            Assert.Empty(HiddenAppsStore.Load(a));
            File.Delete(path);
            File.Delete(path.Replace(a.ToString(), b.ToString()));
        }
    }
}
