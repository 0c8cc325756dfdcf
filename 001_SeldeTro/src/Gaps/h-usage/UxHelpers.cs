using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro.UtilityFolder
{
    // gap: needed by ucMyUsageTab.10.cs (and ucRulesBrokenTab.cs, frmEODReportSender.15.cs):
    // one floating help icon per host, pinned to its top-right corner, reused by tag.
    public static partial class UxHelpers
    {
        public static InfoIcon AttachFloatingHelpIcon(Control host, string helpKey, string title, string text)
        {
            var icon = FindChildByTag(host, FLOAT_ICON_TAG) as InfoIcon ?? new InfoIcon { Tag = FLOAT_ICON_TAG };
            icon.Name = helpKey;
            icon.PopoverTitle = title;
            icon.SetContent(title, text);
            icon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            icon.Location = new Point(host.ClientSize.Width - icon.Width - 14, 14);
            if (icon.Parent != host) host.Controls.Add(icon);
            icon.BringToFront();
            return icon;
        }
    }
}
