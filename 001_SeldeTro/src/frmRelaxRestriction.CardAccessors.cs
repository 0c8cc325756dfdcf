/*
 * Supplies one-line helpers, pointer tables and step bodies for a nested closure class of a form
 * that relaxes the active user's restriction after a PIN check. Each helper returns one closure
 * field or control property, or forwards a single call, and the static constructor stores helper
 * addresses as nint values in fixed slots of several tables. The step methods share one long list
 * of ref parameters holding the PIN, duration key, matched user, relax map and lock flag. Each
 * step writes next, leaveTarget or finallyTarget. In turn they read the PIN box and duration
 * combo, look up the duration, match a user by PIN, and store relaxUntil for the active user while
 * holding a lock on the shared dictionary, or they mark the form invalid, cancel it and close it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class frmRelaxRestriction : Form
    {
        private sealed partial class FallbackUiClosure
        {
            /// <summary>
            /// Each accessor from here on has a static signature that a delegate* pointer can take.
            /// Several read the same field: rtCard is returned by this one and two more below, and
            /// lblRtIcon, lblRtTitle and lblRtDesc are each returned twice.
            /// </summary>
            private static Panel SpacebarEnvironmentPermissionAttribute(FallbackUiClosure closure) { return closure.rtCard; }
            private static Label WindowsDeviceGroupSerializationInfo(FallbackUiClosure closure) { return closure.lblRtIcon; }
            private static Label SystemMaxDBCSCharSizeDYMd(FallbackUiClosure closure) { return closure.lblRtTitle; }
            private static Label CloseScopegetLeaseTime(FallbackUiClosure closure) { return closure.lblRtDesc; }
            /// <summary>
            /// Returns the PIN text box. setAccessMaskUnstarted places this accessor in one table
            /// with the Focus and SelectAll forwarders.
            /// </summary>
            private static TextBox NumberGroupSeparatorSymLanguageType(FallbackUiClosure closure) { return closure.txtPin; }
            private static Panel IsFinalizingForUnloadModeGB(FallbackUiClosure closure) { return closure.pinWrap; }
            private static Panel RevertDenyNumAmpm(FallbackUiClosure closure) { return closure.cmbWrap; }
            private static Panel AllocNullTextWriter(FallbackUiClosure closure) { return closure.rtCard; }
            private static Label UnsafeLoadFromAddOnLogMessage(FallbackUiClosure closure) { return closure.lblRtIcon; }
            private static Label AssemblyRegistrationFlagsgetAccessMask(FallbackUiClosure closure) { return closure.lblRtTitle; }
            private static Label ConstructionLevelActivatorReserved(FallbackUiClosure closure) { return closure.lblRtDesc; }
            private static Panel ModifiercFuncs(FallbackUiClosure closure) { return closure.rtCard; }
            /// <summary>
            /// btnApply is returned by this accessor and the next. Each one sits in a different
            /// table, next to a color getter and a BackColor setter.
            /// </summary>
            private static Button RegisteredChannelListFindTokenByIndex(FallbackUiClosure closure) { return closure.btnApply; }
            private static Button GetLogicalDrivesSecurityAttribute(FallbackUiClosure closure) { return closure.btnApply; }
            private static frmRelaxRestriction ActivityOptionsConsoleCtrlHandlerRoutine(FallbackUiClosure closure) { return closure.form; }
            private static LinkLabel ParallelInvokegetEntryPoint(FallbackUiClosure closure) { return closure.lnkCancelRequest; }
            private static LinkLabel LocalizationResourcesLight(FallbackUiClosure closure) { return closure.lnkSendRequest; }
            /// <summary>
            /// Both forwarders pass their six arguments unchanged to FbApplyRtState: the card
            /// panel, its icon, title and description labels, a FbReqState and a text.
            /// </summary>
            private static void ModeGBGetDynamicPartitions(Panel card, Label icon, Label title, Label description, FbReqState state, string text) { FbApplyRtState(card, icon, title, description, state, text); }
            private static void getIsLcidResourceManagerNeutralResourcesNotFound(Panel card, Label icon, Label title, Label description, FbReqState state, string text) { FbApplyRtState(card, icon, title, description, state, text); }
            /// <summary>
            /// Tag comes back as object, so the caller has to cast it.
            /// </summary>
            private static object FormatPtrEncoderFallbackBuffer(Control control) { return control.Tag; }
            /// <summary>
            /// IsDisposed, Disposing and InvokeRequired each have their own reader.
            /// GenerateEvidencegetConstructorArguments stores all three beside the Invoke
            /// forwarder, so a control's state can be checked before an Action is marshalled to its
            /// thread.
            /// </summary>
            private static bool UrtUsergetXmlTypeNamespace(Control control) { return control.IsDisposed; }
            private static bool GetOrAddgetIsErrorRedirected(Control control) { return control.Disposing; }
            private static bool UNICODESTRINGAllFiles(Control control) { return control.InvokeRequired; }
            /// <summary>
            /// Writes IsValid on the form. ArabicIsValueFaulted sets the same flag directly instead
            /// of going through this helper.
            /// </summary>
            private static void CryptDeriveKeyRunClassConstructor(frmRelaxRestriction form, bool valid) { form.IsValid = valid; }
            /// <summary>
            /// On a form shown modally, setting DialogResult to anything but None hides the form
            /// and returns that value to the caller. Close is the next slot in the same table.
            /// </summary>
            private static void IMuiResourceTypeIdStringEntryStrongNameHelpers(Form form, DialogResult result) { form.DialogResult = result; }
            private static void CheckSubTreeWritePermissionSerializedStreamHeaderEnd(Form form) { form.Close(); }
            /// <summary>
            /// Reads the text field of an lq. The factory that creates an lq sits in slot 0 of the
            /// same table.
            /// </summary>
            private static string IsBitOperatingSystemopGreaterThanOrEqual(lq request) { return request.text; }
            /// <summary>
            /// Each Pen factory returns a new Pen that its caller owns and must dispose. The
            /// Dispose forwarders in the same tables take any IDisposable.
            /// </summary>
            private static Pen setApplicationBaseNormal(Color color, float width) { return new Pen(color, width); }
            private static Graphics MCMWrapperDictionarysetPerMilleSymbol(PaintEventArgs e) { return e.Graphics; }
            /// <summary>
            /// Each color getter returns one static color: this one returns FbAccentBorder, and the
            /// others return FbBrandIndigo or FbBrandIndigoHov.
            /// </summary>
            private static Color getCurrencyGroupSizesIsDS() { return FbAccentBorder; }
            /// <summary>
            /// DrawRectangle draws the outline from x to x+width and from y to y+height inclusive.
            /// A border sized from a control's full Width and Height therefore needs one subtracted
            /// to stay visible. These forwarders pass the numbers through unchanged.
            /// </summary>
            private static void XorDetail(Graphics graphics, Pen pen, int x, int y, int width, int height) { graphics.DrawRectangle(pen, x, y, width, height); }
            private static Pen ServerFaultGetSexagenaryYear(Color color, float width) { return new Pen(color, width); }
            private static Graphics ControlEvidencegetIsEmpty(PaintEventArgs e) { return e.Graphics; }
            private static Color getDeclaredEventsInteropXmlTypeEntry() { return FbBrandIndigo; }
            private static Graphics BeginChildrensetChannelUris(PaintEventArgs e) { return e.Graphics; }
            private static Color CheckAccessOnOverrideYearMonthDuration() { return FbBrandIndigo; }
            private static void MovePreviousGetTypeInfoOfGuid(Graphics graphics, Pen pen, int x, int y, int width, int height) { graphics.DrawRectangle(pen, x, y, width, height); }
            private static Pen ISerializationRootObjectHaveHour(Color color, float width) { return new Pen(color, width); }
            private static Color CallConvWinapiHashHelpers() { return FbBrandIndigoHov; }
            private static Color VARFLAGFDISPLAYBINDBStrWrapper() { return FbBrandIndigo; }
            private static void SetCreationTimeSoapYearMonth(Graphics graphics, Pen pen, int x, int y, int width, int height) { graphics.DrawRectangle(pen, x, y, width, height); }
            /// <summary>
            /// Width is read by three helpers here and Height by three. Each paint table takes one
            /// width reader and one height reader.
            /// </summary>
            private static int SZArrayHelperDispatchReplyMessage(Control control) { return control.Width; }
            private static int TypeLibImportClassAttributeHideBySig(Control control) { return control.Height; }
            private static int TaskContinuationgetCurrencySymbol(Control control) { return control.Width; }
            private static int ExponentSinkProviderData(Control control) { return control.Width; }
            private static int ProtectedResourcesGetKeyList(Control control) { return control.Height; }
            private static int getIsPinnedGetSizeMax(Control control) { return control.Height; }
            /// <summary>
            /// Sets BackColor to any Color, such as the value from a color getter in the same
            /// table.
            /// </summary>
            private static void ManifestHashDXNDS(Control control, Color color) { control.BackColor = color; }
            /// <summary>
            /// Dispose is forwarded by three helpers, and each one is listed in a different table.
            /// A Pen must not be used after it is disposed.
            /// </summary>
            private static void ThrowOnUnmappableCharEnabledTypeLimitingDeserializationBinder(IDisposable disposable) { disposable.Dispose(); }
            /// <summary>
            /// Selecting all text in the PIN box means the next typed input replaces the old entry
            /// instead of appending to it. This helper is stored beside the Focus forwarder.
            /// </summary>
            private static void WarningDefineLiteral(TextBoxBase textBox) { textBox.SelectAll(); }
            private static bool BinaryWriterAttlistDecl(Control control) { return control.Focus(); }
            private static void InterfaceImplClassPropertyWriter(IDisposable disposable) { disposable.Dispose(); }
            private static void VARSTATICRTDynamicMethod(Control control, Color color) { control.BackColor = color; }
            private static void SilverlightBadHash(IDisposable disposable) { disposable.Dispose(); }
            private static void GetExecutingAssemblyGetPrimaryInteropAssembly(Control control, bool visible) { control.Visible = visible; }
            private static void setAppDomainManagerAssemblyUserDirectories(Control control, string text) { control.Text = text; }
            /// <summary>
            /// Both forward the key to L.Get and return its result unchanged.
            /// </summary>
            private static string APPXFLAGSAPPXDESIGNMODEgetAvailableWaitHandle(string key) { return L.Get(key); }
            private static string CharUnknownLowTailStream(string key) { return L.Get(key); }

            /// <summary>
            /// Each Create here pairs with a Start forwarder. Start runs the state machine on the
            /// calling thread until its first await that does not complete at once.
            /// </summary>
            private static AsyncVoidMethodBuilder getRootDirectoryEnumeratorDropIndices() { return AsyncVoidMethodBuilder.Create(); }
            private static void BindTypeBrowserRefresh(ref AsyncVoidMethodBuilder builder, ref lp stateMachine) { builder.Start(ref stateMachine); }
            private static AsyncVoidMethodBuilder StringFormatMaskGetAwaiter() { return AsyncVoidMethodBuilder.Create(); }
            private static void getMaxDegreeOfParallelismObject(ref AsyncVoidMethodBuilder builder, ref ln stateMachine) { builder.Start(ref stateMachine); }
            /// <summary>
            /// Returns a new lq. In the 13-slot table this factory is slot 0 and the reader of its
            /// text is slot 11.
            /// </summary>
            private static lq SerializegetPermissionSetSection() { return new lq(); }
            private static frmRelaxRestriction SetRangeStringToBSTR(FallbackUiClosure closure) { return closure.form; }
            /// <summary>
            /// Invoke blocks until the Action has run on the thread that owns the control's handle.
            /// It throws if no handle exists, which is why the disposed and InvokeRequired readers
            /// share this table.
            /// </summary>
            private static void setPositionPointerEntryPointEntry(Control control, Action action) { control.Invoke(action); }
            private static frmRelaxRestriction getSponsorshipTimeoutDesktop(FallbackUiClosure closure) { return closure.form; }
            /// <summary>
            /// Reads _fbApprovalHelper from the form. The next helper calls CancelWait on it, so a
            /// null helper would throw NullReferenceException there.
            /// </summary>
            private static PauseApprovalHelper ConditionTypeRef(frmRelaxRestriction form) { return form._fbApprovalHelper; }
            private static void AssemblyRefTryUpdate(PauseApprovalHelper helper) { helper.CancelWait(); }

            /// <summary>
            /// Cancel branch: sets IsValid to false, sets DialogResult to Cancel, closes the form,
            /// then sets leaveTarget to 20. None of the other ref values change.
            /// </summary>
            private static void ArabicIsValueFaulted(ref int next, ref int leaveTarget, ref int finallyTarget, Exception error, ref object scratch, ref string pin, ref string durationKey, ref TimeSpan duration, ref User parentUser, ref DateTime time, ref DateTime relaxUntil, ref Dictionary<string, DateTime> relaxMap, ref bool lockTaken, ref string userId, ref DefaultInterpolatedStringHandler message, ref int? optionalValue, ref Color? optionalColor, FallbackUiClosure closure)
            {
                closure.form.IsValid = false;
                closure.form.DialogResult = DialogResult.Cancel;
                closure.form.Close();
                leaveTarget = 20;
            }

            /// <summary>
            /// All step methods share this signature. Every working value lives in the ref
            /// parameters and so carries from one step to the next, and each step writes next to
            /// pick a branch, or writes leaveTarget and finallyTarget.
            /// </summary>
            private static void getIsTypeRefLocalSignatureMetadataToken(ref int next, ref int leaveTarget, ref int finallyTarget, Exception error, ref object scratch, ref string pin, ref string durationKey, ref TimeSpan duration, ref User parentUser, ref DateTime time, ref DateTime relaxUntil, ref Dictionary<string, DateTime> relaxMap, ref bool lockTaken, ref string userId, ref DefaultInterpolatedStringHandler message, ref int? optionalValue, ref Color? optionalColor, FallbackUiClosure closure)
            {
                // Finds the first stored user that matches the shared predicate. The predicate is
                // built once and cached in LambdaCache.ParentPredicate, so later calls reuse the same delegate. A null
                // user list gives null here rather than throwing.
                parentUser = staticClassApplication.liUsers?.FirstOrDefault(LambdaCache.ParentPredicate ?? (LambdaCache.ParentPredicate = new Func<User, bool>(LambdaCache.Instance.IsParent)));
                // 9 when no user matched and 10 when one did.
                // GacIdentityPermissionAttributeIgnoreReturn reads parentUser.Pin, so it needs the
                // non-null case.
                next = parentUser == null ? 9 : 10;
            }

            private static void GetFileLPStr(ref int next, ref int leaveTarget, ref int finallyTarget, Exception error, ref object scratch, ref string pin, ref string durationKey, ref TimeSpan duration, ref User parentUser, ref DateTime time, ref DateTime relaxUntil, ref Dictionary<string, DateTime> relaxMap, ref bool lockTaken, ref string userId, ref DefaultInterpolatedStringHandler message, ref int? optionalValue, ref Color? optionalColor, FallbackUiClosure closure)
            {
                // Only sets leaveTarget to 23. IsSubsetOfTypegetMvidValue writes the same value
                // right after releasing the lock.
                leaveTarget = 23;
            }

            private static void GacIdentityPermissionAttributeIgnoreReturn(ref int next, ref int leaveTarget, ref int finallyTarget, Exception error, ref object scratch, ref string pin, ref string durationKey, ref TimeSpan duration, ref User parentUser, ref DateTime time, ref DateTime relaxUntil, ref Dictionary<string, DateTime> relaxMap, ref bool lockTaken, ref string userId, ref DefaultInterpolatedStringHandler message, ref int? optionalValue, ref Color? optionalColor, FallbackUiClosure closure)
            {
                // The stored PIN is compared as text with the trimmed entry and must match
                // exactly. For example, a Pin whose ToString gives "1234" matches "1234" but not
                // "01234". A mismatch gives 11 and a match gives 12.
                next = parentUser.Pin.ToString() != pin ? 11 : 12;
            }

            private static void UnrecognizedsetAceFlags(ref int next, ref int leaveTarget, ref int finallyTarget, Exception error, ref object scratch, ref string pin, ref string durationKey, ref TimeSpan duration, ref User parentUser, ref DateTime time, ref DateTime relaxUntil, ref Dictionary<string, DateTime> relaxMap, ref bool lockTaken, ref string userId, ref DefaultInterpolatedStringHandler message, ref int? optionalValue, ref Color? optionalColor, FallbackUiClosure closure)
            {
                // CurrentLoggedInUser must be non-null here. IsKid true gives 3 and false gives 2.
                next = staticClassApplication.CurrentLoggedInUser.IsKid ? 3 : 2;
            }

            private static void ThreadLocalCaptureOffset(ref int next, ref int leaveTarget, ref int finallyTarget, Exception error, ref object scratch, ref string pin, ref string durationKey, ref TimeSpan duration, ref User parentUser, ref DateTime time, ref DateTime relaxUntil, ref Dictionary<string, DateTime> relaxMap, ref bool lockTaken, ref string userId, ref DefaultInterpolatedStringHandler message, ref int? optionalValue, ref Color? optionalColor, FallbackUiClosure closure)
            {
                // A known key puts its TimeSpan in duration and gives 8. An unknown key gives 7,
                // the same value getEndInvokeCalledRCCryptoServiceProvider writes when no string
                // is selected.
                next = DurationMap.TryGetValue(durationKey, out duration) ? 8 : 7;
            }

            private static void IsSubsetOfTypegetMvidValue(ref int next, ref int leaveTarget, ref int finallyTarget, Exception error, ref object scratch, ref string pin, ref string durationKey, ref TimeSpan duration, ref User parentUser, ref DateTime time, ref DateTime relaxUntil, ref Dictionary<string, DateTime> relaxMap, ref bool lockTaken, ref string userId, ref DefaultInterpolatedStringHandler message, ref int? optionalValue, ref Color? optionalColor, FallbackUiClosure closure)
            {
                // Monitor.Exit throws SynchronizationLockException if the calling thread does not
                // hold relaxMap's lock. PlusIsAssembly tests lockTaken to record whether it does.
                Monitor.Exit(relaxMap);
                leaveTarget = 23;
            }

            private static void AllButOverflowDarkYellow(ref int next, ref int leaveTarget, ref int finallyTarget, Exception error, ref object scratch, ref string pin, ref string durationKey, ref TimeSpan duration, ref User parentUser, ref DateTime time, ref DateTime relaxUntil, ref Dictionary<string, DateTime> relaxMap, ref bool lockTaken, ref string userId, ref DefaultInterpolatedStringHandler message, ref int? optionalValue, ref Color? optionalColor, FallbackUiClosure closure)
            {
                // Enter with a ref flag sets lockTaken to true only once the lock is actually
                // held. A failure inside Enter leaves it false, so the release can be skipped
                // safely.
                Monitor.Enter(relaxMap, ref lockTaken);
                // The key is the id as a string, so an active user id of 7 is stored under "7".
                userId = staticClassApplication.currentActiveUserId.ToString();
                // Remove followed by Add overwrites the entry. Remove of an absent key does
                // nothing, while Add alone would throw ArgumentException when the same user is
                // relaxed a second time. An earlier end time for that id is simply replaced by
                // relaxUntil.
                staticClassApplication.diRelaxRestrictionUpto.Remove(userId);
                staticClassApplication.diRelaxRestrictionUpto.Add(userId, relaxUntil);
                // The lock is still held when this step ends. The Monitor.Exit on relaxMap is in
                // IsSubsetOfTypegetMvidValue.
                leaveTarget = 25;
                finallyTarget = 19;
            }

            private static void PlusIsAssembly(ref int next, ref int leaveTarget, ref int finallyTarget, Exception error, ref object scratch, ref string pin, ref string durationKey, ref TimeSpan duration, ref User parentUser, ref DateTime time, ref DateTime relaxUntil, ref Dictionary<string, DateTime> relaxMap, ref bool lockTaken, ref string userId, ref DefaultInterpolatedStringHandler message, ref int? optionalValue, ref Color? optionalColor, FallbackUiClosure closure)
            {
                // 17 when the lock was taken and 18 when it was not.
                next = lockTaken ? 17 : 18;
            }

            private static void ISCIIEncodingNTAccount(ref int next, ref int leaveTarget, ref int finallyTarget, Exception error, ref object scratch, ref string pin, ref string durationKey, ref TimeSpan duration, ref User parentUser, ref DateTime time, ref DateTime relaxUntil, ref Dictionary<string, DateTime> relaxMap, ref bool lockTaken, ref string userId, ref DefaultInterpolatedStringHandler message, ref int? optionalValue, ref Color? optionalColor, FallbackUiClosure closure)
            {
                // relaxMap gets a reference to the shared dictionary, not a copy, so locking it
                // guards the same object that AllButOverflowDarkYellow updates. lockTaken must be
                // false going in, because Monitor.Enter with a ref flag rejects a flag that is
                // already true.
                relaxMap = staticClassApplication.diRelaxRestrictionUpto;
                lockTaken = false;
                next = 15;
            }

            private static void getEndInvokeCalledRCCryptoServiceProvider(ref int next, ref int leaveTarget, ref int finallyTarget, Exception error, ref object scratch, ref string pin, ref string durationKey, ref TimeSpan duration, ref User parentUser, ref DateTime time, ref DateTime relaxUntil, ref Dictionary<string, DateTime> relaxMap, ref bool lockTaken, ref string userId, ref DefaultInterpolatedStringHandler message, ref int? optionalValue, ref Color? optionalColor, FallbackUiClosure closure)
            {
                // as string gives null when nothing is selected or the item is not a string, and
                // both cases give 7. A string gives 6.
                durationKey = closure.cmb.SelectedItem as string;
                next = durationKey != null ? 6 : 7;
            }

            private static void ValueFixupEnumGetNonZeroBytes(ref int next, ref int leaveTarget, ref int finallyTarget, Exception error, ref object scratch, ref string pin, ref string durationKey, ref TimeSpan duration, ref User parentUser, ref DateTime time, ref DateTime relaxUntil, ref Dictionary<string, DateTime> relaxMap, ref bool lockTaken, ref string userId, ref DefaultInterpolatedStringHandler message, ref int? optionalValue, ref Color? optionalColor, FallbackUiClosure closure)
            {
                // A null Text is replaced by an empty string built from an empty char array, and
                // that array is also kept in scratch. Trim removes the surrounding spaces, so "
                // 1234 " becomes "1234". An empty result gives 4 and anything else gives 5.
                string text = closure.txtPin.Text;
                if (text == null)
                {
                    char[] empty = new char[0];
                    scratch = empty;
                    text = new string(empty);
                }
                pin = text.Trim();
                next = string.IsNullOrEmpty(pin) ? 4 : 5;
            }

            private static unsafe void BeginGetResponseCreated()
            {
                // A single slot holding the address of EventWaitHandleInternalModuleBuilder, which
                // takes an object and returns nothing.
                EventWaitHandleAccessRuleGetOrderablePartitions = new nint[1];
                EventWaitHandleAccessRuleGetOrderablePartitions[0] = (nint)(delegate*<object, void>)&EventWaitHandleInternalModuleBuilder;
            }

            private static unsafe void GetEventsgetApplicationTrustManager()
            {
                // Nine slots, in order: the rtCard accessor, the Tag reader, the FbAccentBorder
                // getter, a Pen factory, the Graphics reader, a Width reader, a Height reader,
                // DrawRectangle and Dispose. Together they are the pieces for outlining a control
                // while it paints.
                CreateFallbackBuffergetDecoderFallback = new nint[9];
                CreateFallbackBuffergetDecoderFallback[0] = (nint)(delegate*<FallbackUiClosure, Panel>)&SpacebarEnvironmentPermissionAttribute;
                CreateFallbackBuffergetDecoderFallback[1] = (nint)(delegate*<Control, object>)&FormatPtrEncoderFallbackBuffer;
                CreateFallbackBuffergetDecoderFallback[2] = (nint)(delegate*<Color>)&getCurrencyGroupSizesIsDS;
                CreateFallbackBuffergetDecoderFallback[3] = (nint)(delegate*<Color, float, Pen>)&setApplicationBaseNormal;
                CreateFallbackBuffergetDecoderFallback[4] = (nint)(delegate*<PaintEventArgs, Graphics>)&MCMWrapperDictionarysetPerMilleSymbol;
                CreateFallbackBuffergetDecoderFallback[5] = (nint)(delegate*<Control, int>)&TaskContinuationgetCurrencySymbol;
                CreateFallbackBuffergetDecoderFallback[6] = (nint)(delegate*<Control, int>)&TypeLibImportClassAttributeHideBySig;
                CreateFallbackBuffergetDecoderFallback[7] = (nint)(delegate*<Graphics, Pen, int, int, int, int, void>)&SetCreationTimeSoapYearMonth;
                CreateFallbackBuffergetDecoderFallback[8] = (nint)(delegate*<IDisposable, void>)&SilverlightBadHash;
            }

            private static unsafe void setAccessMaskUnstarted()
            {
                // Three slots: the PIN box accessor, Focus and SelectAll. Focus returns false when
                // the box cannot take focus.
                StoreTransactionOperationTypeEnvironmentPermissionAttribute = new nint[3];
                StoreTransactionOperationTypeEnvironmentPermissionAttribute[0] = (nint)(delegate*<FallbackUiClosure, TextBox>)&NumberGroupSeparatorSymLanguageType;
                StoreTransactionOperationTypeEnvironmentPermissionAttribute[1] = (nint)(delegate*<Control, bool>)&BinaryWriterAttlistDecl;
                StoreTransactionOperationTypeEnvironmentPermissionAttribute[2] = (nint)(delegate*<TextBoxBase, void>)&WarningDefineLiteral;
            }

            private static unsafe void IDLFLAGFINgetDirectory()
            {
                // The btnApply accessor, the FbBrandIndigo getter and the BackColor setter. The
                // table built in DynamicPartitionerForIndexRangeAbstractAssemblyTrademarkAttribute
                // has the same shape with FbBrandIndigoHov, so the two tables differ only in the
                // color they give the button.
                ArgsInArrayEventSourceException = new nint[3];
                ArgsInArrayEventSourceException[0] = (nint)(delegate*<FallbackUiClosure, Button>)&GetLogicalDrivesSecurityAttribute;
                ArgsInArrayEventSourceException[1] = (nint)(delegate*<Color>)&CheckAccessOnOverrideYearMonthDuration;
                ArgsInArrayEventSourceException[2] = (nint)(delegate*<Control, Color, void>)&ManifestHashDXNDS;
            }

            private static unsafe void TrustManagerUIContextCompleteOnCountdownPromise()
            {
                // Like the nine-slot paint table, but for cmbWrap with FbBrandIndigo. The color
                // getter comes first and there is no Tag reader.
                OnlyOnCanceledstream = new nint[8];
                OnlyOnCanceledstream[0] = (nint)(delegate*<Color>)&getDeclaredEventsInteropXmlTypeEntry;
                OnlyOnCanceledstream[1] = (nint)(delegate*<Color, float, Pen>)&ServerFaultGetSexagenaryYear;
                OnlyOnCanceledstream[2] = (nint)(delegate*<PaintEventArgs, Graphics>)&BeginChildrensetChannelUris;
                OnlyOnCanceledstream[3] = (nint)(delegate*<FallbackUiClosure, Panel>)&RevertDenyNumAmpm;
                OnlyOnCanceledstream[4] = (nint)(delegate*<Control, int>)&SZArrayHelperDispatchReplyMessage;
                OnlyOnCanceledstream[5] = (nint)(delegate*<Control, int>)&getIsPinnedGetSizeMax;
                OnlyOnCanceledstream[6] = (nint)(delegate*<Graphics, Pen, int, int, int, int, void>)&MovePreviousGetTypeInfoOfGuid;
                OnlyOnCanceledstream[7] = (nint)(delegate*<IDisposable, void>)&InterfaceImplClassPropertyWriter;
            }

            private static unsafe void DynamicPartitionerForIndexRangeAbstractAssemblyTrademarkAttribute()
            {
                // Same three-part shape as ArgsInArrayEventSourceException, but with the
                // FbBrandIndigoHov getter.
                getSelfAffectingThreadinggetIsGuest = new nint[3];
                getSelfAffectingThreadinggetIsGuest[0] = (nint)(delegate*<FallbackUiClosure, Button>)&RegisteredChannelListFindTokenByIndex;
                getSelfAffectingThreadinggetIsGuest[1] = (nint)(delegate*<Color>)&CallConvWinapiHashHelpers;
                getSelfAffectingThreadinggetIsGuest[2] = (nint)(delegate*<Control, Color, void>)&VARSTATICRTDynamicMethod;
            }

            private static unsafe void setMonthGenitiveNamesPointer()
            {
                // Four slots for the close branch: get the form, set IsValid, set DialogResult,
                // then Close. These are the same actions ArabicIsValueFaulted performs directly.
                DefaultNameClaimTypeEventName = new nint[4];
                DefaultNameClaimTypeEventName[0] = (nint)(delegate*<FallbackUiClosure, frmRelaxRestriction>)&ActivityOptionsConsoleCtrlHandlerRoutine;
                DefaultNameClaimTypeEventName[1] = (nint)(delegate*<frmRelaxRestriction, bool, void>)&CryptDeriveKeyRunClassConstructor;
                DefaultNameClaimTypeEventName[2] = (nint)(delegate*<Form, DialogResult, void>)&IMuiResourceTypeIdStringEntryStrongNameHelpers;
                DefaultNameClaimTypeEventName[3] = (nint)(delegate*<Form, void>)&CheckSubTreeWritePermissionSerializedStreamHeaderEnd;
            }

            private static unsafe void GenerateEvidencegetConstructorArguments()
            {
                // Thirteen slots: an lq factory and its text reader, the form accessor, the three
                // state readers, Invoke, the card panel, its three labels, and the FbApplyRtState
                // forwarder. With these the card can be updated through Invoke when InvokeRequired
                // is true.
                SortedListEnumeratorWriteOnlyArrayAttribute = new nint[13];
                SortedListEnumeratorWriteOnlyArrayAttribute[0] = (nint)(delegate*<lq>)&SerializegetPermissionSetSection;
                SortedListEnumeratorWriteOnlyArrayAttribute[1] = (nint)(delegate*<FallbackUiClosure, frmRelaxRestriction>)&SetRangeStringToBSTR;
                SortedListEnumeratorWriteOnlyArrayAttribute[2] = (nint)(delegate*<Control, bool>)&UrtUsergetXmlTypeNamespace;
                SortedListEnumeratorWriteOnlyArrayAttribute[3] = (nint)(delegate*<Control, bool>)&GetOrAddgetIsErrorRedirected;
                SortedListEnumeratorWriteOnlyArrayAttribute[4] = (nint)(delegate*<Control, bool>)&UNICODESTRINGAllFiles;
                SortedListEnumeratorWriteOnlyArrayAttribute[6] = (nint)(delegate*<Control, Action, void>)&setPositionPointerEntryPointEntry;
                SortedListEnumeratorWriteOnlyArrayAttribute[7] = (nint)(delegate*<FallbackUiClosure, Panel>)&ModifiercFuncs;
                SortedListEnumeratorWriteOnlyArrayAttribute[8] = (nint)(delegate*<FallbackUiClosure, Label>)&WindowsDeviceGroupSerializationInfo;
                SortedListEnumeratorWriteOnlyArrayAttribute[9] = (nint)(delegate*<FallbackUiClosure, Label>)&SystemMaxDBCSCharSizeDYMd;
                SortedListEnumeratorWriteOnlyArrayAttribute[10] = (nint)(delegate*<FallbackUiClosure, Label>)&CloseScopegetLeaseTime;
                SortedListEnumeratorWriteOnlyArrayAttribute[11] = (nint)(delegate*<lq, string>)&IsBitOperatingSystemopGreaterThanOrEqual;
                SortedListEnumeratorWriteOnlyArrayAttribute[12] = (nint)(delegate*<Panel, Label, Label, Label, FbReqState, string, void>)&ModeGBGetDynamicPartitions;
            }

            /// <summary>
            /// Every pointer table is filled once here, before any member of FallbackUiClosure runs. Code that
            /// indexes a table relies on this having happened first.
            /// </summary>
            static FallbackUiClosure()
            {
                FileSystemRightscbSize();
                GetRawCertDataStringGetIndexParameters();
                SponsorshipTimeoutGetDeploymentComponentManifest();
                // Each table method shown assigns a fresh array to its field, so running one again
                // would discard the earlier table. A static constructor runs only once, so each
                // table here is built once.
                GenerateEvidencegetConstructorArguments();
                RemotingFieldCachedDataRegistryAccessRule();
                getSecurityEnabledgetStructuralEqualityComparer();
                setMonthGenitiveNamesPointer();
                setAccessMaskUnstarted();
                IDLFLAGFINgetDirectory();
                DynamicPartitionerForIndexRangeAbstractAssemblyTrademarkAttribute();
                GetEventsgetApplicationTrustManager();
                getRealErrorObjectErrorReportUrl();
                TrustManagerUIContextCompleteOnCountdownPromise();
                BeginGetResponseCreated();
            }
        }
    }
}
