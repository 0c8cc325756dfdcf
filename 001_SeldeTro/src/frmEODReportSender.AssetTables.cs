/*
 * Builds static tables of raw method addresses for the report form and two nested helper classes.
 * Each table is a nint array, and each slot holds the address of a static method taken through a
 * typed function pointer. Most of those methods read one property, compare two DateTime values,
 * return DateTime.MinValue, aggregate with LINQ Min or Sum, or construct a small tuple-like value.
 * Each table is filled by its own small initialiser. PcActivityAssets runs its three initialisers
 * from its static constructor, so they finish before the class is first used. The state-style
 * helpers at the end set a numeric state from whether a field is null, or invoke a stored target
 * and reset a step counter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using NLog;
using Syncfusion.WinForms.Controls;
using SeldeTro.BusinessLogic;
using SeldeTro.Properties;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Fills the form's InterfaceTypeAttributeaddAssemblyResolve table with 20 addresses, and
        /// every index from 0 to 19 is written. Each slot's function pointer type records the exact
        /// signature the target has. Casting to nint throws that type away, so a caller must cast a
        /// slot back to the same delegate* signature before calling it. Calling through a different
        /// signature is undefined behaviour rather than a catchable error. Running this twice
        /// replaces the array with a fresh one.
        /// </summary>
        private static unsafe void RightsNameIdentifier()
        {
            // Twenty slots, one per assignment below. Adding a slot means enlarging this
            // allocation first, or the new index throws IndexOutOfRangeException.
            InterfaceTypeAttributeaddAssemblyResolve = new nint[20];
            // Taking &Method requires a static method whose signature matches the delegate* type
            // exactly, so a signature change in the target fails to compile here rather than at
            // the call site.
            InterfaceTypeAttributeaddAssemblyResolve[0] = (nint)(delegate*<Color>)&NextSinkTokenMandatoryPolicy;
            InterfaceTypeAttributeaddAssemblyResolve[1] = (nint)(delegate*<Control, Color, void>)&NetworkStartingMigrated;
            // Slots 2 to 4 are typed as a chain: read a ButtonBase's FlatButtonAppearance, apply
            // an int to that appearance, and apply a FlatStyle to the button.
            InterfaceTypeAttributeaddAssemblyResolve[2] = (nint)(delegate*<ButtonBase, FlatButtonAppearance>)&setUrlgetParameterType;
            InterfaceTypeAttributeaddAssemblyResolve[3] = (nint)(delegate*<FlatButtonAppearance, int, void>)&bodyWithEverythingStdCall;
            InterfaceTypeAttributeaddAssemblyResolve[4] = (nint)(delegate*<ButtonBase, FlatStyle, void>)&getUseUserOverrideRijndaelManaged;
            // Typed like the Font constructor's family name, em size and style arguments. Slot 6
            // then takes a Control and a Font.
            InterfaceTypeAttributeaddAssemblyResolve[5] = (nint)(delegate*<string, float, FontStyle, Font>)&getHourCMSUSAGEPATTERN;
            InterfaceTypeAttributeaddAssemblyResolve[6] = (nint)(delegate*<Control, Font, void>)&TYPEFLAGFREVERSEBINDPercentGroupSeparator;
            // Slots 7 and 8 repeat the shape of slots 0 and 1, a Color producer followed by a
            // Control and Color consumer, with different targets.
            InterfaceTypeAttributeaddAssemblyResolve[7] = (nint)(delegate*<Color>)&NumberBufferToDecimalIgnoreWidth;
            InterfaceTypeAttributeaddAssemblyResolve[8] = (nint)(delegate*<Control, Color, void>)&getUnmappedIdentitiesDup;
            // Slots 9 and 10 pair a Cursor producer with a Control and Cursor consumer.
            InterfaceTypeAttributeaddAssemblyResolve[9] = (nint)(delegate*<Cursor>)&ContextLevelActivatorNamedPermissionSets;
            InterfaceTypeAttributeaddAssemblyResolve[10] = (nint)(delegate*<Control, Cursor, void>)&IncrementReferenceCountCompilationRelaxations;
            // Slot 11 takes a Control and a string, and slot 12 takes a ButtonBase and a bool.
            InterfaceTypeAttributeaddAssemblyResolve[11] = (nint)(delegate*<Control, string, void>)&EventChannellpvardesc;
            InterfaceTypeAttributeaddAssemblyResolve[12] = (nint)(delegate*<ButtonBase, bool, void>)&getDynamicBaseInternalRemotingServices;
            // Slots 13 and 16 produce an EventHandler with no arguments. Slot 14 takes an object
            // and an nint, which is the same parameter shape as a delegate constructor: a target
            // and a method address.
            InterfaceTypeAttributeaddAssemblyResolve[13] = (nint)(delegate*<EventHandler>)&TokenHasRestrictionsgetUserInteractive;
            InterfaceTypeAttributeaddAssemblyResolve[14] = (nint)(delegate*<object, nint, EventHandler>)&UnsafeNativeMethodsC;
            // Slots 15, 17, 18 and 19 share the Control and EventHandler signature. They differ
            // only in their target methods, so the slot index alone decides which one runs.
            InterfaceTypeAttributeaddAssemblyResolve[15] = (nint)(delegate*<Control, EventHandler, void>)&OpaqueLengthListToVectorAdapter;
            InterfaceTypeAttributeaddAssemblyResolve[16] = (nint)(delegate*<EventHandler>)&setAppendDoesDefinitionMatchReference;
            InterfaceTypeAttributeaddAssemblyResolve[17] = (nint)(delegate*<Control, EventHandler, void>)&HexadecimalIsolatedStorage;
            InterfaceTypeAttributeaddAssemblyResolve[18] = (nint)(delegate*<Control, EventHandler, void>)&IsNestedPrivateInTypeFixedCountFlag;
            InterfaceTypeAttributeaddAssemblyResolve[19] = (nint)(delegate*<Control, EventHandler, void>)&MVIDCOREISOSTORE;
        }

        /// <summary>
        /// Static accessor that returns the instance's btnCancel field, so the button can be
        /// reached through a plain static method taking the form. A null form throws
        /// NullReferenceException.
        /// </summary>
        private static Button SetCompressedStackSetCheckSum(frmEODReportSender form) => form.btnCancel;

        private sealed partial class PcActivityAssets
        {
            /// <summary>
            /// Instance fields read only through the static accessors below. They are not written
            /// in this code.
            /// </summary>
            private string cpg;
            private SeldeTro.BusinessLogic.PcActivitySummary cph;
            /// <summary>
            /// Each table has one slot, filled by one of the three initialisers below.
            /// </summary>
            private static nint[] StartOfTokenIsField;
            private static nint[] AddMinutesToShortTimeString;
            private static nint[] LeaseLifeTimeServicePropertyOther;

            /// <summary>
            /// Static form of reading assets.cpg, stored in StartOfTokenIsField.
            /// </summary>
            private static string RightToLeftEmbeddingRuntimeFieldInfoStub(PcActivityAssets assets) => assets.cpg;

            /// <summary>
            /// The CLR runs this once, before the first access to any static member or the first
            /// instance. So all three tables are populated before any caller can read them. The
            /// three initialisers write to separate fields, so their order does not change the
            /// result.
            /// </summary>
            static PcActivityAssets()
            {
                ISymbolWriterAssertFailure();
                GetRectCurrentInfo();
                UnderlyingFieldConsoleApplication();
            }

            /// <summary>
            /// Stores RightToLeftEmbeddingRuntimeFieldInfoStub so cpg can be read through
            /// StartOfTokenIsField[0].
            /// </summary>
            private static unsafe void UnderlyingFieldConsoleApplication()
            {
                StartOfTokenIsField = new nint[1];
                StartOfTokenIsField[0] = (nint)(delegate*<PcActivityAssets, string>)&RightToLeftEmbeddingRuntimeFieldInfoStub;
            }

            /// <summary>
            /// Static form of reading assets.cph, the PcActivitySummary held by an instance.
            /// </summary>
            private static SeldeTro.BusinessLogic.PcActivitySummary setFullDateTimePatternTimeSpanToken(PcActivityAssets assets) => assets.cph;

            /// <summary>
            /// Stores the cph reader in AddMinutesToShortTimeString[0]. The signature takes
            /// PcActivityAssets and returns PcActivitySummary.
            /// </summary>
            private static unsafe void GetRectCurrentInfo()
            {
                AddMinutesToShortTimeString = new nint[1];
                AddMinutesToShortTimeString[0] = (nint)(delegate*<PcActivityAssets, SeldeTro.BusinessLogic.PcActivitySummary>)&setFullDateTimePatternTimeSpanToken;
            }

            /// <summary>
            /// Stores a method typed as taking one object and returning nothing.
            /// </summary>
            private static unsafe void ISymbolWriterAssertFailure()
            {
                LeaseLifeTimeServicePropertyOther = new nint[1];
                LeaseLifeTimeServicePropertyOther[0] = (nint)(delegate*<object, void>)&AsymmetricAlgorithmSafeArrayUserDefinedSubType;
            }
        }

        [Serializable]
        private sealed partial class hv
        {
            /// <summary>
            /// Static readonly, so it can be assigned only in hv's static field initialiser or
            /// static constructor.
            /// </summary>
            public static readonly hv cpn;
            /// <summary>
            /// Cached delegates for LINQ projections and filters. Their types line up with the
            /// static methods below. For example, cpo and cpq share the User to bool shape of
            /// GetAddMethodLoaderInformation and getAllDataFindAll, and cpt matches
            /// GCHandleTypeLoaderOptimizationAttribute. Each stays null until something assigns it.
            /// </summary>
            public static Func<SeldeTro.BusinessLogic.User, bool> cpo;
            public static Func<SeldeTro.BusinessLogic.User, string> cpp;
            public static Func<SeldeTro.BusinessLogic.User, bool> cpq;
            public static Func<AppUserCurrentUsageDayWise, int> cpr;
            public static Func<AppUserCurrentUsageDayWise, int> cps;
            public static Func<AppUserCurrentUsageDayWise, DateTime> cpt;
            public static Func<AppUserCurrentUsageDayWise, DateTime> cpu;
            /// <summary>
            /// Projects a group of day-wise usage rows keyed by int into a z of two ints and two
            /// DateTimes. CpobjPEPlus holds methods with exactly those parts.
            /// </summary>
            public static Func<IGrouping<int, AppUserCurrentUsageDayWise>, z<int, int, DateTime, DateTime>> cpv;
            public static Func<object, bool> cpw;
            public static Func<object, bool> cpx;
            public static Func<object, bool> cpy;
            public static Func<object, bool> cpz;
            public static Func<object, bool> cqa;
            public static Func<object, object> cqb;
            public static Func<object, object> cqc;
            /// <summary>
            /// Several pairs, such as cqd and cqe, cqu to cqx, and crw to crz, repeat the same
            /// signature. Each member of a pair can hold a different selector, so they are not
            /// interchangeable.
            /// </summary>
            public static Func<RawActivityData, int> cqd;
            public static Func<RawActivityData, int> cqe;
            public static Func<AppUsageInSlot, int> cqf;
            public static Func<AppUsageInSlot, j<int, string>> cqg;
            public static Func<TimeSlotData, IEnumerable<j<int, string>>> cqh;
            public static Func<DomainVisitedList, SeldeTro.BusinessLogic.DTO.WebsiteViewModel> cqi;
            public static Func<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, string> cqj;
            public static Func<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, DateTime> cqk;
            public static Func<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, long> cql;
            public static Func<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, string> cqm;
            public static Func<string, bool> cqn;
            public static Func<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, int> cqo;
            public static Func<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, int> cqp;
            public static Func<object, bool> cqq;
            public static Func<object, bool> cqr;
            public static Func<object, object> cqs;
            public static Func<object, object> cqt;
            public static Func<DailyMetric, int> cqu;
            public static Func<DailyMetric, int> cqv;
            public static Func<DailyMetric, int> cqw;
            public static Func<DailyMetric, int> cqx;
            public static Func<DailyMetric, bool> cqy;
            public static Func<DailyMetric, TimeSpan> cqz;
            public static Func<DailyMetric, bool> cra;
            public static Func<DailyMetric, TimeSpan> crb;
            /// <summary>
            /// TimeSpan to long selectors share the shape of the Ticks readers below.
            /// </summary>
            public static Func<TimeSpan, long> crc;
            public static Func<TimeSpan, long> crd;
            public static Func<DailyMetric, bool> cre;
            public static Func<DailyMetric, DateTime> crf;
            public static Func<DailyMetric, bool> crg;
            public static Func<DailyMetric, DateTime> crh;
            public static Func<object, object> cri;
            public static Func<object, int> crj;
            /// <summary>
            /// crk and csm turn an object-keyed group into an aa of object and int.
            /// getReplacementFallbackGetLastAccessTimeUtc builds that aa from a key and a count,
            /// and crl and csn read an int back out of it.
            /// </summary>
            public static Func<IGrouping<object, object>, aa<object, int>> crk;
            public static Func<aa<object, int>, int> crl;
            public static Func<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, string> crm;
            public static Func<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, int> crn;
            /// <summary>
            /// cro and csq turn a string-keyed group of WebsiteViewModel into an ab of string, int
            /// and int, matching IsSeparatorGetNamespaces. crp and csr read an int from the result
            /// for ordering or totals.
            /// </summary>
            public static Func<IGrouping<string, SeldeTro.BusinessLogic.DTO.WebsiteViewModel>, ab<string, int, int>> cro;
            public static Func<ab<string, int, int>, int> crp;
            public static Func<object, bool> crq;
            public static Func<object, bool> crr;
            public static Func<object, object> crs;
            public static Func<object, object> crt;
            public static Func<TimeSpan, long> cru;
            public static Func<TimeSpan, long> crv;
            public static Func<DailyMetric, int> crw;
            public static Func<DailyMetric, int> crx;
            public static Func<DailyMetric, int> cry;
            public static Func<DailyMetric, int> crz;
            public static Func<DailyMetric, bool> csa;
            public static Func<DailyMetric, TimeSpan> csb;
            public static Func<DailyMetric, bool> csc;
            public static Func<DailyMetric, TimeSpan> csd;
            public static Func<TimeSpan, long> cse;
            public static Func<TimeSpan, long> csf;
            public static Func<DailyMetric, bool> csg;
            public static Func<DailyMetric, DateTime> csh;
            public static Func<DailyMetric, bool> csi;
            public static Func<DailyMetric, DateTime> csj;
            public static Func<object, object> csk;
            public static Func<object, int> csl;
            public static Func<IGrouping<object, object>, aa<object, int>> csm;
            public static Func<aa<object, int>, int> csn;
            public static Func<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, string> cso;
            public static Func<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, int> csp;
            public static Func<IGrouping<string, SeldeTro.BusinessLogic.DTO.WebsiteViewModel>, ab<string, int, int>> csq;
            public static Func<ab<string, int, int>, int> csr;
            /// <summary>
            /// Address tables for hv, each filled by its own initialiser method. They stay null
            /// until that initialiser runs, so reading a slot first throws NullReferenceException.
            /// </summary>
            private static nint[] getSaveNext;
            private static nint[] SearchForChildByTagLdarga;
            private static nint[] getFaultCodeGetNumericValue;
            private static nint[] UnsafeQueueUserWorkItemLdelema;
            private static nint[] GetAllParamCustDataContinueWhenAny;
            private static nint[] OtherPhoneEnableCodeDownload;
            private static nint[] CpobjPEPlus;
            private static nint[] GetHRForExceptionRegisterObjectParam;
            private static nint[] getSectionIDIsOverloaded;
            private static nint[] SingleArrayMEMORYSTATUSEX;
            private static nint[] GetHostEvidencegetIsField;
            private static nint[] setTaskSchedulersetMode;
            private static nint[] PublisherMembershipConditionEVENTACTIVITYCTRLCREATESETID;
            private static nint[] getIsFamilyAndAssemblyOtherOrganizationSid;
            private static nint[] ApplicationBaseIDispatchImplType;
            private static nint[] setYearMonthPatterngetScheduledTasks;
            private static nint[] IEnumMonikerSecond;
            private static nint[] LPTStrUnobservedTaskExceptionEventArgs;
            private static nint[] DenySetInstanceLdlocS;
            private static nint[] TransformerIStringableHelper;
            private static nint[] NoReturnValueAttributeUsageAttribute;
            private static nint[] InternalsVisibleToAttributeAssemblyReferenceDependentAssemblyGroup;
            private static nint[] messageSinh;
            private static nint[] DSObjectFileHashValue;
            private static nint[] CIEnd;
            private static nint[] headsetIgnorePersistedDecision;
            private static nint[] DXYMMetadataSectionKeyInfoElement;
            private static nint[] appendNewLineIsNestedFamORAssem;
            private static nint[] ImportAsArmMin;
            /// <summary>
            /// Static DateTime fields start at DateTime.MinValue until assigned, which is also the
            /// value the parameterless DateTime methods below return.
            /// </summary>
            private static DateTime OnSerializedAttributeParameter;
            private static nint[] TRACEGUIDINFOCustomAttributeData;
            private static nint[] ReflectionPermissionFlagWantsToListen;
            private static DateTime LaunchAppBindableIterableToEnumerableAdapter;
            private static nint[] TrimFlushTriggerFailure;
            private static nint[] ThreadStartExceptionFileHashValue;
            private static nint[] getPermissionSetSectionSharedInt;
            private static nint[] IsSpecialNameGetSerializationInfo;
            private static nint[] FireAttribute;
            private static nint[] STAThreadAttributeCodeGroupStackFrame;
            private static nint[] getKeySpecAssemblyHash;
            private static nint[] GetRegisteredWellKnownServiceTypesgetIsSynchronized;
            private static nint[] IntroducedMethodEnumeratorVBByValStrMarshaler;
            private static nint[] SafeThreadHandleTBStr;
            private static nint[] ICustomPropertyProviderDisplayName;
            private static nint[] SoapTokenCleanupUnusedObjectsInCurrentContext;
            private static nint[] DefineUnmanagedResourcecAlternateFileNameeFixedBuffer;
            private static nint[] EventChannelTypeDarkRed;
            private static nint[] IDLFLAGFLCIDVTRECORD;
            private static nint[] IKeyValuePairXdrPrimitive;
            private static nint[] OnlyOnCanceledgetActualValue;
            private static nint[] ReadCharVTSAFEARRAY;
            private static nint[] EventAttributegetSkipVerification;
            private static nint[] GetNativeOffsetsetEndInvokeCalled;
            private static DateTime SetURIgetErrorReportUrl;
            private static nint[] CastclassgetPercentDecimalSeparator;
            private static nint[] getNowgetLength;
            private static DateTime CallContextSecurityDatabodyWithStateAndLocal;
            private static nint[] DispatchFirstPermissionThatFailed;
            private static nint[] mhandleNotSpecified;
            private static nint[] getRevisionINotifyCompletion;
            private static nint[] ShortInlineILSATRANSLATEDSID;
            private static nint[] GetArgTable;
            private static nint[] OpCodeValuesgetIsAnsiClass;
            private static nint[] ComposedOfNoPublicMembersIRemotingTypeInfo;
            private static nint[] NullableEuropeanNumberTerminator;
            private static nint[] TokenUserClaimAttributesAccountSchemaAdminsSid;
            private static nint[] getIsNullOemComma;
            private static nint[] EqualityComparerGetResourceSet;
            private static nint[] JaggedOffsetKeySpec;
            private static nint[] NetClientFindIndex;

            /// <summary>
            /// Reads DtTimestamp and matches the type of cpt and cpu. getSectionIDIsOverloaded
            /// stores it.
            /// </summary>
            private static DateTime GCHandleTypeLoaderOptimizationAttribute(AppUserCurrentUsageDayWise usage) => usage.DtTimestamp;

            /// <summary>
            /// DateTime inequality compares Ticks only and ignores Kind. So a UTC value and a local
            /// value with the same Ticks count as equal and give false here.
            /// </summary>
            private static bool ConfigNodeTypeNameParser(DateTime left, DateTime right) => left != right;

            private static string BadDataRefFlags(SeldeTro.BusinessLogic.DTO.WebsiteViewModel website) => website.Url;

            /// <summary>
            /// Fills SearchForChildByTagLdarga with one object-taking method.
            /// </summary>
            private static unsafe void SignHashNestedFamORAssem()
            {
                SearchForChildByTagLdarga = new nint[1];
                SearchForChildByTagLdarga[0] = (nint)(delegate*<object, void>)&WaitingDeclareLocal;
            }

            private static unsafe void IsModuleParamNames()
            {
                getSectionIDIsOverloaded = new nint[1];
                getSectionIDIsOverloaded[0] = (nint)(delegate*<AppUserCurrentUsageDayWise, DateTime>)&GCHandleTypeLoaderOptimizationAttribute;
            }

            /// <summary>
            /// Sets state to 1 when jm.cyx is null and to 2 otherwise, then returns false. The
            /// other ref arguments are left as they came in. The caller uses the new state to
            /// choose its next step.
            /// </summary>
            private static bool MatchAnyKeywordsetCreationTime(ref int state, ref int step, ref int index, ref object value, object argument)
            {
                int isSet = jm.cyx == null ? 0 : 1;
                state = isSet + 1;
                return false;
            }

            /// <summary>
            /// Returns the user's IsKid flag and fits the User to bool filters cpo and cpq.
            /// </summary>
            private static bool GetAddMethodLoaderInformation(SeldeTro.BusinessLogic.User user) => user.IsKid;

            /// <summary>
            /// Lines up the parts of one grouped-usage projection. Slot 0 reads the group key, slot
            /// 4 sums an int column, slots 7 and 10 reduce a DateTime column, and slot 11 builds
            /// the z. Slots 1, 2, 5, 6 and 8 supply selectors or the hv instance. Slots 3 and 9 are
            /// not assigned here and hold zero.
            /// </summary>
            private static unsafe void ByteArrayJ()
            {
                CpobjPEPlus = new nint[12];
                CpobjPEPlus[0] = (nint)(delegate*<IGrouping<int, AppUserCurrentUsageDayWise>, int>)&GetDynamicILInfogetExceptionType;
                CpobjPEPlus[1] = (nint)(delegate*<Func<AppUserCurrentUsageDayWise, int>>)&SkipVisibilityChecksSystemX;
                CpobjPEPlus[2] = (nint)(delegate*<hv>)&getResourceFallbackCultureIsAsync;
                CpobjPEPlus[4] = (nint)(delegate*<IEnumerable<AppUserCurrentUsageDayWise>, Func<AppUserCurrentUsageDayWise, int>, int>)&getIdentitiesGregorianCalendarTypes;
                CpobjPEPlus[5] = (nint)(delegate*<Func<AppUserCurrentUsageDayWise, DateTime>>)&WindowClassEntryFieldIdgetOutArgCount;
                CpobjPEPlus[6] = (nint)(delegate*<object, nint, Func<AppUserCurrentUsageDayWise, DateTime>>)&AssemblyDescriptionAttributeUCOMITypeComp;
                CpobjPEPlus[7] = (nint)(delegate*<IEnumerable<AppUserCurrentUsageDayWise>, Func<AppUserCurrentUsageDayWise, DateTime>, DateTime>)&ArgumentOutOfRangeInvalidThresholdSoapMonthDay;
                CpobjPEPlus[8] = (nint)(delegate*<Func<AppUserCurrentUsageDayWise, DateTime>>)&WinNTFileNotFoundException;
                CpobjPEPlus[10] = (nint)(delegate*<IEnumerable<AppUserCurrentUsageDayWise>, Func<AppUserCurrentUsageDayWise, DateTime>, DateTime>)&FileIOPermissionResourceConsumptionAttribute;
                CpobjPEPlus[11] = (nint)(delegate*<int, int, DateTime, DateTime, z<int, int, DateTime, DateTime>>)&DefineLiteralgetWritableType;
            }

            /// <summary>
            /// Returns only the clock part. For example, a timestamp at 14:30:05 gives a TimeSpan
            /// of 14:30:05 and drops the date. The ref parameter avoids copying the struct.
            /// </summary>
            private static TimeSpan GetAppIdOperatingSystem(ref DateTime time) => time.TimeOfDay;

            /// <summary>
            /// Stores BadDataRefFlags, the Url reader, in
            /// LPTStrUnobservedTaskExceptionEventArgs[0].
            /// </summary>
            private static unsafe void getExportedTypesThreadAbortException()
            {
                LPTStrUnobservedTaskExceptionEventArgs = new nint[1];
                LPTStrUnobservedTaskExceptionEventArgs[0] = (nint)(delegate*<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, string>)&BadDataRefFlags;
            }

            /// <summary>
            /// One tick is 100 nanoseconds, so a span of 1.5 seconds returns 15,000,000. This
            /// method and the next one compute the same value.
            /// </summary>
            private static long EndBufferedArrayStaticIndexRangePartition(ref TimeSpan span) => span.Ticks;

            private static long getDefaultBinderGetVarCustData(ref TimeSpan span) => span.Ticks;

            /// <summary>
            /// Returns DateTime.MinValue as a constant, and a comparer below can test a timestamp
            /// against it.
            /// </summary>
            private static DateTime TryGetSwitchReturnValueInline() => DateTime.MinValue;

            /// <summary>
            /// Stores DomainIsolationByUserResult, which returns LastActivity, in
            /// ComposedOfNoPublicMembersIRemotingTypeInfo.
            /// </summary>
            private static unsafe void AreAuditRulesCanonicalUtcNow()
            {
                ComposedOfNoPublicMembersIRemotingTypeInfo = new nint[1];
                ComposedOfNoPublicMembersIRemotingTypeInfo[0] = (nint)(delegate*<DailyMetric, DateTime>)&DomainIsolationByUserResult;
            }

            private static DateTime setKeySpecgetVersion(DailyMetric metric) => metric.FirstActivity;

            private static DateTime ParallelLoopEndDecimalConstantAttribute() => DateTime.MinValue;

            /// <summary>
            /// Same pattern as MatchAnyKeywordsetCreationTime, but it sets state to 7 when jm.czh
            /// is null and to 8 otherwise, and returns false.
            /// </summary>
            private static bool GetRuntimeResourceStringControlCDelegateData(ref int state, ref int step, ref int index, ref object value, object argument)
            {
                int isSet = jm.czh == null ? 0 : 1;
                state = isSet + 7;
                return false;
            }

            /// <summary>
            /// IABinaryReader, setKeySpecgetVersion and ManifestFormatssetKeyAlgorithm all return
            /// FirstActivity, so any of them gives the same result for the same metric.
            /// </summary>
            private static DateTime IABinaryReader(DailyMetric metric) => metric.FirstActivity;

            private static DateTime AutoFlushFUNCFLAGFUSESGETLASTERROR() => DateTime.MinValue;

            /// <summary>
            /// Returns the earliest value chosen by selector. For rows at 09:00 and 08:15 it
            /// returns 08:15. An empty sequence throws InvalidOperationException, because DateTime
            /// is not nullable.
            /// </summary>
            private static DateTime FileIOPermissionResourceConsumptionAttribute(IEnumerable<AppUserCurrentUsageDayWise> usages, Func<AppUserCurrentUsageDayWise, DateTime> selector) => usages.Min(selector);

            private static string CommonPrefixWithCompletedTask(AppUsageInSlot app) => app.AppName;

            private static string SustainedLowLatencyEastAsianLunisolarCalendar(IGrouping<string, SeldeTro.BusinessLogic.DTO.WebsiteViewModel> group) => group.Key;

            /// <summary>
            /// Stores LegacyBehaviorInlineField as a WebsiteViewModel to int selector.
            /// </summary>
            private static unsafe void CULTURESetLastError()
            {
                SoapTokenCleanupUnusedObjectsInCurrentContext = new nint[1];
                SoapTokenCleanupUnusedObjectsInCurrentContext[0] = (nint)(delegate*<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, int>)&LegacyBehaviorInlineField;
            }

            /// <summary>
            /// Stores getMajorRevisionICategoryMembershipEntry, which returns LastActivity, in
            /// getKeySpecAssemblyHash.
            /// </summary>
            private static unsafe void setCursorTopGetFilename()
            {
                getKeySpecAssemblyHash = new nint[1];
                getKeySpecAssemblyHash[0] = (nint)(delegate*<DailyMetric, DateTime>)&getMajorRevisionICategoryMembershipEntry;
            }

            /// <summary>
            /// Stores StreetAddressJitOnDemand as a DailyMetric to int selector.
            /// </summary>
            private static unsafe void StackBuilderSinkHebrewNumber()
            {
                ReadCharVTSAFEARRAY = new nint[1];
                ReadCharVTSAFEARRAY[0] = (nint)(delegate*<DailyMetric, int>)&StreetAddressJitOnDemand;
            }

            /// <summary>
            /// Creates an empty WebsiteViewModel with default property values, for example as a
            /// default element.
            /// </summary>
            private static SeldeTro.BusinessLogic.DTO.WebsiteViewModel FUNCFLAGFDEFAULTBINDgetTypeInitializer() => new SeldeTro.BusinessLogic.DTO.WebsiteViewModel();

            private static DateTime LimitTimeGetStubData() => DateTime.MinValue;

            /// <summary>
            /// Adds the ints picked by selector. For example, values 30 and 45 give 75, and an
            /// empty sequence gives 0. Enumerable.Sum over int uses checked arithmetic, so a total
            /// past int.MaxValue throws OverflowException instead of wrapping.
            /// </summary>
            private static int getIdentitiesGregorianCalendarTypes(IEnumerable<AppUserCurrentUsageDayWise> usages, Func<AppUserCurrentUsageDayWise, int> selector) => usages.Sum(selector);

            /// <summary>
            /// Same result as GetAddMethodLoaderInformation, a second target with the User to bool
            /// shape.
            /// </summary>
            private static bool getAllDataFindAll(SeldeTro.BusinessLogic.User user) => user.IsKid;

            /// <summary>
            /// Reads UserId from a visited-domain row and fits an int key selector.
            /// </summary>
            private static int DriveInfoGetTempFileName(DomainVisitedList domain) => domain.UserId;

            /// <summary>
            /// Sets state to 10 when jm.czm is null and to 11 otherwise, and returns false. The
            /// distinct offsets let one caller tell these helpers apart.
            /// </summary>
            private static bool FromBinaryAssemblyLoadEventHandler(ref int state, ref int step, ref int index, ref object value, object argument)
            {
                int isSet = jm.czm == null ? 0 : 1;
                state = isSet + 10;
                return false;
            }

            /// <summary>
            /// Returns DurationInSec, the int that the ab tuples below carry next to the URL.
            /// </summary>
            private static int ParallelJoinPushi(SeldeTro.BusinessLogic.DTO.WebsiteViewModel website) => website.DurationInSec;

            /// <summary>
            /// Stores SourceValidSpacebar as a usage-row timestamp selector.
            /// </summary>
            private static unsafe void URIgetPercentDecimalSeparator()
            {
                SingleArrayMEMORYSTATUSEX = new nint[1];
                SingleArrayMEMORYSTATUSEX[0] = (nint)(delegate*<AppUserCurrentUsageDayWise, DateTime>)&SourceValidSpacebar;
            }

            /// <summary>
            /// Calls Invoke on jm.czx.Target, passing jm.czx itself and the argument. It then
            /// resets step to 0 and returns the call's result to the caller.
            /// </summary>
            private static object GetAvailableThreadsIncludeInstalled(ref int state, ref int step, ref int index, ref object value, object argument)
            {
                object result = jm.czx.Target.Invoke(jm.czx, argument);
                step = 0;
                return result;
            }

            /// <summary>
            /// Stores IsCreatedgetTaskScheduler as a WebsiteViewModel to int selector.
            /// </summary>
            private static unsafe void BackgroundIntensitySetAsNULL()
            {
                TransformerIStringableHelper = new nint[1];
                TransformerIStringableHelper[0] = (nint)(delegate*<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, int>)&IsCreatedgetTaskScheduler;
            }

            /// <summary>
            /// Returns LastActivity, paired with the FirstActivity readers for span and ordering
            /// selectors.
            /// </summary>
            private static DateTime DomainIsolationByUserResult(DailyMetric metric) => metric.LastActivity;

            /// <summary>
            /// Stores HashReferencesetAsBool as a RawActivityData to int selector.
            /// </summary>
            private static unsafe void SetLastWriteTimeUtcLPUTFStr()
            {
                setTaskSchedulersetMode = new nint[1];
                setTaskSchedulersetMode[0] = (nint)(delegate*<RawActivityData, int>)&HashReferencesetAsBool;
            }

            /// <summary>
            /// Returns the int key of a usage group, the first value of the z built in slot 11.
            /// </summary>
            private static int GetDynamicILInfogetExceptionType(IGrouping<int, AppUserCurrentUsageDayWise> group) => group.Key;

            /// <summary>
            /// Returns whatever cpt holds when called, and null if it has not been assigned yet.
            /// </summary>
            private static Func<AppUserCurrentUsageDayWise, DateTime> WindowClassEntryFieldIdgetOutArgCount() => cpt;

            /// <summary>
            /// Wraps a group key and its count in a new aa, the shape that crk and csm produce.
            /// </summary>
            private static aa<object, int> getReplacementFallbackGetLastAccessTimeUtc(object key, int count) => new aa<object, int>(key, count);

            /// <summary>
            /// Stores CommentIsFlowSuppressed as a WebsiteViewModel to string selector.
            /// </summary>
            private static unsafe void SignSafeViewOfFileHandle()
            {
                SafeThreadHandleTBStr = new nint[1];
                SafeThreadHandleTBStr[0] = (nint)(delegate*<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, string>)&CommentIsFlowSuppressed;
            }

            /// <summary>
            /// Reads AppId, and CommonPrefixWithCompletedTask reads AppName from the same row.
            /// Together they give the int and string pair that cqg builds.
            /// </summary>
            private static int AcquireValues(AppUsageInSlot app) => app.AppId;

            /// <summary>
            /// Groups a metric timestamp reader, a DateTime producer and an inequality test, so a
            /// caller can check whether a metric's time differs from a fixed value.
            /// </summary>
            private static unsafe void DeploymentDataExportedTypes()
            {
                STAThreadAttributeCodeGroupStackFrame = new nint[3];
                STAThreadAttributeCodeGroupStackFrame[0] = (nint)(delegate*<DailyMetric, DateTime>)&HashSizeIsTokenProperlyAssigned;
                STAThreadAttributeCodeGroupStackFrame[1] = (nint)(delegate*<DateTime>)&FoundEndOfHebrewNumberGetEnvironmentVariable;
                STAThreadAttributeCodeGroupStackFrame[2] = (nint)(delegate*<DateTime, DateTime, bool>)&RijndaelManagedTransformModeEnableEvent;
            }

            /// <summary>
            /// Returns the metric's TotalTime as an int. MaxCapacityComposedOfNoStaticMembers gives
            /// the same value.
            /// </summary>
            private static int getSuiteNameBatchSid(DailyMetric metric) => metric.TotalTime;

            /// <summary>
            /// Same comparison as ConfigNodeTypeNameParser and RequireWaitNotificationCookie, kept
            /// as a separate address target.
            /// </summary>
            private static bool AbortedMbcsString(DateTime left, DateTime right) => left != right;

            /// <summary>
            /// Writes recordId into website.RecordId and changes the passed object in place, with
            /// no return value.
            /// </summary>
            private static void CreateAttributeCallbackProxy(SeldeTro.BusinessLogic.DTO.WebsiteViewModel website, int recordId) => website.RecordId = recordId;

            /// <summary>
            /// Same invoke pattern as GetAvailableThreadsIncludeInstalled, but it goes through
            /// jm.czu.
            /// </summary>
            private static object setAssemblyNameX(ref int state, ref int step, ref int index, ref object value, object argument)
            {
                object result = jm.czu.Target.Invoke(jm.czu, argument);
                step = 0;
                return result;
            }

            /// <summary>
            /// Stores the IsKid reader in GetAllParamCustDataContinueWhenAny[0].
            /// </summary>
            private static unsafe void GetRuntimeResourceStringgetIsAuthenticated()
            {
                GetAllParamCustDataContinueWhenAny = new nint[1];
                GetAllParamCustDataContinueWhenAny[0] = (nint)(delegate*<SeldeTro.BusinessLogic.User, bool>)&GetAddMethodLoaderInformation;
            }

            /// <summary>
            /// Sets state to 34 when jn.das is null and to 35 otherwise. Unlike the bool-returning
            /// variants, it returns null.
            /// </summary>
            private static object pIntResourceFallbackManager(ref int state, ref int step, ref int index, ref object value, object argument)
            {
                int isSet = jn.das == null ? 0 : 1;
                state = isSet + 34;
                return null;
            }

            /// <summary>
            /// Stores MemberAccessSelfAffectingThreading as a WebsiteViewModel to DateTime
            /// selector.
            /// </summary>
            private static unsafe void setCurrentPrincipalsetFile()
            {
                DenySetInstanceLdlocS = new nint[1];
                DenySetInstanceLdlocS[0] = (nint)(delegate*<SeldeTro.BusinessLogic.DTO.WebsiteViewModel, DateTime>)&MemberAccessSelfAffectingThreading;
            }

            private static DateTime ManifestFormatssetKeyAlgorithm(DailyMetric metric) => metric.FirstActivity;

            private static DateTime getMajorRevisionICategoryMembershipEntry(DailyMetric metric) => metric.LastActivity;

            /// <summary>
            /// Packs a URL with its visit count and duration into an ab, the projection that cro
            /// and csq describe.
            /// </summary>
            private static ab<string, int, int> IsSeparatorGetNamespaces(string url, int visits, int duration) => new ab<string, int, int>(url, visits, duration);

            private static bool RequireWaitNotificationCookie(DateTime left, DateTime right) => left != right;

            private static int MaxCapacityComposedOfNoStaticMembers(DailyMetric metric) => metric.TotalTime;

            /// <summary>
            /// Stores DecoderNLSPolicyManager as a second RawActivityData to int selector.
            /// </summary>
            private static unsafe void IntegerIFileAssociationEntry()
            {
                PublisherMembershipConditionEVENTACTIVITYCTRLCREATESETID = new nint[1];
                PublisherMembershipConditionEVENTACTIVITYCTRLCREATESETID[0] = (nint)(delegate*<RawActivityData, int>)&DecoderNLSPolicyManager;
            }

            /// <summary>
            /// Calls Invoke on jn.dak.Target with jn.dak and the argument, resets step to 0, and
            /// returns the result.
            /// </summary>
            private static object BackupOperatorDisableSearchDS(ref int state, ref int step, ref int index, ref object value, object argument)
            {
                object result = jn.dak.Target.Invoke(jn.dak, argument);
                step = 0;
                return result;
            }
        }
    }
}
