using System.ComponentModel;
using System.Globalization;
using SeldeTro.Localization;
using Xunit;

namespace SeldeTro.Tests.DataStore
{
    public class LocalizationTests
    {
        // Texts come from the embedded Strings resource: a key formatted with arguments shows them,
        // a key without an entry shows as itself, and both the L.Get and L.GetValue forms agree.
        [Fact]
        public void TextsFillArgumentsAndFallBackToKey()
        {
            Assert.Contains("2.5.0", L.GetValue("Help_Update_Available", "2.5.0"));
            Assert.Equal(L.GetValue("Help_Update_Available", "2.5.0"), L.Get("Help_Update_Available", new object[] { "2.5.0" }));
            Assert.Equal("Main_NoSuchKey", L.Get("Main_NoSuchKey"));
        }

        // Switching the language through LocalizationManager sets the thread's UI culture and tells
        // the WPF bindings (PropertyChanged "Item[]") once; setting the same language again does not.
        [Fact]
        public void LanguageSwitchNotifiesOnce()
        {
            CultureInfo before = LocalizationManager.Culture;
            var changed = new List<string>();
            PropertyChangedEventHandler h = (_, e) => changed.Add(e.PropertyName);
            TranslationProvider.Instance.PropertyChanged += h;
            try
            {
                LocalizationManager.Culture = CultureInfo.GetCultureInfo("de-DE");
                LocalizationManager.Culture = CultureInfo.GetCultureInfo("de-DE");
                Assert.Equal(new[] { "Item[]" }, changed);
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Contains("7", L.GetValue("Help_Update_Available", 7));
            }
            finally
            {
                TranslationProvider.Instance.PropertyChanged -= h;
                LocalizationManager.Culture = before;
            }
        }
    }
}
