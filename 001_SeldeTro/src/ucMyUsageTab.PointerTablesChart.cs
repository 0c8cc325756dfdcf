/*
 * Wraps single WinForms, chart, Syncfusion grid and framework members in small static methods that
 * take the target as their first argument, and fills several static `nint` arrays with the
 * addresses of such methods. Each array slot holds a function pointer cast to its own signature,
 * so a slot and its caller are linked only by index and signature. Some methods take long lists of
 * `ref` locals, check one piece of tab state, and write a small integer code into their first
 * `ref` parameter. No method depends on another having run first, except that a slot can only be
 * read usefully after the method that fills its array has run.
 */
using KaizenLicenseUtility;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using MessageBox = System.Windows.Forms.MessageBox;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        /// <summary>
        /// Returns the series' own points collection, so points added to or removed from it change
        /// the chart directly.
        /// </summary>
        private static System.Windows.Forms.DataVisualization.Charting.DataPointCollection wReservedSetPathList(System.Windows.Forms.DataVisualization.Charting.Series a)
        {
            return a.Points;
        }
        /// <summary>
        /// Moves the control to the back of its parent's z-order. Siblings then draw over it, and
        /// because WinForms docks controls in reverse z-order, this also changes how docked
        /// siblings share space.
        /// </summary>
        private static void GenerateManifestExportedTypes(System.Windows.Forms.Control a)
        {
            a.SendToBack();
        }
        private static System.Windows.Forms.TableLayoutPanel SyncRootGetBuffer(ucMyUsageTab a)
        {
            return a.tableLayoutPanelStats;
        }
        /// <summary>
        /// Builds a new 23-slot table each time it runs, replacing any earlier array. Each entry is
        /// a static method's address cast to its exact parameter and return types. A reader has to
        /// cast the slot back to that same signature, because the index is the only link to the
        /// target.
        /// </summary>
        private unsafe static void OpenBaseKeygetLogicalCallContext()
        {
            TryCodeSeparator = new nint[23];
            TryCodeSeparator[0] = (nint)(delegate*<ucMyUsageTab, bool>)(&CallConvFastcallINVOCATIONFLAGSSPECIALFIELD);
            TryCodeSeparator[1] = (nint)(delegate*<ucMyUsageTab, void>)(&KeyboardLayoutIdAPPXFLAGSAPPXNGEN);
            TryCodeSeparator[2] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.Panel[]>)(&ExternalProcessMgmtReadArray);
            TryCodeSeparator[3] = (nint)(delegate*<bool>)(&CreatorsSecurityInfoGetSequencePoints);
            TryCodeSeparator[4] = (nint)(delegate*<ucMyUsageTab, int>)(&SilentRemotingAssert);
            TryCodeSeparator[5] = (nint)(delegate*<System.Windows.Forms.Control, void>)(&ContextAttributeTypeLibConverter);
            TryCodeSeparator[6] = (nint)(delegate*<ucMyUsageTab, string, void>)(&TNtCriticalHandleZeroOrMinusOneIsInvalid);
            TryCodeSeparator[7] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.Panel>)(&InternalMessageWrapperEnterpriseServicesHelper);
            TryCodeSeparator[8] = (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&getPercentPositivePatternSetHandled);
            TryCodeSeparator[9] = (nint)(delegate*<ucMyUsageTab, bool, void>)(&DirectoryObjectSecuritygetLargestWindowHeight);
            TryCodeSeparator[10] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.Panel>)(&InverseQInterfaceMarshaler);
            TryCodeSeparator[11] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.Integration.ElementHost>)(&getSignatureCacheCoherencyGuid);
            TryCodeSeparator[12] = (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&AssemblyAttributesGoHereFileIOPermissionAccess);
            TryCodeSeparator[13] = (nint)(delegate*<System.Windows.Forms.Control, void>)(&getEncodedArgumentDisposition);
            TryCodeSeparator[14] = (nint)(delegate*<ucMyUsageTab, void>)(&getCurrentSizeSorterObjectArray);
            TryCodeSeparator[15] = (nint)(delegate*<ucMyUsageTab, void>)(&ISOCurrencySymbolSByte);
            TryCodeSeparator[16] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.RadioButton>)(&SwitchWrappersCultureAwareComparer);
            // By its signature, this slot turns an object and a native-int pointer into an
            // `Action`. Slot 18 below takes an `Action` of that type together with a radio button.
            TryCodeSeparator[17] = (nint)(delegate*<object, nint, System.Action>)(&IsReEntrantUriMarshaler);
            TryCodeSeparator[18] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.RadioButton, global::System.Action, void>)(&SetCOMIUnknownSetGroup);
            TryCodeSeparator[19] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.RadioButton>)(&getEncoderFallbackFromBaseTransformMode);
            TryCodeSeparator[20] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.RadioButton>)(&CreationTimeDESCKINDTYPECOMP);
            TryCodeSeparator[21] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.RadioButton>)(&PrePrepareMethodAttributeStoreListValid);
            TryCodeSeparator[22] = (nint)(delegate*<ucMyUsageTab, void>)(&IActContextgetCachePath);
        }
        /// <summary>
        /// Replaces the displayed image without disposing the old one, so the caller still owns and
        /// must release any image it swaps out.
        /// </summary>
        private static void IdentityNotMappedExceptionTrySetResult(PictureBox a, Image b)
        {
            a.Image = b;
        }
        /// <summary>
        /// Fills a 10-slot table in getter/clear pairs: the chart, then its series, chart areas,
        /// legends and titles. Each collection getter is followed by a slot that clears that
        /// collection, and a final slot takes the chart itself.
        /// </summary>
        private unsafe static void FiltergetLongDatePattern()
        {
            AddClaimFindMembers = new nint[10];
            AddClaimFindMembers[0] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.DataVisualization.Charting.Chart>)(&setPartialTrustVisibilityLevelSafeIsolatedStorageFileHandle);
            AddClaimFindMembers[1] = (nint)(delegate*<global::System.Windows.Forms.DataVisualization.Charting.Chart, global::System.Windows.Forms.DataVisualization.Charting.SeriesCollection>)(&IsInteropXmlElementEventWrittenEventArgs);
            AddClaimFindMembers[2] = (nint)(delegate*<global::System.Collections.ObjectModel.Collection<global::System.Windows.Forms.DataVisualization.Charting.Series>, void>)(&CheckAccessOnOverrideDefaultRoleClaimType);
            AddClaimFindMembers[3] = (nint)(delegate*<global::System.Windows.Forms.DataVisualization.Charting.Chart, global::System.Windows.Forms.DataVisualization.Charting.ChartAreaCollection>)(&GetPInvokeMapKeyAlgorithm);
            AddClaimFindMembers[4] = (nint)(delegate*<global::System.Collections.ObjectModel.Collection<global::System.Windows.Forms.DataVisualization.Charting.ChartArea>, void>)(&getEventChannelTypeCallingConvention);
            AddClaimFindMembers[5] = (nint)(delegate*<global::System.Windows.Forms.DataVisualization.Charting.Chart, global::System.Windows.Forms.DataVisualization.Charting.LegendCollection>)(&RemotingTypeCachedDataGetSurrogateForCyclicalReference);
            AddClaimFindMembers[6] = (nint)(delegate*<global::System.Collections.ObjectModel.Collection<global::System.Windows.Forms.DataVisualization.Charting.Legend>, void>)(&AssemblyContentTypeRecordFixup);
            AddClaimFindMembers[7] = (nint)(delegate*<global::System.Windows.Forms.DataVisualization.Charting.Chart, global::System.Windows.Forms.DataVisualization.Charting.TitleCollection>)(&UniqueKeyContainerNameComparison);
            AddClaimFindMembers[8] = (nint)(delegate*<global::System.Collections.ObjectModel.Collection<global::System.Windows.Forms.DataVisualization.Charting.Title>, void>)(&getNoneR);
            AddClaimFindMembers[9] = (nint)(delegate*<global::System.Windows.Forms.DataVisualization.Charting.Chart, void>)(&YearMonthDurationStream);
        }
        /// <summary>
        /// Passes both dates to `SetRangeAndSearch` in the order received, so callers must supply
        /// them in the order that method expects.
        /// </summary>
        private static void getDisallowBindingRedirectsPi(ucMyUsageTab a, DateTime b, DateTime c)
        {
            a.SetRangeAndSearch(b, c);
        }
        private static void AssemblyAttributesGoHereFileIOPermissionAccess(System.Windows.Forms.Control a, bool b)
        {
            a.Visible = b;
        }
        private static void SafeFileHandleNestedPublic(ucMyUsageTab a)
        {
            a.HidePcActivityStatsPanel();
        }
        /// <summary>
        /// Fills an 8-slot table: a control visibility test, a slot that builds an `Action`, one
        /// that hands a control and an `Action` to a helper, then the chart getter with series and
        /// titles each fetched and cleared.
        /// </summary>
        private unsafe static void ComponentGuaranteesAttributeWindow()
        {
            GetHashFromAssemblyFileWCrossContextDelegate = new nint[8];
            GetHashFromAssemblyFileWCrossContextDelegate[0] = (nint)(delegate*<global::System.Windows.Forms.Control, bool>)(&RelatedActivityIdBox);
            GetHashFromAssemblyFileWCrossContextDelegate[1] = (nint)(delegate*<object, nint, System.Action>)(&getCalendarTypeSiteIdentityPermissionAttribute);
            GetHashFromAssemblyFileWCrossContextDelegate[2] = (nint)(delegate*<System.Windows.Forms.Control, global::System.Action, void>)(&SubcategoryMembershipEntryFieldIdCreateSubKey);
            GetHashFromAssemblyFileWCrossContextDelegate[3] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.DataVisualization.Charting.Chart>)(&getLeaseTimegetParamName);
            GetHashFromAssemblyFileWCrossContextDelegate[4] = (nint)(delegate*<global::System.Windows.Forms.DataVisualization.Charting.Chart, global::System.Windows.Forms.DataVisualization.Charting.SeriesCollection>)(&getServicePackMinorCausalityTraceLevel);
            GetHashFromAssemblyFileWCrossContextDelegate[5] = (nint)(delegate*<global::System.Collections.ObjectModel.Collection<global::System.Windows.Forms.DataVisualization.Charting.Series>, void>)(&ViewSurrogate);
            GetHashFromAssemblyFileWCrossContextDelegate[6] = (nint)(delegate*<global::System.Windows.Forms.DataVisualization.Charting.Chart, global::System.Windows.Forms.DataVisualization.Charting.TitleCollection>)(&WaitDelegateFileStreamAsyncResult);
            GetHashFromAssemblyFileWCrossContextDelegate[7] = (nint)(delegate*<global::System.Collections.ObjectModel.Collection<global::System.Windows.Forms.DataVisualization.Charting.Title>, void>)(&AppDomainIDSystemThreadingTasksTaskDebugView);
        }
        private static bool GFMscorlibKeyedCollectionDebugView(User a)
        {
            return a.InsightsEnabled;
        }
        /// <summary>
        /// Overwrites whatever object the control's `Tag` held before. Any type can be stored, so
        /// readers must cast it back themselves.
        /// </summary>
        private static void GetAsciiByteArray(System.Windows.Forms.Control a, object b)
        {
            a.Tag = b;
        }
        /// <summary>
        /// Removes every legend from the chart in one call.
        /// </summary>
        private static void AssemblyContentTypeRecordFixup(System.Collections.ObjectModel.Collection<System.Windows.Forms.DataVisualization.Charting.Legend> a)
        {
            a.Clear();
        }
        private static System.Windows.Forms.DateTimePicker LogAlwaysSEPLocalTimeMark(ucMyUsageTab a)
        {
            return a.dtStartDate;
        }
        /// <summary>
        /// Fills a 2-slot table: a getter for a panel and a setter that changes a control's
        /// visibility.
        /// </summary>
        private unsafe static void IntTypeInfoGuid()
        {
            CMSASSEMBLYREFERENCEFLAGISPLATFORMDataAvailable = new nint[2];
            CMSASSEMBLYREFERENCEFLAGISPLATFORMDataAvailable[0] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.Panel>)(&GetProgIdForTypeAllocateBuffer);
            CMSASSEMBLYREFERENCEFLAGISPLATFORMDataAvailable[1] = (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&SetCheckSumWindowsRuntimeMetadata);
        }
        /// <summary>
        /// Reads the same `_pnlPcActivityStats` field as the wrapper further down, so both return
        /// the identical panel instance.
        /// </summary>
        private static System.Windows.Forms.Panel LatinEncodingsetInputEncoding(ucMyUsageTab a)
        {
            return a._pnlPcActivityStats;
        }
        /// <summary>
        /// Gives the local date at midnight, with `Kind` set to Local. It is read on each call, so
        /// two calls on either side of midnight return different days.
        /// </summary>
        private static DateTime AddChannelReadAsync()
        {
            return DateTime.Today;
        }
        /// <summary>
        /// Scales a 96-DPI design value by the control's current DPI. For example, at 144 DPI a
        /// value of 10 becomes 15, and at 96 DPI it stays 10.
        /// </summary>
        private static int SetDeploymentMetadataStarting(System.Windows.Forms.Control a, int b)
        {
            return a.LogicalToDeviceUnits(b);
        }
        private static void StartingMigratedSecurityState(System.Windows.Forms.ToolTip a, System.Windows.Forms.Control b, string c)
        {
            a.SetToolTip(b, c);
        }
        private static void EnsureCurrentThreadHasQueueCausalityRelation(System.Windows.Forms.Control a, Color b)
        {
            a.BackColor = b;
        }
        /// <summary>
        /// Builds an opaque color with alpha 255. Each component must be between 0 and 255, or
        /// `Color.FromArgb` throws `ArgumentException`; for example, (255, 128, 0) gives orange.
        /// </summary>
        private static Color IIDIEnumSTOREASSEMBLYIsAutoLayout(int a, int b, int c)
        {
            return Color.FromArgb(a, b, c);
        }
        /// <summary>
        /// Does the same as the other legend-clearing wrapper: it empties the whole legend
        /// collection.
        /// </summary>
        private static void DirectoryNotFoundExceptionContinuationResultTaskFromTask(System.Collections.ObjectModel.Collection<System.Windows.Forms.DataVisualization.Charting.Legend> a)
        {
            a.Clear();
        }
        private static TimeSpan getDescriptionDataDetermineApplicationTrust(PcActivitySummary a)
        {
            return a.TotalTrackingInRange;
        }
        private static System.Windows.Forms.Label NotNullableValueTypeConstraintDeploymentMetadataMaximumAge(ucMyUsageTab a)
        {
            return a.label13;
        }
        private static void MessageSurrogateFilterStringToCoTaskMemAnsi(System.Windows.Forms.Control a, Color b)
        {
            a.ForeColor = b;
        }
        /// <summary>
        /// Looks up a key without throwing on a miss. It returns false and sets `c` to null when
        /// the key is absent, but a null key throws `ArgumentNullException`.
        /// </summary>
        private static bool HashElementDigestValuegetLocalDateTime(System.Collections.Generic.Dictionary<string, string> a, string b, ref string c)
        {
            return a.TryGetValue(b, out c);
        }
        /// <summary>
        /// The `Dictionary` enumerator is a struct, so it is taken by `ref` in order to dispose the
        /// caller's own instance rather than a copy.
        /// </summary>
        private static void getBaseStreamgetEmbedded(ref System.Collections.Generic.Dictionary<string, int>.Enumerator a)
        {
            a.Dispose();
        }
        /// <summary>
        /// Sets the label text drawn for a data point or series. Assigning again overwrites the
        /// previous text.
        /// </summary>
        private static void getNumberNegativePatternremoveResourceResolve(System.Windows.Forms.DataVisualization.Charting.DataPointCustomProperties a, string b)
        {
            a.Label = b;
        }
        private static System.Windows.Forms.ToolTip DependentAssemblyIsDirty(ucMyUsageTab a)
        {
            return a.toolTip1;
        }
        private static void TupleElementNamesAttributesetCurrencyGroupSizes(System.Collections.ObjectModel.Collection<System.Windows.Forms.DataVisualization.Charting.ChartArea> a, System.Windows.Forms.DataVisualization.Charting.ChartArea b)
        {
            a.Add(b);
        }
        private static System.Windows.Forms.Label TanIsValidTargetType()
        {
            return new System.Windows.Forms.Label();
        }
        /// <summary>
        /// Creates a font sized in points. The caller owns the returned `Font` and must dispose it,
        /// and a size of zero or less throws `ArgumentException`.
        /// </summary>
        private static Font GetByIndexPortablePdb(string a, float b, FontStyle c)
        {
            return new Font(a, b, c);
        }
        /// <summary>
        /// Resolves the reflection object for a method handle with no declaring-type context. This
        /// can fail for methods declared on generic types.
        /// </summary>
        private static MethodBase OFBsetActivator(RuntimeMethodHandle a)
        {
            return MethodBase.GetMethodFromHandle(a);
        }
        private static void DelegationCreationOptions(System.Windows.Forms.Control a, int b)
        {
            a.TabIndex = b;
        }
        /// <summary>
        /// Adding a control here reparents it: if it already belongs to another `Controls`
        /// collection, it is first removed from there.
        /// </summary>
        private static void CMSENTRYPOINTFLAGKERBSULOGON(System.Windows.Forms.Control.ControlCollection a, System.Windows.Forms.Control b)
        {
            a.Add(b);
        }
        /// <summary>
        /// Writes 72 into `a` when the activity timeline chart is visible and 71 when it is not.
        /// Every other `ref` argument is left untouched, and the method always returns null.
        /// </summary>
        private static string NeedToRevertI(ref int a, ref int b, ref int c, Exception d, ref object e, ref string f, ref DefaultInterpolatedStringHandler g, ref Bitmap h, ref MemoryStream i, ref Exception k, ucMyUsageTab l)
        {
            int num = (l.chartActivityTimeline.Visible ? 1 : 0) + 71;
            a = num;
            return null;
        }
        private static string TemporaryHasIdentities(int a)
        {
            return FormatMmSs(a);
        }
        private static System.Windows.Forms.FlowLayoutPanel SetHostExecutionContextLeaseManagerPollTime()
        {
            return new System.Windows.Forms.FlowLayoutPanel();
        }
        private static Color RTSpecialNameNameCache(int a, int b, int c)
        {
            return Color.FromArgb(a, b, c);
        }
        private static System.Windows.Forms.Panel getIsFixedSizeDebugMessage(ucMyUsageTab a)
        {
            return a.pnlMain;
        }
        /// <summary>
        /// Fills a single-slot table whose one entry takes the tab and a `UsageRangePreset` value.
        /// </summary>
        private unsafe static void headResourceManagerCultureFoundInConfigFile()
        {
            SingleArrayOnSerializedAttribute = new nint[1];
            SingleArrayOnSerializedAttribute[0] = (nint)(delegate*<ucMyUsageTab, ucMyUsageTab.UsageRangePreset, void>)(&VersiongetAppend);
        }
        private static void setCurrencyGroupSizesgetLocalDateTime(System.Windows.Forms.Control a, Color b)
        {
            a.ForeColor = b;
        }
        private static int getThreeLetterWindowsLanguageNameFSource(ucMyUsageTab.UsageStatistics a)
        {
            return a.TotalTime;
        }
        private static System.Windows.Forms.Panel InternalElementTypeESystemThreadingTasksFutureDebugView(ucMyUsageTab a)
        {
            return a._pnlPcActivityStats;
        }
        /// <summary>
        /// Fills a 7-slot table: a chart getter, five slots that each read one integer from a
        /// `UsageStatistics`, and a final slot that takes the tab, a chart and six integers.
        /// </summary>
        private unsafe static void BrfalsewIDLFlags()
        {
            STATakesSingleByteArgument = new nint[7];
            STATakesSingleByteArgument[0] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.DataVisualization.Charting.Chart>)(&VARFLAGFDEFAULTCOLLELEMcbSize);
            STATakesSingleByteArgument[1] = (nint)(delegate*<ucMyUsageTab.UsageStatistics, int>)(&getThreeLetterWindowsLanguageNameFSource);
            STATakesSingleByteArgument[2] = (nint)(delegate*<ucMyUsageTab.UsageStatistics, int>)(&WindowsRuntimeBufferHelperTokenizerStringBlock);
            STATakesSingleByteArgument[3] = (nint)(delegate*<ucMyUsageTab.UsageStatistics, int>)(&getSelfAffectingThreadingDaylightDelta);
            STATakesSingleByteArgument[4] = (nint)(delegate*<ucMyUsageTab.UsageStatistics, int>)(&SetAtsetEventHandleIntPtr);
            STATakesSingleByteArgument[5] = (nint)(delegate*<ucMyUsageTab.UsageStatistics, int>)(&IProgressGetFrame);
            STATakesSingleByteArgument[6] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.DataVisualization.Charting.Chart, int, int, int, int, int, int, void>)(&getProtectedTryPopRange);
        }
        /// <summary>
        /// Setting -1 clears the selection. Any other value outside the item range throws
        /// `ArgumentOutOfRangeException`, and a valid change raises the selection-changed events.
        /// </summary>
        private static void CompleteOnInvokePromiseTransportHeaders(System.Windows.Forms.ListControl a, int b)
        {
            a.SelectedIndex = b;
        }
        /// <summary>
        /// Returns the shared static array itself rather than a copy, so writing to an element
        /// changes it for every reader.
        /// </summary>
        private static string[] QualifiedAceopInequality()
        {
            return _tabTextKeys;
        }
        /// <summary>
        /// Arguments are left, top, right and bottom, in that order. The `Padding` is returned
        /// boxed as `object`, so callers must unbox it to use it.
        /// </summary>
        private static object CreateAttributeCallbackLogLevel(int a, int b, int c, int d)
        {
            return new System.Windows.Forms.Padding(a, b, c, d);
        }
        /// <summary>
        /// Writes 2 into `a` when `tlpTabBar` exists and 1 when it is null. No other argument
        /// changes.
        /// </summary>
        private static void setNoPromptgetOptions(ref int a, ref int b, ref int c, Exception d, ref List<Panel> e, ref Panel[] f, ref int g, ref Panel h, ref float i, ref int k, ref int l, ref Exception m, ref DefaultInterpolatedStringHandler n, ref object o, ucMyUsageTab p)
        {
            int num = ((p.tlpTabBar != null) ? 1 : 0) + 1;
            a = num;
        }
        private static System.Windows.Forms.RadioButton DateMarshalerGetRegisteredWellKnownClientTypes(ucMyUsageTab a)
        {
            return a.rbSummary;
        }
        /// <summary>
        /// Fills a 5-slot table: a static flag check, an integer read from the tab, a panel getter,
        /// a control visibility test and a tab action.
        /// </summary>
        private unsafe static void ExecuteAssemblyByNamePermissionSetXmlSegment()
        {
            GetSizeMaxSecurityIdentifier = new nint[5];
            GetSizeMaxSecurityIdentifier[0] = (nint)(delegate*<bool>)(&ArrayProcessorArchitectureIA);
            GetSizeMaxSecurityIdentifier[1] = (nint)(delegate*<ucMyUsageTab, int>)(&setReturnXmlElementNameIsGenericTypeDefinition);
            GetSizeMaxSecurityIdentifier[2] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.Panel>)(&RSAParametersDSA);
            GetSizeMaxSecurityIdentifier[3] = (nint)(delegate*<System.Windows.Forms.Control, bool>)(&CMSSCHEMAVERSIONVFOleAutomation);
            GetSizeMaxSecurityIdentifier[4] = (nint)(delegate*<ucMyUsageTab, void>)(&StringTokenIsNestedPrivate);
        }
        private static void ResourceManagerCultureFoundInConfigFilesetTask(System.Windows.Forms.Control.ControlCollection a, System.Windows.Forms.Control b)
        {
            a.Add(b);
        }
        private static System.Windows.Forms.Panel setArgsResetAbort(ucMyUsageTab a)
        {
            return a.pnlTimeSlotControls;
        }
        /// <summary>
        /// `AddMonths` clamps the day to the target month's length, so January 31 plus one month
        /// gives February 28, or February 29 in a leap year. The `ref` source date itself is not
        /// changed.
        /// </summary>
        private static DateTime GroupsRun(ref DateTime a, int b)
        {
            return a.AddMonths(b);
        }
        /// <summary>
        /// Accepts fractional days, so 0.5 adds twelve hours. A result outside the `DateTime` range
        /// throws `ArgumentOutOfRangeException`.
        /// </summary>
        private static DateTime IsOKToActivateGetPoint(ref DateTime a, double b)
        {
            return a.AddDays(b);
        }
        private static void CancelFullGCNotificationGetMaxByteCount(System.Windows.Forms.Control a, bool b)
        {
            a.Visible = b;
        }
        private static object LdargaSObjectAceType(int a, int b)
        {
            return new Point(a, b);
        }
        private static void TargetExceptionUCOMIConnectionPoint(ucMyUsageTab a)
        {
            a.InitializeIpTrackingGrid();
        }
        /// <summary>
        /// Checking a radio button with `AutoCheck` on unchecks its siblings in the same container.
        /// Any change of state raises `CheckedChanged`.
        /// </summary>
        private static void getActionopInequality(System.Windows.Forms.RadioButton a, bool b)
        {
            a.Checked = b;
        }
        private static void opInequalityTransparent(System.Windows.Forms.Control a, string b)
        {
            a.Text = b;
        }
        private static Color PermissionTypeDoNotVerify(int a, int b, int c)
        {
            return Color.FromArgb(a, b, c);
        }
        private static System.Windows.Forms.TableLayoutRowStyleCollection UCOMIEnumConnectionsNullableTypeInfo(System.Windows.Forms.TableLayoutPanel a)
        {
            return a.RowStyles;
        }
        /// <summary>
        /// Hands the chosen radio button and its `Action` to `ActivateView` unchanged. What runs,
        /// and when, is decided there.
        /// </summary>
        private static void SetCOMIUnknownSetGroup(ucMyUsageTab a, System.Windows.Forms.RadioButton b, Action c)
        {
            a.ActivateView(b, c);
        }
        private static void IsFromThisProcessLocalPush(System.Windows.Forms.ScrollableControl a, bool b)
        {
            a.AutoScroll = b;
        }
        private static ys IIDIEnumSTORECATEGORYINSTANCESite(yt a)
        {
            return a.slotStartScope;
        }
        /// <summary>
        /// Formats with the current culture; for example, "HH:mm" on 14:05 gives "14:05". An
        /// invalid format string throws `FormatException`.
        /// </summary>
        private static string setSavegetObjectAceType(ref DateTime a, string b)
        {
            return a.ToString(b);
        }
        private static System.Windows.Forms.TableLayoutPanel SetLastErrorNoCurrentDateDefault(ucMyUsageTab a)
        {
            return a.tlpTabBar;
        }
        private static int BgeUnSgetCurrentCount(TabCellInfo a)
        {
            return a.Index;
        }
        private static System.Windows.Forms.Label LPStrFlushAsync(ucMyUsageTab a)
        {
            return a.lblIdleCountdown;
        }
        private static void ConcurrentSchedulercapacity(System.Windows.Forms.Control a)
        {
            a.SendToBack();
        }
        /// <summary>
        /// Same argument order as the other `Padding` builder: left, top, right, bottom, returned
        /// boxed.
        /// </summary>
        private static object DiscretionaryAclAutoInheritRequiredGetGenericParamProps(int a, int b, int c, int d)
        {
            return new System.Windows.Forms.Padding(a, b, c, d);
        }
        private static void StrongNameSignatureGenerationgetMaximumSize()
        {
            getManagedThreadIdwReserved();
        }
        /// <summary>
        /// Draws from point (c, d) to point (e, f) using the pen's width and color. The pen stays
        /// owned by the caller.
        /// </summary>
        private static void HeaderHandlergetCommand(Graphics a, Pen b, int c, int d, int e, int f)
        {
            a.DrawLine(b, c, d, e, f);
        }
        private static void getResourceTypeResourcesDependencyi(Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo a, Color b)
        {
            a.TextColor = b;
        }
        /// <summary>
        /// Components added to this container are disposed together with it when it is disposed.
        /// </summary>
        private static System.ComponentModel.Container DiscardableAttributeTokenSandBoxInert()
        {
            return new System.ComponentModel.Container();
        }
        private static void ComDefaultInterfaceAttributesetCurrencyDecimalDigits(System.Windows.Forms.Control a, Color b)
        {
            a.ForeColor = b;
        }
        private static System.Windows.Forms.Control.ControlCollection MacroMethodAccessException(System.Windows.Forms.Control a)
        {
            return a.Controls;
        }
        /// <summary>
        /// Sets the axis value where the custom label's span starts. It is measured in axis units,
        /// not pixels.
        /// </summary>
        private static void FormDDisallowUnassignedNoMangle(System.Windows.Forms.DataVisualization.Charting.CustomLabel a, double b)
        {
            a.FromPosition = b;
        }
        private static void StartedsetAssemblyEvidence(UsageStatistics a, int b)
        {
            a.MultimediaTime = b;
        }
        private static void SelfReplicatingUser()
        {
            getComparerUseAttribute();
        }
        /// <summary>
        /// Reads the current time slot from the enumerator `n` into `o`. It then searches that
        /// slot's top apps with the predicate held by `k`, stores the match or null in `q`, and
        /// writes a code into `a`.
        /// </summary>
        private static void NAMEgetWrite(ref int a, ref int b, ref int c, Exception d, ref object e, ref TimeSpan f, ref ChartArea g, ref Title h, ref List<j<int, string>>.Enumerator i, ref yw k, ref Color l, ref Series m, ref List<TimeSlotData>.Enumerator n, ref TimeSlotData o, ref Func<AppUsageInSlot, bool> p, ref AppUsageInSlot q, ref double r, ref DataPoint s, ref DefaultInterpolatedStringHandler t, ref Legend u, ucMyUsageTab v)
        {
            o = n.Current;
            List<AppUsageInSlot> topApps = o.TopApps;
            Func<AppUsageInSlot, bool> predicate = k.cachedIsForApp;
            // The predicate delegate is built on first use and stored in k.cachedIsForApp, so later slots
            // reuse it instead of allocating a new one each time.
            if (predicate == null)
            {
                Func<AppUsageInSlot, bool> created = new Func<AppUsageInSlot, bool>(k.IsForApp);
                p = created;
                k.cachedIsForApp = created;
                predicate = p;
            }
            // `FirstOrDefault` gives null when no app matches. The next lines turn that into 51
            // for a match and 50 for none.
            q = topApps.FirstOrDefault(predicate);
            int num = ((q != null) ? 1 : 0) + 50;
            a = num;
        }
        private static void MethodRentalDisconnect()
        {
            outCharsMCMWrapperDictionary();
        }
        private static void VARPERINSTANCEgetCompoundAceType(System.Windows.Forms.ScrollableControl a, bool b)
        {
            a.AutoScroll = b;
        }
        /// <summary>
        /// Child controls that do not set their own font inherit this one, so the change spreads
        /// down the control tree.
        /// </summary>
        private static void ELEMDESCProgIdRedirectionEntry(System.Windows.Forms.Control a, Font b)
        {
            a.Font = b;
        }
        private static void DefaultDependencyAttributeCaseInsensitiveHashCodeProvider(System.Windows.Forms.Control a, bool b)
        {
            a.Visible = b;
        }
        private static void TypeLimitingDeserializationBinderSoapNcName(System.Windows.Forms.Control a, bool b)
        {
            a.Visible = b;
        }
        private static void AssemblyLoadEventArgsIsContextOK(ucMyUsageTab a)
        {
            a.ForceMainReflow();
        }
        /// <summary>
        /// Fills a 16-slot table: visibility setters, several button getters, a label getter,
        /// string helpers, a color builder, color and text setters, a text getter, a string
        /// comparison and a parameterless string source.
        /// </summary>
        private unsafe static void STOREASSEMBLYApplicationVersionMatch()
        {
            SByteTypeInfoSerialNumber = new nint[16];
            SByteTypeInfoSerialNumber[0] = (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&CreatePermanentTrimToSize);
            SByteTypeInfoSerialNumber[1] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.Button>)(&IObjectHandleMyReaderWriterLock);
            SByteTypeInfoSerialNumber[2] = (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&GetHostSuppliedAppDomainEvidenceTypesEuropeanNumberTerminator);
            SByteTypeInfoSerialNumber[3] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.Button>)(&AccessibleCurrentThreadActivityId);
            SByteTypeInfoSerialNumber[4] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.Button>)(&DYNdlpstrSchema);
            SByteTypeInfoSerialNumber[5] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.Button>)(&GetResourceStringPOLICYVIEWLOCALINFORMATION);
            SByteTypeInfoSerialNumber[6] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.Button>)(&WindowsRuntimeBufferHelperPolicy);
            SByteTypeInfoSerialNumber[7] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.Button>)(&IFormatProvidergetKeyAlgorithm);
            SByteTypeInfoSerialNumber[8] = (nint)(delegate*<ucMyUsageTab, global::System.Windows.Forms.Label>)(&getEmbeddedgetModuleHandle);
            SByteTypeInfoSerialNumber[9] = (nint)(delegate*<string, string>)(&getAllFilesExceptionHandlingClause);
            SByteTypeInfoSerialNumber[10] = (nint)(delegate*<int, int, int, Color>)(&MulOvfInvalidCultureId);
            SByteTypeInfoSerialNumber[11] = (nint)(delegate*<System.Windows.Forms.Control, Color, void>)(&ComDefaultInterfaceAttributesetCurrencyDecimalDigits);
            SByteTypeInfoSerialNumber[12] = (nint)(delegate*<System.Windows.Forms.Control, string, void>)(&GetAccessControlTypeBuilder);
            SByteTypeInfoSerialNumber[13] = (nint)(delegate*<System.Windows.Forms.Control, string>)(&DigestAuthenticationSidPreventClassMembers);
            SByteTypeInfoSerialNumber[14] = (nint)(delegate*<string, string, bool>)(&FileDialogPermissionAttributeSecurityZone);
            SByteTypeInfoSerialNumber[15] = (nint)(delegate*<string>)(&IStructuralComparablegetEventWaitHandleRights);
        }
        /// <summary>
        /// With wrapping off, the panel lays out all children in a single row or column. Anything
        /// that does not fit is clipped or scrolled instead of moving to a new line.
        /// </summary>
        private static void getClaimsdgetAsUi(System.Windows.Forms.FlowLayoutPanel a, bool b)
        {
            a.WrapContents = b;
        }
        private static System.Windows.Forms.PictureBox WindowHeightgetIgnorePortablePDBsInStackTraces(ucMyUsageTab a)
        {
            return a.pictureBox6;
        }
        private static void getStoreTimeSpanTokenizer(Syncfusion.WinForms.DataGrid.SfDataGrid a, bool b)
        {
            a.AllowResizingColumns = b;
        }
        private static DateTime LdelemagetModules()
        {
            return DateTime.Today;
        }
        /// <summary>
        /// Passes the step count straight to `StepRange`. Its sign and meaning are handled there.
        /// </summary>
        private static void setTypeNameConvertergetThreadContextChanged(ucMyUsageTab a, int b)
        {
            a.StepRange(b);
        }
        /// <summary>
        /// Places panel `e[l]` in column `l`, row 0, of the tab bar, then advances `l`. It writes
        /// 11 into `a` while panels remain and 13 after the last one. For example, with 3 panels:
        /// `l` = 1 becomes 2, which is less than 3, so `a` = 11; `l` = 2 becomes 3, so `a` = 13.
        /// </summary>
        private static void SharedBoolMessageSmuggler(ref int a, ref int b, ref int c, Exception d, ref List<Panel> e, ref Panel[] f, ref int g, ref Panel h, ref float i, ref int k, ref int l, ref Exception m, ref DefaultInterpolatedStringHandler n, ref object o, ucMyUsageTab p)
        {
            p.tlpTabBar.SetCellPosition(e[l], new TableLayoutPanelCellPosition(l, 0));
            int num = l + 1;
            l = num;
            int num2 = ((num < e.Count) ? 1 : 0);
            a = num2 * -2 + 13;
        }
        private static void StringTypeInfosetSkipVerificationInFullTrust(System.Windows.Forms.Control a, bool b)
        {
            a.Visible = b;
        }
        /// <summary>
        /// Only writes 3 into `b`; every other argument, including the control, is left as passed
        /// in.
        /// </summary>
        private static void ConditionTypeDef(ref int a, ref int b, ref int c, Exception d, ref ym e, ref object f, ref object g, ref bool h, ref CustomDbContext i, ref System.Linq.Expressions.ParameterExpression k, ref List<SystemStateEvent> l, ref ContextMenuStrip m, ref ToolStripLabel n, ref List<SystemStateEvent>.Enumerator o, ref SystemStateEvent p, ref DefaultInterpolatedStringHandler q, ref string r, ref Exception s, System.Windows.Forms.Control t)
        {
            b = 3;
        }
        private static System.Windows.Forms.FlowLayoutPanel MEMORYBASICINFORMATIONgetVersionAdded()
        {
            return new System.Windows.Forms.FlowLayoutPanel();
        }
        private static void AsyncCausalitySynchronousWorkLastNodeType(ucMyUsageTab a)
        {
            a.HidePcActivityStatsPanel();
        }
        /// <summary>
        /// Releases the component's resources. It is not meant to be used afterwards, and a control
        /// disposed this way is also removed from its parent.
        /// </summary>
        private static void GenerateAssemblyEvidenceBrowserStop(System.ComponentModel.Component a)
        {
            a.Dispose();
        }
        /// <summary>
        /// The method passed in must be a property accessor. `Expression.Bind` throws
        /// `ArgumentException` for any other method.
        /// </summary>
        private static System.Linq.Expressions.MemberAssignment POLICYVIEWAUDITINFORMATIONTimeout(System.Reflection.MethodInfo a, System.Linq.Expressions.Expression b)
        {
            return System.Linq.Expressions.Expression.Bind(a, b);
        }
        /// <summary>
        /// Layout stays suspended until a matching `ResumeLayout`. Calls nest by count, so every
        /// suspend needs its own resume.
        /// </summary>
        private static void TryTaketdesc(System.Windows.Forms.Control a)
        {
            a.SuspendLayout();
        }
        private static void PEPlusRepeat(System.Windows.Forms.Control.ControlCollection a, System.Windows.Forms.Control b)
        {
            a.Add(b);
        }
        /// <summary>
        /// Returns the chart's own series collection, so clearing or adding through it changes the
        /// chart immediately.
        /// </summary>
        private static global::System.Windows.Forms.DataVisualization.Charting.SeriesCollection IsInteropXmlElementEventWrittenEventArgs(global::System.Windows.Forms.DataVisualization.Charting.Chart a)
        {
            return a.Series;
        }
        private static System.Windows.Forms.Label CpobjApplicationDirectory(ucMyUsageTab a)
        {
            return a.label22;
        }
        private static void ParameterAttributesgetControlEvidence(System.Windows.Forms.Control a, int b)
        {
            a.TabIndex = b;
        }
    }
}
