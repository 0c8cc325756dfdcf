/*
 * Builds static tables of unmanaged function pointers, stored as nint, to one-line static wrappers
 * around ucKidHome and WinForms members: field reads, property setters, constructors, LINQ calls
 * and instance-method calls. Each Init method allocates one array and fills it with a fixed set of
 * entries. The tables hold only addresses, so the slot index and the delegate* signature it was
 * stored under form the whole contract. Changing a wrapper's parameters or moving a slot means
 * every cast that reads that slot must change with it. Wrappers that look alike still get separate
 * slots, so each table's indices stay independent of the others.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class ucKidHome : System.Windows.Forms.UserControl
    {
        private static unsafe void InitLayoutMethodTable()
        {
            // Fifty slots, indexed 0–49. A nint carries no signature, so a slot must be cast back
            // to exactly the delegate* type used here before it is called; for example, slot 11
            // must become delegate*<Control, Color, void>. A mismatched cast is undefined behavior
            // rather than an exception.
            ITupleInternalConfiguredGuid = new nint[50];
            // Slots 0–9 all have the shape ucKidHome → Panel, so only the index tells them apart;
            // reordering these lines silently swaps which panel a slot yields.
            ITupleInternalConfiguredGuid[0] = (nint)(delegate*<ucKidHome, Panel>)(&SkipVerificationInFullTrustgetNextSink);
            ITupleInternalConfiguredGuid[1] = (nint)(delegate*<ucKidHome, Panel>)(&InternalFESetSafeWaitHandle);
            ITupleInternalConfiguredGuid[2] = (nint)(delegate*<ucKidHome, Panel>)(&getActualValueNop);
            ITupleInternalConfiguredGuid[3] = (nint)(delegate*<ucKidHome, Panel>)(&VARFLAGFUIDEFAULTSafeArrayUserDefinedSubType);
            ITupleInternalConfiguredGuid[4] = (nint)(delegate*<ucKidHome, Panel>)(&BuiltInPermissionSetsLinkedSlot);
            ITupleInternalConfiguredGuid[5] = (nint)(delegate*<ucKidHome, Panel>)(&DXNMgetFullTypeName);
            ITupleInternalConfiguredGuid[6] = (nint)(delegate*<ucKidHome, Panel>)(&StringFormatMaskKeyContainerPermissionAccessEntry);
            ITupleInternalConfiguredGuid[7] = (nint)(delegate*<ucKidHome, Panel>)(&IsMemberRefIntPtr);
            ITupleInternalConfiguredGuid[8] = (nint)(delegate*<ucKidHome, Panel>)(&HostExecutionContextSwitcherResolveMethod);
            ITupleInternalConfiguredGuid[9] = (nint)(delegate*<ucKidHome, Panel>)(&ITypeLibExporterNameProviderFusionLog);
            // Slots 10 and 11 form a pair: a parameterless Color source followed by a (Control,
            // Color) setter. Slots 31 and 32 repeat the same pair.
            ITupleInternalConfiguredGuid[10] = (nint)(delegate*<Color>)(&FromGlobalAccessCachegetPropertyType);
            ITupleInternalConfiguredGuid[11] = (nint)(delegate*<Control, Color, void>)(&getXmlNsForClrTypegetCurrentDomain);
            // Slots 12–29 hold PictureBox getters. Each getter from 12 through 27 is followed by a
            // parameterless Bitmap source, and slot 14 is the one (PictureBox, Image) setter in
            // this range.
            ITupleInternalConfiguredGuid[12] = (nint)(delegate*<ucKidHome, PictureBox>)(&WriteLineAsyncIsMetric);
            ITupleInternalConfiguredGuid[13] = (nint)(delegate*<Bitmap>)(&IEnumSTOREASSEMBLYINSTALLATIONREFERENCECurrentTimeZone);
            ITupleInternalConfiguredGuid[14] = (nint)(delegate*<PictureBox, Image, void>)(&getIsStaticMatchAllKeyword);
            ITupleInternalConfiguredGuid[15] = (nint)(delegate*<ucKidHome, PictureBox>)(&CurrentUserautoFlush);
            ITupleInternalConfiguredGuid[16] = (nint)(delegate*<Bitmap>)(&getTypeNameRecover);
            ITupleInternalConfiguredGuid[17] = (nint)(delegate*<ucKidHome, PictureBox>)(&setCalendarTypeNeutralResourcesLanguageAttribute);
            ITupleInternalConfiguredGuid[18] = (nint)(delegate*<Bitmap>)(&ToObjectSoapEntity);
            ITupleInternalConfiguredGuid[19] = (nint)(delegate*<ucKidHome, PictureBox>)(&ContainsKeyGenerateIV);
            ITupleInternalConfiguredGuid[20] = (nint)(delegate*<Bitmap>)(&DynamicScopegetAvailableWaitHandle);
            ITupleInternalConfiguredGuid[21] = (nint)(delegate*<ucKidHome, PictureBox>)(&RenewOnCallTimeCreateAttributeCallback);
            ITupleInternalConfiguredGuid[22] = (nint)(delegate*<Bitmap>)(&ParseFlagsShortInlineR);
            ITupleInternalConfiguredGuid[23] = (nint)(delegate*<ucKidHome, PictureBox>)(&ApplicationBaseValueToCharArray);
            ITupleInternalConfiguredGuid[24] = (nint)(delegate*<Bitmap>)(&UnrestrictedIsolatedStorageVarArgs);
            ITupleInternalConfiguredGuid[25] = (nint)(delegate*<ucKidHome, PictureBox>)(&MarshalByRefObjectShadowCopyDirectoriesValue);
            ITupleInternalConfiguredGuid[26] = (nint)(delegate*<Bitmap>)(&KerbTicketUnlockLogonContinueParsing);
            ITupleInternalConfiguredGuid[27] = (nint)(delegate*<ucKidHome, PictureBox>)(&stackLdsfld);
            ITupleInternalConfiguredGuid[28] = (nint)(delegate*<Bitmap>)(&ISOModesImportPath);
            ITupleInternalConfiguredGuid[29] = (nint)(delegate*<ucKidHome, PictureBox>)(&getCreateEventSection);
            ITupleInternalConfiguredGuid[30] = (nint)(delegate*<ucKidHome, Label>)(&actionMetadataSectionDependentOSData);
            ITupleInternalConfiguredGuid[31] = (nint)(delegate*<Color>)(&QueryValuesHostDetermineApplicationTrust);
            ITupleInternalConfiguredGuid[32] = (nint)(delegate*<Control, Color, void>)(&NodeTraceStackTracingInfo);
            ITupleInternalConfiguredGuid[33] = (nint)(delegate*<ucKidHome, PictureBox>)(&setStripAfterObfuscationObjectInherit);
            // Slot 34 yields an Image read through ucKidHome rather than a parameterless Bitmap,
            // and slot 35 is the matching (PictureBox, Image) setter.
            ITupleInternalConfiguredGuid[34] = (nint)(delegate*<ucKidHome, Image>)(&ApplicationStateDispositionReadBlockAsync);
            ITupleInternalConfiguredGuid[35] = (nint)(delegate*<PictureBox, Image, void>)(&DangerousAddRefgetCustomErrorsMode);
            // Slots 36–45 each return a different tab user-control type from ucKidHome, ten types
            // in all, one slot per type.
            ITupleInternalConfiguredGuid[36] = (nint)(delegate*<ucKidHome, ucZenModeTab>)(&EpsilonGetRuntimeMethod);
            ITupleInternalConfiguredGuid[37] = (nint)(delegate*<ucKidHome, ucApplicationTab>)(&FormatPtrsetSkipVerification);
            ITupleInternalConfiguredGuid[38] = (nint)(delegate*<ucKidHome, ucScreenshotTab>)(&SubstringEqualsCanResume);
            ITupleInternalConfiguredGuid[39] = (nint)(delegate*<ucKidHome, ucRulesBrokenTab>)(&GetStringRepresentationManifestResource);
            ITupleInternalConfiguredGuid[40] = (nint)(delegate*<ucKidHome, ucWebsiteTab>)(&TryOpenExistingTargetParameterCountException);
            ITupleInternalConfiguredGuid[41] = (nint)(delegate*<ucKidHome, ucDomainTab>)(&VARFLAGFRESTRICTEDClone);
            ITupleInternalConfiguredGuid[42] = (nint)(delegate*<ucKidHome, ucProfileTab>)(&VARFLAGFUIDEFAULTConfigTreeParser);
            ITupleInternalConfiguredGuid[43] = (nint)(delegate*<ucKidHome, ucMyUsageTab>)(&AssemblyBuilderDataRequestedExecutionLevel);
            ITupleInternalConfiguredGuid[44] = (nint)(delegate*<ucKidHome, ucMyRules>)(&AssignPrimarysetArgs);
            ITupleInternalConfiguredGuid[45] = (nint)(delegate*<ucKidHome, ucAppTitleTab>)(&IsLeapDayContractFailureKind);
            // Slots 46–49 break the getter pattern: a (Control, bool) action, a string → Color
            // converter, a void action on any Control and a void action on ucKidHome.
            ITupleInternalConfiguredGuid[46] = (nint)(delegate*<Control, bool, void>)(&SetUnwindIUnknownConstantAttribute);
            ITupleInternalConfiguredGuid[47] = (nint)(delegate*<string, Color>)(&AddPathListCheckSubTreePermission);
            ITupleInternalConfiguredGuid[48] = (nint)(delegate*<Control, void>)(&DiscretionaryAclDefaultedgetHostContext);
            ITupleInternalConfiguredGuid[49] = (nint)(delegate*<ucKidHome, void>)(&NullInputDateTimeParseIgnorePunctuation);
        }
        
        /// <summary>
        /// AsyncTaskMethodBuilder is a struct, so the copy returned here must be stored in a
        /// variable and then passed by ref to the next two wrappers. Working on a copy would lose
        /// the builder's state.
        /// </summary>
        private static AsyncTaskMethodBuilder CreateTaskBuilder() => AsyncTaskMethodBuilder.Create();
        
        /// <summary>
        /// Start runs the state machine's MoveNext synchronously up to its first incomplete await,
        /// so code before that await finishes before this returns. Passing both arguments by ref
        /// keeps the builder and state machine the same instances the caller holds.
        /// </summary>
        private static void StartStateMachine(ref AsyncTaskMethodBuilder a0, ref global::SeldeTro.ucKidHome.xj a1) => a0.Start(ref a1);
        
        /// <summary>
        /// Read the Task after Start. It completes when the state machine sets a result, or faults
        /// when the machine reports an exception.
        /// </summary>
        private static Task GetBuilderTask(ref AsyncTaskMethodBuilder a0) => a0.Task;
        
        private static Panel GetTabRestrictionPanel(ucKidHome a0) => a0.pnlTabRestriction;
        
        private static Color GetBaseColor(ucKidHome a0) => a0.baseColor;
        
        private static void SetBackColor(Control a0, Color a1) => a0.BackColor = a1;
        
        /// <summary>
        /// The three slots line up as getter, value and setter. Calling [0] and [1] with the same
        /// ucKidHome, then passing both results to [2], paints pnlTabRestriction in baseColor.
        /// </summary>
        private static unsafe void InitTabRestrictionColorTable()
        {
            MatchAllKeywordFileDialogPermission = new nint[3];
            MatchAllKeywordFileDialogPermission[0] = (nint)(delegate*<ucKidHome, Panel>)(&GetTabRestrictionPanel);
            MatchAllKeywordFileDialogPermission[1] = (nint)(delegate*<ucKidHome, Color>)(&GetBaseColor);
            MatchAllKeywordFileDialogPermission[2] = (nint)(delegate*<Control, Color, void>)(&SetBackColor);
        }
        
        private static void InvokeUpdateParentHomeKids(ucKidHome a0) => a0.UpdateParentHomeKids();
        
        private static void InvokeUpdateStaticUserInfo(ucKidHome a0) => a0.UpdateStaticUserInfo();
        
        private static void InvokeUpdateEmployeeModeVisibility(ucKidHome a0) => a0.UpdateEmployeeModeVisibility();
        
        /// <summary>
        /// Three parameterless update calls on ucKidHome, one per slot. Their relative order is
        /// whatever order a caller walks the slots in.
        /// </summary>
        private static unsafe void InitRefreshMethodTable()
        {
            getAllowOnlyFipsAlgorithmsParallelInvoke = new nint[3];
            getAllowOnlyFipsAlgorithmsParallelInvoke[0] = (nint)(delegate*<ucKidHome, void>)(&InvokeUpdateParentHomeKids);
            getAllowOnlyFipsAlgorithmsParallelInvoke[1] = (nint)(delegate*<ucKidHome, void>)(&InvokeUpdateStaticUserInfo);
            getAllowOnlyFipsAlgorithmsParallelInvoke[2] = (nint)(delegate*<ucKidHome, void>)(&InvokeUpdateEmployeeModeVisibility);
        }
        
        private static Main GetMainForm() => staticClassApplication.frmMain;
        
        private static void InvokeUpdateLoggedUserMessageOnTop(Main a0) => a0.UpdateLoggedUserMessageOnTop();
        
        private static FlowLayoutPanel GetParentHomeKidsPanel() => staticClassApplication.ParentHomeflpKids;
        
        private static Control.ControlCollection GetControls(Control a0) => a0.Controls;
        
        private static void ClearControls(Control.ControlCollection a0) => a0.Clear();
        
        /// <summary>
        /// Returns the shared static list itself, not a copy, so changes made through it are seen
        /// by every other reader of liUsers.
        /// </summary>
        private static List<User> GetUsers() => staticClassApplication.liUsers;
        
        /// <summary>
        /// Reads a static field, so one Func instance is shared by every call.
        /// </summary>
        private static Func<User, bool> GetCachedUserFilter() => ucKidHome.xf.cachedUserFilter;
        
        private static ucKidHome.xf GetLambdaCache() => ucKidHome.xf.Instance;
        
        /// <summary>
        /// Where is lazy: the filter does not run until the result is enumerated, for example by
        /// ToUserList.
        /// </summary>
        private static IEnumerable<User> FilterUsers(IEnumerable<User> a0, Func<User, bool> a1) => a0.Where(a1);
        
        /// <summary>
        /// ToList materializes the filtered users into a new list. Later Add or Remove calls on
        /// liUsers then cannot invalidate an enumeration of this snapshot.
        /// </summary>
        private static List<User> ToUserList(IEnumerable<User> a0) => a0.ToList();
        
        /// <summary>
        /// List&lt;T&gt;.Enumerator is a struct. Callers keep it in a local and pass it by ref to
        /// the wrappers below so that MoveNext advances that local.
        /// </summary>
        private static List<User>.Enumerator GetUserEnumerator(List<User> a0) => a0.GetEnumerator();
        
        /// <summary>
        /// Each call makes a fresh xg, so values stored on one instance never appear on another.
        /// </summary>
        private static ucKidHome.xg CreateUserClosure() => new global::SeldeTro.ucKidHome.xg();
        
        /// <summary>
        /// Current is only meaningful after MoveNext has returned true; before that, or after it
        /// returns false, it holds default (null for User).
        /// </summary>
        private static User GetCurrentUser(ref List<User>.Enumerator a0) => a0.Current;
        
        /// <summary>
        /// FirstOrDefault returns null when no user matches, and also when the sequence is empty.
        /// </summary>
        private static User FindFirstUser(IEnumerable<User> a0, Func<User, bool> a1) => a0.FirstOrDefault(a1);
        
        private static ucKidCompact CreateKidCompact(User a0) => new global::SeldeTro.ucKidCompact(a0);
        
        private static void AddControl(Control.ControlCollection a0, Control a1) => a0.Add(a1);
        
        /// <summary>
        /// MoveNext throws InvalidOperationException if the underlying list was modified after the
        /// enumerator was taken. This is why a ToList snapshot is useful before looping.
        /// </summary>
        private static bool MoveNextUser(ref List<User>.Enumerator a0) => a0.MoveNext();
        
        /// <summary>
        /// Dispose is passed by ref like MoveNext so that it acts on the caller's enumerator rather
        /// than a copy.
        /// </summary>
        private static void DisposeUserEnumerator(ref List<User>.Enumerator a0) => a0.Dispose();
        
        private static Label GetNameUserStatsLabel() => staticClassApplication.lblNameUserStats;
        
        private static User GetUser(ucKidHome a0) => a0.usr;
        
        private static string GetUserName(User a0) => a0.Name;
        
        private static void SetText(Control a0, string a1) => a0.Text = a1;
        
        private static Label GetViewingUserLabel(ucKidHome a0) => a0.lblViewingUser;
        
        private static string GetUserNameForViewing(User a0) => a0.Name;
        
        /// <summary>
        /// The text comes from the localization helper L.Get with a0 and a1 passed through
        /// unchanged; the same call appears again as GetViewingUserText.
        /// </summary>
        private static string GetLocalizedText(string a0, object[] a1) => global::SeldeTro.Localization.L.Get(a0, a1);
        
        private static void SetVisible(Control a0, bool a1) => a0.Visible = a1;
        
        private static PictureBox GetKidPictureBox() => staticClassApplication.pbKid;
        
        private static string GetUserImageName(User a0) => a0.ImageName;
        
        /// <summary>
        /// Takes the target PictureBox and the image name separately, so one instance method can
        /// serve different picture boxes; slots 8 and 11 supply two of them.
        /// </summary>
        private static void InvokeSetUserImage(ucKidHome a0, PictureBox a1, string a2) => a0.SetUserImage(a1, a2);
        
        private static PictureBox GetUserStatsPictureBox() => staticClassApplication.pbUserStats;
        
        private static unsafe void InitUserInfoMethodTable()
        {
            // Twelve slots, ordered as read, then value, then apply: a label and the user's Name
            // feed SetText, and a PictureBox and the user's ImageName feed InvokeSetUserImage.
            CgtUngetCoClass = new nint[12];
            CgtUngetCoClass[0] = (nint)(delegate*<Label>)(&GetNameUserStatsLabel);
            CgtUngetCoClass[1] = (nint)(delegate*<ucKidHome, User>)(&GetUser);
            CgtUngetCoClass[2] = (nint)(delegate*<User, string>)(&GetUserName);
            CgtUngetCoClass[3] = (nint)(delegate*<Control, string, void>)(&SetText);
            CgtUngetCoClass[4] = (nint)(delegate*<ucKidHome, Label>)(&GetViewingUserLabel);
            CgtUngetCoClass[5] = (nint)(delegate*<User, string>)(&GetUserNameForViewing);
            CgtUngetCoClass[6] = (nint)(delegate*<string, object[], string>)(&GetLocalizedText);
            CgtUngetCoClass[7] = (nint)(delegate*<Control, bool, void>)(&SetVisible);
            CgtUngetCoClass[8] = (nint)(delegate*<PictureBox>)(&GetKidPictureBox);
            CgtUngetCoClass[9] = (nint)(delegate*<User, string>)(&GetUserImageName);
            CgtUngetCoClass[10] = (nint)(delegate*<ucKidHome, PictureBox, string, void>)(&InvokeSetUserImage);
            CgtUngetCoClass[11] = (nint)(delegate*<PictureBox>)(&GetUserStatsPictureBox);
        }
        
        private static Label ReadViewingUserLabel(ucKidHome a0) => a0.lblViewingUser;
        
        /// <summary>
        /// Each call makes a new Label, so a caller can read slot 0 first and create one only when
        /// lblViewingUser is not yet set.
        /// </summary>
        private static Label CreateViewingUserLabel() => new System.Windows.Forms.Label();
        
        private static void SetControlName(Control a0, string a1) => a0.Name = a1;
        
        private static void SetDock(Control a0, DockStyle a1) => a0.Dock = a1;
        
        private static void SetHeight(Control a0, int a1) => a0.Height = a1;
        
        /// <summary>
        /// Color.FromArgb with three arguments gives an opaque color (alpha 255). Each component
        /// must be 0–255; for example, (30, 30, 30) is a dark gray, while 256 throws
        /// ArgumentException.
        /// </summary>
        private static Color ColorFromRgb(int a0, int a1, int a2) => Color.FromArgb(a0, a1, a2);
        
        private static void SetViewingUserBackColor(Control a0, Color a1) => a0.BackColor = a1;
        
        private static void SetForeColor(Control a0, Color a1) => a0.ForeColor = a1;
        
        /// <summary>
        /// The size is in points by default and must be greater than zero, or the Font constructor
        /// throws.
        /// </summary>
        private static Font CreateFont(string a0, float a1, FontStyle a2) => new System.Drawing.Font(a0, a1, a2);
        
        private static void SetFont(Control a0, Font a1) => a0.Font = a1;
        
        private static void SetTextAlign(Label a0, ContentAlignment a1) => a0.TextAlign = a1;
        
        /// <summary>
        /// Padding is a struct, so returning it as object boxes it. A caller must unbox the result
        /// to Padding before passing it to SetPadding, whose parameter is typed Padding.
        /// </summary>
        private static object CreatePadding(int a0, int a1, int a2, int a3) => new global::System.Windows.Forms.Padding(a0, a1, a2, a3);
        
        private static void SetPadding(Control a0, Padding a1) => a0.Padding = a1;
        
        private static void SetViewingUserVisible(Control a0, bool a1) => a0.Visible = a1;
        
        private static Control.ControlCollection GetChildControls(Control a0) => a0.Controls;
        
        private static void AddChildControl(Control.ControlCollection a0, Control a1) => a0.Add(a1);
        
        private static User GetViewedUser(ucKidHome a0) => a0.usr;
        
        private static string GetViewedUserName(User a0) => a0.Name;
        
        private static string GetViewingUserText(string a0, object[] a1) => global::SeldeTro.Localization.L.Get(a0, a1);
        
        private static void SetViewingUserText(Control a0, string a1) => a0.Text = a1;
        
        private static void SetViewingUserLabelVisible(Control a0, bool a1) => a0.Visible = a1;
        
        private static unsafe void InitViewingUserLabelMethodTable()
        {
            // Twenty-one slots laid out in the order a label is built, styled, attached to a
            // parent, and then given localized text and shown.
            IValueTupleInternalWhenAny = new nint[21];
            IValueTupleInternalWhenAny[0] = (nint)(delegate*<ucKidHome, Label>)(&ReadViewingUserLabel);
            IValueTupleInternalWhenAny[1] = (nint)(delegate*<Label>)(&CreateViewingUserLabel);
            IValueTupleInternalWhenAny[2] = (nint)(delegate*<Control, string, void>)(&SetControlName);
            IValueTupleInternalWhenAny[3] = (nint)(delegate*<Control, DockStyle, void>)(&SetDock);
            IValueTupleInternalWhenAny[4] = (nint)(delegate*<Control, int, void>)(&SetHeight);
            IValueTupleInternalWhenAny[5] = (nint)(delegate*<int, int, int, Color>)(&ColorFromRgb);
            IValueTupleInternalWhenAny[6] = (nint)(delegate*<Control, Color, void>)(&SetViewingUserBackColor);
            IValueTupleInternalWhenAny[7] = (nint)(delegate*<Control, Color, void>)(&SetForeColor);
            IValueTupleInternalWhenAny[8] = (nint)(delegate*<string, float, FontStyle, Font>)(&CreateFont);
            IValueTupleInternalWhenAny[9] = (nint)(delegate*<Control, Font, void>)(&SetFont);
            IValueTupleInternalWhenAny[10] = (nint)(delegate*<Label, ContentAlignment, void>)(&SetTextAlign);
            // Slot 11 returns a boxed Padding (object) while slot 12 takes Padding, so an unbox
            // sits between these two calls.
            IValueTupleInternalWhenAny[11] = (nint)(delegate*<int, int, int, int, object>)(&CreatePadding);
            IValueTupleInternalWhenAny[12] = (nint)(delegate*<Control, Padding, void>)(&SetPadding);
            IValueTupleInternalWhenAny[13] = (nint)(delegate*<Control, bool, void>)(&SetViewingUserVisible);
            IValueTupleInternalWhenAny[14] = (nint)(delegate*<Control, Control.ControlCollection>)(&GetChildControls);
            IValueTupleInternalWhenAny[15] = (nint)(delegate*<Control.ControlCollection, Control, void>)(&AddChildControl);
            IValueTupleInternalWhenAny[16] = (nint)(delegate*<ucKidHome, User>)(&GetViewedUser);
            IValueTupleInternalWhenAny[17] = (nint)(delegate*<User, string>)(&GetViewedUserName);
            IValueTupleInternalWhenAny[18] = (nint)(delegate*<string, object[], string>)(&GetViewingUserText);
            IValueTupleInternalWhenAny[19] = (nint)(delegate*<Control, string, void>)(&SetViewingUserText);
            IValueTupleInternalWhenAny[20] = (nint)(delegate*<Control, bool, void>)(&SetViewingUserLabelVisible);
        }
        
        private static Label GetLockStatusLabel(ucKidHome a0) => a0.lblLockStatus;
        
        private static Label CreateLockStatusLabel() => new System.Windows.Forms.Label();
        
        private static void SetLockStatusName(Control a0, string a1) => a0.Name = a1;
        
        private static void SetLockStatusDock(Control a0, DockStyle a1) => a0.Dock = a1;
        
        private static void SetLockStatusHeight(Control a0, int a1) => a0.Height = a1;
        
        private static Color LockStatusColorFromRgb(int a0, int a1, int a2) => Color.FromArgb(a0, a1, a2);
        
        private static void SetLockStatusBackColor(Control a0, Color a1) => a0.BackColor = a1;
        
        private static void SetLockStatusForeColor(Control a0, Color a1) => a0.ForeColor = a1;
        
        private static Font CreateLockStatusFont(string a0, float a1, FontStyle a2) => new System.Drawing.Font(a0, a1, a2);
        
        private static void SetLockStatusFont(Control a0, Font a1) => a0.Font = a1;
        
        private static void SetLockStatusTextAlign(Label a0, ContentAlignment a1) => a0.TextAlign = a1;
        
        private static object CreateLockStatusPadding(int a0, int a1, int a2, int a3) => new global::System.Windows.Forms.Padding(a0, a1, a2, a3);
        
        private static void SetLockStatusPadding(Control a0, Padding a1) => a0.Padding = a1;
        
        /// <summary>
        /// With AutoEllipsis set, text that does not fit the label is cut off and ends with an
        /// ellipsis instead of overflowing.
        /// </summary>
        private static void SetAutoEllipsis(Label a0, bool a1) => a0.AutoEllipsis = a1;
        
        private static void SetLockStatusVisible(Control a0, bool a1) => a0.Visible = a1;
        
        private static Control.ControlCollection GetLockStatusParentControls(Control a0) => a0.Controls;
        
        private static void AddLockStatusControl(Control.ControlCollection a0, Control a1) => a0.Add(a1);
        
        /// <summary>
        /// A WinForms Timer raises Tick on the UI thread through the message loop, so Tick handlers
        /// may touch controls directly.
        /// </summary>
        private static System.Windows.Forms.Timer CreateTimer() => new System.Windows.Forms.Timer();
        
        /// <summary>
        /// Interval is in milliseconds and must be at least 1, or the setter throws
        /// ArgumentOutOfRangeException; for example, 5000 means one Tick every five seconds.
        /// </summary>
        private static void SetTimerInterval(System.Windows.Forms.Timer a0, int a1) => a0.Interval = a1;
        
        /// <summary>
        /// Reads the stored _lockStatusTimer. A timer made by CreateTimer becomes reachable here
        /// only after the caller stores it in that field.
        /// </summary>
        private static System.Windows.Forms.Timer GetLockStatusTimer(ucKidHome a0) => a0._lockStatusTimer;
        
        /// <summary>
        /// += adds a subscription rather than replacing one, so adding the same handler twice makes
        /// it run twice per Tick.
        /// </summary>
        private static void AddTimerTick(System.Windows.Forms.Timer a0, EventHandler a1)
        {
            a0.Tick += a1;
        }
        
        private static void StartTimer(System.Windows.Forms.Timer a0) => a0.Start();
        
        /// <summary>
        /// Returns the Task without awaiting it, so completion and any fault are left to whoever
        /// holds the result.
        /// </summary>
        private static Task InvokeRefreshLockStatusAsync(ucKidHome a0) => a0.RefreshLockStatusAsync();
        
        /// <summary>
        /// As with Tick, each call adds another subscription, and the handler runs once per
        /// subscription when the component is disposed.
        /// </summary>
        private static void AddDisposedHandler(System.ComponentModel.Component a0, EventHandler a1)
        {
            a0.Disposed += a1;
        }
    }
}
