using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SeldeTro
{
    // Used by ucRulesBrokenTab.cs, ucScreenshotTab.cs, ucOffer.Designer.cs, ucApplicationTab.PointerTables.cs
    // (TextBox.PlaceholderText is a .NET Core member that net48 lacks). The text is kept per box.
    public static class TextBoxPlaceholder
    {
        private static readonly ConditionalWeakTable<TextBox, string> Texts = new();

        extension(TextBox box)
        {
            public string PlaceholderText
            {
                get => Texts.TryGetValue(box, out var text) ? text : string.Empty;
                set { Texts.Remove(box); Texts.Add(box, value ?? string.Empty); }
            }
        }
    }
}
