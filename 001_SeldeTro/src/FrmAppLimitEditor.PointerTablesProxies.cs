/*
 * Builds a static table of raw function pointers to helper methods that create, configure and lay
 * out WinForms controls (panels, labels, buttons, combo boxes, tooltips, fonts, colours, event
 * handlers). Other code can then reach these methods by slot index instead of naming them. Each
 * slot stores an nint, so a caller must cast it back to exactly the signature used here before
 * invoking it. The short static helpers below read form fields, set control properties or wrap
 * Monitor locking.
 */
using Microsoft.Win32;
using Syncfusion.Windows.Forms;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class FrmAppLimitEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills every slot from 0 to 68 of a fresh 69-element array and replaces any earlier
        /// table, so all slots are set once this returns. It must run before any code reads the
        /// table by index, or that read finds no array. Taking a method's address with &amp; needs
        /// an unsafe context and works only for static methods; this is why every target here is
        /// static and why a FrmAppLimitEditor instance is passed in as an ordinary parameter where
        /// one is needed.
        /// </summary>
        private static unsafe void InitializeProxyTable()
        {
            // The array size and the highest index written below must agree; adding a slot means
            // growing this size by one, or the new store throws IndexOutOfRangeException.
            TOKENPRIVILEGEPrimitiveArray = new nint[69];
            // The delegate* cast fixes the calling signature: slot 0 is a parameterless function
            // returning a TableLayoutPanel. Casting it to nint erases the type, so calling it
            // through a different signature is undefined behaviour rather than a compile error.
            TOKENPRIVILEGEPrimitiveArray[0] = (nint)(delegate*<System.Windows.Forms.TableLayoutPanel>)(&ToByteArrayNoPropagateInherit);
            TOKENPRIVILEGEPrimitiveArray[1] = (nint)(delegate*<System.Windows.Forms.Control, System.Windows.Forms.DockStyle, void>)(&PushgetUseLegacyPathHandling);
            TOKENPRIVILEGEPrimitiveArray[2] = (nint)(delegate*<System.Windows.Forms.TableLayoutPanel, int, void>)(&LevelStoreOperationSetCanonicalizationContext);
            TOKENPRIVILEGEPrimitiveArray[3] = (nint)(delegate*<System.Windows.Forms.TableLayoutPanel, int, void>)(&IRuntimeMethodInfoCommonNumberSeparator);
            TOKENPRIVILEGEPrimitiveArray[4] = (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&StoreOperationSetCanonicalizationContextsetFaultString);
            TOKENPRIVILEGEPrimitiveArray[5] = (nint)(delegate*<System.Windows.Forms.Panel, System.Windows.Forms.AutoSizeMode, void>)(&getEncodingGetManifestResourceInfo);
            TOKENPRIVILEGEPrimitiveArray[6] = (nint)(delegate*<System.Drawing.Color>)(&IsinstExecuteFile);
            TOKENPRIVILEGEPrimitiveArray[7] = (nint)(delegate*<System.Windows.Forms.Control, System.Drawing.Color, void>)(&IEnumSTOREASSEMBLYFILEPlatformID);
            // Slot 8 takes four ints and returns object, so a caller unboxes or casts the result
            // itself; slots 29 and 52 share this shape.
            TOKENPRIVILEGEPrimitiveArray[8] = (nint)(delegate*<int, int, int, int, object>)(&EncodedArrayTypegetConfigurationFile);
            TOKENPRIVILEGEPrimitiveArray[9] = (nint)(delegate*<System.Windows.Forms.Control, System.Windows.Forms.Padding, void>)(&EventWaitHandleRightsDns);
            // Slots 10 to 16 come in pairs: one fetches a column or row style collection from a
            // panel, another creates a style from a SizeType (and sometimes a float), and an
            // add-style function takes both and returns an int.
            TOKENPRIVILEGEPrimitiveArray[10] = (nint)(delegate*<System.Windows.Forms.TableLayoutPanel, System.Windows.Forms.TableLayoutColumnStyleCollection>)(&ObjectNullMultipleNoSet);
            TOKENPRIVILEGEPrimitiveArray[11] = (nint)(delegate*<System.Windows.Forms.SizeType, float, System.Windows.Forms.ColumnStyle>)(&UtilsgetIsCOMObject);
            TOKENPRIVILEGEPrimitiveArray[12] = (nint)(delegate*<System.Windows.Forms.TableLayoutColumnStyleCollection, System.Windows.Forms.ColumnStyle, int>)(&BakeKeyContainerPermissionAccessEntryCollection);
            TOKENPRIVILEGEPrimitiveArray[13] = (nint)(delegate*<System.Windows.Forms.SizeType, System.Windows.Forms.ColumnStyle>)(&PrepareConstrainedRegionsPurgeAudit);
            TOKENPRIVILEGEPrimitiveArray[14] = (nint)(delegate*<System.Windows.Forms.TableLayoutPanel, System.Windows.Forms.TableLayoutRowStyleCollection>)(&AppDomainPauseManagerStringBuilderUnicode);
            TOKENPRIVILEGEPrimitiveArray[15] = (nint)(delegate*<System.Windows.Forms.SizeType, System.Windows.Forms.RowStyle>)(&UnsafeRegisterWaitForSingleObjectTargetMethods);
            TOKENPRIVILEGEPrimitiveArray[16] = (nint)(delegate*<System.Windows.Forms.TableLayoutRowStyleCollection, System.Windows.Forms.RowStyle, int>)(&SpinLockGetHashFromAssemblyFileW);
            TOKENPRIVILEGEPrimitiveArray[17] = (nint)(delegate*<System.Windows.Forms.Label>)(&CompletionActionInvokerINotifyCompletion);
            TOKENPRIVILEGEPrimitiveArray[18] = (nint)(delegate*<System.Windows.Forms.Control, string, void>)(&CancellationCallbackCoreWorkArgumentsCltUn);
            // Font factories take a family name and a size. Slot 62 adds a FontStyle, so a caller
            // must pick the slot whose arity matches.
            TOKENPRIVILEGEPrimitiveArray[19] = (nint)(delegate*<string, float, System.Drawing.Font>)(&IntroducedMethodEnumeratorNativeObjectSecurity);
            TOKENPRIVILEGEPrimitiveArray[20] = (nint)(delegate*<System.Windows.Forms.Control, System.Drawing.Font, void>)(&ConcurrentSetUnknownWrapper);
            TOKENPRIVILEGEPrimitiveArray[21] = (nint)(delegate*<System.Drawing.Color>)(&DuplicateWaitObjectExceptionUseStdAsciiRules);
            TOKENPRIVILEGEPrimitiveArray[22] = (nint)(delegate*<System.Windows.Forms.Control, System.Drawing.Color, void>)(&IsDefinedIsSuffix);
            TOKENPRIVILEGEPrimitiveArray[23] = (nint)(delegate*<System.Drawing.Color>)(&ClipboardgetSubject);
            TOKENPRIVILEGEPrimitiveArray[24] = (nint)(delegate*<System.Windows.Forms.Control, System.Drawing.Color, void>)(&DeniedPermissionsUseGenitiveMonth);
            TOKENPRIVILEGEPrimitiveArray[25] = (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&getIsIngetResourceTypeManifestResourcesDependency);
            TOKENPRIVILEGEPrimitiveArray[26] = (nint)(delegate*<System.Windows.Forms.Control, int, void>)(&OverflowExceptionOpenMethod);
            TOKENPRIVILEGEPrimitiveArray[27] = (nint)(delegate*<System.Windows.Forms.Control, System.Windows.Forms.DockStyle, void>)(&getSubscriptionIdLSATRUSTINFORMATION);
            TOKENPRIVILEGEPrimitiveArray[28] = (nint)(delegate*<System.Windows.Forms.Label, System.Drawing.ContentAlignment, void>)(&CryptAcquireContextFlagsUpn);
            TOKENPRIVILEGEPrimitiveArray[29] = (nint)(delegate*<int, int, int, int, object>)(&DateTimeDecoderReplacementFallback);
            TOKENPRIVILEGEPrimitiveArray[30] = (nint)(delegate*<System.Windows.Forms.Control, System.Windows.Forms.Padding, void>)(&EXCEPINFODecoderExceptionFallback);
            TOKENPRIVILEGEPrimitiveArray[31] = (nint)(delegate*<System.Windows.Forms.Control, System.Windows.Forms.Padding, void>)(&getExecutionTransformMetadata);
            TOKENPRIVILEGEPrimitiveArray[32] = (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&IncreaseQuotaToGetDeploymentManifestBytes);
            // Slots 33, 54 and 63 take the form itself, since a static function pointer has no
            // this; they hand back a Label or Button held by that form.
            TOKENPRIVILEGEPrimitiveArray[33] = (nint)(delegate*<FrmAppLimitEditor, System.Windows.Forms.Label>)(&DynamicInvokeDefineUnmanagedResource);
            TOKENPRIVILEGEPrimitiveArray[34] = (nint)(delegate*<System.Windows.Forms.TableLayoutPanel, System.Windows.Forms.Control, int, void>)(&EnvelopeUnregisterTypeForComClients);
            TOKENPRIVILEGEPrimitiveArray[35] = (nint)(delegate*<System.Windows.Forms.TableLayoutPanel, System.Windows.Forms.TableLayoutControlCollection>)(&Stflddestination);
            // Slots 36, 40 and 61 share one shape: a control collection, a control and two ints,
            // which suits placing a control at a column and row.
            TOKENPRIVILEGEPrimitiveArray[36] = (nint)(delegate*<System.Windows.Forms.TableLayoutControlCollection, System.Windows.Forms.Control, int, int, void>)(&TypeNameFormatFlagsLastImmediateValue);
            TOKENPRIVILEGEPrimitiveArray[37] = (nint)(delegate*<System.Windows.Forms.Panel>)(&CCRESERVEDGetParamCustData);
            TOKENPRIVILEGEPrimitiveArray[38] = (nint)(delegate*<System.Windows.Forms.Control, System.Windows.Forms.DockStyle, void>)(&DGetDoubleArray);
            TOKENPRIVILEGEPrimitiveArray[39] = (nint)(delegate*<System.Windows.Forms.Control, int, void>)(&LicenseFilegetIsIn);
            TOKENPRIVILEGEPrimitiveArray[40] = (nint)(delegate*<System.Windows.Forms.TableLayoutControlCollection, System.Windows.Forms.Control, int, int, void>)(&FusionAutoReset);
            TOKENPRIVILEGEPrimitiveArray[41] = (nint)(delegate*<System.Windows.Forms.Button>)(&EncodingInfoProgID);
            TOKENPRIVILEGEPrimitiveArray[42] = (nint)(delegate*<System.Windows.Forms.Control, string, void>)(&MinSupportedDateTimeIidParameterIndex);
            TOKENPRIVILEGEPrimitiveArray[43] = (nint)(delegate*<int, int, object>)(&DebuggerDisplayAttributegetVersion);
            TOKENPRIVILEGEPrimitiveArray[44] = (nint)(delegate*<System.Windows.Forms.Control, System.Drawing.Size, void>)(&getGlobalResourceContextBestFitCultureInfoClt);
            // Slot 59 turns an object and an nint into an EventHandler, and slot 60 takes a
            // Control and an EventHandler, so the result of one can be passed straight to the
            // other.
            TOKENPRIVILEGEPrimitiveArray[45] = (nint)(delegate*<System.Windows.Forms.ButtonBase, System.Windows.Forms.FlatStyle, void>)(&bstrHelpFileNetwork);
            TOKENPRIVILEGEPrimitiveArray[46] = (nint)(delegate*<string, float, System.Drawing.Font>)(&getIsModuleGetLowerBound);
            TOKENPRIVILEGEPrimitiveArray[47] = (nint)(delegate*<System.Windows.Forms.Control, System.Drawing.Font, void>)(&AMDesignatorFastCall);
            TOKENPRIVILEGEPrimitiveArray[48] = (nint)(delegate*<System.Drawing.Color>)(&getCreationOptionsContractException);
            TOKENPRIVILEGEPrimitiveArray[49] = (nint)(delegate*<System.Windows.Forms.Control, System.Drawing.Color, void>)(&MemoryStreamSMC);
            TOKENPRIVILEGEPrimitiveArray[50] = (nint)(delegate*<System.Windows.Forms.Cursor>)(&AddAssemblyStreamingContextStates);
            TOKENPRIVILEGEPrimitiveArray[51] = (nint)(delegate*<System.Windows.Forms.Control, System.Windows.Forms.Cursor, void>)(&PtrIndexRange);
            TOKENPRIVILEGEPrimitiveArray[52] = (nint)(delegate*<int, int, int, int, object>)(&ChannelURICMSSECTIONID);
            TOKENPRIVILEGEPrimitiveArray[53] = (nint)(delegate*<System.Windows.Forms.Control, System.Windows.Forms.Padding, void>)(&MethodImplementationFlagsResId);
            TOKENPRIVILEGEPrimitiveArray[54] = (nint)(delegate*<FrmAppLimitEditor, System.Windows.Forms.Button>)(&EnumEventsgetOrder);
            TOKENPRIVILEGEPrimitiveArray[55] = (nint)(delegate*<System.Windows.Forms.ButtonBase, System.Windows.Forms.FlatButtonAppearance>)(&getWrapNonExceptionThrowsgetApplicationIdentity);
            TOKENPRIVILEGEPrimitiveArray[56] = (nint)(delegate*<System.Drawing.Color>)(&getRightsOpcode);
            TOKENPRIVILEGEPrimitiveArray[57] = (nint)(delegate*<System.Windows.Forms.FlatButtonAppearance, System.Drawing.Color, void>)(&GetByteCountsetIgnorePersistedDecision);
            TOKENPRIVILEGEPrimitiveArray[58] = (nint)(delegate*<System.Windows.Forms.FlatButtonAppearance, int, void>)(&mkeyDefineUnmanagedMarshal);
            TOKENPRIVILEGEPrimitiveArray[59] = (nint)(delegate*<object, nint, System.EventHandler>)(&KeyAlgorithmgetMonthDayPattern);
            TOKENPRIVILEGEPrimitiveArray[60] = (nint)(delegate*<System.Windows.Forms.Control, System.EventHandler, void>)(&IsolatedStorageScopeOverflow);
            TOKENPRIVILEGEPrimitiveArray[61] = (nint)(delegate*<System.Windows.Forms.TableLayoutControlCollection, System.Windows.Forms.Control, int, int, void>)(&getFirstPermissionThatFailedgetSpecialKey);
            TOKENPRIVILEGEPrimitiveArray[62] = (nint)(delegate*<string, float, System.Drawing.FontStyle, System.Drawing.Font>)(&EnumCategoryInstancesFlagsIsJITOptimizerDisabled);
            TOKENPRIVILEGEPrimitiveArray[63] = (nint)(delegate*<FrmAppLimitEditor, System.Windows.Forms.Button>)(&GetSaveButton);
            // Slots 64 to 68 create a ToolTip and then set three int values and one bool on it.
            TOKENPRIVILEGEPrimitiveArray[64] = (nint)(delegate*<System.Windows.Forms.ToolTip>)(&SequentialLayoutRSAPKCSKeyExchangeDeformatter);
            TOKENPRIVILEGEPrimitiveArray[65] = (nint)(delegate*<System.Windows.Forms.ToolTip, int, void>)(&CreateMDCMSSECTIONIDASSEMBLYREFERENCESECTION);
            TOKENPRIVILEGEPrimitiveArray[66] = (nint)(delegate*<System.Windows.Forms.ToolTip, int, void>)(&CLRSurrogateClassNameAddSentinel);
            TOKENPRIVILEGEPrimitiveArray[67] = (nint)(delegate*<System.Windows.Forms.ToolTip, int, void>)(&CreateFromBinaryFormXKeyStorageFlags);
            TOKENPRIVILEGEPrimitiveArray[68] = (nint)(delegate*<System.Windows.Forms.ToolTip, bool, void>)(&digitsGetStream);
        }

        /// <summary>
        /// Reads the form's _bannerUsageLabel field; it returns null if that field has not been
        /// assigned yet.
        /// </summary>
        private static Label GetBannerUsageLabel(FrmAppLimitEditor form) => form._bannerUsageLabel;



        /// <summary>
        /// Setting DropDownStyle to a value outside the ComboBoxStyle enum throws
        /// InvalidEnumArgumentException. With DropDownList the user can only pick existing items
        /// and cannot type text.
        /// </summary>
        private static void SetDropDownStyle(ComboBox comboBox, ComboBoxStyle style) => comboBox.DropDownStyle = style;



        /// <summary>
        /// Same pattern as GetBannerUsageLabel, for the _quickSetTitle field.
        /// </summary>
        private static Label GetQuickSetTitle(FrmAppLimitEditor form) => form._quickSetTitle;


        /// <summary>
        /// Writes Control.Text; on a Label or Button this is the visible caption. A null string is
        /// stored as an empty one by WinForms.
        /// </summary>
        private static void SetCaption(Control control, string text) => control.Text = text;

        /// <summary>
        /// For ComboBox and ListBox, -1 clears the selection, and any value below -1 or at or
        /// beyond the item count throws ArgumentOutOfRangeException. A valid change raises
        /// SelectedIndexChanged right away, so handlers run inside this call.
        /// </summary>
        private static void SetSelectedIndex(ListControl listControl, int index) => listControl.SelectedIndex = index;




        /// <summary>
        /// With AutoSize true, a control resizes to fit its content. A Label then grows with its
        /// text instead of keeping the size set by layout code.
        /// </summary>
        private static void EnableAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;

        /// <summary>
        /// Must be called on the thread that holds the lock, otherwise Monitor.Exit throws
        /// SynchronizationLockException. Call it only when EnterLock reported lockTaken as true.
        /// </summary>
        private static void ExitLock(object lockObject) => System.Threading.Monitor.Exit(lockObject);



        /// <summary>
        /// Performs the same Text assignment as SetCaption. The two are separate entry points with
        /// identical effect.
        /// </summary>
        private static void AssignText(Control control, string text) => control.Text = text;

        /// <summary>
        /// lockTaken must be false on entry, or Monitor.Enter throws ArgumentException. It is set
        /// to true only once the lock is held, which lets a finally block decide whether to call
        /// ExitLock even if an exception interrupts the enter. A null lockObject throws
        /// ArgumentNullException.
        /// </summary>
        private static void EnterLock(object lockObject, ref bool lockTaken) => System.Threading.Monitor.Enter(lockObject, ref lockTaken);





        /// <summary>
        /// Returns a new ComboBox on every call. It appears on screen only after a caller adds it
        /// to a parent's Controls collection.
        /// </summary>
        private static ComboBox CreateComboBox() => new ComboBox();

        /// <summary>
        /// Returns the current SectionHeaderColor value. Because the signature is parameterless and
        /// returns Color, it fits the same shape as the colour slots in the table.
        /// </summary>
        private static Color GetHeaderColor() => SectionHeaderColor;

    }
}
