/*
 * Static one-line wrappers that each forward to a single WinForms, chart, grid or LINQ member, or
 * read a field of the ucMyUsageTab instance passed in. Each takes its target as a parameter, and
 * none holds state of its own. The only call order they need comes from the wrapped APIs: a
 * SuspendLayout is matched by a ResumeLayout, and EndInit follows a BeginInit on the same
 * component.
 */
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Team;
using SeldeTro.UtilityFolder;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        // ── Control property helpers ──




        private static void SetCursor(Control control, Cursor cursor) => control.Cursor = cursor;

        private static void SendToBack(Control control) => control.SendToBack();











        /// <summary>
        /// Suspensions nest, so layout stays held until each suspend on this control has a matching
        /// resume.
        /// </summary>
        private static void SuspendLayout(Control control) => control.SuspendLayout();

        /// <summary>
        /// With performLayout true, any pending layout runs at once; with false it waits for the
        /// next layout request.
        /// </summary>
        private static void ResumeLayout(Control control, bool performLayout) => control.ResumeLayout(performLayout);






        /// <summary>
        /// Uses +=, so adding the same handler twice makes it run twice per key press.
        /// </summary>
        private static void AddKeyDownHandler(Control control, KeyEventHandler handler) => control.KeyDown += handler;

        private static void AddLoadHandler(UserControl control, EventHandler handler) => control.Load += handler;

        /// <summary>
        /// Setting true marks the key as consumed, so the control's default key handling skips it.
        /// </summary>
        private static void SetHandled(KeyEventArgs e, bool handled) => e.Handled = handled;



        private static void SetTabStop(RadioButton radioButton, bool tabStop) => radioButton.TabStop = tabStop;

        private static void SetAutoSizeMode(Button button, AutoSizeMode mode) => button.AutoSizeMode = mode;

        private static void SetFormattingEnabled(ListControl control, bool enabled) => control.FormattingEnabled = enabled;


        /// <summary>
        /// Ends the batch of property changes that a BeginInit on the same component started.
        /// </summary>
        private static void EndInit(ISupportInitialize component) => component.EndInit();

        // ── Layout helpers ──



        private static TableLayoutPanel CreateTableLayoutPanel() => new TableLayoutPanel();




        /// <summary>
        /// Padding is a struct, so it is returned boxed; Padding(8) sets Left, Top, Right and
        /// Bottom all to 8.
        /// </summary>
        private static object CreateBoxedPadding(int all) => new Padding(all);


        /// <summary>
        /// Both font factories build the same regular-style font; the caller owns the returned Font
        /// and must dispose it.
        /// </summary>
        private static Font CreateRegularFont(string familyName, float emSize) => new Font(familyName, emSize);

        private static Font CreateLabelFont(string familyName, float emSize) => new Font(familyName, emSize);


        private static Color HexToColor(string hex) => ColorManager.HexToColor(hex);


        private static int GetImageWidth(Image image) => image.Width;

        private static int GetImageHeight(Image image) => image.Height;

        // ── Field accessors ──


        private static MyActivityReportView GetEmailReportView(ucMyUsageTab tab) => tab._emailReportView;


        private static RadioButton GetSummaryRadioButton(ucMyUsageTab tab) => tab.rbSummary;




        private static Panel GetTabBarPanel(ucMyUsageTab tab) => tab.pnlTabBar;

        private static Label GetMultimediaTimeLabel(ucMyUsageTab tab) => tab.lblProfileMultimediaTime;



        /// <summary>
        /// Returns the same _user field as GetOwnerUser.
        /// </summary>
        private static User GetCurrentUser(ucMyUsageTab tab) => tab._user;

        private static User GetOwnerUser(ucMyUsageTab tab) => tab._user;


        /// <summary>
        /// The explicit cast throws InvalidCastException if _chromeHost holds another type; a null
        /// field comes back as null.
        /// </summary>
        private static System.Windows.Forms.Integration.ElementHost GetChromeHost(ucMyUsageTab tab) => (System.Windows.Forms.Integration.ElementHost)tab._chromeHost;


        private static bool IsPcResizeHooked(ucMyUsageTab tab) => tab._pcResizeHooked;




        private static IContainer GetComponents(ucMyUsageTab tab) => tab.components;

        // ── Loading ──
        private static Task RunLoadIpTrackingDataAsync(ucMyUsageTab tab) => tab.LoadIpTrackingDataAsync();


        // ── Chart helpers ──



        private static Legend CreateLegend() => new Legend();


        private static CustomLabel CreateCustomLabel() => new CustomLabel();

        /// <summary>
        /// Collection&lt;T&gt;.Add appends to the end and does not reject duplicates.
        /// </summary>
        private static void AddCustomLabel(Collection<CustomLabel> labels, CustomLabel label) => labels.Add(label);


        /// <summary>
        /// When true, the chart draws each point's value as text beside that point.
        /// </summary>
        private static void SetValueShownAsLabel(DataPointCustomProperties properties, bool shown) => properties.IsValueShownAsLabel = shown;

        private static void SetElementName(ChartNamedElement element, string name) => element.Name = name;

        // ── Usage statistics helpers ──

        private static void SetTotalTime(UsageStatistics statistics, int value) => statistics.TotalTime = value;


        private static void SetMultimediaTime(UsageStatistics statistics, int value) => statistics.MultimediaTime = value;




        /// <summary>
        /// The ordering is lazy, so keySelector runs only when the result is enumerated; the sort
        /// is stable, so apps with equal keys keep their source order.
        /// </summary>
        private static IOrderedEnumerable<AppUsageInSlot> OrderAppsDescending(IEnumerable<AppUsageInSlot> apps, Func<AppUsageInSlot, int> keySelector) => apps.OrderByDescending(keySelector);

        /// <summary>
        /// Takes a snapshot, so later changes to the source do not reach the returned list.
        /// </summary>
        private static List<DateTime> ToDateList(IEnumerable<DateTime> dates) => dates.ToList();


        /// <summary>
        /// The pair is passed by ref, so the struct is not copied; only Key is read.
        /// </summary>
        private static string GetKey(ref KeyValuePair<string, int> pair) => pair.Key;

        // ── Tab cell helpers ──
        private static Color GetActiveBackColor(TabCellInfo cell) => cell.ActiveBg;

        private static int GetTabIndex(TabCellInfo cell) => cell.Index;

        // ── Business data helpers ──
        private static List<Insight> GetInsightsForKid(User user, DateTime date, int count) => InsightEngine.ForKid(user, date, count);

        private static int GetIdleSeconds(SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow row) => row.idleSec;

        /// <summary>
        /// The value is null when the summary has no duration.
        /// </summary>
        private static TimeSpan? GetAppRunningSinceDuration(PcActivitySummary summary) => summary.AppRunningSinceDuration;

        private static void SetCopyOption(SfDataGrid grid, CopyOptions options) => grid.CopyOption = options;


        // ── Localization helpers ──



        private static string GetEmptyString() => string.Empty;
    }
}
