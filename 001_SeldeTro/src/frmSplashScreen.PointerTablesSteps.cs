/*
 * Stores the addresses of small static forwarders in nint arrays, one static table per task, so
 * other parts of the form can reach these operations through raw function pointers. Each filler
 * method allocates a new array and writes one slot per forwarder, and a filler must run before its
 * table is read. A reader must cast each slot back to the exact delegate* signature that was
 * stored, because the runtime does not check the type of a pointer held as a plain integer. The
 * forwarders cover splash steps, key handling, status labels and their timers, culture-change
 * handlers, border painting and user checks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public partial class frmSplashScreen : Form
    {
        /// <summary>
        /// Each RunStepN wraps one step method in a parameterless static void method, which gives
        /// every step the same delegate*&lt;void&gt; shape so it can share a slot type in the step
        /// table.
        /// </summary>
        private static void RunStep0() => SetDynamicBasegetResourceFallbackCulture();

        private static void RunStep1() => TypeNameConverterLocalBool();

        private static void RunStep2() => CurrencyDecimalDigitsStrongNameKeyInstall();

        private static void RunStep3() => PInvokeAttributesgetTags();

        private static void RunStep4() => getMutexRightsPublicOnly();

        private static void RunStep5() => INotifyCompletionCommonDesktopDirectory();

        private static void RunStep6() => AvailableWaitHandleListDictionaryInternal();

        private static void RunStep7() => PermissionListSetMarshalCookie();

        private static void RunStep8() => CreateSecurityElementWriteObjectData();

        private static void RunStep9() => TimeSpanParseCrossContextDelegate();

        private static void RunStep10() => TargetedPatchBandGetMaxByteCount();

        private static void RunStep11() => AsymmetricKeyExchangeDeformatterProcessorCount();

        private static void RunStep12() => IsSingleByteRTDynamicMethod();

        private static void RunStep13() => SpacebarRsaKeyExchange();

        private static void RunStep14() => LocalFindAndPopRightToLeftEmbedding();

        private static void RunStep15() => FindLastIndexAssemblyDirectory();

        private static void RunStep16() => ActivatorLevelbyteBuffer();

        private static void RunStep17() => SystemExceptionIgnoreCase();

        private static void RunStep18() => FormCAttributes();

        private static void RunStep19() => SetPublicKeyTokengetPermissionType();

        private static void RunStep20() => ResWriterDatagetTargetFrameworkName();

        private static void RunStep21() => PausedStackBehaviourPush();

        private static void RunStep22() => NamedPermissionSetsSortedListEnumerator();

        private static void RunStep23() => ToArrayNVTraceI();

        private static void RunStep24() => AccountDomainSidActivityControl();

        private static void RunStep25() => setRootCodeGroupCurrencyDecimalDigits();



        /// <summary>
        /// Fills the 28-slot step table: slots 0 to 25 hold RunStep0 to RunStep25 in order, so slot
        /// n runs step n, and the last two slots hold colour helpers with their own signatures.
        /// </summary>
        static private unsafe void setAccessMaskvmTpInitialized()
        {
            // Each call replaces the whole array, so a reader holding the previous array keeps the
            // old addresses and will not see later writes.
            GetTimeBuiltinUsersSid = new nint[28];

            // Taking &RunStep0 needs an unsafe context, and the pointer is stored as nint. It must
            // be cast back to delegate*<void> before it is called.
            GetTimeBuiltinUsersSid[0] = (nint)(delegate*<void>)(&RunStep0);

            GetTimeBuiltinUsersSid[1] = (nint)(delegate*<void>)(&RunStep1);

            GetTimeBuiltinUsersSid[2] = (nint)(delegate*<void>)(&RunStep2);

            GetTimeBuiltinUsersSid[3] = (nint)(delegate*<void>)(&RunStep3);

            GetTimeBuiltinUsersSid[4] = (nint)(delegate*<void>)(&RunStep4);

            GetTimeBuiltinUsersSid[5] = (nint)(delegate*<void>)(&RunStep5);

            GetTimeBuiltinUsersSid[6] = (nint)(delegate*<void>)(&RunStep6);

            GetTimeBuiltinUsersSid[7] = (nint)(delegate*<void>)(&RunStep7);

            GetTimeBuiltinUsersSid[8] = (nint)(delegate*<void>)(&RunStep8);

            GetTimeBuiltinUsersSid[9] = (nint)(delegate*<void>)(&RunStep9);

            GetTimeBuiltinUsersSid[10] = (nint)(delegate*<void>)(&RunStep10);

            GetTimeBuiltinUsersSid[11] = (nint)(delegate*<void>)(&RunStep11);

            GetTimeBuiltinUsersSid[12] = (nint)(delegate*<void>)(&RunStep12);

            GetTimeBuiltinUsersSid[13] = (nint)(delegate*<void>)(&RunStep13);

            GetTimeBuiltinUsersSid[14] = (nint)(delegate*<void>)(&RunStep14);

            GetTimeBuiltinUsersSid[15] = (nint)(delegate*<void>)(&RunStep15);

            GetTimeBuiltinUsersSid[16] = (nint)(delegate*<void>)(&RunStep16);

            GetTimeBuiltinUsersSid[17] = (nint)(delegate*<void>)(&RunStep17);

            GetTimeBuiltinUsersSid[18] = (nint)(delegate*<void>)(&RunStep18);

            GetTimeBuiltinUsersSid[19] = (nint)(delegate*<void>)(&RunStep19);

            GetTimeBuiltinUsersSid[20] = (nint)(delegate*<void>)(&RunStep20);

            GetTimeBuiltinUsersSid[21] = (nint)(delegate*<void>)(&RunStep21);

            GetTimeBuiltinUsersSid[22] = (nint)(delegate*<void>)(&RunStep22);

            GetTimeBuiltinUsersSid[23] = (nint)(delegate*<void>)(&RunStep23);

            GetTimeBuiltinUsersSid[24] = (nint)(delegate*<void>)(&RunStep24);

            GetTimeBuiltinUsersSid[25] = (nint)(delegate*<void>)(&RunStep25);

            // Slot 26 takes three ints and returns a Color. A caller that treats it as
            // delegate*<void> like the step slots would call it with the wrong signature.
            GetTimeBuiltinUsersSid[26] = (nint)(delegate*<int, int, int, Color>)(&ColorFromRgb);

            // Slot 27 is a parameterless Color getter, so it also differs from the step slots and
            // needs its own cast.
            GetTimeBuiltinUsersSid[27] = (nint)(delegate*<Color>)(&GetWhiteColor);
        }






        /// <summary>
        /// Looks up the localized text for key a through Localization.L.Get. This puts a static
        /// call into a form that can be stored in the key-press table.
        /// </summary>
        private static string Translate(string a) => Localization.L.Get(a);

        private static Color GetRedColor() => Color.Red;

        /// <summary>
        /// The &amp; operator only accepts static methods, so this proxy takes the form as its
        /// first argument and forwards the text and colour to the instance method
        /// FlashAccountsStatus.
        /// </summary>
        private static void FlashAccountsStatusProxy(frmSplashScreen a, string b, Color c) => a.FlashAccountsStatus(b, c);

        /// <summary>
        /// Fills the seven-slot table used while handling key presses. The slots hold, in order: a
        /// char reader for KeyPressEventArgs, two char-to-bool tests, a setter for the Handled
        /// flag, translation, the red colour and the flash proxy.
        /// </summary>
        static private unsafe void CreateMDsetPercentDecimalSeparator()
        {
            RepeatVarEnum = new nint[7];

            // Slots 0 to 3 carry the KeyPressEventArgs signatures, and slot 3 takes the args and a
            // bool. The caller must pass the same args object it read the char from for the
            // handled flag to apply to that key.
            RepeatVarEnum[0] = (nint)(delegate*<KeyPressEventArgs, char>)(&GetKeyChar);

            RepeatVarEnum[1] = (nint)(delegate*<char, bool>)(&IsDigitChar);

            RepeatVarEnum[2] = (nint)(delegate*<char, bool>)(&IsControlChar);

            RepeatVarEnum[3] = (nint)(delegate*<KeyPressEventArgs, bool, void>)(&SetKeyHandled);

            RepeatVarEnum[4] = (nint)(delegate*<string, string>)(&Translate);

            RepeatVarEnum[5] = (nint)(delegate*<Color>)(&GetRedColor);

            // Slot 6 needs a form instance as its first argument because it forwards through
            // FlashAccountsStatusProxy.
            RepeatVarEnum[6] = (nint)(delegate*<frmSplashScreen, string, Color, void>)(&FlashAccountsStatusProxy);
        }


        /// <summary>
        /// Static proxy over the instance method OnAccountsContinue, so the method can be stored as
        /// delegate*&lt;frmSplashScreen, void&gt;.
        /// </summary>
        private static void OnAccountsContinueProxy(frmSplashScreen a) => a.OnAccountsContinue();

        /// <summary>
        /// One-slot table whose only entry is the continue proxy above.
        /// </summary>
        static private unsafe void getAsUintModel()
        {
            KeySizesremoveFirstChanceException = new nint[1];

            KeySizesremoveFirstChanceException[0] = (nint)(delegate*<frmSplashScreen, void>)(&OnAccountsContinueProxy);
        }



        /// <summary>
        /// Takes Control rather than Label, so the same pointer type works for any control whose
        /// Text is set.
        /// </summary>
        private static void SetAccountsStatusText(Control a, string b) => a.Text = b;

        /// <summary>
        /// Reads the form's _accountsStatusTimer field directly. The result can be null if that
        /// field has not been set, and a null timer passed to slot 3 would throw.
        /// </summary>
        private static Timer GetAccountsStatusTimer(frmSplashScreen a) => a._accountsStatusTimer;

        private static void StopAccountsStatusTimer(Timer a) => a.Stop();

        /// <summary>
        /// Four-slot table for clearing the accounts status. The slots hold a label getter, a text
        /// setter, a timer getter and a stop call, in the order a tick handler would use them.
        /// </summary>
        static private unsafe void AuthenticationStoreDeploymentMetadataPropertyEnumeration()
        {
            TargetFrameworkIdRSAPKCSSignatureFormatter = new nint[4];

            TargetFrameworkIdRSAPKCSSignatureFormatter[0] = (nint)(delegate*<frmSplashScreen, Label>)(&GetAccountsStatusLabel);

            TargetFrameworkIdRSAPKCSSignatureFormatter[1] = (nint)(delegate*<Control, string, void>)(&SetAccountsStatusText);

            TargetFrameworkIdRSAPKCSSignatureFormatter[2] = (nint)(delegate*<frmSplashScreen, Timer>)(&GetAccountsStatusTimer);

            TargetFrameworkIdRSAPKCSSignatureFormatter[3] = (nint)(delegate*<Timer, void>)(&StopAccountsStatusTimer);
        }


        /// <summary>
        /// Builds an EventHandler through its (object, IntPtr) delegate constructor. Argument a
        /// becomes the target and b must be the address of a method whose signature matches
        /// EventHandler for the call to be valid.
        /// </summary>
        private static EventHandler CreateCultureChangedHandler(object a, nint b) => (EventHandler)Activator.CreateInstance(typeof(EventHandler), a, b);

        /// <summary>
        /// Unsubscribes from LocalizationManager.CultureChanged. The delegate passed in must equal
        /// the one that was subscribed, with the same target and method, for the removal to match.
        /// </summary>
        private static void RemoveCultureChangedHandler(EventHandler a) => Localization.LocalizationManager.CultureChanged -= a;

        /// <summary>
        /// Two-slot table that pairs the handler factory with its removal helper.
        /// </summary>
        static private unsafe void PEPlusSecurityManager()
        {
            getIssuerIsFirstRun = new nint[2];

            getIssuerIsFirstRun[0] = (nint)(delegate*<object, nint, EventHandler>)(&CreateCultureChangedHandler);

            getIssuerIsFirstRun[1] = (nint)(delegate*<EventHandler, void>)(&RemoveCultureChangedHandler);
        }


        /// <summary>
        /// Returns lblSaveStatus, the same label that the save-status tables use. Writes through
        /// either table therefore change one shared control.
        /// </summary>
        private static Label GetSaveStatusLabelForPin(frmSplashScreen a) => a.lblSaveStatus;

        private static void SetSaveStatusTextForPin(Control a, string b) => a.Text = b;


        private static void StopPinInputTimer(System.Windows.Forms.Timer a) => a.Stop();

        /// <summary>
        /// Four-slot table for the PIN input path. It reaches lblSaveStatus and a timer through
        /// GetPinInputTimer.
        /// </summary>
        static private unsafe void FormKCDisallowUnassignedProperty()
        {
            getClaimsPrincipalSelectorPreAllocatedOverlapped = new nint[4];

            getClaimsPrincipalSelectorPreAllocatedOverlapped[0] = (nint)(delegate*<frmSplashScreen, Label>)(&GetSaveStatusLabelForPin);

            getClaimsPrincipalSelectorPreAllocatedOverlapped[1] = (nint)(delegate*<Control, string, void>)(&SetSaveStatusTextForPin);

            // Slot 2 comes from GetPinInputTimer, while the tick tables further down read the
            // pinInputTimer field directly.
            getClaimsPrincipalSelectorPreAllocatedOverlapped[2] = (nint)(delegate*<frmSplashScreen, Timer>)(&GetPinInputTimer);

            getClaimsPrincipalSelectorPreAllocatedOverlapped[3] = (nint)(delegate*<Timer, void>)(&StopPinInputTimer);
        }



        /// <summary>
        /// Sets ForeColor and leaves Text unchanged. Colour and text are set through separate
        /// slots, and a caller needs both to show a coloured message.
        /// </summary>
        private static void SetSaveStatusColor(Control a, Color b) => a.ForeColor = b;

        private static void SetSaveStatusText(Control a, string b) => a.Text = b;

        private static Timer GetSaveStatusTimer(frmSplashScreen a) => a.saveStatusTimer;

        /// <summary>
        /// A new WinForms Timer starts disabled with an Interval of 100 ms until slot 5 sets
        /// another value. Slot 9 must be called before any Tick is raised.
        /// </summary>
        private static System.Windows.Forms.Timer CreateSaveStatusTimer() => new();

        private static void SetSaveStatusInterval(Timer a, int b) => a.Interval = b;

        /// <summary>
        /// Same delegate-construction method as the culture handler factory. The target and method
        /// address decide what runs on each Tick.
        /// </summary>
        private static EventHandler CreateSaveStatusTickHandler(object a, nint b) => (EventHandler)Activator.CreateInstance(typeof(EventHandler), a, b);

        /// <summary>
        /// Tick += appends a subscription. Calling this twice on one timer makes the handler run
        /// twice per interval, so a caller reusing an existing timer should avoid adding again.
        /// </summary>
        private static void AddSaveStatusTick(Timer a, EventHandler b) => a.Tick += b;

        private static void StopSaveStatusTimer(Timer a) => a.Stop();

        private static void StartSaveStatusTimer(Timer a) => a.Start();

        /// <summary>
        /// Ten-slot save-status table. The slots run from label access, colour and text, through
        /// getting or creating the timer, setting its interval and wiring its Tick, to stop and
        /// start.
        /// </summary>
        static private unsafe void PermissionSetAttributePEFileEvidenceFactory()
        {
            GetAllVarCustDataDecoratedNameAttribute = new nint[10];

            GetAllVarCustDataDecoratedNameAttribute[0] = (nint)(delegate*<frmSplashScreen, Label>)(&GetSaveStatusLabel);

            GetAllVarCustDataDecoratedNameAttribute[1] = (nint)(delegate*<Control, Color, void>)(&SetSaveStatusColor);

            GetAllVarCustDataDecoratedNameAttribute[2] = (nint)(delegate*<Control, string, void>)(&SetSaveStatusText);

            GetAllVarCustDataDecoratedNameAttribute[3] = (nint)(delegate*<frmSplashScreen, Timer>)(&GetSaveStatusTimer);

            // Slot 4 creates a fresh timer. A caller that stores it in saveStatusTimer without
            // stopping the old one leaves the old timer running.
            GetAllVarCustDataDecoratedNameAttribute[4] = (nint)(delegate*<Timer>)(&CreateSaveStatusTimer);

            GetAllVarCustDataDecoratedNameAttribute[5] = (nint)(delegate*<Timer, int, void>)(&SetSaveStatusInterval);

            // Slots 6 and 7 belong together: slot 6 builds the handler and slot 7 attaches it to
            // the timer returned by slot 3 or 4.
            GetAllVarCustDataDecoratedNameAttribute[6] = (nint)(delegate*<object, nint, EventHandler>)(&CreateSaveStatusTickHandler);

            GetAllVarCustDataDecoratedNameAttribute[7] = (nint)(delegate*<Timer, EventHandler, void>)(&AddSaveStatusTick);

            GetAllVarCustDataDecoratedNameAttribute[8] = (nint)(delegate*<Timer, void>)(&StopSaveStatusTimer);

            GetAllVarCustDataDecoratedNameAttribute[9] = (nint)(delegate*<Timer, void>)(&StartSaveStatusTimer);
        }


        /// <summary>
        /// Tick-side helpers for the save status. They read the same lblSaveStatus and
        /// saveStatusTimer fields as the setup table.
        /// </summary>
        private static Label GetSaveStatusLabelOnTick(frmSplashScreen a) => a.lblSaveStatus;

        private static void SetSaveStatusTextOnTick(Control a, string b) => a.Text = b;

        private static Timer GetSaveStatusTimerOnTick(frmSplashScreen a) => a.saveStatusTimer;

        private static void StopSaveStatusTimerOnTick(System.Windows.Forms.Timer a) => a.Stop();

        /// <summary>
        /// Four-slot table used when the save-status timer fires. It holds the label getter, text
        /// setter, timer getter and stop call.
        /// </summary>
        static private unsafe void IsHeldEndOfString()
        {
            CodeConnectAccessTaskExecute = new nint[4];

            CodeConnectAccessTaskExecute[0] = (nint)(delegate*<frmSplashScreen, Label>)(&GetSaveStatusLabelOnTick);

            CodeConnectAccessTaskExecute[1] = (nint)(delegate*<Control, string, void>)(&SetSaveStatusTextOnTick);

            CodeConnectAccessTaskExecute[2] = (nint)(delegate*<frmSplashScreen, Timer>)(&GetSaveStatusTimerOnTick);

            CodeConnectAccessTaskExecute[3] = (nint)(delegate*<System.Windows.Forms.Timer, void>)(&StopSaveStatusTimerOnTick);
        }


        /// <summary>
        /// The user-side helpers target lblSaveStatusUser but otherwise mirror the save-status
        /// helpers slot for slot.
        /// </summary>
        private static Label GetUserSaveStatusLabel(frmSplashScreen a) => a.lblSaveStatusUser;

        private static void SetUserSaveStatusColor(Control a, Color b) => a.ForeColor = b;

        private static void SetUserSaveStatusText(Control a, string b) => a.Text = b;

        /// <summary>
        /// The user table also returns saveStatusTimer, so the save status and the user save status
        /// share one timer. Starting one flow's timer and stopping the other's acts on the same
        /// object.
        /// </summary>
        private static Timer GetUserSaveStatusTimer(frmSplashScreen a) => a.saveStatusTimer;

        private static System.Windows.Forms.Timer CreateUserSaveStatusTimer() => new();

        private static void SetUserSaveStatusInterval(Timer a, int b) => a.Interval = b;

        private static EventHandler CreateUserSaveStatusTickHandler(object a, nint b) => (EventHandler)Activator.CreateInstance(typeof(EventHandler), a, b);

        private static void AddUserSaveStatusTick(Timer a, EventHandler b) => a.Tick += b;

        private static void StopUserSaveStatusTimer(System.Windows.Forms.Timer a) => a.Stop();

        private static void StartUserSaveStatusTimer(Timer a) => a.Start();

        /// <summary>
        /// Ten-slot user save-status table. Its slot order matches the save-status table, so index
        /// k does the same job in both tables.
        /// </summary>
        static private unsafe void getContainsGenericParametersDM()
        {
            getResourceTypeIdStringStringInfo = new nint[10];

            getResourceTypeIdStringStringInfo[0] = (nint)(delegate*<frmSplashScreen, Label>)(&GetUserSaveStatusLabel);

            getResourceTypeIdStringStringInfo[1] = (nint)(delegate*<Control, Color, void>)(&SetUserSaveStatusColor);

            getResourceTypeIdStringStringInfo[2] = (nint)(delegate*<Control, string, void>)(&SetUserSaveStatusText);

            getResourceTypeIdStringStringInfo[3] = (nint)(delegate*<frmSplashScreen, Timer>)(&GetUserSaveStatusTimer);

            getResourceTypeIdStringStringInfo[4] = (nint)(delegate*<Timer>)(&CreateUserSaveStatusTimer);

            getResourceTypeIdStringStringInfo[5] = (nint)(delegate*<Timer, int, void>)(&SetUserSaveStatusInterval);

            getResourceTypeIdStringStringInfo[6] = (nint)(delegate*<object, nint, EventHandler>)(&CreateUserSaveStatusTickHandler);

            getResourceTypeIdStringStringInfo[7] = (nint)(delegate*<Timer, EventHandler, void>)(&AddUserSaveStatusTick);

            getResourceTypeIdStringStringInfo[8] = (nint)(delegate*<Timer, void>)(&StopUserSaveStatusTimer);

            getResourceTypeIdStringStringInfo[9] = (nint)(delegate*<Timer, void>)(&StartUserSaveStatusTimer);
        }


        /// <summary>
        /// Tick-side user helpers. The label is lblSaveStatusUser and the timer is still the shared
        /// saveStatusTimer.
        /// </summary>
        private static Label GetUserSaveStatusLabelOnTick(frmSplashScreen a) => a.lblSaveStatusUser;

        private static void SetUserSaveStatusTextOnTick(Control a, string b) => a.Text = b;

        private static Timer GetUserSaveStatusTimerOnTick(frmSplashScreen a) => a.saveStatusTimer;

        private static void StopUserSaveStatusTimerOnTick(System.Windows.Forms.Timer a) => a.Stop();

        /// <summary>
        /// Four-slot user tick table, laid out like the save-status tick table.
        /// </summary>
        static private unsafe void DefinePInvokeMethodgetFieldHandle()
        {
            SafeHeapHandleCacheCompressedStack = new nint[4];

            SafeHeapHandleCacheCompressedStack[0] = (nint)(delegate*<frmSplashScreen, Label>)(&GetUserSaveStatusLabelOnTick);

            SafeHeapHandleCacheCompressedStack[1] = (nint)(delegate*<Control, string, void>)(&SetUserSaveStatusTextOnTick);

            SafeHeapHandleCacheCompressedStack[2] = (nint)(delegate*<frmSplashScreen, Timer>)(&GetUserSaveStatusTimerOnTick);

            SafeHeapHandleCacheCompressedStack[3] = (nint)(delegate*<Timer, void>)(&StopUserSaveStatusTimerOnTick);
        }


        /// <summary>
        /// PIN tick helpers for the main save label. They stop pinInputTimer, not saveStatusTimer.
        /// </summary>
        private static Label GetSaveStatusLabelOnPinTick(frmSplashScreen a) => a.lblSaveStatus;

        private static void SetSaveStatusTextOnPinTick(Control a, string b) => a.Text = b;

        /// <summary>
        /// Reads the pinInputTimer field directly, unlike slot 2 of the PIN input table.
        /// </summary>
        private static Timer GetPinTimerOnPinTick(frmSplashScreen a) => a.pinInputTimer;

        private static void StopPinTimerOnPinTick(Timer a) => a.Stop();

        /// <summary>
        /// Four-slot table for the PIN timer tick on lblSaveStatus.
        /// </summary>
        static private unsafe void ISTOREENUMASSEMBLIESFLAGSBackgroundGreen()
        {
            DependentOSMetadataServicePackMinorXmlDecl = new nint[4];

            DependentOSMetadataServicePackMinorXmlDecl[0] = (nint)(delegate*<frmSplashScreen, Label>)(&GetSaveStatusLabelOnPinTick);

            DependentOSMetadataServicePackMinorXmlDecl[1] = (nint)(delegate*<Control, string, void>)(&SetSaveStatusTextOnPinTick);

            DependentOSMetadataServicePackMinorXmlDecl[2] = (nint)(delegate*<frmSplashScreen, Timer>)(&GetPinTimerOnPinTick);

            DependentOSMetadataServicePackMinorXmlDecl[3] = (nint)(delegate*<System.Windows.Forms.Timer, void>)(&StopPinTimerOnPinTick);
        }


        /// <summary>
        /// PIN tick helpers for the user label. They share pinInputTimer with the main-label PIN
        /// tick table.
        /// </summary>
        private static Label GetUserSaveStatusLabelOnPinTick(frmSplashScreen a) => a.lblSaveStatusUser;

        private static void SetUserSaveStatusTextOnPinTick(Control a, string b) => a.Text = b;

        private static Timer GetPinTimerOnUserPinTick(frmSplashScreen a) => a.pinInputTimer;

        private static void StopPinTimerOnUserPinTick(Timer a) => a.Stop();

        /// <summary>
        /// Four-slot table for the PIN timer tick on lblSaveStatusUser.
        /// </summary>
        static private unsafe void setLastWriteTimeSetGlobalResourceContextDefaultCulture()
        {
            setUriMetadataTokenType = new nint[4];

            setUriMetadataTokenType[0] = (nint)(delegate*<frmSplashScreen, Label>)(&GetUserSaveStatusLabelOnPinTick);

            setUriMetadataTokenType[1] = (nint)(delegate*<Control, string, void>)(&SetUserSaveStatusTextOnPinTick);

            setUriMetadataTokenType[2] = (nint)(delegate*<frmSplashScreen, Timer>)(&GetPinTimerOnUserPinTick);

            setUriMetadataTokenType[3] = (nint)(delegate*<Timer, void>)(&StopPinTimerOnUserPinTick);
        }

        [Serializable]
        private sealed partial class os
        {
            /// <summary>
            /// Nested helper holding one shared instance, a set of cached delegate fields and its
            /// own pointer tables for painting and user checks. The field types line up with the
            /// helpers below: a paint handler, bool and int projections of User, and string trim
            /// and empty tests.
            /// </summary>
            public static readonly frmSplashScreen.os ebs;

            /// <summary>
            /// Holds one paint handler. The delegate fields are plain mutable statics, so every
            /// form shares them.
            /// </summary>
            public static PaintEventHandler ebt;

            public static Func<SeldeTro.BusinessLogic.User, bool> ebu;

            public static Func<SeldeTro.BusinessLogic.User, bool> ebv;

            public static Func<SeldeTro.BusinessLogic.User, int> ebw;

            public static Func<SeldeTro.BusinessLogic.User, bool> ebx;

            public static Func<string, string> eby;

            public static Func<string, bool> ebz;

            public static Func<SeldeTro.BusinessLogic.User, bool> eca;

            public static Func<SeldeTro.BusinessLogic.User, int> ecb;

            public static Func<string, string> ecc;

            public static Func<string, bool> ecd;

            public static Func<SeldeTro.BusinessLogic.User, bool> ece;

            public static Func<SeldeTro.BusinessLogic.User, int> ecf;

            static nint[] EnvironmentPermissionAccessSetUnwind;

            static nint[] SafeCompressedStackHandlePercentPositivePattern;

            static nint[] SystemDefinedImplIsByRef;

            static nint[] SpinWaitNextSpinWillYieldremoveCancelKeyPress;

            /// <summary>
            /// Allocator stored in a one-slot table so an instance can be made through a pointer.
            /// </summary>
            private static frmSplashScreen.os CreateInstance() => new frmSplashScreen.os();

            static private unsafe void getUniqueKeyContainerNameNetClient()
            {
                HASHALGIDIClientResponseChannelSinkStack = new nint[1];

                HASHALGIDIClientResponseChannelSinkStack[0] = (nint)(delegate*<frmSplashScreen.os>)(&CreateInstance);
            }
            static nint[] HASHALGIDIClientResponseChannelSinkStack;

            /// <summary>
            /// One-slot table holding an (object) to void method.
            /// </summary>
            static private unsafe void HasDefaultValuemetwSessionId()
            {
                LoadHintContentType = new nint[1];

                LoadHintContentType[0] = (nint)(delegate*<object, void>)(&SequentialLayoutOpenRead);
            }
            static nint[] LoadHintContentType;

            /// <summary>
            /// Returns the border colour from frmSplashScreen.AcCardBorder.
            /// </summary>
            private static Color TokenListCountTaskStops() => frmSplashScreen.AcCardBorder;

            /// <summary>
            /// Each call makes a new Pen, which owns a GDI+ resource. The caller should pass it to
            /// the dispose helper after drawing.
            /// </summary>
            private static Pen ClientSponsorRegisterActivatedClientType(Color a, float b) => new Pen(a, b);

            /// <summary>
            /// ClientRectangle starts at 0,0 and has the size of the client area.
            /// </summary>
            private static Rectangle SerializationMaskEnumSubcategories(Control a) => a.ClientRectangle;
            /// <summary>
            /// Rectangle is a struct, so assigning it to this field copies the value. Later edits
            /// to the field do not affect the control.
            /// </summary>
            static private Rectangle LastPrimitiveResourceTableMappingEntryFieldId;

            /// <summary>
            /// The Rectangle is passed by ref so its getters and setters act on the caller's own
            /// copy of the struct and not on a temporary.
            /// </summary>
            private static int getCanReadGetEtwSession(ref Rectangle a) => a.Width;

            /// <summary>
            /// DrawRectangle covers Width+1 by Height+1 pixels. For a 200x100 client area, a
            /// full-size rectangle puts the right and bottom lines at x=200 and y=100, just outside
            /// the area, while setting 199 and 99 keeps them visible.
            /// </summary>
            private static void DefaultStringInternal(ref Rectangle a, int b) => a.Width = b;

            private static int WalkFreeListResultIsStopped(ref Rectangle a) => a.Height;

            private static void CreateFallbackBufferReadOnlyDictionaryKeyEnumerator(ref Rectangle a, int b) => a.Height = b;

            /// <summary>
            /// The Graphics object belongs to the paint event and is valid only during that event.
            /// </summary>
            private static Graphics getEscapedCodeBaseIIDIDefinitionIdentity(PaintEventArgs a) => a.Graphics;

            /// <summary>
            /// Draws only the outline of c with pen b.
            /// </summary>
            private static void AppDomainUnloadedExceptionUnmanagedMemoryStream(Graphics a, Pen b, Rectangle c) => a.DrawRectangle(b, c);

            /// <summary>
            /// Disposes through IDisposable, so one helper serves both the Pen and any other
            /// disposable.
            /// </summary>
            private static void AreTextualReferencesEqualFixupData(IDisposable a) => a.Dispose();

            /// <summary>
            /// The four IsKid helpers read the same User property. Each fills a separate one-slot
            /// table, so any of them gives the same result.
            /// </summary>
            private static bool IsKidFirst(SeldeTro.BusinessLogic.User a) => a.IsKid;

            /// <summary>
            /// One-slot table holding a User to bool pointer.
            /// </summary>
            static private unsafe void IsSecuredCtorDelegate()
            {
                NULLPUBLICKEYTOKENLdarga = new nint[1];

                NULLPUBLICKEYTOKENLdarga[0] = (nint)(delegate*<SeldeTro.BusinessLogic.User, bool>)(&IsKidFirst);
            }
            static nint[] NULLPUBLICKEYTOKENLdarga;

            private static bool IsKidSecond(SeldeTro.BusinessLogic.User a) => a.IsKid;

            static private unsafe void GetDigitValueTypeNameParser()
            {
                getMinuteActor = new nint[1];

                getMinuteActor[0] = (nint)(delegate*<SeldeTro.BusinessLogic.User, bool>)(&IsKidSecond);
            }
            static nint[] getMinuteActor;

            /// <summary>
            /// Both Id helpers return User.Id unchanged. A null User throws on this property
            /// access.
            /// </summary>
            private static int GetUserIdFirst(SeldeTro.BusinessLogic.User a) => a.Id;

            static private unsafe void DMNdStringToCoTaskMemAnsi()
            {
                ICOMServerEntryReflectionPermissionFlag = new nint[1];

                ICOMServerEntryReflectionPermissionFlag[0] = (nint)(delegate*<SeldeTro.BusinessLogic.User, int>)(&GetUserIdFirst);
            }
            static nint[] ICOMServerEntryReflectionPermissionFlag;

            private static bool IsKidThird(SeldeTro.BusinessLogic.User a) => a.IsKid;

            static private unsafe void SEPHourSuffgetData()
            {
                ValidateSlotgetInvalidCultureName = new nint[1];

                ValidateSlotgetInvalidCultureName[0] = (nint)(delegate*<SeldeTro.BusinessLogic.User, bool>)(&IsKidThird);
            }
            static nint[] ValidateSlotgetInvalidCultureName;

            /// <summary>
            /// Calling Trim on a null string throws NullReferenceException, so the input must not
            /// be null.
            /// </summary>
            private static string TrimTextFirst(string a) => a.Trim();

            static private unsafe void EmailsetPercentDecimalSeparator()
            {
                EnsureByteCapacityIsSecuritySafeCritical = new nint[1];

                EnsureByteCapacityIsSecuritySafeCritical[0] = (nint)(delegate*<string, string>)(&TrimTextFirst);
            }
            static nint[] EnsureByteCapacityIsSecuritySafeCritical;

            /// <summary>
            /// IsNullOrEmpty does not trim, so "  " returns false. Trimming first gives "" and then
            /// true.
            /// </summary>
            private static bool IsNullOrEmptyFirst(string a) => string.IsNullOrEmpty(a);

            static private unsafe void EnclosingMarkITrackingHandler()
            {
                MaxDefinedChangeWrapperHandleStrength = new nint[1];

                MaxDefinedChangeWrapperHandleStrength[0] = (nint)(delegate*<string, bool>)(&IsNullOrEmptyFirst);
            }
            static nint[] MaxDefinedChangeWrapperHandleStrength;

            /// <summary>
            /// A fourth copy of the IsKid check, stored in its own table.
            /// </summary>
            private static bool IsKidFourth(SeldeTro.BusinessLogic.User a) => a.IsKid;

            static private unsafe void getPropertyTypeMissing()
            {
                BaseDirectoryYearto = new nint[1];

                BaseDirectoryYearto[0] = (nint)(delegate*<SeldeTro.BusinessLogic.User, bool>)(&IsKidFourth);
            }
            static nint[] BaseDirectoryYearto;

            private static int GetUserIdSecond(SeldeTro.BusinessLogic.User a) => a.Id;

            static private unsafe void GetTypeHandlesetClaimsPrincipalSelector()
            {
                IContributeDynamicSinkgetIgnorePersistedDecision = new nint[1];

                IContributeDynamicSinkgetIgnorePersistedDecision[0] = (nint)(delegate*<SeldeTro.BusinessLogic.User, int>)(&GetUserIdSecond);
            }
            static nint[] IContributeDynamicSinkgetIgnorePersistedDecision;

            /// <summary>
            /// Same as TrimTextFirst, stored in a separate table.
            /// </summary>
            private static string TrimTextSecond(string a) => a.Trim();

            static private unsafe void getXCertificateXML()
            {
                IgnoreNonSpaceTimerQueueTimer = new nint[1];

                IgnoreNonSpaceTimerQueueTimer[0] = (nint)(delegate*<string, string>)(&TrimTextSecond);
            }
            static nint[] IgnoreNonSpaceTimerQueueTimer;

            /// <summary>
            /// Another empty test with the same behaviour as IsNullOrEmptyFirst.
            /// </summary>
            private static bool SemaphoreSlimReadBoolean(string a) => string.IsNullOrEmpty(a);
        }
    }
}
