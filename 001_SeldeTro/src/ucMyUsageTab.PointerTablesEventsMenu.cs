/*
 * Holds single steps of state-driven routines for the usage tab, one-line static wrappers, and
 * tables of function pointers. Each step method gets the routine's locals by ref and writes the
 * next state or block number into ref ints, which the caller then reads to choose what runs next.
 * The three menu steps set nextState 4 and nextBlock 130, the enumerator step picks 123 or 125,
 * and the snapshot step picks 77 or 78. The wrappers expose controls, property setters, factories,
 * LINQ expression builders and instance methods as static calls. The Initialize*CallTable methods
 * fill static nint arrays with addresses of static methods, and a slot holds an address only after
 * its initializer has run.
 */
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.Integration;
using Microsoft.EntityFrameworkCore;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Interactivity;
using SeldeTro.BusinessLogic;
using SeldeTro.UtilityFolder;
using Timer = System.Windows.Forms.Timer;

namespace SeldeTro
{
    /// <summary>
    /// "My Usage" tab – focused view of the currently logged-in user's usage.
    /// </summary>
    public partial class ucMyUsageTab : UserControl
    {
        // ── System events menu steps ─────────────────────────────────────

        private static void CompleteSystemEventsMenuStep(ref int state, ref int nextState, ref int nextBlock, Exception? pendingError,
            ref ym closure, ref object sender, ref object args, ref bool handled, ref CustomDbContext db,
            ref ParameterExpression parameter, ref List<SystemStateEvent> events, ref ContextMenuStrip menu,
            ref ToolStripLabel itemLabel, ref List<SystemStateEvent>.Enumerator enumerator, ref SystemStateEvent current,
            ref DefaultInterpolatedStringHandler text, ref string caption, ref Exception error, Control anchor)
        {
            // Ends the menu routine without reading or changing any of its locals. It writes the
            // same 4/130 pair as the show and skip steps, so all three paths rejoin at one place.
            nextState = 4;
            nextBlock = 130;
        }

        /// <summary>
        /// Both menu and anchor must be non-null. The point is in the anchor's own client
        /// coordinates, so an anchor 24 pixels tall places the menu's top-left corner at (0, 24)
        /// inside it, just past its bottom edge.
        /// </summary>
        private static void ShowSystemEventsMenu(ref int state, ref int nextState, ref int nextBlock, Exception? pendingError,
            ref ym closure, ref object sender, ref object args, ref bool handled, ref CustomDbContext db,
            ref ParameterExpression parameter, ref List<SystemStateEvent> events, ref ContextMenuStrip menu,
            ref ToolStripLabel itemLabel, ref List<SystemStateEvent>.Enumerator enumerator, ref SystemStateEvent current,
            ref DefaultInterpolatedStringHandler text, ref string caption, ref Exception error, Control anchor)
        {
            // Drop the menu directly below the anchor control.
            menu.Show(anchor, new Point(0, anchor.Height));
            // Same exit pair as the complete and skip steps, so showing the menu does not change
            // where the routine continues.
            nextState = 4;
            nextBlock = 130;
        }

        /// <summary>
        /// Taken when the menu is not to be shown. Its body matches CompleteSystemEventsMenuStep,
        /// so the only difference between the two is which path the caller chose.
        /// </summary>
        private static void SkipSystemEventsMenuStep(ref int state, ref int nextState, ref int nextBlock, Exception? pendingError,
            ref ym closure, ref object sender, ref object args, ref bool handled, ref CustomDbContext db,
            ref ParameterExpression parameter, ref List<SystemStateEvent> events, ref ContextMenuStrip menu,
            ref ToolStripLabel itemLabel, ref List<SystemStateEvent>.Enumerator enumerator, ref SystemStateEvent current,
            ref DefaultInterpolatedStringHandler text, ref string caption, ref Exception error, Control anchor)
        {
            nextState = 4;
            nextBlock = 130;
        }

