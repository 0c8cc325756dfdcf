using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

namespace SeldeTro.UtilityFolder
{
    /// <summary>
    /// The small window an InfoIcon opens: the title and the detail text (its HTML tags dropped,
    /// line breaks kept), placed below the icon; it closes when it loses focus.
    /// </summary>
    internal static class InfoPopover
    {
        public static void ShowFor(Control anchor, string title, string detail)
        {
            string text = Regex.Replace(Regex.Replace(detail ?? "", @"<br\s*/?>", "\n", RegexOptions.IgnoreCase), "<[^>]+>", "");
            text = System.Net.WebUtility.HtmlDecode(text).Trim();
            var form = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                StartPosition = FormStartPosition.Manual,
                ShowInTaskbar = false,
                Text = title ?? "",
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
            };
            form.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(420, 0), Padding = new Padding(10) });
            form.Location = anchor.PointToScreen(new Point(0, anchor.Height));
            form.Deactivate += (_, __) => form.Close();
            form.Show(anchor.FindForm());
        }
    }
}
