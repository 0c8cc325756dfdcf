/*
 * Thin static helpers that each forward one step to a private member of ucMyUsageTab, to a
 * WinForms control or chart property, to the L localization lookup or to a System.Linq.Expressions
 * factory. None of them keeps state of its own: every read or write goes straight to the tab
 * instance, control or value passed in. They impose no call order, but callers must pass a live
 * tab or control, because each one dereferences its argument without a null check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Syncfusion.WinForms.DataGrid;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Properties;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {

        private static Label GetTotalTrackingCaption(ucMyUsageTab tab) => tab._capTotalTracking;

        private static Bitmap GetYoutubeImage() => Resources.youtube;

        private static Color GetTabBottomBorderColor() => TabBottomBorder;


        private static RadioButton GetTimelineRadioButton(ucMyUsageTab tab) => tab.rbTimeline;

        private static CustomLabelsCollection GetCustomLabels(Axis axis) => axis.CustomLabels;

        private static PictureBox GetPictureBox10(ucMyUsageTab tab) => tab.pictureBox10;




        private static Color GetIdleElapsedColor() => IdleElapsedColor;


        private static ComboBox GetTimeSlotCombo(ucMyUsageTab tab) => tab.cmbTimeSlot;

        private static void CallShowBusyOverlay(ucMyUsageTab tab) => tab.ShowBusyOverlay();

        private static Label GetLabel9(ucMyUsageTab tab) => tab.label9;

        private static void ClearControls(Control.ControlCollection controls) => controls.Clear();


        /// <summary>
        /// Returns a reference to the tab's _capAppSince field rather than its current value, so a
        /// caller can assign a new Label into the field through the ref. Only the tab argument is
        /// used. The cast throws InvalidCastException if the object is not a ucMyUsageTab.
        /// </summary>
        private static ref Label GetAppSinceCaptionRef(object tab, nint handle, object[] args, int[] indices)
        {
            return ref ((ucMyUsageTab)tab)._capAppSince;
        }

        /// <summary>
        /// The date is taken by ref so the struct is not copied. It is only read, never changed.
        /// </summary>
        private static DayOfWeek GetDayOfWeek(ref DateTime date) => date.DayOfWeek;

        private static void ApplySize(Control control, Size size) => control.Size = size;

        private static Button GetDetailedTimelineButton(ucMyUsageTab tab) => tab.btnDetailedTimeline;



        /// <summary>
        /// When liftToNull is true and both operands are nullable, the comparison yields bool?
        /// instead of bool. A null method selects the type's built-in operator.
        /// </summary>
        private static BinaryExpression BuildGreaterThanOrEqual(Expression left, Expression right, bool liftToNull, MethodInfo method) => Expression.GreaterThanOrEqual(left, right, liftToNull, method);


        private static void SetColumnCount(TableLayoutPanel panel, int count) => panel.ColumnCount = count;


        /// <summary>
        /// Reads the same cmbTimeSlot field as GetTimeSlotCombo.
        /// </summary>
        private static ComboBox GetTimeSlotComboBox(ucMyUsageTab tab) => tab.cmbTimeSlot;

        private static string LocalizeCaption(string key) => L.Get(key);

        private static void CallCopyCellValueToClipboard(ucMyUsageTab tab) => tab.CopyCellValueToClipboard();


        /// <summary>
        /// The start is inclusive: a value equal to start returns true. DateTime comparison uses
        /// ticks only and ignores Kind.
        /// </summary>
        private static bool IsOnOrAfter(DateTime value, DateTime start) => value >= start;


        private static string LocalizeFormat(string key, object[] args) => L.Get(key, args);

        private static void SetUseVisualStyleBackColor(ButtonBase button, bool value) => button.UseVisualStyleBackColor = value;

        private static void CallLocalizePcActivityStats(ucMyUsageTab tab) => tab.LocalizePcActivityStats();



        private static object GetControlTag(Control control) => control.Tag;


        /// <summary>
        /// Returns the same Tag that GetControlTag returns.
        /// </summary>
        private static object GetTag(Control control) => control.Tag;

        private static int GetUserId(User user) => user.Id;

        private static Label GetProfilePcActiveTimeLabel(ucMyUsageTab tab) => tab.lblProfilePcActiveTime;

        private static int GetHeight(ref Size size) => size.Height;

        private static void CallLocalizeTabCells(ucMyUsageTab tab) => tab.LocalizeTabCells();




        /// <summary>
        /// Returns null when the sequence is empty, so callers must check for it.
        /// </summary>
        private static TableLayoutPanel FirstTableLayoutPanel(IEnumerable<TableLayoutPanel> panels) => panels.FirstOrDefault();

        private static void SetLastActivity(UsageStatistics statistics, DateTime lastActivity) => statistics.LastActivity = lastActivity;



        private static string LocalizeLabel(string key) => L.Get(key);

        private static void CallStepRange(ucMyUsageTab tab, int step) => tab.StepRange(step);

        private static string FormatSeconds(int seconds) => UtilityCl.ConvertSecondsToReadableTime(seconds);

        private static void SetControlPadding(Control control, Padding padding) => control.Padding = padding;

        private static void ApplyPadding(Control control, Padding padding) => control.Padding = padding;


        /// <summary>
        /// The parameterless overload also performs any layout that was deferred while layout was
        /// suspended.
        /// </summary>
        private static void ResumeControlLayout(Control control) => control.ResumeLayout();

        private static MemberExpression BuildPropertyAccess(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);


        private static Color GetHoverBackColor(TabStyle style) => style.HoverBg;


        /// <summary>
        /// Returns -1 when nothing is selected.
        /// </summary>
        private static int GetSelectedIndex(ListControl control) => control.SelectedIndex;

        /// <summary>
        /// Together with FromPosition, this sets the axis span the custom label covers, for example
        /// 0.5 to 1.5 centred on point 1.
        /// </summary>
        private static void SetToPosition(CustomLabel label, double position) => label.ToPosition = position;


        private static MemberInitExpression BuildMemberInit(NewExpression newExpression, MemberBinding[] bindings) => Expression.MemberInit(newExpression, bindings);




        private static Label GetLabel21(ucMyUsageTab tab) => tab.label21;

        private static Label GetTotalPcOnCaption(ucMyUsageTab tab) => tab._capTotalPcOn;



        /// <summary>
        /// The Size is returned boxed as object, so callers must unbox it to Size before using it.
        /// </summary>
        private static object CreateSize(int width, int height) => new Size(width, height);

        private static void AssignPadding(Control control, Padding padding) => control.Padding = padding;

        private static Panel GetBusyOverlay(ucMyUsageTab tab) => tab._busyOverlay;



        private static void CallShowSummaryChart(ucMyUsageTab tab) => tab.ShowSummaryChart();

        private static void CallHostWpfChromeStrip(ucMyUsageTab tab) => tab.HostWpfChromeStrip();

        private static void SetGroupBoxTabStop(GroupBox groupBox, bool tabStop) => groupBox.TabStop = tabStop;

        /// <summary>
        /// Reads the red channel, 0 to 255, without copying the Color.
        /// </summary>
        private static byte GetRed(ref Color color) => color.R;

        private static Color GetInsightsBackColor() => INSIGHTS_BG;

        private static string LocalizeHeader(string key) => L.Get(key);

        /// <summary>
        /// A Local-kind date comes back unchanged. An Unspecified-kind date is treated as UTC, so
        /// with a +2 hour offset, 10:00 becomes 12:00.
        /// </summary>
        private static DateTime ToLocal(ref DateTime date) => date.ToLocalTime();


        /// <summary>
        /// Each call adds another subscription, so calling it twice with the same handler makes it
        /// run twice on every paint.
        /// </summary>
        private static void AddPaintHandler(Control control, PaintEventHandler handler) => control.Paint += handler;

        private static void ToggleVisible(Control control, bool visible) => control.Visible = visible;

        private static void SetPictureBoxTabStop(PictureBox pictureBox, bool tabStop) => pictureBox.TabStop = tabStop;

        private static RadioButton GetIpTrackingRadioButton(ucMyUsageTab tab) => tab.rbIpTracking;

        private static Panel GetSearchPanel(ucMyUsageTab tab) => tab.pnlSearch;
    }
}
