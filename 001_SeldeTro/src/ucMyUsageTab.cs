/*
 * Declares the state of a WinForms user control that shows one user's usage for a chosen date
 * range: a search strip with start and end pickers, a four-tab bar with per-tab palettes, a
 * timeline chart, an IP tracking grid, idle counters, insight cards and PC activity stat labels.
 * Instance fields hold the selected range, the active view flags and the controls; the static
 * colors and the `_tabStyles` table are shared by every instance. A block of static slots holds
 * cached dates, sizes, enumerators and `nint` arrays that `InitPanelCallTable` and
 * `InitIntCallbackTable` fill with function pointers. The static helpers at the end are one-line
 * forwards to WinForms, chart, grid and clipboard members.
 */
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Common;
using SeldeTro.Dashboard.Team;
using SeldeTro.Localization;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.UtilityFolder;
using System.Threading;
using System.Windows.Forms.Integration;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        /// <summary>
        /// Palette for one tab. The six positional values come from the constructor, while `Icon`,
        /// `Text`, `ActiveBg` and `HoverBg` are plain settable fields. Those four stay null or
        /// `Color.Empty` unless assigned, because the `_tabStyles` entries never set them. Record
        /// equality compares every instance field, so two styles with equal colors but different
        /// `Text` are not equal.
        /// </summary>
        private sealed record TabStyle(
            Color       Accent,
            Color       TextLight,
            Color       PillFill,
            Color       Separator,
            Color       Rule,
            MessageModel Model)
        {
            /// <summary>
            /// `IdleBg` and `Bottom` are read from the static palette on each access, so every
            /// style returns the same two colors. `Bottom` returns `TabIdleFg`, which resolves the
            /// same key as `TabBottomBorder`.
            /// </summary>
            public Color IdleBg => ucMyUsageTab.TabIdleBg;
            public Color Bottom => ucMyUsageTab.TabIdleFg;
            // glyph, caption and selected/hover backgrounds (from the struct form of TabStyle)
            public string Icon;
            public string Text;
            /// <summary>
            /// Without an assignment these are `Color.Empty`, which is fully transparent, so
            /// painting with them leaves the background showing through.
            /// </summary>
            public Color ActiveBg;
            public Color HoverBg;
        }

        private Control? _chromeHost; // typed by their base: an ElementHost/WPF-typed field stops Mono loading the tab (and the kid home that creates it)
        /// <summary>
        /// Declared `dynamic`, so member calls bind at run time and the field's type names no WPF
        /// type. A misspelled or missing member throws a `RuntimeBinderException` at the call
        /// rather than failing the build.
        /// </summary>
        private dynamic? _chrome;
        /// <summary>
        /// A `TaskCompletionSource` completes its task once. A second `SetResult` throws, while
        /// `TrySetResult` just returns false, so a fresh instance is needed for each wait.
        /// </summary>
        private TaskCompletionSource<bool>? _renderCompleteTcs;
        private SeldeTro.BusinessLogic.User? _user;
        private DateTime dtStart;
        private DateTime dtEnd;
        private bool _isTimelineView;
        private bool _isIpTrackingView;
        private List<ucMyUsageTab.TimeSlotData>? _timeSlotData;
        private int _timeSlotMinutes;
        private SfDataGrid? sfdgvIpTracking;
        private Label? lblIdleCountdown;
        private Label? lblIdleElapsed;
        private System.Windows.Forms.Timer? idleLiveTimer;
        /// <summary>
        /// 300 seconds is five minutes. As a `const` it is copied into every use at compile time.
        /// </summary>
        private const int IdleThresholdSeconds = 300;
        /// <summary>
        /// These static readonly fields have no initializer here, so they can only be set in a
        /// static constructor; otherwise they stay `Color.Empty`.
        /// </summary>
        private static readonly Color IdleCountdownColor;
        private static readonly Color IdleCountdownDoneColor;
        private static readonly Color IdleElapsedColor;
        private static readonly Color IdleElapsedIdleColor;
        /// <summary>
        /// Static readonly flags can only be set in a static constructor; if none sets them they
        /// are false.
        /// </summary>
        private static readonly bool ShowAdvancedSubTabs;
        private static readonly bool ShowCoachingSubTab;
        private static readonly bool ShowPcActivitySubTab;
        private ucMyUsageTab.UsageRangePreset _rangePreset;
        private bool _settingRange;
        private FlowLayoutPanel? _presetStrip;
        private Button? _btnPresetDay;
        private Button? _btnPresetWeek;
        private Button? _btnPresetMonth;
        private Button? _btnPrevRange;
        private Button? _btnNextRange;
        private static readonly Color PresetOnBg;
        private static readonly Color PresetOffFg;
        private static readonly Color StepperBorder;

        /// <summary>
        /// Holds four keys, the same count as `_tabStyles`, so the two arrays line up by position.
        /// </summary>
        private static readonly string[] _tabTextKeys =
        {
            "MYUSAGE.TAB1.TEXT",
            "MYUSAGE.TAB2.TEXT",
            "MYUSAGE.TAB3.TEXT",
            "MYUSAGE.TAB4.TEXT",
        };

        // ── Tab bar palette ───────────────────────────────────────────────
        private static readonly Color TabSelectedFg      = UtilityColorManager.GetColorOrFallback("NAVY/ACCENT_FG");
        private static readonly Color TabSelectedAccent  = UtilityColorManager.GetColorOrFallback("NAVY/ACCENT_HEX_INT");
        private static readonly Color TabIdleBg          = UtilityColorManager.GetColorOrFallback("NEUTRAL_GREY/LIGHTEST_HEX_INT");
        /// <summary>
        /// `TabIdleFg`, `TabSeparator` and `TabBottomBorder` all resolve the same key, so they are
        /// the same color.
        /// </summary>
        private static readonly Color TabIdleFg          = UtilityColorManager.GetColorOrFallback("NEUTRAL_GREY/BORDER_HEX_INT");
        private static readonly Color TabSeparator       = UtilityColorManager.GetColorOrFallback("NEUTRAL_GREY/BORDER_HEX_INT");
        private static readonly Color TabBottomBorder    = UtilityColorManager.GetColorOrFallback("NEUTRAL_GREY/BORDER_HEX_INT");
        private static readonly Font  TabFont = SystemFonts.CaptionFont;

        /// <summary>
        /// Static initializers run in textual order. This table can read `TabSelectedFg` and
        /// `TabSeparator` only because they are declared above it; moved higher, it would see
        /// `Color.Empty`. The second entry uses one key for both `Accent` and `Rule`, while the
        /// first and fourth differ between the two. The first two entries use
        /// `MessageModel.Success` and the last two `MessageModel.Info`.
        /// </summary>
        private static readonly TabStyle[] _tabStyles =
        {
            new(
                Accent:        UtilityColorManager.GetColorOrFallback("MACARONS/BLUE_HEX_INT"),
                TextLight:     TabSelectedFg,
                PillFill:      UtilityColorManager.GetColorOrFallback("NAVY/ACCENT_HEX_INT"),
                Separator: TabSeparator,
                Rule:          UtilityColorManager.GetColorOrFallback("NAVY/ACCENT_HEX_INT"),
                Model:         MessageModel.Success),
            new(
                Accent:        UtilityColorManager.GetColorOrFallback("ACCENT_COLORS/ACTIVITY/WORK_HEX_INT"),
                TextLight:     TabSelectedFg,
                PillFill:      UtilityColorManager.GetColorOrFallback("NAVY/ACCENT_HEX_INT"),
                Separator: TabSeparator,
                Rule:          UtilityColorManager.GetColorOrFallback("ACCENT_COLORS/ACTIVITY/WORK_HEX_INT"),
                Model:         MessageModel.Success),
            new(
                Accent:        UtilityColorManager.GetColorOrFallback("MACARONS/TEAL_HEX_INT"),
                TextLight:     TabSelectedFg,
                PillFill:      UtilityColorManager.GetColorOrFallback("NAVY/ACCENT_HEX_INT"),
                Separator: TabSeparator,
                Rule:          UtilityColorManager.GetColorOrFallback("MACARONS/TEAL_HEX_INT"),
                Model:         MessageModel.Info),
            new(
                Accent:        UtilityColorManager.GetColorOrFallback("NEUTRAL_GREY/TEXT_SUBTLE_HEX_INT"),
                TextLight:     TabSelectedFg,
                PillFill:      UtilityColorManager.GetColorOrFallback("NAVY/ACCENT_HEX_INT"),
                Separator: TabSeparator,
                Rule:          UtilityColorManager.GetColorOrFallback("NAVY/ACCENT_HEX_INT"),
                Model:         MessageModel.Info),
        };

        /// <summary>
        /// Starts as an empty array, not null, so a loop over it before the bar is built runs zero
        /// times instead of throwing.
        /// </summary>
        private System.Windows.Forms.Panel[] _tabCells = Array.Empty<System.Windows.Forms.Panel>();
        private int _activeTabIndex;
        /// <summary>
        /// The tab indices run 0 to 3, so -1 marks that no tab is under the pointer.
        /// `_activeTabIndex` starts at 0, the first tab.
        /// </summary>
        private int _hoverTabIndex = -1;
        private bool _suppressTabReentry;
        private Control? _emailReportHost;
        /// <summary>
        /// Like `_chrome`, this is `dynamic`, so calls on it are bound only at run time.
        /// </summary>
        private dynamic? _emailReportView;
        private Panel? _busyOverlay;

        // ── PC Activity tab ───────────────────────────────────────────────
        private const int PcActivityMinChartHeight = 480;
        private const int PcActivityStatsHeight = 108;
        private bool _pcResizeHooked;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartActivityTimeline;
        private System.Windows.Forms.Panel pnlChartControls;
        private System.Windows.Forms.Panel pnlTabBar;
        private System.Windows.Forms.TableLayoutPanel tlpTabBar;
        private System.Windows.Forms.Panel tabStats;
        private System.Windows.Forms.Panel tabCoaching;
        private System.Windows.Forms.Panel tabSummary;
        private System.Windows.Forms.Panel tabTimeline;
        private System.Windows.Forms.Panel tabPcActivity;
        private System.Windows.Forms.Panel tabIpTracking;
        private System.Windows.Forms.Panel tabEmailReport;
        private System.Windows.Forms.GroupBox grpChartView;
        private System.Windows.Forms.RadioButton rbIpTracking;
        private System.Windows.Forms.RadioButton rbTimeline;
        private System.Windows.Forms.RadioButton rbSummary;
        private System.Windows.Forms.RadioButton rbSystemTimeline;
        private System.Windows.Forms.Panel pnlTimeSlotControls;
        private System.Windows.Forms.Label label22;
        private ComboBox cmbTimeSlot;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelStats;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel12;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblProfileTotalTime;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel13;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lblProfilePcActiveTime;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel14;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblProfileIdleTime;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel15;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblProfileMultimediaTime;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel25;
        private System.Windows.Forms.PictureBox pictureBox11;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label lblProfileYoutubeTime;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel29;
        private System.Windows.Forms.PictureBox pictureBox12;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label lblProfileYoutubeShortsTime;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel16;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lblProfileRulesBroken;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel17;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label lblProfileFirstActivityTs;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel18;
        private System.Windows.Forms.PictureBox pictureBox10;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label lblProfileLastActivityTs;
        private System.Windows.Forms.Panel pnlSearch;
        private System.Windows.Forms.Label lblSearchValidation;
        private System.Windows.Forms.FlowLayoutPanel flpSearch;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtStartDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtEndDate;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnDetailedTimeline;
        private System.Windows.Forms.FlowLayoutPanel _pnlInsights;
        private System.Windows.Forms.Label _lblInsightsHeader;
        private System.Windows.Forms.Label _lblInsightsEmpty;
        private System.Windows.Forms.Panel _pnlInsightsHost;
        /// <summary>
        /// These colors and the `SEVERITY_ACCENT` array have no initializer here. The array is null
        /// until a static constructor assigns it.
        /// </summary>
        private static readonly Color INSIGHTS_BG;
        private static readonly Color CARD_BORDER;
        private static readonly Color HEADER_FG;
        private static readonly Color SUBTLE_FG;
        private static readonly Color[] SEVERITY_ACCENT;
        private System.Windows.Forms.Panel _pnlPcActivityStats;
        private System.Windows.Forms.Label _lblPcSince;
        private System.Windows.Forms.Label _lblAppSince;
        private System.Windows.Forms.Label _lblTotalPcOn;
        private System.Windows.Forms.Label _lblTotalTracking;
        private System.Windows.Forms.Label _capPcSince;
        private System.Windows.Forms.Label _capAppSince;
        private System.Windows.Forms.Label _capTotalPcOn;
        private System.Windows.Forms.Label _capTotalTracking;
        private System.Windows.Forms.Label _capInfoIcon;

        /// <summary>
        /// Every field from here on is static, so a single copy serves all instances of the
        /// control. Each `nint[]` array stays null until its initializer runs, and holds raw
        /// function addresses that must be cast back to their exact signature before a call.
        /// </summary>
        private static DateTime _cachedDate1;
        private static nint[] _callTable1;
        private static nint[] _callTable2;
        private static nint[] _callTable3;
        private static DateTime _cachedDate2;
        private static nint[] _callTable4;
        private static DateTime _cachedDate3;
        private static TimeSpan _cachedSpan1;
        private static nint[] _callTable5;
        private static nint[] _callTable6;
        private static DateTime _cachedDate4;
        private static nint[] _callTable7;
        private static DateTime _cachedDate5;
        private static nint[] _callTable8;
        private static nint[] _callTable9;
        private static nint[] _callTable10;
        private static nint[] _callTable11;
        private static Size _cachedSize1;
        private static nint[] _callTable12;
        private static nint[] _callTable13;
        private static nint[] _callTable14;
        private static nint[] _callTable15;
        private static nint[] _callTable16;
        private static nint[] _callTable17;
        private static nint[] _callTable18;
        private static nint[] _callTable19;
        private static nint[] _callTable20;
        private static nint[] _callTable21;
        private static nint[] _callTable22;
        private static nint[] _callTable23;
        private static nint[] _callTable24;
        private static nint[] _callTable25;
        private static ucMyUsageTab.zd _cachedState1;
        private static nint[] _callTable26;
        private static nint[] _callTable27;
        private static DateTime _cachedDate6;
        private static nint[] _callTable28;
        private static nint[] _callTable29;
        private static nint[] _callTable30;
        private static ucMyUsageTab.zg _cachedState2;
        private static nint[] _callTable31;
        private static DateTime _cachedDate7;
        private static nint[] _callTable32;
        private static DateTime _cachedDate8;
        /// <summary>
        /// Collection enumerators are structs. A copy held in a static field advances independently
        /// of any other copy of the same enumerator.
        /// </summary>
        private static List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow>.Enumerator _orgUsageRowEnumerator;
        private static nint[] _callTable33;
        private static ucMyUsageTab.yz _cachedState3;
        private static nint[] _callTable34;
        private static DateTime _cachedDate9;
        private static nint[] _callTable35;
        private static ucMyUsageTab.zh _cachedState4;
        private static nint[] _callTable36;
        private static ucMyUsageTab.ze _cachedState5;
        private static nint[] _callTable37;
        private static nint[] _callTable38;
        private static ucMyUsageTab.zc _cachedState6;
        private static nint[] _callTable39;
        private static nint[] _callTable40;
        private static TimeSpan _cachedSpan2;
        private static List<j<int, string>>.Enumerator _pairEnumerator;
        private static Color _cachedColor1;
        private static List<ucMyUsageTab.TimeSlotData>.Enumerator _timeSlotEnumerator;
        private static nint[] _callTable41;
        private static ValueTuple<DateTime, DateTime> _cachedRange;
        private static nint[] _callTable42;
        private static nint[] _callTable43;
        private static nint[] _callTable44;
        private static ucMyUsageTab.TabStyle _cachedTabStyle1;
        private static nint[] _callTable45;
        private static Color _cachedColor2;
        private static nint[] _callTable46;
        private static nint[] _callTable47;
        private static nint[] _callTable48;
        private static nint[] _callTable49;
        private static nint[] _callTable50;
        private static nint[] _callTable51;
        private static nint[] _callTable52;
        private static nint[] _callTable53;
        private static nint[] _callTable54;
        private static nint[] _callTable55;
        private static ucMyUsageTab.yy _cachedState7;
        private static nint[] _callTable56;
        private static nint[] _callTable57;
        private static nint[] _callTable58;
        private static nint[] _callTable59;
        private static nint[] _callTable60;
        private static nint[] _callTable61;
        private static Size _cachedSize2;
        private static nint[] _callTable62;
        private static nint[] _callTable63;
        private static nint[] _callTable64;
        private static nint[] _callTable65;
        private static nint[] _callTable66;
        private static nint[] _callTable67;
        private static nint[] _callTable68;
        private static nint[] _callTable69;
        private static nint[] _callTable70;
        private static Dictionary<string, int>.Enumerator _countEnumerator;
        private static KeyValuePair<string, int> _countEntry;
        private static Color _cachedColor3;
        private static nint[] _callTable71;
        private static nint[] _callTable72;
        private static nint[] _callTable73;
        private static ucMyUsageTab.zb _cachedState8;
        private static nint[] _callTable74;
        private static ucMyUsageTab.za _cachedState9;
        private static nint[] _callTable75;
        private static Color _cachedColor4;
        private static nint[] _callTable76;
        private static DateTime _cachedDate10;
        private static nint[] _callTable77;
        private static nint[] _callTable78;
        private static nint[] _callTable79;
        private static nint[] _callTable80;
        private static nint[] _panelCallTable;
        private static nint[] _callTable81;
        private static nint[] _callTable82;
        private static DateTime _cachedDate11;
        private static Size _cachedSize3;
        private static nint[] _callTable83;
        private static nint[] _callTable84;
        private static DateTime _cachedDate12;
        private static nint[] _callTable85;
        private static nint[] _callTable86;
        private static ucMyUsageTab.zj _cachedState10;
        private static nint[] _callTable87;
        private static ucMyUsageTab.zf _cachedState11;
        private static nint[] _callTable88;
        private static ucMyUsageTab.zi _cachedState12;
        private static nint[] _callTable89;
        private static nint[] _callTable90;
        private static nint[] _callTable91;
        private static List<SeldeTro.BusinessLogic.SystemStateEvent>.Enumerator _stateEventEnumerator1;
        private static List<SeldeTro.BusinessLogic.SystemStateEvent>.Enumerator _stateEventEnumerator2;
        private static nint[] _callTable92;
        private static nint[] _callTable93;
        private static ucMyUsageTab.TabStyle _cachedTabStyle2;
        private static nint[] _callTable94;
        private static nint[] _callTable95;
        private static nint[] _callTable96;
        private static nint[] _callTable97;
        private static nint[] _callTable98;
        private static nint[] _callTable99;
        private static nint[] _callTable100;
        private static nint[] _callTable101;
        private static nint[] _intCallbackTable;
        private static nint[] _callTable102;
        private static nint[] _callTable103;
        private static nint[] _callTable104;
        private static nint[] _callTable105;
        private static nint[] _callTable106;
        private static nint[] _callTable107;
        private static nint[] _callTable108;
        private static nint[] _callTable109;
        private static nint[] _callTable110;
        private static nint[] _callTable111;
        private static nint[] _callTable112;



        /// <summary>
        /// Forwards to the integer-coordinate overload of `FillRectangle`. `x` and `y` give the
        /// top-left corner in the graphics' coordinate space.
        /// </summary>
        private static void FillRect(System.Drawing.Graphics graphics, System.Drawing.Brush brush, int x, int y, int width, int height) => graphics.FillRectangle(brush, x, y, width, height);


        /// <summary>
        /// Returns the `label14` field of the given instance, the label declared next to
        /// `flowLayoutPanel25`, which `GetYoutubeFlow` returns.
        /// </summary>
        private static System.Windows.Forms.Label GetYoutubeLabel(ucMyUsageTab tab) => tab.label14;

        /// <summary>
        /// With `SizeType.Percent`, `width` is a share of the space left over; with `Absolute` it
        /// is pixels; with `AutoSize` it is ignored.
        /// </summary>
        private static System.Windows.Forms.ColumnStyle NewColumnStyle(System.Windows.Forms.SizeType sizeType, float width) => new System.Windows.Forms.ColumnStyle(sizeType, width);






        /// <summary>
        /// Appends without any check, so duplicate slots are kept and a null list throws
        /// `NullReferenceException`.
        /// </summary>
        private static void AddTimeSlot(System.Collections.Generic.List<ucMyUsageTab.TimeSlotData> slots, ucMyUsageTab.TimeSlotData slot) => slots.Add(slot);


        private static void SetRowHeight(Syncfusion.WinForms.DataGrid.SfDataGrid grid, int height) => grid.RowHeight = height;

        private static void CallHelper1() => SyncSortedListFullTrustZoneInternet();

        /// <summary>
        /// Of all its arguments, only `events` is read and only `height` is written. The result
        /// depends just on whether the list is empty: 0 events gives 120, and 1 or 50 events both
        /// give 121. A null `events` throws `NullReferenceException` at the `Count` read.
        /// </summary>
        private static void ComputeMenuHeight(ref int height, ref int state, ref int index, System.Exception error, ref ucMyUsageTab.ym stateMachine, ref object awaiter, ref object tag, ref bool flag, ref CustomDbContext db, ref System.Linq.Expressions.ParameterExpression parameter, ref System.Collections.Generic.List<SeldeTro.BusinessLogic.SystemStateEvent> events, ref System.Windows.Forms.ContextMenuStrip menu, ref System.Windows.Forms.ToolStripLabel label, ref System.Collections.Generic.List<SeldeTro.BusinessLogic.SystemStateEvent>.Enumerator enumerator, ref SeldeTro.BusinessLogic.SystemStateEvent current, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref string text, ref System.Exception caught, System.Windows.Forms.Control owner)
        {
            int rows;
            // `rows` is 0 or 1, never the event count.
            if (events.Count == 0) rows = 0; else { rows = 1; }
            height = rows + 120;
        }








        private static System.Drawing.Color GetAccent(ucMyUsageTab.ye style) => style.accent;

        private static System.Windows.Forms.FlowLayoutPanel GetSearchFlow(ucMyUsageTab tab) => tab.flpSearch;



        private static System.Windows.Forms.DataVisualization.Charting.ChartArea NewChartArea() => new System.Windows.Forms.DataVisualization.Charting.ChartArea();

        private static System.Windows.Forms.DataVisualization.Charting.Grid GetMajorGrid(System.Windows.Forms.DataVisualization.Charting.Axis axis) => axis.MajorGrid;

        /// <summary>
        /// Replaces any earlier array with a new two-slot table. Slot 0 takes the control and
        /// returns a `Panel`; slot 1 takes a `Control` and a `bool` and returns nothing. Each
        /// address is of a static method, so a caller must invoke it through the matching
        /// function-pointer type in an unsafe context.
        /// </summary>
        private static unsafe void InitPanelCallTable()
        {
            _panelCallTable = new nint[2];
            _panelCallTable[0] = (nint)(delegate*<ucMyUsageTab, System.Windows.Forms.Panel>)(&getKeysOrderedInEachPartitionSoapBaseBinary);
            _panelCallTable[1] = (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&NegativeSignUnionTypes);
        }

        /// <summary>
        /// Although `date` is passed by `ref`, it is not changed; the shifted value is returned.
        /// `AddMonths` clamps the day, so Jan 31 plus 1 month gives Feb 28, or Feb 29 in a leap
        /// year.
        /// </summary>
        private static System.DateTime AddMonthsTo(ref System.DateTime date, int months) => date.AddMonths(months);

        /// <summary>
        /// Forwards the range and the label that shows validation text to the instance's
        /// `ValidateDateRange`, and returns its bool unchanged.
        /// </summary>
        private static bool CallValidateDateRange(ucMyUsageTab tab, System.DateTime start, System.DateTime end, System.Windows.Forms.Label validationLabel) => tab.ValidateDateRange(start, end, validationLabel);

        private static void CallHelper2() => StrongNameTokenFromPublicKeyMemberHolder();

        private static void CallHelper3() => GetKeyAlgorithmParametersStringAbortRequested();


        /// <summary>
        /// Returns the app's color as a string, not a `Color`, so the caller converts it before
        /// drawing.
        /// </summary>
        private static string GetAppColor(int index, string appName) => SeldeTro.UtilityFolder.ColorManager.GetColorForApp(index, appName);





        private static System.Windows.Forms.TableLayoutPanel NewTableLayoutPanel() => new System.Windows.Forms.TableLayoutPanel();


        /// <summary>
        /// Empties the axis' custom labels. An axis with no custom labels falls back to its
        /// automatic value labels.
        /// </summary>
        private static void ClearCustomLabels(System.Collections.ObjectModel.Collection<System.Windows.Forms.DataVisualization.Charting.CustomLabel> labels) => labels.Clear();


        /// <summary>
        /// `AsyncTaskMethodBuilder.Start` runs the state machine's `MoveNext` synchronously on the
        /// calling thread until the first await that is not already complete.
        /// </summary>
        private static void StartStateMachine(ref System.Runtime.CompilerServices.AsyncTaskMethodBuilder builder, ref ucMyUsageTab.zg stateMachine) => builder.Start<ucMyUsageTab.zg>(ref stateMachine);







        /// <summary>
        /// Typed access to the subtitle, unlike the `dynamic` `_chrome` field, so a wrong member
        /// here fails at compile time.
        /// </summary>
        private static void SetChromeSubtitle(SeldeTro.Dashboard.Common.SectionTitleChromeView chrome, string subtitle) => chrome.Subtitle = subtitle;


        /// <summary>
        /// Allocates a one-slot table. Its address takes the control and an `int` and returns
        /// nothing, and each call replaces the previous array.
        /// </summary>
        private static unsafe void InitIntCallbackTable()
        {
            _intCallbackTable = new nint[1];
            _intCallbackTable[0] = (nint)(delegate*<ucMyUsageTab, int, void>)(&CompilerMarshalOverrideIsCallback);
        }



        /// <summary>
        /// Returns a reference to the instance's `_capPcSince` field, so assigning through it
        /// replaces that field. The cast throws `InvalidCastException` when `instance` is not a
        /// `ucMyUsageTab`.
        /// </summary>
        private static ref System.Windows.Forms.Label GetPcSinceCaptionRef(object instance, nint handle, object[] args, int[] indices) => ref ((ucMyUsageTab)instance)._capPcSince;

        /// <summary>
        /// Passing by `ref` avoids copying the `Color` struct. The result is the blue byte, 0 to
        /// 255: for `Color.FromArgb(0x11, 0x22, 0x33)` it is 0x33, which is 51.
        /// </summary>
        private static byte GetBlue(ref System.Drawing.Color color) => color.B;




        /// <summary>
        /// Adds one point carrying the given Y values and returns the new `DataPoint`, so its color
        /// or label can be set afterwards.
        /// </summary>
        private static System.Windows.Forms.DataVisualization.Charting.DataPoint AddDataPoint(System.Windows.Forms.DataVisualization.Charting.DataPointCollection points, double[] values) => points.Add(values);


        /// <summary>
        /// `Visible` reads false whenever any parent is hidden, even if the control itself was set
        /// visible.
        /// </summary>
        private static bool IsVisible(System.Windows.Forms.Control control) => control.Visible;

        private static System.Windows.Forms.FlowLayoutPanel GetYoutubeFlow(ucMyUsageTab tab) => tab.flowLayoutPanel25;

        /// <summary>
        /// When the control already belongs to another parent, `Add` moves it here and removes it
        /// from the old collection.
        /// </summary>
        private static void AddControlToCollection(System.Windows.Forms.Control.ControlCollection controls, System.Windows.Forms.Control control) => controls.Add(control);

        private static void CallHelper4() => TransliteratedFrenchWaitUntilCountOrTimeoutAsyncd();

        /// <summary>
        /// The client rectangle always starts at 0,0 and leaves out borders and scroll bars.
        /// </summary>
        private static System.Drawing.Rectangle GetClientRect(System.Windows.Forms.Control control) => control.ClientRectangle;

        /// <summary>
        /// `Clipboard.SetText` throws `ArgumentNullException` for null or empty text and needs an
        /// STA thread.
        /// </summary>
        private static void CopyToClipboard(string text) => System.Windows.Forms.Clipboard.SetText(text);





        /// <summary>
        /// Returns the `Padding` boxed as `object`, so callers must unbox it to `Padding` before
        /// assigning it.
        /// </summary>
        private static object NewPadding(int left, int top, int right, int bottom) => new System.Windows.Forms.Padding(left, top, right, bottom);

        /// <summary>
        /// Like `AddMonthsTo`, this leaves `date` unchanged and returns a new value. Fractional and
        /// negative days work: 0.5 adds 12 hours and -7 goes back a week.
        /// </summary>
        private static System.DateTime ShiftDays(ref System.DateTime date, double days) => date.AddDays(days);



    }
}