        /// <summary>
        /// The enumerator is a struct and is passed by ref so that MoveNext advances the caller's
        /// copy. Passed by value, each call would advance a throwaway copy and the caller would
        /// never progress through the list.
        /// </summary>
        private static void AdvanceSystemEventsStep(ref int state, ref int nextState, ref int nextBlock, Exception? pendingError,
            ref ym closure, ref object sender, ref object args, ref bool handled, ref CustomDbContext db,
            ref ParameterExpression parameter, ref List<SystemStateEvent> events, ref ContextMenuStrip menu,
            ref ToolStripLabel itemLabel, ref List<SystemStateEvent>.Enumerator enumerator, ref SystemStateEvent current,
            ref DefaultInterpolatedStringHandler text, ref string caption, ref Exception error, Control anchor)
        {
            // True goes to state 123, where the caller reads enumerator.Current, and false goes to
            // 125 once the list is exhausted. An empty list reaches 125 on the first call.
            // List<T>.Enumerator throws InvalidOperationException here if the list was changed
            // since enumeration began.
            state = enumerator.MoveNext() ? 123 : 125;
        }

        /// <summary>
        /// Takes the panel-layout locals and the owner but uses none of them.
        /// </summary>
        private static void LayoutPanelsStep(ref int state, ref int nextState, ref int nextBlock, Exception? pendingError,
            ref List<Panel> panels, ref Panel[] panelArray, ref int index, ref Panel panel, ref float scale,
            ref int width, ref int height, ref Exception error, ref DefaultInterpolatedStringHandler text,
            ref object result, ucMyUsageTab owner)
        {
            // Only nextState is written, and state and nextBlock keep the values the caller passed
            // in.
            nextState = 17;
        }

        /// <summary>
        /// The caller must allocate the bitmap first, because its size sets the capture area. The
        /// method always returns null, and its real outcome is the state it writes.
        /// </summary>
        private static string? CaptureChartSnapshotStep(ref int state, ref int nextState, ref int nextBlock, Exception? pendingError,
            ref object result, ref string message, ref DefaultInterpolatedStringHandler text, ref Bitmap bitmap,
            ref MemoryStream stream, ref Exception error, ucMyUsageTab owner)
        {
            // DrawToBitmap draws the chart from its own top-left corner into the given rectangle.
            // An 800 by 400 bitmap gets the rectangle (0, 0, 800, 400), so the whole bitmap is
            // covered.
            owner.chartActivityTimeline.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            // A blank image sends the routine to state 77 and any other image to 78, so the caller
            // can treat an empty render differently from a usable snapshot.
            state = owner.IsBitmapBlank(bitmap) ? 77 : 78;
            return null;
        }

        /// <summary>
        /// The stats and value parameters are not read here, and the work runs through the
        /// closure's UpdateProfile method.
        /// </summary>
        private static void InvokeStatsUpdateStep(ref int state, ref int nextState, ref int nextBlock, ref ya closure,
            ref int index, ref DefaultInterpolatedStringHandler text, ref object result, ucMyUsageTab owner,
            UsageStatistics stats, int value)
        {
            // Control.Invoke runs the delegate on the thread that owns the owner's window handle
            // and waits for it to return, so this step can be reached from a worker thread. It
            // throws if the handle has not been created.
            owner.Invoke(new Action(closure.UpdateProfile));
            // Sets nextState to 0 after the update has finished on the UI thread.
            nextState = 0;
        }

        // ── Control accessors ────────────────────────────────────────────

        private static Label GetLabel17(ucMyUsageTab owner) => owner.label17;
        /// <summary>
        /// Returns the same field as GetLabel17.
        /// </summary>
        private static Label FetchLabel17(ucMyUsageTab owner) => owner.label17;
        private static FlowLayoutPanel GetFlowLayoutPanel13(ucMyUsageTab owner) => owner.flowLayoutPanel13;
        private static FlowLayoutPanel GetInsightsPanel(ucMyUsageTab owner) => owner._pnlInsights;
        private static Label GetInsightsHeader(ucMyUsageTab owner) => owner._lblInsightsHeader;
        private static Button GetPresetWeekButton(ucMyUsageTab owner) => owner._btnPresetWeek;
        private static Panel GetIpTrackingTab(ucMyUsageTab owner) => owner.tabIpTracking;
        private static Chart GetChart(ucMyUsageTab owner) => owner.chartActivityTimeline;
        /// <summary>
        /// DateTime is a value type, so the caller gets its own copy of dtEnd, and changing it does
        /// not touch the field.
        /// </summary>
        private static DateTime GetEndDate(ucMyUsageTab owner) => owner.dtEnd;

        // ── Colours and settings ─────────────────────────────────────────

