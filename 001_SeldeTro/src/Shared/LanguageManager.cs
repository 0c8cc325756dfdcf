using SeldeTro.Localization;

namespace SeldeTro
{
    /// <summary>Translated text by key (through the program's localiser L).</summary>
    public static class LanguageManager
    {
        public static string GetString(string key) => L.Get(key);
    }
}
