using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro.UtilityFolder
{
    // gap: needed by ucMyUsageTab.10.cs (and ucRulesBrokenTab.cs, frmEODReportSender.15.cs):
    // one floating help icon per host, pinned to its top-right corner, reused by tag.
    public static partial class UxHelpers
    {
    }
}
