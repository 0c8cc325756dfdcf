/*
 * Collects one-line static forwarders on the usage tab control. Each takes its target as an
 * explicit argument and does one thing: reads a member, assigns a property, or makes a single
 * framework, Syncfusion, NLog, LINQ or reflection call. None of them keeps state, so the order of
 * calls is set entirely by the callers. Several pairs do the same operation under different names:
 * the tooltip setters, the invalidators, the size setters, the wrap setters, the error loggers and
 * the handle resolvers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NLog;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Styles;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;


namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        /// <summary>
        /// Returns the control's live child collection, so adding or removing through it changes
        /// the control's children at once.
        /// </summary>
        private static System.Windows.Forms.Control.ControlCollection GetControlsOf(System.Windows.Forms.Control a) => a.Controls;
        private static void InvokeApplyHiddenSubTabs(ucMyUsageTab a) => a.ApplyHiddenSubTabs();
        private static System.Drawing.Bitmap GetAudioVideoImage() => SeldeTro.Properties.Resources.audiovideo;
        private static System.Windows.Forms.Label GetLabel2(ucMyUsageTab a) => a.label2;
        /// <summary>
        /// The single-argument GetMethodFromHandle has no declaring type handle, so it throws
        /// ArgumentException for a method declared on a generic type.
        /// </summary>
        private static System.Reflection.MethodBase ResolveMethod(System.RuntimeMethodHandle a) => System.Reflection.MethodBase.GetMethodFromHandle(a);
        /// <summary>
        /// Returns a reference to the field, not its value, so a caller can assign through it and
        /// replace the label on the instance. The first argument is cast to ucMyUsageTab, which
        /// throws InvalidCastException for any other type. The other three arguments are not used.
        /// </summary>
        private static ref System.Windows.Forms.Label RefCapTotalTracking(object a, nint b, object[] c, int[] d) {
            return ref ((ucMyUsageTab)a)._capTotalTracking;
        }
        private static System.Drawing.Color GetPresetOffFg() => PresetOffFg;
        /// <summary>
        /// The builder is a mutable struct and its Task is created on first access, so it is taken
        /// by ref to read the original builder's task rather than one on a copy.
        /// </summary>
        private static System.Threading.Tasks.Task<string> GetBuilderTask(ref System.Runtime.CompilerServices.AsyncTaskMethodBuilder<string> a) => a.Task;
        /// <summary>
        /// When d is null the operator is resolved from the operand types. c is liftToNull: with
        /// nullable operands and c true, a null operand yields a null bool? instead of false.
        /// </summary>
        private static System.Linq.Expressions.BinaryExpression GreaterThanOrEqualExpression(System.Linq.Expressions.Expression a, System.Linq.Expressions.Expression b, bool c, System.Reflection.MethodInfo d) => System.Linq.Expressions.Expression.GreaterThanOrEqual(a, b, c, d);
        private static void SetControlToolTip(System.Windows.Forms.ToolTip a, System.Windows.Forms.Control b, string c) => a.SetToolTip(b, c);
        private static void InvalidateControl(System.Windows.Forms.Control a) => a.Invalidate();
        private static void InvokeBuildRangeStepper(ucMyUsageTab a) => a.BuildRangeStepper();
        private static void SetCellBackColor(Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo a, System.Drawing.Color b) => a.BackColor = b;
        private static void SetWrapContents(System.Windows.Forms.FlowLayoutPanel a, bool b) => a.WrapContents = b;
        private static System.Drawing.Rectangle GetClientRectangle(System.Windows.Forms.Control a) => a.ClientRectangle;
        private static int GetRunningAppId(SeldeTro.BusinessLogic.NewRunningApp a) => a.Id;
        private static System.Windows.Forms.Label GetProfileIdleTimeLabel(ucMyUsageTab a) => a.lblProfileIdleTime;
        private static System.Collections.Generic.Dictionary<string, string> CreateStringDictionary() => new System.Collections.Generic.Dictionary<string, string>();
        private static System.Drawing.Size GetControlClientSize(System.Windows.Forms.Control a) => a.ClientSize;
        /// <summary>
        /// Passing true runs any pending layout immediately; false leaves it for the next layout
        /// pass.
        /// </summary>
        private static void ResumeControlLayout(System.Windows.Forms.Control a, bool b) => a.ResumeLayout(b);
        private static System.Windows.Forms.FlowLayoutPanel GetFlowLayoutPanel29(ucMyUsageTab a) => a.flowLayoutPanel29;
        /// <summary>
        /// TableLayoutControlCollection.Add takes the column before the row, so c is the column and
        /// d the row.
        /// </summary>
        private static void AddToTableCell(System.Windows.Forms.TableLayoutControlCollection a, System.Windows.Forms.Control b, int c, int d) => a.Add(b, c, d);
        private static void CallJitImmediateHelper() => RuntimeCompatibilityAttributeJitImmediate();
        /// <summary>
        /// b is null for static methods, and any exception thrown by the target arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        private static object InvokeMethod(System.Reflection.MethodBase a, object b, object[] c) => a.Invoke(b, c);
        private static System.Drawing.Color GetPresetOnBg() => PresetOnBg;
        private static void CallDataSourceHelper() => DomainSpecificRemotingDataSourceValid();
        /// <summary>
        /// GroupBy is deferred and emits groups in the order each key first appears, e.g. keys 3,
        /// 1, 3 give groups 3 then 1.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<System.Linq.IGrouping<int, ucMyUsageTab.RawActivityData>> GroupActivityBy(System.Collections.Generic.IEnumerable<ucMyUsageTab.RawActivityData> a, System.Func<ucMyUsageTab.RawActivityData, int> b) => System.Linq.Enumerable.GroupBy<ucMyUsageTab.RawActivityData, int>(a, b);
        /// <summary>
        /// Max over an empty sequence of non-nullable DateTime throws InvalidOperationException, so
        /// callers need at least one date.
        /// </summary>
        private static System.DateTime MaxDate(System.Collections.Generic.IEnumerable<System.DateTime> a) => System.Linq.Enumerable.Max<System.DateTime>(a);
        /// <summary>
        /// a is passed by ref but left unchanged, because AddSeconds returns a new value. A result
        /// outside the DateTime range throws ArgumentOutOfRangeException.
        /// </summary>
        private static System.DateTime AddSecondsTo(ref System.DateTime a, double b) => a.AddSeconds(b);
        /// <summary>
        /// Alpha is fixed at 255, and each component must be between 0 and 255 or ArgumentException
        /// is thrown, e.g. (0, 128, 255) is valid.
        /// </summary>
        private static System.Drawing.Color ColorFromRgb(int a, int b, int c) => System.Drawing.Color.FromArgb(a, b, c);
        private static System.Drawing.Color GetTransparentColor() => System.Drawing.Color.Transparent;
        private static void LogError(NLog.Logger a, string b) => a.Error(b);
        private static void CallOverflowHelper() => CLRSurrogateRuntimeVersionOverflowException();
        private static void SetAnchor(System.Windows.Forms.Control a, System.Windows.Forms.AnchorStyles b) => a.Anchor = b;
        private static void CallBindHelper() => RequireDashesBindReferenceToAssemblyIdentity();
        private static int MinOf(int a, int b) => System.Math.Min(a, b);
        private static void RepaintControl(System.Windows.Forms.Control a) => a.Invalidate();
        private static void SetAutoScaleMode(System.Windows.Forms.ContainerControl a, System.Windows.Forms.AutoScaleMode b) => a.AutoScaleMode = b;
        /// <summary>
        /// Materializing the sequence once means later loops over the list do not run the source
        /// query again.
        /// </summary>
        private static System.Collections.Generic.List<ucMyUsageTab.RawActivityData> ToActivityList(System.Collections.Generic.IEnumerable<ucMyUsageTab.RawActivityData> a) => System.Linq.Enumerable.ToList<ucMyUsageTab.RawActivityData>(a);
        private static System.Windows.Forms.RadioButton GetSystemTimelineRadio(ucMyUsageTab a) => a.rbSystemTimeline;
        private static System.Windows.Forms.Label GetProfileLastActivityLabel(ucMyUsageTab a) => a.lblProfileLastActivityTs;
        private static string GetExceptionMessage(System.Exception a) => a.Message;
        private static void WriteErrorLog(NLog.Logger a, string b) => a.Error(b);
        private static void SetBorderStyle(System.Windows.Forms.Panel a, System.Windows.Forms.BorderStyle b) => a.BorderStyle = b;
        /// <summary>
        /// The Point struct is boxed, so the caller receives a copy and must unbox it to use it.
        /// </summary>
        private static object CreatePoint(int a, int b) => new System.Drawing.Point(a, b);
        private static void SetMargin(System.Windows.Forms.Control a, System.Windows.Forms.Padding b) => a.Margin = b;
        private static void ApplyToolTip(System.Windows.Forms.ToolTip a, System.Windows.Forms.Control b, string c) => a.SetToolTip(b, c);
        private static void ResizeControl(System.Windows.Forms.Control a, System.Drawing.Size b) => a.Size = b;
        private static void SetGridBorderColor(Syncfusion.WinForms.DataGrid.Styles.DataGridStyle a, System.Drawing.Color b) => a.BorderColor = b;
        private static void SetCustomLabelText(System.Windows.Forms.DataVisualization.Charting.CustomLabel a, string b) => a.Text = b;
        private static void SetFlowWrap(System.Windows.Forms.FlowLayoutPanel a, bool b) => a.WrapContents = b;
        private static void ApplyControlSize(System.Windows.Forms.Control a, System.Drawing.Size b) => a.Size = b;
        private static void SetGridFontSize(Syncfusion.WinForms.DataGrid.Styles.GridFontInfo a, float b) => a.Size = b;
        /// <summary>
        /// Only builds a query. The projection runs when the result is enumerated, and the query
        /// provider translates the expression then.
        /// </summary>
        private static System.Linq.IQueryable<ucMyUsageTab.IpTrackingDisplay> ProjectIpLogs(System.Linq.IQueryable<SeldeTro.BusinessLogic.IpTrackingLogs> a, System.Linq.Expressions.Expression<System.Func<SeldeTro.BusinessLogic.IpTrackingLogs, ucMyUsageTab.IpTrackingDisplay>> b) => System.Linq.Queryable.Select<SeldeTro.BusinessLogic.IpTrackingLogs, ucMyUsageTab.IpTrackingDisplay>(a, b);
        private static System.Windows.Forms.Panel GetSummaryTab(ucMyUsageTab a) => a.tabSummary;
        private static void SetPointColor(System.Windows.Forms.DataVisualization.Charting.DataPointCustomProperties a, System.Drawing.Color b) => a.Color = b;
        private static void SetColumnMinimumWidth(Syncfusion.WinForms.DataGrid.GridColumnBase a, double b) => a.MinimumWidth = b;
        private static System.Reflection.MethodBase ResolveMethodBase(System.RuntimeMethodHandle a) => System.Reflection.MethodBase.GetMethodFromHandle(a);
        /// <summary>
        /// Passes the integer to FormatVerboseMmSs unchanged and returns whatever string it
        /// produces.
        /// </summary>
        private static string FormatMinutesSeconds(int a) => FormatVerboseMmSs(a);
    }
}
