/*
 * Fills static arrays of raw function addresses and supplies one-line static wrappers over form
 * members, shared application state, Entity Framework Core calls and framework helpers. Each
 * Initialize method allocates a new array of fixed size and stores, slot by slot, the address of a
 * static method cast through a typed function-pointer signature. The array itself keeps no
 * signature, so whoever reads a slot must cast it back to exactly the type used when it was
 * stored. Each array field is assigned only by its own Initialize method in this file, so that
 * method has to run before any of its slots are read.
 */
using KaizenLicenseUtility;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System.Diagnostics;
using System.Security.Principal;
using System.Text.RegularExpressions;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Localization;
using SeldeTro.UtilityFolder;

#pragma warning disable CA1416
namespace SeldeTro
{
    public partial class Main : Form
    {
        /// <summary>
        /// Builds the ten-slot timer table. A second call replaces the whole array rather than
        /// adding to it.
        /// </summary>
        private static unsafe void InitializeTimerTable()
        {
            // Slot positions act as the lookup keys. Moving an entry or changing its cast
            // signature breaks any reader that expects the old position or shape.
            getCategoryMembershipDatagetContainsGenericParameters = new nint[10];
            // Taking a method's address with & is only allowed for static methods. That is why
            // instance members are reached through static wrappers that take the form or control
            // as their first parameter.
            getCategoryMembershipDatagetContainsGenericParameters[0] = (nint)(delegate*<System.Windows.Forms.Timer>)(&getVersionCompatibilityRightCtrlPressed);
            getCategoryMembershipDatagetContainsGenericParameters[1] = (nint)(delegate*<Main, System.Windows.Forms.Timer>)(&setNumberDecimalSeparatorNode);
            getCategoryMembershipDatagetContainsGenericParameters[2] = (nint)(delegate*<System.Windows.Forms.Timer, int, void>)(&ListToVectorAdapterReflectionPermission);
            getCategoryMembershipDatagetContainsGenericParameters[3] = (nint)(delegate*<object, nint, EventHandler>)(&getGroupsUnmgd);
            getCategoryMembershipDatagetContainsGenericParameters[4] = (nint)(delegate*<System.Windows.Forms.Timer, EventHandler, void>)(&WrappedObjectinfo);
            getCategoryMembershipDatagetContainsGenericParameters[5] = (nint)(delegate*<Main, void>)(&BrowserSearchreadPos);
            getCategoryMembershipDatagetContainsGenericParameters[6] = (nint)(delegate*<System.Windows.Forms.Timer, void>)(&getBackgroundColorSignatureDescription);
            getCategoryMembershipDatagetContainsGenericParameters[7] = (nint)(delegate*<Action>)(&ScheduledConcurrentCreateFromBinaryForm);
            getCategoryMembershipDatagetContainsGenericParameters[8] = (nint)(delegate*<object, nint, Action>)(&CommonProgramFilesXSortVersion);
            getCategoryMembershipDatagetContainsGenericParameters[9] = (nint)(delegate*<Action, Task>)(&getLeaseTimeInvalidOperationEmptyStack);
        }

        /// <summary>
        /// Passes the process straight to ProcessExtensions.GetProcessOwner, and returns whatever
        /// identity that helper produces.
        /// </summary>
        private static WindowsIdentity GetProcessOwner(Process process) => ProcessExtensions.GetProcessOwner(process);

        private static string GetFolderPath(Environment.SpecialFolder folder) => Environment.GetFolderPath(folder);

        /// <summary>
        /// The form is an explicit parameter, so this wrapper has the same static
        /// delegate*&lt;Main, void&gt; shape as slot 5 of the timer table.
        /// </summary>
        private static void RefreshTeamNav(Main form) => form.RefreshTeamNavVisibility();

        private static object GetControlTag(Control control) => control.Tag;

        /// <summary>
        /// Builds a two-slot table of string tests. The second slot's shape, input, pattern and
        /// RegexOptions returning bool, matches Regex.IsMatch(string, string, RegexOptions).
        /// </summary>
        private static unsafe void InitializeTextMatchTable()
        {
            setSystemAclPermissionSetAttribute = new nint[2];
            setSystemAclPermissionSetAttribute[0] = (nint)(delegate*<string, bool>)(&getTotalMinutesNotifyEventCallback);
            setSystemAclPermissionSetAttribute[1] = (nint)(delegate*<string, string, RegexOptions, bool>)(&getUtcNowTAIWAN);
        }

        private static ToolStripMenuItem GetWorkStatusMenuItem(Main form) => form.workStatusToolStripMenuItem;