        private static Color GetStepperBorder() => StepperBorder;

        // ── Control helpers ──────────────────────────────────────────────

        private static void SetControlMargin(Control control, Padding margin) => control.Margin = margin;
        /// <summary>
        /// Setting Visible to true on a control whose parent is hidden still leaves the control's
        /// Visible reading false until the parent is shown.
        /// </summary>
        private static void ShowOrHide(Control control, bool visible) => control.Visible = visible;
        private static void SetControlForeColor(Control control, Color color) => control.ForeColor = color;
        private static void AddChild(Control.ControlCollection controls, Control control) => controls.Add(control);
        /// <summary>
        /// Same body as AddChild, appending the control at the end of the collection.
        /// </summary>
        private static void AppendControl(Control.ControlCollection controls, Control control) => controls.Add(control);
        private static DockStyle GetDock(Control control) => control.Dock;
        /// <summary>
        /// Each call adds another subscription, so attaching the same handler twice makes it run
        /// twice for every resize.
        /// </summary>
        private static void AttachSizeChanged(Control control, EventHandler handler) => control.SizeChanged += handler;
        private static void SetTip(ToolTip toolTip, Control control, string text) => toolTip.SetToolTip(control, text);
        /// <summary>
        /// PerformClick raises Click only when the button can be selected, so a disabled or hidden
        /// button does nothing here.
        /// </summary>
        private static void ClickButton(Button button) => button.PerformClick();
        /// <summary>
        /// Applies to this one grid column only, and other columns keep their own setting.
        /// </summary>
        private static void SetAllowSorting(GridColumnBase column, bool allow) => column.AllowSorting = allow;
        /// <summary>
        /// Turns the legend's automatic text sizing on or off.
        /// </summary>
        private static void SetLegendAutoFit(Legend legend, bool autoFit) => legend.IsTextAutoFit = autoFit;

        // ── Factories ────────────────────────────────────────────────────

        private static ElementHost CreateElementHost() => new ElementHost();
        /// <summary>
        /// Returns a new context on every call, and nothing here disposes it, so the caller owns
        /// it.
        /// </summary>
        private static CustomDbContext CreateDbContext() => new CustomDbContext();
        private static Bitmap GetLastTimeActiveImage() => Properties.Resources.LastTimeActive;

        // ── Data helpers ─────────────────────────────────────────────────

        private static void SetYoutubeTime(UsageStatistics stats, int seconds) => stats.YoutubeTime = seconds;
        /// <summary>
        /// Returns the number of items in the list at the time of the call.
        /// </summary>
        private static int CountDisplays(List<IpTrackingDisplay> displays) => displays.Count;
        private static DateTime GetUsageTimestamp(AppUserCurrentUsageDayWise usage) => usage.DtTimestamp;
        /// <summary>
        /// Reads the currentSlotEnd field of the given slot.
        /// </summary>
        private static DateTime GetCurrentSlotEnd(yt slot) => slot.currentSlotEnd;
        /// <summary>
        /// The DbSet is a query root, and nothing reaches the database until a query built on it is
        /// enumerated.
        /// </summary>
        private static DbSet<AppUserCurrentUsageDayWiseFullDetails> GetUsageDetailsSet(CustomDbContext db) => db.AppUserCurrentUsageDayWiseFullDetails;
        /// <summary>
        /// Builds an ordering expression over the IQueryable without running it. The key is a
        /// nullable DateTime, so rows with a null key are still included in the ordering.
        /// </summary>
        private static IOrderedQueryable<IpTrackingLogs> OrderIpLogsDescending(IQueryable<IpTrackingLogs> query, Expression<Func<IpTrackingLogs, DateTime?>> keySelector) => query.OrderByDescending(keySelector);
        /// <summary>
        /// Without a comparison argument, StartsWith compares using the current culture. A null
        /// value throws NullReferenceException and a null prefix throws ArgumentNullException.
        /// </summary>
        private static bool StartsWithText(string value, string prefix) => value.StartsWith(prefix);
        /// <summary>
        /// DateTime equality compares ticks only, so a UTC value and a Local value with the same
        /// ticks are equal even though they differ in Kind.
        /// </summary>
        private static bool SameDateTime(DateTime first, DateTime second) => first == second;
        /// <summary>
        /// Passed by ref for the same reason as the list enumerator, so each call moves the
        /// caller's enumerator forward.
        /// </summary>
        private static bool MoveNextCount(ref Dictionary<string, int>.Enumerator enumerator) => enumerator.MoveNext();
        /// <summary>
        /// Forwards to KindCaption and returns its caption unchanged.
        /// </summary>
        private static string GetInsightKindCaption(InsightKind kind) => KindCaption(kind);

