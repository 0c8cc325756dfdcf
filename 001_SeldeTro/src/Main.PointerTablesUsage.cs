using KaizenModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using NAudio.Wave;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.BusinessLogic.DTO;
using static SeldeTro.BusinessLogic.PersistedLockStore;
using SeldeTro.Dashboard.Auth;
using SeldeTro.Localization;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class Main : Form
    {
        private static unsafe void InitializeMethodTable()
        {
            // Each slot's index is its position in this 28-entry table. Inserting, removing or
            // reordering an entry changes which function that index points to, so each line must
            // keep both its index and its delegate signature.
            SmuggledMethodReturnMessageTlsContents = new nint[28];
            // The delegate* cast must match the target's parameter and return types exactly, or
            // the address-of expression will not compile.
            SmuggledMethodReturnMessageTlsContents[0] = (nint)(delegate*<Main, NotifyIcon>)(&IEnumDefinitionIdentityIsMetric);
            SmuggledMethodReturnMessageTlsContents[1] = (nint)(delegate*<Main, Icon>)(&GetBindOptionsgetIsValueFaulted);
            SmuggledMethodReturnMessageTlsContents[2] = (nint)(delegate*<Bitmap>)(&StringComparerMerge);
            SmuggledMethodReturnMessageTlsContents[3] = (nint)(delegate*<Bitmap, nint>)(&ResolvedAssembliesIsInfinity);
            SmuggledMethodReturnMessageTlsContents[4] = (nint)(delegate*<nint, Icon>)(&ReadAttributesgetModule);
            SmuggledMethodReturnMessageTlsContents[5] = (nint)(delegate*<Icon>)(&FixedBufferAttributegetIsGenericType);
            SmuggledMethodReturnMessageTlsContents[6] = (nint)(delegate*<Main, Icon, Icon>)(&SetActorAsReferenceWhenCopyingClaimsIdentityRegistrationClassContext);
            SmuggledMethodReturnMessageTlsContents[7] = (nint)(delegate*<Main, string>)(&GetCustomAttributeaddDesignerNamespaceResolve);
            SmuggledMethodReturnMessageTlsContents[8] = (nint)(delegate*<bool>)(&GetIndexParametersGetAsyncBeginInfo);
            SmuggledMethodReturnMessageTlsContents[9] = (nint)(delegate*<bool>)(&getIsHeldTYPELIBATTR);
            SmuggledMethodReturnMessageTlsContents[10] = (nint)(delegate*<int>)(&GetZenRemainingSeconds);
            SmuggledMethodReturnMessageTlsContents[11] = (nint)(delegate*<string>)(&OpCodeCharUnknown);
            SmuggledMethodReturnMessageTlsContents[12] = (nint)(delegate*<NotifyIcon, Icon, void>)(&ManagedThreadIdDateMapping);
            SmuggledMethodReturnMessageTlsContents[13] = (nint)(delegate*<int>)(&getDisplayNameSystemCollectionsConcurrentProducerConsumerCollectionDebugView);
            SmuggledMethodReturnMessageTlsContents[14] = (nint)(delegate*<string, object[], string>)(&StringToBSTRWdiDiagnostic);
            SmuggledMethodReturnMessageTlsContents[15] = (nint)(delegate*<string, string>)(&IsPrimeGetRegisteredActivatedServiceTypes);
            SmuggledMethodReturnMessageTlsContents[16] = (nint)(delegate*<NotifyIcon, string, void>)(&AppContextBooleanArray);
            SmuggledMethodReturnMessageTlsContents[17] = (nint)(delegate*<string, string>)(&SegmentPostalCode);
            SmuggledMethodReturnMessageTlsContents[18] = (nint)(delegate*<string, string, string>)(&CombineStrings);
            SmuggledMethodReturnMessageTlsContents[19] = (nint)(delegate*<Main, ToolStripMenuItem>)(&MachineKeysetPropagationFlags);
            SmuggledMethodReturnMessageTlsContents[20] = (nint)(delegate*<string, string>)(&setIsSecuredCoClass);
            SmuggledMethodReturnMessageTlsContents[21] = (nint)(delegate*<ToolStripItem, string, void>)(&getAlgorithmTypeComConversionLossAttribute);
            SmuggledMethodReturnMessageTlsContents[22] = (nint)(delegate*<Main, Icon>)(&ConfiguredTaskAwaitableSetCallContext);
            SmuggledMethodReturnMessageTlsContents[23] = (nint)(delegate*<bool>)(&GetDateTimeDisallowBindingRedirects);
            SmuggledMethodReturnMessageTlsContents[24] = (nint)(delegate*<NLog.Logger>)(&SafeArraySubTypeFCanCreate);
            SmuggledMethodReturnMessageTlsContents[25] = (nint)(delegate*<Exception, string>)(&GetErrorMessage);
            SmuggledMethodReturnMessageTlsContents[26] = (nint)(delegate*<string, string, string>)(&StringSectiongetAuthenticationType);
            SmuggledMethodReturnMessageTlsContents[27] = (nint)(delegate*<NLog.Logger, string, void>)(&SoapMessageManagedToNativeComInteropStubAttribute);
        }
        private static void AddDailyUsage(List<AppUserCurrentUsageDayWise> usages, AppUserCurrentUsageDayWise usage)
        {
            // The usage is appended, not merged, so adding the same day twice leaves two entries
            // in the list.
            usages.Add(usage);
        }
        private static void SelectExitConfirmState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object lockObject, ref ValidateAdminPIN pinDialog, ref ExitConfirmWindow confirmWindow, ref bool? dialogResult, ref bool confirmed, ref Exception error, ref DefaultInterpolatedStringHandler message, Main form)
        {
            // Kid accounts and all other accounts take different exit-confirmation paths: 704 for
            // kids, 714 for everyone else.
            if (staticClassApplication.CurrentLoggedInUser.IsKid)
            {
                state = 704;
            }
            else
            {
                state = 714;
            }
        }
        private static Func<RulesBroken, RulesBrokenData> GetRulesBrokenSelector()
        {
            return qd.eoc;
        }
        private static int GetUsageDurationSeconds(AppUserCurrentUsageDayWise usage)
        {
            // Usage is counted in whole seconds.
            return usage.DurationInSecUsage;
        }
        private static Label GetLoadingLabel(Main form)
        {
            return form.lblLoading;
        }
        private static string GetAssignedColor(NewRunningApp app)
        {
            return app.AssignedColor;
        }
        private static string GetExceptionMessage(Exception exception)
        {
            return exception.Message;
        }
        private static void ResetUserCheckState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref User user, ref bool lockTaken, ref DefaultInterpolatedStringHandler message, ref object lockObject, ref bool? dialogResult, Main form)
        {
            // Setting exitKind to 0 marks that no pending exit action is carried forward.
            exitKind = 0;
        }
        private static void SetUsageTimestamp(AppUserCurrentUsageDayWise usage, DateTime timestamp)
        {
            usage.DtTimestamp = timestamp;
        }
        private static void SetUsageDurationSeconds(AppUserCurrentUsageDayWise usage, int seconds)
        {
            usage.DurationInSecUsage = seconds;
        }
        private static Graphics CreateGraphicsFromImage(Image image)
        {
            return Graphics.FromImage(image);
        }
        private static Color ColorFromRgb(int red, int green, int blue)
        {
            // Each component must be between 0 and 255, or Color.FromArgb throws
            // ArgumentException. Alpha is always 255 here, so the colour is opaque.
            return Color.FromArgb(red, green, blue);
        }
        private static void AddMouseEnterHandler(Control control, EventHandler handler)
        {
            // The handler is added to any existing ones rather than replacing them, so calling
            // this twice on the same control runs the handler twice per MouseEnter.
            control.MouseEnter += handler;
        }
        private static string GetErrorMessage(Exception exception)
        {
            return exception.Message;
        }
        private static RegistryKey GetCurrentUserRegistryKey()
        {
            // This is the HKEY_CURRENT_USER hive of the account the process runs under, not
            // necessarily the user being tracked.
            return Registry.CurrentUser;
        }
        private static User GetCurrentLoggedInUser()
        {
            return staticClassApplication.CurrentLoggedInUser;
        }
        private static Color GetWhiteColor()
        {
            return Color.White;
        }
        private static byte GetGreenComponent(ref Color color)
        {
            // Color is passed by ref only to avoid copying the struct; it is read, not changed.
            return color.G;
        }
        private static void SetRestrictionTimerExitState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref Main.ql closure, ref TimeSpan remaining, ref object lockObject, ref DefaultInterpolatedStringHandler message, ref Exception error, bool showDialog, Main form)
        {
            // The exit kind and its target are set together. Kind 6 always pairs with target 308
            // on this path, and the same pair is set after the invoke in InvokeExitOnMainForm.
            exitKind = 6;
            exitTarget = 308;
        }
        private static System.Runtime.CompilerServices.AsyncTaskMethodBuilder CreateAsyncTaskBuilder()
        {
            return System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        }
        private static void DisposeUserEnumerator(ref List<User>.Enumerator enumerator)
        {
            // The List enumerator holds no unmanaged resources, but disposing it keeps the
            // foreach-style cleanup complete.
            enumerator.Dispose();
        }
        private static RunningAppData CreateRunningAppData()
        {
            return new RunningAppData();
        }
        private static void SetActionExitState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref Exception error, ref DefaultInterpolatedStringHandler message, ref object lockObject, Action action)
        {
            // Kind 3 with target 100 is the exit pair for the action path.
            exitKind = 3;
            exitTarget = 100;
        }
        private static void ResetScheduleState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object lockObject, ref DateTime now, ref DefaultInterpolatedStringHandler message, ref Exception error, Main form)
        {
            exitKind = 0;
        }
        private static void SetScheduleCheckState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref DateTime now, ref object lockObject, ref Exception error, ref DefaultInterpolatedStringHandler message, Main form)
        {
            // The schedule check continues at state 3.
            state = 3;
        }

        private static AppUserCurrentUsageDayWise MarkUsageFoundState(ref int state, ref int exitKind, ref int exitTarget,
            Exception exception, ref qs closure, ref bool found, ref List<string> names, ref object lockObject, ref bool lockTaken,
            ref List<RunningAppListForCombined> combinedApps, ref qt appClosure, ref RunningAppListForCombined combinedApp, ref object syncObject,
            ref List<string>.Enumerator nameEnumerator, ref string name, ref string domain, ref HashSet<string> seenNames,
            ref WebsiteCategory category,
            ref string[] parts, ref int index, ref string part, ref string url, ref string exeName, ref AppUserCurrentUsageDayWise usage,
            ref AppUserDurationLimit durationLimit, ref qu limitClosure,
             ref NewRunningApp runningApp, ref ProcessNames processName, ref DefaultInterpolatedStringHandler message,
             ref DateTime now, ref TimeSpan elapsed, ref Exception error, string key, Main form,
             ref AppUserCurrentUsageDayWise result)
        {
            // found is set before moving on, so later states know a matching usage row exists. The
            // return value is a placeholder; the result is carried through the ref parameters.
            found = true;
            // This is the same next state as SetUsageCheckState; only the found flag differs.
            state = 418;
            return default;
        }
        private static int GetRunningAppId(NewRunningApp app)
        {
            return app.Id;
        }
        private static void SetLabelAutoEllipsis(Label label, bool value)
        {
            label.AutoEllipsis = value;
        }
        private static int GetRunningAppIdForLimit(NewRunningApp app)
        {
            return app.Id;
        }
        private static AppUserCurrentUsageDayWise SetUsageCheckState(ref int state, ref int exitKind, ref int exitTarget,
            Exception exception, ref qs closure, ref bool found, ref List<string> names, ref object lockObject, ref bool lockTaken,
            ref List<RunningAppListForCombined> combinedApps, ref qt appClosure, ref RunningAppListForCombined combinedApp, ref object syncObject,
            ref List<string>.Enumerator nameEnumerator, ref string name, ref string domain, ref HashSet<string> seenNames,
            ref WebsiteCategory category,
            ref string[] parts, ref int index, ref string part, ref string url, ref string exeName, ref AppUserCurrentUsageDayWise usage,
            ref AppUserDurationLimit durationLimit, ref qu limitClosure,
             ref NewRunningApp runningApp, ref ProcessNames processName, ref DefaultInterpolatedStringHandler message,
             ref DateTime now, ref TimeSpan elapsed, ref Exception error, string key, Main form,
             ref AppUserCurrentUsageDayWise result)
        {

            // This reaches state 418 without touching found, so found keeps whatever value the
            // caller had.
            state = 418;
            return default;

        }

        private static void ShowFormOnAllScreens(Main form)
        {
            form.ShowFormOnAllScreensSafe();
        }
        private static string IntToString(ref int value)
        {
            return value.ToString();
        }
        private static object CreatePoint(int x, int y)
        {
            return new Point(x, y);
        }
        private static User GetLoggedInUser()
        {
            return staticClassApplication.CurrentLoggedInUser;
        }
        private static void SetCategoryName(CategoryDailyUsage usage, string name)
        {
            usage.CategoryName = name;
        }
        private static AppUserCurrentUsageDayWise ReleaseUsageLockState(ref int state, ref int exitKind, ref int exitTarget,
            Exception exception, ref qs closure, ref bool found, ref List<string> names, ref object lockObject, ref bool lockTaken,
            ref List<RunningAppListForCombined> combinedApps, ref qt appClosure, ref RunningAppListForCombined combinedApp, ref object syncObject,
            ref List<string>.Enumerator nameEnumerator, ref string name, ref string domain, ref HashSet<string> seenNames,
            ref WebsiteCategory category,
            ref string[] parts, ref int index, ref string part, ref string url, ref string exeName, ref AppUserCurrentUsageDayWise usage,
            ref AppUserDurationLimit durationLimit, ref qu limitClosure,
             ref NewRunningApp runningApp, ref ProcessNames processName, ref DefaultInterpolatedStringHandler message,
             ref DateTime now, ref TimeSpan elapsed, ref Exception error, string key, Main form,
             ref AppUserCurrentUsageDayWise result)
        {

            // Monitor.Exit throws SynchronizationLockException if the current thread does not hold
            // lockObject, so this state must only be reached after EnterLock has taken the lock.
            Monitor.Exit(lockObject);
            // Kind 4 marks that the lock has been released.
            exitKind = 4;
            return default;

        }
        private static int AddRowStyle(TableLayoutRowStyleCollection rowStyles, RowStyle rowStyle)
        {
            // This returns the index of the new row style in the collection.
            return rowStyles.Add(rowStyle);
        }
        private static Rectangle GetScreenBounds(Screen screen)
        {
            return screen.Bounds;
        }
        private static bool SelectTimestampParseState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object lockObject, ref RegistryKey registryKey, ref bool flag, ref string storedText, ref DateTime parsedDate, ref DateTime now, ref System.TimeSpan elapsed, ref string valueName, ref string keyPath, ref string text, ref MagicString magicString, ref bool lockTaken, ref DateTime? storedDate, ref DateTime limitDate, ref DefaultInterpolatedStringHandler message, ref Exception error)
        {
            // Parsing uses the invariant culture, so the result does not depend on the machine's
            // regional format. RoundtripKind keeps the Kind from the text: "2024-01-05T10:00:00Z"
            // parses as Utc, while text without an offset parses as Unspecified.
            if (DateTime.TryParse(storedText, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind, out parsedDate))
            {
                state = 824;
            }
            else
            {
                // Text that cannot be parsed, including null or empty, goes to state 823.
                state = 823;
            }

            return default;
        }
        private static string GetLocalizedString(string key, object[] arguments)
        {
            // The arguments are passed through to L.Get together with the key.
            return L.Get(key, arguments);
        }
        private static string ProcessNameToString(ref ProcessNames processName)
        {
            return processName.ToString();
        }
        private static void SelectDebugState(ref int state, ref int exitKind, ref int exitTarget, ref sk closure, ref object lockObject, ref bool lockTaken, ref DefaultInterpolatedStringHandler message, ref DateTime now, ref DayOfWeek day, ref string text, ref string startText, ref string endText, Main form)
        {
            if (staticClassApplication.DebugOn)
            {
                state = 140;
            }
            else
            {
                state = 141;
            }
        }
        private static bool IsKidUser(User user)
        {
            return user.IsKid;
        }
        private static AppUserCurrentUsageDayWise FindDailyUsage(IEnumerable<AppUserCurrentUsageDayWise> usages, Func<AppUserCurrentUsageDayWise, bool> predicate)
        {
            // FirstOrDefault returns null when no usage matches, so callers must handle a null
            // result.
            return usages.FirstOrDefault(predicate);
        }
        private static MemoryStream CreateMemoryStream()
        {
            return new MemoryStream();
        }
        private static int GetCollectionCount(System.Collections.ReadOnlyCollectionBase collection)
        {
            return collection.Count;
        }
        private static string JoinStrings(string first, string second)
        {
            // String concatenation treats a null operand as empty, so this never throws on null.
            return first + second;
        }
        private static void SetTimerInterval(System.Windows.Forms.Timer timer, int interval)
        {
            // The WinForms Timer interval is in milliseconds, and a value of 0 or less throws
            // ArgumentOutOfRangeException.
            timer.Interval = interval;
        }
        private static List<NewRunningApp> GetRunningApps()
        {
            // This returns the shared static list itself, so changes made through the result are
            // seen by every other user of liRunApps.
            return staticClassApplication.liRunApps;
        }
        private static void ReleaseActiveWindowLockState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref qx closure, ref bool handled, ref (string processContents, string Title, Process pProcess, string ClassName) windowDetails,
            ref string title,
             ref Process process, ref string className, ref object windowLock, ref UtilityCl.WindowInfo windowInfo,
             ref DefaultInterpolatedStringHandler message, ref Exception windowError, ref string processContents,
             ref string url,
             ref string domain, ref string host, ref string exeName, ref Stopwatch stopwatch, ref string browserName, ref string pageTitle, ref string displayName, ref Exception urlError,
             ref string appName, ref string appPath,
             ref int processId, ref ProcessNames processName, ref int appKind,
             ref NewRunningApp runningApp, ref int appId, ref ApplicationType applicationType, ref object lockObject, ref bool lockTaken, ref AppOrUrlOrDomain appOrUrl, ref Exception trackError, ref Exception outerError, Main form, NewRunningApp currentApp, AppUserCurrentUsageDayWise currentUsage)
        {
            // This is the same release rule as ReleaseUsageLockState: the caller must own
            // lockObject, or Monitor.Exit throws.
            Monitor.Exit(lockObject);
            exitKind = 4;
        }
        private static DateTime GetUtcNow()
        {
            // UTC is used where the stored value must not shift with the time zone or a
            // daylight-saving change. GetNow returns local time instead.
            return DateTime.UtcNow;
        }
        private static bool SelectActiveUrlState(ref int state, ref int exitKind, ref int exitTarget, ref rl closure, ref WebsiteCategory category,
             ref DateTime now, ref DayOfWeek day, ref string[] days, ref int index, ref string dayText, ref rm limitClosure, ref object lockObject, ref CategoryDurationLimit limit, ref string categoryName, ref DefaultInterpolatedStringHandler message, ref int usedSeconds, ref int limitSeconds, Main form)
        {

            // A fresh closure is created on every entry, so no state is kept from a previous
            // check.
            closure = new rl();
            // Null and empty URLs are treated the same and both go to state 592.
            if (string.IsNullOrEmpty(staticClassApplication.currentActiveUrl))
            {
                state = 592;
            }
            else
            {
                state = 593;
            }
            return default;
        }
        private static bool IsFormClosing(Main form)
        {
            return form.isClosing;
        }
        private static LinkLabel GetLogoutLink(Main form)
        {
            return form.lnklblLogout;
        }
        private static string GetVisitedDomain(rf visit)
        {
            return visit.domain;
        }
        private static void SetControlTabIndex(Control control, int tabIndex)
        {
            control.TabIndex = tabIndex;
        }
        private static IEnumerable<DomainVisitedList> FilterVisitedDomains(IEnumerable<DomainVisitedList> domains, Func<DomainVisitedList, bool> predicate)
        {
            return domains.Where(predicate);
        }
        private static Process StartProcess(ProcessStartInfo startInfo)
        {
            // Process.Start can return null when no new process is started, for example when the
            // shell hands the request to an existing process.
            return Process.Start(startInfo);
        }
        private static Cursor GetHandCursor()
        {
            return Cursors.Hand;
        }
        private static LinkLabel GetPauseRestrictionLink(Main form)
        {
            return form.lnklblPauseRestriction;
        }
        private static void EnterLock(object lockObject, ref bool lockTaken)
        {
            // lockTaken must be false on entry, or Monitor.Enter throws ArgumentException. It
            // becomes true only if the lock was actually acquired, which is what lets a matching
            // Exit run only when it should.
            Monitor.Enter(lockObject, ref lockTaken);
        }
        private static string GetRunningAppExeName(NewRunningApp app)
        {
            return app.exename;
        }
        private static string JoinThreeStrings(string first, string second, string third)
        {
            return first + second + third;
        }
        private static string GetAccessRequestTarget(SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord record)
        {
            return record.Target;
        }
        private static System.Reflection.Assembly GetAssemblyOfType(Type type)
        {
            return System.Reflection.Assembly.GetAssembly(type);
        }
        private static void SetControlCursor(Control control, Cursor cursor)
        {
            control.Cursor = cursor;
        }
        private static string AppendString(string first, string second)
        {
            return first + second;
        }
        private static string GetLockMessage(LockInfo lockInfo)
        {
            return lockInfo.Message;
        }
        private static bool WaitForProcessExit(Process process, int milliseconds)
        {
            // This returns false if the process is still running after the given number of
            // milliseconds. It does not kill the process.
            return process.WaitForExit(milliseconds);
        }
        private static string GenerateColor(Main form, string text)
        {
            return form.GenerateColorFromString(text);
        }
        private static int GetRunningAppIdForUsage(NewRunningApp app)
        {
            return app.Id;
        }
        private static DateTime GetNullableDateValue(ref DateTime? date)
        {
            // Value throws InvalidOperationException when the date is null, so HasValue must be
            // checked first.
            return date.Value;
        }
        private static rh CreateRhClosure()
        {
            return new rh();
        }
        private static void SetControlBackColor(Control control, Color color)
        {
            control.BackColor = color;
        }
        private static void SelectProcessTypeState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref qx closure, ref bool handled, ref (string processContents, string Title, Process pProcess, string ClassName) windowDetails,
                    ref string title,
                     ref Process process, ref string className, ref object windowLock, ref UtilityCl.WindowInfo windowInfo,
                     ref DefaultInterpolatedStringHandler message, ref Exception windowError, ref string processContents,
                     ref string url,
                     ref string domain, ref string host, ref string exeName, ref Stopwatch stopwatch, ref string browserName, ref string pageTitle, ref string displayName, ref Exception urlError,
                     ref string appName, ref string appPath,
                     ref int processId, ref ProcessNames processName, ref int appKind,
                     ref NewRunningApp runningApp, ref int appId, ref ApplicationType applicationType, ref object lockObject, ref bool lockTaken, ref AppOrUrlOrDomain appOrUrl, ref Exception trackError, ref Exception outerError, Main form, NewRunningApp currentApp, AppUserCurrentUsageDayWise currentUsage)
        {
            // appKind 2 takes its own tracking branch (492); every other kind goes to 529.
            if (appKind == 2)
            {
                state = 492;
            }
            else
            {
                state = 529;
            }
        }
        private static void ReleaseRunningAppLockState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref qy closure, ref object syncObject, ref int userId, ref DefaultInterpolatedStringHandler message, ref object lockObject, ref bool lockTaken, ref RunningAppData runningAppData, ref AppUserCurrentUsageDayWise usage, ref RunningAppData newRunningAppData, ref Exception error, string exeName, NewRunningApp runningApp, ref AppUserCurrentUsageDayWise result, Main form)
        {
            // The lock is released here before the state moves on, so nothing after this point may
            // rely on holding it.
            Monitor.Exit(lockObject);
            exitKind = 4;
        }
        private static HashSet<string> CreateStringSet(IEqualityComparer<string> comparer)
        {
            // The comparer decides whether names are matched case-sensitively. Passing null uses
            // the default, which is ordinal and case-sensitive.
            return new HashSet<string>(comparer);
        }
        private static void SelectProcessFoundState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref string processName, ref int currentId, ref bool found, ref object lockObject, ref Process[] processes, ref int index, ref Process process, ref Process otherProcess, Main form)
        {
            // State 54 handles an existing matching process; state 53 handles the case where none
            // was found.
            if (found)
            {
                state = 54;
            }
            else
            {
                state = 53;
            }
        }
        private static object GetDbContextLock()
        {
            // This one lock object is shared application-wide for database context access, so
            // every user of the context must take the same lock.
            return staticClassApplication.ucCustomDbContextObjLock;
        }
        private static DateTime GetNow()
        {
            return DateTime.Now;
        }
        private static void SetRunningAppUserId(RunningAppData data, int userId)
        {
            data.UserId = userId;
        }
        private static void InvokeExitOnMainForm(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref ql closure, ref TimeSpan remaining, ref object lockObject, ref DefaultInterpolatedStringHandler message, ref Exception error, bool showDialog, Main form)
        {
            // OpenForms[0] is the first form that is still open. Invoke runs the delegate on that
            // form's UI thread and blocks until it finishes, and it throws if no form is open.
            Application.OpenForms[0].Invoke(closure.esc);
            exitKind = 6;
            exitTarget = 308;
        }

        private static List<IpAddressData> DisposeIpAddressEnumerator(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref sp closure, ref object lockObject,
              ref bool lockTaken, ref object syncObject, ref System.Linq.Expressions.ParameterExpression parameter, ref System.Linq.Expressions.ParameterExpression otherParameter, ref List<IpAddressData> addresses,
              ref IpAddressData address, ref double latitude, ref double longitude, ref IEnumerator<IpAddressData> enumerator, ref IpAddressData current, ref double currentLatitude, ref double currentLongitude, ref List<IpAddressData> result, ref Exception error, int userId,
              DateTime since, Main form)
        {

            // Disposing the enumerator ends the iteration. Kind 3 then marks the normal exit path.
            enumerator.Dispose();
            exitKind = 3;
            return default;

        }
        private static string ConcatStrings(string first, string second)
        {
            return first + second;
        }
        private static bool IsSaveOurSoulMode()
        {
            return staticClassApplication.SaveOurSoulMode;
        }
        private static sm CreateSmClosure()
        {
            return new sm();
        }
        private static bool ClearRegistryFlagState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object lockObject, ref RegistryKey registryKey, ref bool flag, ref string storedText, ref DateTime parsedDate, ref DateTime now,
          ref System.TimeSpan elapsed, ref string valueName, ref string keyPath, ref string text, ref MagicString magicString, ref bool lockTaken, ref DateTime? storedDate, ref DateTime limitDate, ref DefaultInterpolatedStringHandler message, ref Exception error)
        {

            // The flag is cleared before leaving, so the caller sees false on this exit path (6,
            // 838).
            flag = false;
            exitKind = 6;
            exitTarget = 838;
            return default;

        }
        private static string CombineStrings(string first, string second)
        {
            return first + second;
        }
        private static int GetZenRemainingSeconds()
        {

            return ZenModeService.GetRemainingSeconds();

        }
        private static RunningAppListForCombined FindCombinedRunningApp(IEnumerable<RunningAppListForCombined> apps, Func<RunningAppListForCombined, bool> predicate)
        {
            return apps.FirstOrDefault(predicate);
        }
        private static int GetImageHeight(Image image)
        {
            return image.Height;
        }
        private static void SelectWndProcState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object lockObject, ref Message message, Main form)
        {
            // Windows sends WM_QUERYENDSESSION when the session is about to log off or shut down,
            // so this branch has to answer before the session ends.
            if (message.Msg == WM_QUERYENDSESSION)
            {
                state = 19;
            }
            else
            {
                state = 26;
            }
        }
        private static string GetZenAllowedExeName()
        {
            return ZenModeService.AllowedExeName;
        }
        private static string DisposeManagementCollection(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref DefaultInterpolatedStringHandler query, ref object lockObject, ref System.Management.ManagementObjectSearcher searcher, ref System.Management.ManagementObjectCollection results, ref System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator, ref string[] owner, ref object[] arguments, ref string userName, int processId)
        {
            ((IDisposable)results).Dispose();
            // The management results have already been disposed at this point. Kind 3 is the same
            // normal-exit marker used elsewhere.
            exitKind = 3;
            return default;
        }
        private static void SetCategoryTimestamp(CategoryDailyUsage usage, DateTime timestamp)
        {
            usage.DtTimestamp = timestamp;
        }
        private static void SelectPowerModeState(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref Microsoft.Win32.PowerModes mode, ref object lockObject, ref DefaultInterpolatedStringHandler message, Main form, PowerModeChangedEventArgs args)
        {
            // While tracking is paused for employee mode, power-mode changes take their own path
            // (87) instead of the tracking path (91).
            if (staticClassApplication.PauseTrackingForEmployeeMode)
            {
                state = 87;
            }
            else
            {
                state = 91;
            }
        }
        private static void SetToolStripItemText(ToolStripItem item, string text)
        {
            item.Text = text;
        }
    }
}