        private static bool IsInvokeRequired(Control control) => control.InvokeRequired;

        private static int GetCurrentActiveUserId() => staticClassApplication.currentActiveUserId;



        /// <summary>
        /// DbContext.Update begins tracking the entity as Modified, so SaveChanges writes all its
        /// columns. Nothing reaches the database until SaveChanges is called.
        /// </summary>
        private static EntityEntry<AppUserCurrentUsageDayWise> UpdateUsageDay(DbContext context, AppUserCurrentUsageDayWise usageDay) => context.Update<AppUserCurrentUsageDayWise>(usageDay);

        /// <summary>
        /// Builds the three-slot clock table: a string producer, a DateTime producer and a per-form
        /// action.
        /// </summary>
        private static unsafe void InitializeClockTable()
        {
            SetTargetThrowException = new nint[3];
            SetTargetThrowException[0] = (nint)(delegate*<string>)(&TypeLibFuncFlagsgetPermissionType);
            SetTargetThrowException[1] = (nint)(delegate*<DateTime>)(&KeyLengthcNamedArgs);
            SetTargetThrowException[2] = (nint)(delegate*<Main, void>)(&AsymmetricAlgorithmUserClaims);
        }

        /// <summary>
        /// Hands out the shared object from application state; callers that lock on it all use this
        /// one reference.
        /// </summary>
        private static object GetUsageLock() => staticClassApplication.usageLock;

        private static List<AppUserCurrentUsageDayWise> GetUsageDays() => staticClassApplication.liAppUserCurrentUsageDayWises;

        /// <summary>
        /// Clear stops tracking every entity, and any unsaved changes on them are dropped.
        /// Afterwards, queries materialize fresh instances instead of returning ones the context
        /// already holds.
        /// </summary>
        private static void ClearChangeTracker(ChangeTracker changeTracker) => changeTracker.Clear();

        private static LinkLabel GetChangeAdminPinLink(Main form) => form.lnklblChangeAdminPin;

        /// <summary>
        /// Returns true for null, "" and whitespace-only text such as "  \t". It returns false for
        /// " a ".
        /// </summary>
        private static bool IsBlank(string text) => string.IsNullOrWhiteSpace(text);

        private static void SetControlPadding(Control control, Padding padding) => control.Padding = padding;

        private static ToolStripMenuItem GetSendReportsMenuItem(Main form) => form.sendReportsToolStripMenuItem;

        private static Color GetTransparentColor() => Color.Transparent;

        /// <summary>
        /// Passes a null date through unchanged, so callers must handle the no-value case.
        /// </summary>
        private static DateTime? GetOneEndDeny(BusinessLogic.User user) => user.dtOneEndDeny;

        private static int GetControlHeight(Control control) => control.Height;

        /// <summary>
        /// When the second part is rooted, Path.Combine discards the first. For example,
        /// Combine("C:\\a", "C:\\b") yields "C:\\b".
        /// </summary>
        private static string CombinePath(string first, string second) => Path.Combine(first, second);

        private static string Localize(string key) => L.Get(key);

        private static void SetRunningAppExeName(RunningAppData data, string exeName) => data.exename = exeName;

        private static ChangeTracker GetChangeTracker(DbContext context) => context.ChangeTracker;

        private static List<AppUserCurrentUsageDayWise> GetUsageDayList() => staticClassApplication.liAppUserCurrentUsageDayWises;

