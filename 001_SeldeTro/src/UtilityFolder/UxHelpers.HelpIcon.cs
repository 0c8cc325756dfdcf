using System.Windows.Forms;

namespace SeldeTro.UtilityFolder
{
    // ucRulesBrokenTab.cs, ucMyUsageTab.DesignerAccessors.cs and frmEODReportSender.PdfStatsSteps.cs call this: one floating help
    // icon per host, pinned to its top-right corner, found again by its tag and reused on a second call.
    public static partial class UxHelpers
    {
        public static InfoIcon AttachFloatingHelpIcon(Control host, string key, string title, string text)
        {
            var icon = FindChildByTag(host, FLOAT_ICON_TAG) as InfoIcon;
            if (icon == null)
            {
                icon = new InfoIcon { Tag = FLOAT_ICON_TAG, Name = key, Anchor = AnchorStyles.Top | AnchorStyles.Right };
                host.Controls.Add(icon);
                icon.Location = new System.Drawing.Point(host.ClientSize.Width - icon.Width - 14, 14);
                icon.BringToFront();
            }
            icon.ShortText = title;
            icon.DetailText = text;
            return icon;
        }
    }
}
