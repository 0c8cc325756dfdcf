/*
 * Holds the state of a Windows Forms dialog for editing one app's daily limits for each weekday:
 * the identifiers passed in, the fixed duration choices and day names, a dark color palette, the
 * labels, buttons and tooltips it builds, and maps tying combo boxes to days and values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    /// <summary>
    /// Per-app limit editor. Lets the user pick a daily limit for each weekday.
    /// </summary>
    public partial class FrmAppLimitEditor : Form
    {
        /// <summary>
        /// These five are readonly, so they can only be assigned in a constructor and stay fixed
        /// while the form is open.
        /// </summary>
        private readonly int _appId;
        private readonly string _appName;
        private readonly User _user;
        private readonly bool _dontAskPwd;
        private readonly int _todayUsageSeconds;

        /// <summary>
        /// Holds eight choices as display strings, ordered from zero minutes up to "Never".
        /// </summary>
        private static readonly string[] DurationOptions = { "0m", "15m", "30m", "1h", "2h", "3h", "5h", "Never" };
        private static readonly string[] DaysOrder = { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
        /// <summary>
        /// Matches DaysOrder by index, Monday first. The letters T and S each appear twice, so
        /// these cannot serve as unique keys.
        /// </summary>
        private static readonly string[] DaysShort = { "M", "T", "W", "T", "F", "S", "S" };

        private static readonly System.Drawing.Color BrandPurple     = System.Drawing.Color.FromArgb(0x58, 0x65, 0xF2);
        private static readonly System.Drawing.Color GrayDisabled    = System.Drawing.Color.FromArgb(0x4D, 0x4D, 0x4F);
        /// <summary>
        /// Has the same RGB value as SubtleText.
        /// </summary>
        private static readonly System.Drawing.Color GrayDisabledText= System.Drawing.Color.FromArgb(0x9E, 0x9F, 0xA1);
        private static readonly System.Drawing.Color WarnAmber       = System.Drawing.Color.FromArgb(0xD3, 0x9F, 0x3C);
        private static readonly System.Drawing.Color BannerBg        = System.Drawing.Color.FromArgb(0x20, 0x24, 0x36);
        private static readonly System.Drawing.Color BannerText      = System.Drawing.Color.FromArgb(0x98, 0xBB, 0x6C);
        private static readonly System.Drawing.Color WarnBannerBg    = System.Drawing.Color.FromArgb(0x36, 0x2E, 0x18);
        /// <summary>
        /// Static initializers run in textual order, so WarnAmber must stay declared above this
        /// line. If it moved below, this field would copy the default empty Color.
        /// </summary>
        private static readonly System.Drawing.Color WarnBannerText  = WarnAmber;
        private static readonly System.Drawing.Color SectionHeaderColor = System.Drawing.Color.FromArgb(0xBD, 0xBD, 0xC1);
        private static readonly System.Drawing.Color SubtleText      = System.Drawing.Color.FromArgb(0x9E, 0x9F, 0xA1);
        private static readonly System.Drawing.Color BorderGray      = System.Drawing.Color.FromArgb(0x3F, 0x48, 0x5B);
        private static readonly System.Drawing.Color CardBg          = System.Drawing.Color.FromArgb(0x1E, 0x1F, 0x32);

        /// <summary>
        /// Both dictionaries are readonly and not initialized here, so a constructor must create
        /// them before any use.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, string> _initialValues;
        private readonly System.Collections.Generic.Dictionary<string, ComboBox> _dayCombos;

        /// <summary>
        /// Starts true, so it is already set when the constructor body begins.
        /// </summary>
        private bool _suppressDirtyCheck = true;

        private Label _headerTitle;
        private Label _bannerTodayLabel;
        private Label _bannerUsageLabel;
        private Label _quickSetTitle;
        private Label _quickSetSubtitle;
        private Label _quickCardWeekdaysTitle;
        private Label _quickCardWeekendsTitle;
        private Button _quickApplyWeekdays;
        private Button _quickApplyWeekends;
        private Label _perDayTitle;
        private Label _perDaySubtitle;
        private Label _todayBadge;
        private Label _unsavedChip;
        private Label _unsavedBanner;
        private Button _btnCancel;
        private Button _btnSave;
        private ToolTip _quickTipWeekdays;
        private ToolTip _quickTipWeekends;
        private ToolTip _dayTip;
        private ToolTip _footerTip;
        private Panel _scrollHost;

        private string _bannerTodayName;
        private string _bannerUsageText;
        private string _bannerLimitKind;
        private string _bannerLimitText;

        /// <summary>
        /// Keeping these delegates in fields lets the same instances be detached later with -=.
        /// </summary>
        private EventHandler _qsApplyHandler, _qsApplyHandler2;

        private readonly System.Collections.Generic.Dictionary<ComboBox, int[]> _quickApplyMap;
    }
}