        // ── Expression helpers ───────────────────────────────────────────

        private static BinaryExpression BuildAndAlso(Expression left, Expression right) => Expression.AndAlso(left, right);
        /// <summary>
        /// Builds an equality node, and both sides must have compatible types or Expression.Equal
        /// throws.
        /// </summary>
        private static BinaryExpression BuildEqual(Expression left, Expression right) => Expression.Equal(left, right);
        /// <summary>
        /// Same body as BuildEqual, so the two builders produce the same kind of node.
        /// </summary>
        private static BinaryExpression BuildEquality(Expression left, Expression right) => Expression.Equal(left, right);
        /// <summary>
        /// The left side must be a reference type or a nullable value type, or Expression.Coalesce
        /// throws. For example, a DateTime? left with a DateTime right gives a DateTime result.
        /// </summary>
        private static BinaryExpression BuildCoalesce(Expression left, Expression right) => Expression.Coalesce(left, right);
        /// <summary>
        /// The name does not affect evaluation, and lambdas bind a parameter by the instance passed
        /// here, not by name.
        /// </summary>
        private static ParameterExpression BuildParameter(Type type, string name) => Expression.Parameter(type, name);

        // ── Instance forwards ────────────────────────────────────────────

        private static void ApplyLocalization(ucMyUsageTab owner) => owner.LocalizeUi();
        /// <summary>
        /// Passes the six integers through in the same order they arrive.
        /// </summary>
        private static void ShowProfileChart(ucMyUsageTab owner, Chart chart, int first, int second, int third, int fourth, int fifth, int sixth) => owner.ShowProfileUsageChart(chart, first, second, third, fourth, fifth, sixth);
        private static void ShowStats(ucMyUsageTab owner) => owner.ShowStatsView();
        /// <summary>
        /// Same call as RequestInsightsRefreshOnLoad, and the two differ only in name.
        /// </summary>
        private static void RequestInsightsRefresh(ucMyUsageTab owner) => owner.RefreshInsightsIfActive();
        private static void RequestInsightsRefreshOnLoad(ucMyUsageTab owner) => owner.RefreshInsightsIfActive();
        private static void RebuildCards(ucMyUsageTab owner) => owner.RebuildInsightCards();
        /// <summary>
        /// Forwards to ForceMainReflow on the given owner.
        /// </summary>
        private static void Reflow(ucMyUsageTab owner) => owner.ForceMainReflow();

        // ── Static forwards ──────────────────────────────────────────────

        private static void RunHelperStep1() => AppDomainManagerTypeStringToHGlobalAnsi();
        /// <summary>
        /// Like RunHelperStep1, each numbered step calls exactly one parameterless static method
        /// and passes no data.
        /// </summary>
        private static void RunHelperStep2() => TraceBgtS();
        private static void RunHelperStep3() => APPXFLAGSAPPXMODELPrograms();
        private static void RunHelperStep4() => removeProgressChangedParse();
        private static void RunHelperStep5() => removeAssemblyLoadCharUnknown();
        private static void RunHelperStep6() => SoapTokengetEvidenceType();
        private static void RunHelperStep7() => getFileNameValueClassMarshaler();
        private static void RunHelperStep8() => ATTPresenceMLangEncoder();

        // ── Call tables ──────────────────────────────────────────────────