        /// <summary>
        /// Builds the fifteen-slot label table. Its signatures cover label and tooltip access,
        /// license feature reads, string splitting and formatting, and color setting.
        /// </summary>
        private static unsafe void InitializeLabelTable()
        {
            CookiesASCII = new nint[15];
            CookiesASCII[0] = (nint)(delegate*<Main, Label>)(&ExactSpellingDayOfYear);
            CookiesASCII[1] = (nint)(delegate*<LicenseFeatures>)(&GetDefaultMemberssetFieldNames);
            CookiesASCII[2] = (nint)(delegate*<LicenseFeatures, string>)(&MachineNameMarshalAsAttribute);
            CookiesASCII[3] = (nint)(delegate*<string, char, StringSplitOptions, string[]>)(&ValueListPropertyBuilder);
            CookiesASCII[4] = (nint)(delegate*<string, string>)(&cDisplayClassTypeCode);
            CookiesASCII[5] = (nint)(delegate*<string, bool>)(&setUseStdAsciiRulessetAbbreviatedDayNames);
            CookiesASCII[6] = (nint)(delegate*<Control, string, void>)(&OpenDelegateOnlyIsUsedUp);
            CookiesASCII[7] = (nint)(delegate*<int, int, int, Color>)(&OriginalIssuerEqualsIssuerTokenStatistics);
            CookiesASCII[8] = (nint)(delegate*<Control, Color, void>)(&GetMinThreadsgetDefaultThreadCurrentCulture);
            CookiesASCII[9] = (nint)(delegate*<Main, ToolTip>)(&EnumerateQueuedWorkItemsdAreAuditRulesCanonical);
            CookiesASCII[10] = (nint)(delegate*<string, object[], string>)(&getXmlSegmentCULTURE);
            CookiesASCII[11] = (nint)(delegate*<ToolTip, Control, string, void>)(&FullTrustAllPaused);
            CookiesASCII[12] = (nint)(delegate*<string, string>)(&UCOMIEnumConnectionPointsIsPermissionElement);
            CookiesASCII[13] = (nint)(delegate*<string, string>)(&OnSerializedAttributePermissionToken);
            CookiesASCII[14] = (nint)(delegate*<Main, bool, void>)(&getIsSecuredGetMethodSigHelper);
        }

        private static string BuildAppLimitMessage(AppUserCurrentUsageDayWise usageDay, AppUserDurationLimit durationLimit) => AppLimitMessage(usageDay, durationLimit);



        private static ToolStripMenuItem GetMyRulesMenuItem(Main form) => form.myRulesToolStripMenuItem;


        /// <summary>
        /// Reads the stored usage counter in seconds; it does no conversion.
        /// </summary>
        private static int GetUsageSeconds(AppUserCurrentUsageDayWise usageDay) => usageDay.DurationInSecUsage;

        private static DialogResult ShowDialogWithOwner(Form form, IWin32Window owner) => form.ShowDialog(owner);

        private static Panel GetMainPanel(Main form) => form.flpMain;

        private static bool RequiresInvoke(Control control) => control.InvokeRequired;

        private static string GetAppColor(int index, string appName) => ColorManager.GetColorForApp(index, appName);

        /// <summary>
        /// With RemoveEmptyEntries, "a,,b" split on "," gives ["a","b"]. With None it gives
        /// ["a","","b"].
        /// </summary>
        private static string[] SplitText(string text, string separator, StringSplitOptions options) => text.Split(separator, options);

        private static bool CheckSessionEndVeto(Main form) => form.ShouldVetoSessionEnd();

        private static List<BusinessLogic.User> GetUsers() => staticClassApplication.liUsers;

        /// <summary>
        /// Changes only the in-memory object. Persisting the value needs the entity to be tracked
        /// as modified, for example through UpdateUsageDay, followed by SaveChanges.
        /// </summary>
        private static void SetUsageSeconds(AppUserCurrentUsageDayWise usageDay, int seconds) => usageDay.DurationInSecUsage = seconds;

        /// <summary>
        /// ShowDialog blocks the caller until the form closes, then returns the form's
        /// DialogResult.
        /// </summary>
        private static DialogResult ShowModal(Form form) => form.ShowDialog();

        private static DbSet<RunningAppData> GetRunningAppDatas(CustomDbContext context) => context.RunningAppDatas;

        private static List<HourlyAppUsage> ToHourlyUsageList(IEnumerable<HourlyAppUsage> usages) => usages.ToList();

        /// <summary>
        /// Alpha is fixed at 255, so the result is opaque; (255, 0, 0) gives solid red. Any
        /// component outside 0 to 255 makes Color.FromArgb throw ArgumentException.
        /// </summary>
        private static Color MakeColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);

        private static void ShowHomeScreen(Main form) => form.BringHomeScreen();

        /// <summary>
        /// Receives the caller's variable by reference and returns the text produced by its
        /// ToString.
        /// </summary>
        private static string DescribeProcessNames(ref ProcessNames processNames) => processNames.ToString();

        /// <summary>
        /// Checks the principal's Windows token for the built-in group. For example,
        /// WindowsBuiltInRole.Administrator tests membership in the local Administrators group.
        /// </summary>
        private static bool HasRole(WindowsPrincipal principal, WindowsBuiltInRole role) => principal.IsInRole(role);

        private static CustomDbContext GetDbContext() => staticClassApplication.ucCustomDbContextObj;

        /// <summary>
        /// The index must lie between 0 and Count minus 1. Forms can close between reading Count
        /// and calling this, which shifts the positions.
        /// </summary>
        private static Form GetOpenForm(FormCollection forms, int index) => forms[index];

