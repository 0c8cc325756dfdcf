/*
 * Static helpers for the ucMyUsageTab control each forward their arguments to one property, method
 * or constructor of WinForms controls, chart objects, Syncfusion grids, expression trees or
 * DateTime values. The Initialize...FunctionTable methods fill static arrays with function
 * pointers to such helpers, each cast to an exact signature, so the entries can be invoked by
 * position. The state-step methods take the caller's locals by ref and derive a state number from
 * one condition, such as the control's fields or an enumerator. They write it into state,
 * nextState or resumeState, and return default where they have a return type. Apart from the table
 * fields written by the initializers, the helpers keep no state of their own.
 */
using Timer = System.Windows.Forms.Timer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.Integration;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Styles;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {


        /// <summary>
        /// The cast throws InvalidCastException if _emailReportHost holds something other than an
        /// ElementHost; a null field passes through the cast as null.
        /// </summary>
        private static ElementHost GetEmailReportHost(ucMyUsageTab tab) => (ElementHost)tab._emailReportHost;


        /// <summary>
        /// Expression.Field throws ArgumentException when the field is not declared on the instance
        /// expression's type; a static field takes a null instance.
        /// </summary>
        private static MemberExpression MakeFieldAccess(Expression instance, FieldInfo field) => Expression.Field(instance, field);

        /// <summary>
        /// Calls made between BeginInit and the matching EndInit are batched, so this must be
        /// paired with EndInit on the same component.
        /// </summary>
        private static void BeginInitialization(ISupportInitialize component) => component.BeginInit();

        private static void AddSeries(Collection<Series> seriesCollection, Series series) => seriesCollection.Add(series);

        /// <summary>
        /// Any return value of CreateSHAStringFormatMask is discarded, which lets the call fit a
        /// void-returning signature.
        /// </summary>
        private static void RunCreateShaStringFormatMask() => CreateSHAStringFormatMask();


        private static void ResizeChartOf(ucMyUsageTab tab) => tab.ResizePcActivityChart();


        /// <summary>
        /// The builder is passed by ref so Start drives the caller's builder rather than a copy of
        /// the mutable struct; MoveNext runs synchronously until the first await that does not
        /// complete at once.
        /// </summary>
        private static void StartStateMachineZd(ref AsyncVoidMethodBuilder builder, ref zd stateMachine) => builder.Start(ref stateMachine);

        private static unsafe void InitializeStringFunctionTable()
        {
            // A single-entry table whose one slot must be invoked as a string-to-string function.
            StoreOperationMetadataPropertyToShortTimeString = [
                (nint)(delegate*<string, string>)(&GetAttributesSerializedStreamHeaderEnd)
            ];
        }


        private static void ApplyControlText(Control control, string text) => control.Text = text;



        private static void AddMouseLeaveHandler(Control control, EventHandler handler) => control.MouseLeave += handler;

        private static Label GetFirstActivityLabel(ucMyUsageTab tab) => tab.lblProfileFirstActivityTs;

        private static void HideInsightsOf(ucMyUsageTab tab) => tab.HideInsightsPanel();


        private static void AdvanceSystemStateEventState(ref int state, ref int nextState, ref int resumeState, Exception exception, ref object boxedValue, ref bool handled, ref CustomDbContext dbContext, ref object result, ref ParameterExpression parameter, ref List<SystemStateEvent> events, ref ContextMenuStrip contextMenu, ref ToolStripLabel menuLabel, ref List<SystemStateEvent>.Enumerator enumerator, ref SystemStateEvent currentEvent, ref DefaultInterpolatedStringHandler builder, ref string text, ref Exception caughtException, Control owner)
        {
            // A successful MoveNext gives 1 * -2 + 105 = 103, and an exhausted enumerator gives 0
            // * -2 + 105 = 105.
            int next = (enumerator.MoveNext() ? 1 : 0) * -2 + 105;
            state = next;
        }

        private static void SetLabelTextAlign(Label label, ContentAlignment alignment) => label.TextAlign = alignment;


        private static void AddDictionaryEntry(Dictionary<string, string> dictionary, string key, string value) => dictionary.Add(key, value);

        private static string SelectChartExportState(ref int state, ref int nextState, ref int resumeState, Exception exception, ref object boxedValue, ref string text, ref DefaultInterpolatedStringHandler builder, ref Bitmap bitmap, ref System.IO.MemoryStream stream, ref Exception caughtException, ucMyUsageTab owner)
        {
            int offset;
            // The chosen state depends only on whether the timeline chart exists.
            if (owner.chartActivityTimeline is not null)
            {
                offset = 0;
            }
            else
            {
                offset = 1;
            }

            // With the chart present, offset 0 gives state 70; with it null, offset 1 gives 71.
            int next = offset * 1 + 70;
            state = next;
            // The step returns null; only the written state matters to the caller.
            string result = default;
            return result;
        }



        /// <summary>
        /// Any result of getMachineNameMethod is discarded.
        /// </summary>
        private static void RunGetMachineNameMethod() => getMachineNameMethod();

        /// <summary>
        /// ShowDialog blocks until the form closes and uses owner as the dialog's parent window.
        /// </summary>
        private static DialogResult ShowFormDialog(Form form, IWin32Window owner) => form.ShowDialog(owner);


        private static void RunGetIsPropertyGetDirectoryRoot() => getIsPropertyGetDirectoryRoot();

        private static void SetLegendDocking(Legend legend, Docking docking) => legend.Docking = docking;

        private static GroupBox CreateGroupBox() => new GroupBox();


        /// <summary>
        /// The result keeps the date with the time set to midnight, and the value's Kind is
        /// preserved.
        /// </summary>
        private static DateTime GetDateOnly(ref DateTime value) => value.Date;


        private static void SetCurrentCellBackColor(CurrentCellStyleInfo style, Color color) => style.BackColor = color;

        private static void ClearLegends(Collection<Legend> legends) => legends.Clear();

        private static void ToggleVisibility(Control control, bool visible) => control.Visible = visible;

        private static void ConfigureTabCellOf(ucMyUsageTab tab, Panel cell, string text, int column) => tab.ConfigureTabCell(cell, text, column);


        private static FlowLayoutPanel GetFlowLayoutPanel12(ucMyUsageTab tab) => tab.flowLayoutPanel12;

        private static Label GetLabel11(ucMyUsageTab tab) => tab.label11;

        private static void CopySelectedRowOf(ucMyUsageTab tab) => tab.CopySelectedRowToClipboard();

        /// <summary>
        /// closure, offset, builder, boxedValue, summary and index are unused here; only the view
        /// flag picks the state.
        /// </summary>
        private static void SelectSummaryChartState(ref int state, ref int nextState, ref int resumeState, ref ya closure, ref int offset, ref DefaultInterpolatedStringHandler builder, ref object boxedValue, ucMyUsageTab owner, UsageStatistics summary, int index)
        {
            // With _isIpTrackingView true, 1 * 1 + 67 gives 68; with it false, the state is 67.
            int next = (owner._isIpTrackingView ? 1 : 0) * 1 + 67;
            state = next;
        }

        /// <summary>
        /// Its address is taken in the timer table, which requires a static method matching
        /// Timer-to-void.
        /// </summary>
        private static void StopTimer(Timer timer) => timer.Stop();

        /// <summary>
        /// Reads the same property as GetYoutubeShortsTime.
        /// </summary>
        private static int GetShortsTime(UsageStatistics statistics) => statistics.YoutubeShortsTime;

        private static unsafe void InitializePcActivityFunctionTable()
        {
            // Twelve entries; getters returning a RadioButton, Panel, Chart or SfDataGrid are
            // interleaved with Control-and-bool setters and control-only or tab-only actions. A
            // caller casting an entry back must use the signature at that position, so reordering
            // the list shifts every later index.
            FromBaseCharArraySTOREASSEMBLYFILESTATUSFLAGPRESENT = [
                (nint)(delegate*<ucMyUsageTab, RadioButton>)(&DateMarshalerGetRegisteredWellKnownClientTypes),
                (nint)(delegate*<RadioButton, bool>)(&CustomAttributeNamedArgumentVerifyHash),
                (nint)(delegate*<ucMyUsageTab, Panel>)(&INVOCATIONFLAGSNONWPFXAPIAM),
                (nint)(delegate*<Control, bool, void>)(&UnsafeNativeMethodsgetIn),
                (nint)(delegate*<ucMyUsageTab, Chart>)(&UnwindTypeCode),
                (nint)(delegate*<Control, bool, void>)(&getDependentAssemblysetFilterLevel),
                (nint)(delegate*<Control, void>)(&ExceptionArgumentHResults),
                (nint)(delegate*<ucMyUsageTab, void>)(&setGuidIidParameterIndex),
                (nint)(delegate*<ucMyUsageTab, SfDataGrid>)(&MemberFilterLongRunning),
                (nint)(delegate*<Control, bool, void>)(&IsEmptyAssemblyCultureAttribute),
                (nint)(delegate*<Control, void>)(&ObservedBlocking),
                (nint)(delegate*<ucMyUsageTab, void>)(&OpenMethodgetActivityOptions),
            ];
        }

        /// <summary>
        /// Fractional days are allowed; a result outside DateTime's range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static DateTime AddDaysTo(ref DateTime value, double days) => value.AddDays(days);



        private static void ApplyBackColor(Control control, Color color) => control.BackColor = color;


        private static DateTime GetSlotStart(ys slot) => slot.currentSlotStart;

        private static Label GetSearchValidationLabel(ucMyUsageTab tab) => tab.lblSearchValidation;

        /// <summary>
        /// Resolves a runtime handle back to its Type object.
        /// </summary>
        private static Type TypeFromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

        private static void SetGridSelectionMode(SfDataGrid grid, GridSelectionMode mode) => grid.SelectionMode = mode;

        private static void SetGridSorting(SfDataGrid grid, bool allowSorting) => grid.AllowSorting = allowSorting;



        private static int GetYoutubeShortsTime(UsageStatistics statistics) => statistics.YoutubeShortsTime;

        /// <summary>
        /// String equality compares by ordinal value; two nulls are equal, and null never equals a
        /// non-null string.
        /// </summary>
        private static bool StringsEqual(string left, string right) => left == right;

        private static void RunCertFileGetCorrespondingKind() => CertFileGetCorrespondingKind();


        /// <summary>
        /// Assigning Child replaces whatever WPF element the host displayed before.
        /// </summary>
        private static void SetHostChild(ElementHost host, System.Windows.UIElement child) => host.Child = child;


        private static Color GetTabIdleForeColor() => TabIdleFg;

        private static Button GetNextRangeButton(ucMyUsageTab tab) => tab._btnNextRange;


        /// <summary>
        /// Passing the container ties the tooltip's lifetime to it, so disposing the container
        /// disposes the tooltip.
        /// </summary>
        private static ToolTip CreateToolTip(IContainer container) => new ToolTip(container);

        /// <summary>
        /// A new WinForms Timer starts disabled and raises Tick on the UI thread once it is
        /// started.
        /// </summary>
        private static Timer CreateTimer() => new Timer();

        private static Color GetTabIdleBackColor() => TabIdleBg;

        private static Legend CreateLegend(string name) => new Legend(name);

        private static ParameterExpression MakeParameter(Type type, string name) => Expression.Parameter(type, name);

        private static void SetLabelForeColor(DataPointCustomProperties properties, Color color) => properties.LabelForeColor = color;

        private static void LocalizeUiOf(ucMyUsageTab tab) => tab.LocalizeUi();


        /// <summary>
        /// Only closure.stats and offset reach the chart; state, summary and index are ignored.
        /// </summary>
        private static void RenderSummaryChartStep(ref int state, ref int nextState, ref int resumeState, ref ya closure, ref int offset, ref DefaultInterpolatedStringHandler builder, ref object boxedValue, ucMyUsageTab owner, UsageStatistics summary, int index)
        {
            owner.ShowSummaryChart(closure.stats, offset);
            // Update paints any pending invalid region at once, and Invalidate then queues a full
            // repaint so the newly drawn summary appears.
            owner.chartActivityTimeline.Update();
            owner.chartActivityTimeline.Invalidate();
            // Setting nextState to 0 ends this step.
            nextState = 0;
        }

        private static void LayoutPcStatsOf(ucMyUsageTab tab) => tab.LayoutPcStatsHorizontally();

        private static Label FindSearchValidationLabel(ucMyUsageTab tab) => tab.lblSearchValidation;

        /// <summary>
        /// Most parameters are unused; the step finishes the tab bar's suspended layout and picks
        /// the follow-up states.
        /// </summary>
        private static void ResumeTabBarLayoutStep(ref int state, ref int nextState, ref int resumeState, Exception exception, ref List<Panel> tabCells, ref Panel[] orderedTabCells, ref int index, ref Panel cell, ref float tabBarHeight, ref int left, ref int column, ref Exception caughtException, ref DefaultInterpolatedStringHandler builder, ref object boxedValue, ucMyUsageTab owner)
        {
            // Passing true makes pending layout run immediately instead of waiting for the next
            // layout event.
            owner.tlpTabBar.ResumeLayout(true);
            // nextState 20 is the next step, while resumeState 16 records where control returns.
            nextState = 20;
            resumeState = 16;
        }

        private static void ChangeVisibility(Control control, bool visible) => control.Visible = visible;


        private static DateTime GetMondayOf(DateTime value) => MondayOf(value);


        /// <summary>
        /// The builder is read by ref so the Task comes from the same instance the state machine
        /// completes, not from a struct copy.
        /// </summary>
        private static Task<List<RawActivityData>> GetRawActivityTask(ref AsyncTaskMethodBuilder<List<RawActivityData>> builder) => builder.Task;


        /// <summary>
        /// Invoke blocks until the action has run on the control's UI thread and throws if the
        /// control's handle has not been created.
        /// </summary>
        private static void InvokeOn(Control control, Action action) => control.Invoke(action);

        private static Label GetLabel14(ucMyUsageTab tab) => tab.label14;

        private static void RebuildInsightCardsOf(ucMyUsageTab tab) => tab.RebuildInsightCards();

        private static void ClearChartAreas(Collection<ChartArea> chartAreas) => chartAreas.Clear();

        private static void SetToolTipText(ToolTip toolTip, Control control, string text) => toolTip.SetToolTip(control, text);


        private static unsafe void InitializeTabBarFunctionTable()
        {
            // Thirteen entries; they include HideInsightsPanelOf, and the last one returns a Task
            // that a caller can await. As with the other tables, the position of each entry fixes
            // the signature a caller must use.
            LinkedSlotGetBaseException = [
                (nint)(delegate*<ucMyUsageTab, TableLayoutPanel>)(&SyncRootGetBuffer),
                (nint)(delegate*<Control, bool, void>)(&OutputBlockSizesetObjectMode),
                (nint)(delegate*<ucMyUsageTab, Chart>)(&DYNgetAddressKind),
                (nint)(delegate*<Control, bool, void>)(&SetVisibility),
                (nint)(delegate*<Control, void>)(&AllFlagsGetInteropTypeFromXmlElement),
                (nint)(delegate*<ucMyUsageTab, void>)(&RevokeObjectParamEnabledForETW),
                (nint)(delegate*<ucMyUsageTab, void>)(&HideInsightsPanelOf),
                (nint)(delegate*<ucMyUsageTab, void>)(&TargetExceptionUCOMIConnectionPoint),
                (nint)(delegate*<ucMyUsageTab, SfDataGrid>)(&GetAbbreviatedDayNameEnumerateFileSystemInfos),
                (nint)(delegate*<Control, bool, void>)(&AuthenticationInstantDevPathValue),
                (nint)(delegate*<Control, void>)(&ContextLevelActivatorGenericMethodInfo),
                (nint)(delegate*<Control, void>)(&FromSerializedStringResolveString),
                (nint)(delegate*<ucMyUsageTab, Task>)(&ASSEMBLYFLAGSSafeCspKeyHandle),
            ];
        }

        /// <summary>
        /// Produces the same expression as MakeFieldAccess.
        /// </summary>
        private static MemberExpression MakeFieldExpression(Expression instance, FieldInfo field) => Expression.Field(instance, field);

        private static void HideInsightsPanelOf(ucMyUsageTab tab) => tab.HideInsightsPanel();


        /// <summary>
        /// A present since value gives 1 * 1 + 133 = 134; a null one gives 133. The duration
        /// argument does not affect the state.
        /// </summary>
        private static string SelectDurationTextState(ref int state, ref int nextState, ref int resumeState, ref object boxedValue, ref DefaultInterpolatedStringHandler builder, ref TimeSpan? duration, ref DateTime? since)
        {
            int next = (since.HasValue ? 1 : 0) * 1 + 133;
            state = next;
            // The returned string is null; the caller reads the state instead.
            string result = default;
            return result;
        }

        private static Color GetActiveBackColor(TabStyle style) => style.ActiveBg;

        private static unsafe void InitializeSummaryFunctionTable()
        {
            // Sixteen entries: getters for the panel and labels, readers of a PcActivitySummary
            // returning nullable or plain spans, times and doubles, and formatters combining such
            // values into strings. One Control-and-string entry applies text to a control. Callers
            // must invoke each slot with exactly the signature it was cast to.
            MyComputerISO = [
                (nint)(delegate*<ucMyUsageTab, Panel>)(&LatinEncodingsetInputEncoding),
                (nint)(delegate*<ucMyUsageTab, Label>)(&RemoteShutdownEventWrittenEventArgs),
                (nint)(delegate*<PcActivitySummary, TimeSpan?>)(&RegisterProviderIsDigit),
                (nint)(delegate*<PcActivitySummary, DateTime?>)(&GenerateReferenceKeyAccessControlModification),
                (nint)(delegate*<TimeSpan?, DateTime?, string>)(&getDateEndgetNamespaceName),
                (nint)(delegate*<Control, string, void>)(&CLRSurrogateEntryFieldIdCMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGOPTIONAL),
                (nint)(delegate*<ucMyUsageTab, Label>)(&DynamicBaseGreaterThan),
                (nint)(delegate*<PcActivitySummary, TimeSpan?>)(&GetEraNameStringExpressionSet),
                (nint)(delegate*<PcActivitySummary, DateTime?>)(&TickCountDisallowApplicationBaseProbing),
                (nint)(delegate*<ucMyUsageTab, Label>)(&StoreTransactionOperationAsBool),
                (nint)(delegate*<PcActivitySummary, TimeSpan>)(&IsSubsetOfTypeBinaryWriter),
                (nint)(delegate*<PcActivitySummary, double>)(&GetNamedDataSlotGetSerialNumberString),
                (nint)(delegate*<TimeSpan, double, string>)(&getSignPaths),
                (nint)(delegate*<ucMyUsageTab, Label>)(&AddFieldClassInterfaceAttribute),
                (nint)(delegate*<PcActivitySummary, TimeSpan>)(&getDescriptionDataDetermineApplicationTrust),
                (nint)(delegate*<PcActivitySummary, double>)(&DenyOnlyPrimarySidVARFLAGFREADONLY),
            ];
        }



        /// <summary>
        /// Bounds sets location and size together, so the control is laid out once instead of
        /// twice.
        /// </summary>
        private static void ApplyBounds(Control control, Rectangle bounds) => control.Bounds = bounds;


        private static DateTime TruncateToDate(ref DateTime value) => value.Date;


        /// <summary>
        /// The result is negative when start is later than end.
        /// </summary>
        private static TimeSpan Elapsed(DateTime end, DateTime start) => end - start;


        /// <summary>
        /// Sets the dash style of the charting Grid's lines, which the full type name selects.
        /// </summary>
        private static void SetGridLineDashStyle(System.Windows.Forms.DataVisualization.Charting.Grid grid, ChartDashStyle dashStyle) => grid.LineDashStyle = dashStyle;

        private static void ResetChartAreas(Collection<ChartArea> chartAreas) => chartAreas.Clear();

        private static ConstantExpression MakeConstant(object value, Type type) => Expression.Constant(value, type);

        private static ComboBox CreateComboBox() => new ComboBox();

        private static void RunBrfalsewIDLFlags() => BrfalsewIDLFlags();

        private static TableLayoutControlCollection GetTableLayoutControls(TableLayoutPanel panel) => panel.Controls;




        private static unsafe void InitializeTimerFunctionTable()
        {
            // Three entries: a getter returning the tab's Timer, the StopTimer helper, and a
            // Component action.
            CustomErrorsModeGREGORIAN = [
                (nint)(delegate*<ucMyUsageTab, Timer>)(&COMServerConfiguredGuidBias),
                (nint)(delegate*<Timer, void>)(&StopTimer),
                (nint)(delegate*<Component, void>)(&GenerateAssemblyEvidenceBrowserStop),
            ];
        }



        private static unsafe void InitializePanelFunctionTable()
        {
            // Two entries: a getter returning a Panel of the tab and a Control-and-bool setter.
            InterfaceMethodsMRMWrapperDictionary = [
                (nint)(delegate*<ucMyUsageTab, Panel>)(&FreeBSTRMapType),
                (nint)(delegate*<Control, bool, void>)(&DeltaCodePageHeader),
            ];
        }

        /// <summary>
        /// Minutes may be fractional; a result outside DateTime's range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static DateTime AddMinutesTo(ref DateTime value, double minutes) => value.AddMinutes(minutes);

        /// <summary>
        /// The comparison uses ticks only, so two values with different Kind can compare as equal
        /// or ordered without any conversion.
        /// </summary>
        private static bool IsAfter(DateTime value, DateTime other) => value > other;

        /// <summary>
        /// Forces the control's layout logic to run now.
        /// </summary>
        private static void RelayoutControl(Control control) => control.PerformLayout();




        /// <summary>
        /// A value outside the picker's MinDate and MaxDate throws ArgumentOutOfRangeException.
        /// </summary>
        private static void SetPickerValue(DateTimePicker picker, DateTime value) => picker.Value = value;

        private static void PaintBackColor(Control control, Color color) => control.BackColor = color;

        /// <summary>
        /// Passing by ref lets Start drive the caller's own builder and state machine rather than
        /// copies.
        /// </summary>
        private static void StartStateMachineZj(ref AsyncVoidMethodBuilder builder, ref zj stateMachine) => builder.Start(ref stateMachine);

        /// <summary>
        /// Each call returns a fresh builder whose Task is not yet completed.
        /// </summary>
        private static AsyncTaskMethodBuilder CreateAsyncTaskBuilder() => AsyncTaskMethodBuilder.Create();

        /// <summary>
        /// Adds the series to the same collection type as AddSeries.
        /// </summary>
        private static void AppendSeries(Collection<Series> seriesCollection, Series series) => seriesCollection.Add(series);
    }
}