        private static unsafe void InitializePaintCallTable()
        {
            // Allocates 31 slots, indexed 0 to 30, and replaces any earlier array. To call a slot,
            // the nint must be cast back to exactly the delegate* type used when it was stored,
            // for example slot 9 to delegate*<Color, SolidBrush>. A mismatched cast is undefined
            // behaviour.
            ShutdownBestFitMapping = new nint[31];
            ShutdownBestFitMapping[0] = (nint)(delegate*<Control, object>)&PrimaryGroupSidGetCultureInfo;
            ShutdownBestFitMapping[1] = (nint)(delegate*<TabCellInfo, int>)&HEBREWPseudoCustomAttribute;
            ShutdownBestFitMapping[2] = (nint)(delegate*<ucMyUsageTab, int>)&DateEndConfigNodeType;
            ShutdownBestFitMapping[3] = (nint)(delegate*<ucMyUsageTab, int>)&GetAllDateTimePatternssetItem;
            ShutdownBestFitMapping[4] = (nint)(delegate*<Color>)&getRemainingEventPayload;
            ShutdownBestFitMapping[5] = (nint)(delegate*<TabCellInfo, Color>)&AsyncCausalityOperationResourceManagerGetSatelliteAssemblySucceeded;
            ShutdownBestFitMapping[6] = (nint)(delegate*<TabCellInfo, Color>)&NativeRegisterRelativeDoFixups;
            ShutdownBestFitMapping[7] = (nint)(delegate*<Color>)&TryEnqueuePtrToStringHString;
            ShutdownBestFitMapping[8] = (nint)(delegate*<Color>)&GetRefTypeInfoJapaneseCalendar;
            ShutdownBestFitMapping[9] = (nint)(delegate*<Color, SolidBrush>)&TransformDispRetValsTask;
            // Slot 10 takes the Graphics out of PaintEventArgs, and slots 12, 17 and 23 take a
            // Graphics as their first argument.
            ShutdownBestFitMapping[10] = (nint)(delegate*<PaintEventArgs, Graphics>)&creationOptionsForReplicasInTypeVariableCountFlag;
            ShutdownBestFitMapping[11] = (nint)(delegate*<Control, Rectangle>)&IsApplicationTrustedToRunRequireSecObject;
            ShutdownBestFitMapping[12] = (nint)(delegate*<Graphics, Brush, Rectangle, void>)&getIsAppEarlierThanWindowsPhoneMangoGetInteropTypeFromXmlType;
            // Slots 13 and 24 both take an IDisposable and return nothing.
            ShutdownBestFitMapping[13] = (nint)(delegate*<IDisposable, void>)&DateStartInterrupt;
            ShutdownBestFitMapping[14] = (nint)(delegate*<Color>)&CustomErrorsEntrygetIsNetFxLegacyManagedDeflateStream;
            ShutdownBestFitMapping[15] = (nint)(delegate*<Control, int>)&StackCrawlMarkHandleDataCollectionStart;
            ShutdownBestFitMapping[16] = (nint)(delegate*<Control, int>)&ISCIIDecodergetTargetedPatchBand;
            ShutdownBestFitMapping[17] = (nint)(delegate*<Graphics, Brush, int, int, int, int, void>)&ModuleBuilderDatacharBuffer;
            ShutdownBestFitMapping[18] = (nint)(delegate*<Color>)&AddOIDIsSeparator;
            ShutdownBestFitMapping[19] = (nint)(delegate*<Color, float, Pen>)&setLargeObjectHeapCompactionModeIDLFLAGFOUT;
            // Slot 20 points to GetHeight, which takes a Control and returns an int.
            ShutdownBestFitMapping[20] = (nint)(delegate*<Control, int>)&GetHeight;
            ShutdownBestFitMapping[21] = (nint)(delegate*<Control, int>)&MarshalTypeStoreDeploymentMetadataPropertyEnumeration;
            ShutdownBestFitMapping[22] = (nint)(delegate*<Control, int>)&ConvertAssemblyToTypeLibUserData;
            ShutdownBestFitMapping[23] = (nint)(delegate*<Graphics, Pen, int, int, int, int, void>)&HeaderHandlergetCommand;
            ShutdownBestFitMapping[24] = (nint)(delegate*<IDisposable, void>)&FlushAsyncInternaldExceptionState;
            ShutdownBestFitMapping[25] = (nint)(delegate*<Color>)&EvidenceTypeDescriptorNtlmAuthenticationSid;
            ShutdownBestFitMapping[26] = (nint)(delegate*<Control, int>)&RunSynchronouslyParallelFork;
            ShutdownBestFitMapping[27] = (nint)(delegate*<TabCellInfo, string>)&GetTypeInfoCountTYPEFLAGFDUAL;
            ShutdownBestFitMapping[28] = (nint)(delegate*<Control, Font>)&dictionaryCoClassAttribute;
            ShutdownBestFitMapping[29] = (nint)(delegate*<Control, Rectangle>)&EventFieldAttributegetReadTimeout;
            // Slot 30 has the same parameter list as TextRenderer.DrawText with a device context,
            // text, font, bounds, colour and format flags.
            ShutdownBestFitMapping[30] = (nint)(delegate*<IDeviceContext, string, Font, Rectangle, Color, TextFormatFlags, void>)&IsSerializableRemoveAtEnd;
        }