        /// <summary>
        /// The first argument must be non-null, or the instance call throws. With
        /// OrdinalIgnoreCase, "Chrome" and "chrome" compare equal.
        /// </summary>
        private static bool TextEquals(string first, string second, StringComparison comparison) => first.Equals(second, comparison);

        private static void ShowWithOwner(Form form, IWin32Window owner) => form.Show(owner);

        private static ucHome GetHomeControl() => staticClassApplication.ucHomeObj;


        /// <summary>
        /// A table with a single per-form action slot; it is still an array so it can be read the
        /// same way as the other tables.
        /// </summary>
        private static unsafe void InitializeRefreshTable()
        {
            EventDataAttributeArraySubType = new nint[1];
            EventDataAttributeArraySubType[0] = (nint)(delegate*<Main, void>)(&GetVariablesFrameCount);
        }

        /// <summary>
        /// Builds the fourteen-slot path table. Slot 3 points at CombinePath, the one slot whose
        /// target is defined in this file.
        /// </summary>
        private static unsafe void InitializePathTable()
        {
            actionIndexWindowTop = new nint[14];
            actionIndexWindowTop[0] = (nint)(delegate*<System.Reflection.Assembly>)(&UNICODEINTPTRSTRINGgetCanTimeout);
            actionIndexWindowTop[1] = (nint)(delegate*<System.Reflection.Assembly, string>)(&getProductGetLeapMonth);
            actionIndexWindowTop[2] = (nint)(delegate*<string, string>)(&EncoderExceptionFallbackgetApplicationUrl);
            actionIndexWindowTop[3] = (nint)(delegate*<string, string, string>)(&CombinePath);
            actionIndexWindowTop[4] = (nint)(delegate*<Environment.SpecialFolder, string>)(&ReflectionMemberAccessgetDetail);
            actionIndexWindowTop[5] = (nint)(delegate*<string, string, string, string>)(&CreateActContextParametersSourceDefinitionAppidUserMessage);
            actionIndexWindowTop[6] = (nint)(delegate*<string, DirectoryInfo>)(&getMaxSizeUnmgd);
            actionIndexWindowTop[7] = (nint)(delegate*<string>)(&WindowsIdentityXContentType);
            actionIndexWindowTop[8] = (nint)(delegate*<string, bool>)(&ModifyAuditRulegetMutex);
            actionIndexWindowTop[9] = (nint)(delegate*<string>)(&OtherOutputEncoding);
            actionIndexWindowTop[10] = (nint)(delegate*<string>)(&InlineStringnext);
            actionIndexWindowTop[11] = (nint)(delegate*<string, bool>)(&getRngOn);
            actionIndexWindowTop[12] = (nint)(delegate*<string, string, bool, void>)(&getNamedArgumentsCheckKeyReadPermission);
            actionIndexWindowTop[13] = (nint)(delegate*<string, void>)(&StaticIndexRangePartitionerGetFileSystemInfos);
        }

        /// <summary>
        /// A null value clears the restriction on the view model rather than setting it to zero.
        /// </summary>
        private static void SetDurationRestriction(ApplicationViewModel vm, long? durationRestrictionInSecs) => vm.DurationRestrictionInSecs = durationRestrictionInSecs;

        private static int GetUsedSeconds(AppUserCurrentUsageDayWise usageDay) => usageDay.DurationInSecUsage;

        private static string GetFailureMessage(Exception ex) => ex.Message;

        private static CustomDbContext GetLocalDbContext() => staticClassApplication.ucCustomDbContextObj;

        private static int GetUsageDuration(AppUserCurrentUsageDayWise usageDay) => usageDay.DurationInSecUsage;

        /// <summary>
        /// The Padding result is returned as object, so it is boxed. Callers must unbox it to
        /// Padding before use.
        /// </summary>
        private static object CreatePadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

        /// <summary>
        /// DbSet.Add begins tracking the row as Added, and SaveChanges inserts it. The returned
        /// entry gives access to its state.
        /// </summary>
        private static EntityEntry<RunningAppData> AddRunningAppData(DbSet<RunningAppData> runningAppDatas, RunningAppData data) => runningAppDatas.Add(data);

        /// <summary>
        /// ToList runs a deferred query immediately and copies the results into a new list, so
        /// later changes to the source are not seen.
        /// </summary>
        private static List<RulesBrokenData> ToRulesBrokenList(IEnumerable<RulesBrokenData> rulesBroken) => rulesBroken.ToList();
    }
}