        private static unsafe void InitializeGridCallTable()
        {
            // Allocates 19 slots, indexed 0 to 18, each cast back to its stored signature before
            // use.
            getActivationTypeT = new nint[19];
            getActivationTypeT[0] = (nint)(delegate*<yn>)&getContextPropertiesEvidenceEnumerator;
            getActivationTypeT[1] = (nint)(delegate*<ucMyUsageTab, SfDataGrid>)&getVersionAddedIsMulticast;
            getActivationTypeT[2] = (nint)(delegate*<SfDataGrid, object>)&getIsReadyIEnumUnknown;
            getActivationTypeT[3] = (nint)(delegate*<SfDataGrid, CurrentCellManager>)&setCustomErrorsModeGetBuffer;
            getActivationTypeT[4] = (nint)(delegate*<string, bool>)&ModeInvalidEscapeUCOMIEnumConnectionPoints;
            getActivationTypeT[5] = (nint)(delegate*<string, void>)&CMSASSEMBLYDEPLOYMENTFLAGBEFOREAPPLICATIONSTARTUPXUtils;
            getActivationTypeT[6] = (nint)(delegate*<string, object[], string>)&NumEndInheritOnly;
            getActivationTypeT[7] = (nint)(delegate*<ucMyUsageTab, string, void>)&FUNCFLAGSSucceeded;
            // By signature, slots 8 to 13 make, configure and wire a Timer. Slot 8 creates one,
            // slot 10 passes it an int, and slot 12 attaches an EventHandler.
            getActivationTypeT[8] = (nint)(delegate*<Timer>)&CreateTimer;
            getActivationTypeT[9] = (nint)(delegate*<yn, Timer>)&CurrentAssemblyThreadPoolBoundHandleOverlapped;
            getActivationTypeT[10] = (nint)(delegate*<Timer, int, void>)&getKeysOrderedAcrossPartitionsSoapIdref;
            // Slot 11 takes an object and an nint and returns an EventHandler, matching how a
            // delegate is built from a target and a method address.
            getActivationTypeT[11] = (nint)(delegate*<object, nint, EventHandler>)&getByteLengthDeriveBytes;
            getActivationTypeT[12] = (nint)(delegate*<Timer, EventHandler, void>)&AdjustGroupsWait;
            getActivationTypeT[13] = (nint)(delegate*<Timer, void>)&PutRefDispPropertySetEnableAllKeywords;
            // Slots 14 and 17 involve an NLog Logger, slot 15 turns an Exception into a string,
            // and slot 16 joins two strings.
            getActivationTypeT[14] = (nint)(delegate*<NLog.Logger>)&TasksFlowActivityIdsgetInheritedObjectType;
            getActivationTypeT[15] = (nint)(delegate*<Exception, string>)&MuiResourceTypeIdStringStringIdsSizeAppDomainUnloadedException;
            getActivationTypeT[16] = (nint)(delegate*<string, string, string>)&Concat;
            getActivationTypeT[17] = (nint)(delegate*<NLog.Logger, string, void>)&addEventSourceCreatedgetLocation;
            getActivationTypeT[18] = (nint)(delegate*<string, string>)&InitLocalsFormD;
        }

        private static unsafe void InitializeSetupCallTable()
        {
            // Holds one slot, which takes the owning tab and returns nothing.
            LocalizedResourcesRawDefaultValue = new nint[1];
            LocalizedResourcesRawDefaultValue[0] = (nint)(delegate*<ucMyUsageTab, void>)&AddCustomIsFullyTrusted;
        }

        private static unsafe void InitializeChartCallTable()
        {
            // Allocates five slots. By signature, slot 0 yields a TaskCompletionSource<bool>, slot
            // 2 yields the tab's chart, and slots 3 and 4 build a PaintEventHandler from a target
            // and address and attach it to a control.
            AssemblyTargetedPatchBandAttributeCreateText = new nint[5];
            AssemblyTargetedPatchBandAttributeCreateText[0] = (nint)(delegate*<ucMyUsageTab, TaskCompletionSource<bool>>)&RemotingSurrogatesetKeywords;
            AssemblyTargetedPatchBandAttributeCreateText[1] = (nint)(delegate*<TaskCompletionSource<bool>, bool, bool>)&CMSASSEMBLYREFERENCEFLAGOPTIONALPinDeployment;
            AssemblyTargetedPatchBandAttributeCreateText[2] = (nint)(delegate*<ucMyUsageTab, Chart>)&ISymbolDocumentAssemblyInformationalVersionAttribute;
            AssemblyTargetedPatchBandAttributeCreateText[3] = (nint)(delegate*<object, nint, PaintEventHandler>)&tickNowWriteAllBytes;
            AssemblyTargetedPatchBandAttributeCreateText[4] = (nint)(delegate*<Control, PaintEventHandler, void>)&LaunchFindAll;
        }

        private static unsafe void InitializeKeyCallTable()
        {
            // Allocates six slots. Slots 0 to 2 read from KeyEventArgs, slot 4 passes it a bool,
            // and slots 3 and 5 act on the tab.
            ResourceManagerCultureNotFoundInConfigFileDebugView = new nint[6];
            ResourceManagerCultureNotFoundInConfigFileDebugView[0] = (nint)(delegate*<KeyEventArgs, bool>)&CustomAttributeNamedParameterInTypeVariableCountFlag;
            ResourceManagerCultureNotFoundInConfigFileDebugView[1] = (nint)(delegate*<KeyEventArgs, bool>)&getApplyToMembersTreatControlCAsInput;
            ResourceManagerCultureNotFoundInConfigFileDebugView[2] = (nint)(delegate*<KeyEventArgs, Keys>)&FindTokenByIndexsetAsDecimal;
            ResourceManagerCultureNotFoundInConfigFileDebugView[3] = (nint)(delegate*<ucMyUsageTab, void>)&IVectorViewToIBindableVectorViewAdapterGetRefTypeInfo;
            ResourceManagerCultureNotFoundInConfigFileDebugView[4] = (nint)(delegate*<KeyEventArgs, bool, void>)&DebuggerHiddenAttributeIsValidText;
            ResourceManagerCultureNotFoundInConfigFileDebugView[5] = (nint)(delegate*<ucMyUsageTab, void>)&setCertificateRegistryPermission;
        }

        private static unsafe void InitializeViewCallTable()
        {
            // Allocates nine slots. Slot 0 builds an InfoIcon from a control and three strings,
            // and slots 5 and 6 get a RadioButton and set a bool on it.
            getIsPointergetAreAccessRulesProtected = new nint[9];
            getIsPointergetAreAccessRulesProtected[0] = (nint)(delegate*<Control, string, string, string, InfoIcon>)&TotalMillisecondsIActContext;
            getIsPointergetAreAccessRulesProtected[1] = (nint)(delegate*<ucMyUsageTab, void>)&TryDequeueIfEncrypted;
            getIsPointergetAreAccessRulesProtected[2] = (nint)(delegate*<ucMyUsageTab, void>)&FormCgetDomainPolicy;
            getIsPointergetAreAccessRulesProtected[3] = (nint)(delegate*<ucMyUsageTab, void>)&GuidStylesProxy;
            getIsPointergetAreAccessRulesProtected[4] = (nint)(delegate*<ucMyUsageTab, void>)&grfStateBitsGetCustomAttributeProps;
            getIsPointergetAreAccessRulesProtected[5] = (nint)(delegate*<ucMyUsageTab, RadioButton>)&FXAssemblyAppDomainInitializerArguments;
            getIsPointergetAreAccessRulesProtected[6] = (nint)(delegate*<RadioButton, bool, void>)&GetRuntimePropertyCurrentSystemTimeZone;
            getIsPointergetAreAccessRulesProtected[7] = (nint)(delegate*<ucMyUsageTab, void>)&RightWindowsBaseDirectory;
            getIsPointergetAreAccessRulesProtected[8] = (nint)(delegate*<ucMyUsageTab, int, void>)&getExceptionObjectActivationType;
        }
    }
}
