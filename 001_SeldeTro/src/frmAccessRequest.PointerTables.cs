/*
 * Collects one-line static helpers over the form's fields, WinForms controls, GDI+ drawing calls,
 * async builders and cancellation sources, and stores their addresses as nint values in static
 * tables. Each table is filled by its own small initializer, which allocates a fresh array and
 * assigns slots by fixed index. The 44-slot table built by ErasSwitchWrappers holds parameterless
 * entries, and several of them only run another initializer, so invoking one of those slots is
 * what builds a second table. A stored address can only be invoked after it is cast back to the
 * exact delegate* signature used when it was stored, so the slot index and the signature together
 * are the contract between a table and its readers.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace SeldeTro
{
    public partial class frmAccessRequest : Form
    {
        /// <summary>
        /// Fills a 13-slot table. Slots 0 and 2 through 8 map the form to a PillButton, slots 1 and
        /// 12 take a control and a bool, slot 9 maps a string to a string, slot 10 takes a control
        /// and a string, and slot 11 maps the form to a CancellationTokenSource. Each call
        /// allocates a new array and replaces the field, so a reader that kept the previous array
        /// still sees the old pointers.
        /// </summary>
        static unsafe void PrimitiveArrayActivatedClientTypeEntry()
        {
            ContainedInManifestFileIIDIManifestInformation = new nint[13];
            ContainedInManifestFileIIDIManifestInformation[0] = (nint)(delegate*<frmAccessRequest, SeldeTro.frmAccessRequest.PillButton>)(&AppIdMathSymbol);
            ContainedInManifestFileIIDIManifestInformation[1] = (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&removeUnobservedTaskExceptionUnderlyingSystemType);
            ContainedInManifestFileIIDIManifestInformation[2] = (nint)(delegate*<frmAccessRequest, SeldeTro.frmAccessRequest.PillButton>)(&ThreadStartBestFitUseAsm);
            ContainedInManifestFileIIDIManifestInformation[3] = (nint)(delegate*<frmAccessRequest, SeldeTro.frmAccessRequest.PillButton>)(&SerializationEventsCachegetContainsGenericParameters);
            ContainedInManifestFileIIDIManifestInformation[4] = (nint)(delegate*<frmAccessRequest, SeldeTro.frmAccessRequest.PillButton>)(&removeDomainUnloadChangeWrapperHandleStrength);
            ContainedInManifestFileIIDIManifestInformation[5] = (nint)(delegate*<frmAccessRequest, SeldeTro.frmAccessRequest.PillButton>)(&DXNDSgetOffendingNumber);
            ContainedInManifestFileIIDIManifestInformation[6] = (nint)(delegate*<frmAccessRequest, SeldeTro.frmAccessRequest.PillButton>)(&StoreOperationInstallDeploymentFileSystemEnumerableIterator);
            ContainedInManifestFileIIDIManifestInformation[7] = (nint)(delegate*<frmAccessRequest, SeldeTro.frmAccessRequest.PillButton>)(&GetTypeLibGuidForAssemblyCaseInsensitiveHashCodeProvider);
            ContainedInManifestFileIIDIManifestInformation[8] = (nint)(delegate*<frmAccessRequest, SeldeTro.frmAccessRequest.PillButton>)(&UpgradegetDescriptionData);
            ContainedInManifestFileIIDIManifestInformation[9] = (nint)(delegate*<string, string>)(&GetTypeHandleInvalidPathChars);
            ContainedInManifestFileIIDIManifestInformation[10] = (nint)(delegate*<System.Windows.Forms.Control, string, void>)(&AddSurrogateIsValueType);
            ContainedInManifestFileIIDIManifestInformation[11] = (nint)(delegate*<frmAccessRequest, System.Threading.CancellationTokenSource>)(&BuiltinRemoteDesktopUsersSidgetBlockSizeValue);
            ContainedInManifestFileIIDIManifestInformation[12] = (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&CallingConventionsSparselyPopulatedArrayAddInfo);
        }

        /// <summary>
        /// Gives slot 0 of the two-slot banner table access to the form's banner field. A null form
        /// throws NullReferenceException at the field read.
        /// </summary>
        static SeldeTro.frmAccessRequest.Banner ResourceReaderPathHelper(
        SeldeTro.frmAccessRequest a)
        {
        return a._banner;
        }static void EnterprisePolicyLevelRegistryPermissionAttribute(
        SeldeTro.frmAccessRequest.Banner a,
        string b,
        System.Drawing.Color c,
        System.Drawing.Color d,
        bool e)
        {
            // Forwards the arguments to Banner.Show in the same order. Both colors have the same
            // type, so swapping c and d would still compile and would only show up as swapped
            // colors on screen.
            a.Show(b, c, d, e);
        }
        
        /// <summary>
        /// The Banner returned through slot 0 has the type that slot 1 takes as its first argument,
        /// so a reader can fetch the banner and show it without touching the field directly.
        /// </summary>
        static unsafe void VARFLAGSsetAssemblyName()
        {
            OtherSymbolStringToCoTaskMemAnsi = new nint[2];
            OtherSymbolStringToCoTaskMemAnsi[0] = (nint)(delegate*<SeldeTro.frmAccessRequest, SeldeTro.frmAccessRequest.Banner>)(&ResourceReaderPathHelper);
            OtherSymbolStringToCoTaskMemAnsi[1] = (nint)(delegate*<SeldeTro.frmAccessRequest.Banner, string, System.Drawing.Color, System.Drawing.Color, bool, void>)(&EnterprisePolicyLevelRegistryPermissionAttribute);
        }static System.Threading.CancellationTokenSource MakeStringFUNCFLAGFSOURCE(
            frmAccessRequest a){
            // Returns the form's current CancellationTokenSource reference as stored. The same
            // field is read by three other helpers below, and each of them feeds a different
            // table.
            return a._waitCts;}
static frmAccessRequest.Banner NamedPermissionSetgetSignedFile(frmAccessRequest a) => a._banner;
/// <summary>
/// Setting Visible to false also hides every child of the control. Setting it to true shows the
/// control only if its parent chain is visible as well.
/// </summary>
static void AttribsBSTRMarshaler(System.Windows.Forms.Control a, bool b) => a.Visible = b;
static unsafe void NestedPrivateModeKR()
{
    // Slots 0 and 1 read form fields, and slot 2 toggles any control's visibility. The Banner
    // returned by slot 1 fits slot 2 only if Banner derives from Control, and nothing shown here
    // establishes that.
    WaitAllDarkRed = new nint[3];
    WaitAllDarkRed[0] = (nint)(delegate*<SeldeTro.frmAccessRequest, System.Threading.CancellationTokenSource>)(&MakeStringFUNCFLAGFSOURCE);
    WaitAllDarkRed[1] = (nint)(delegate*<SeldeTro.frmAccessRequest, SeldeTro.frmAccessRequest.Banner>)(&NamedPermissionSetgetSignedFile);
    WaitAllDarkRed[2] = (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&AttribsBSTRMarshaler);
}static int getInheritedObjectTypeAppendPrivatePath(
                System.Windows.Forms.Control a)
                {
                    // DeviceDpi is the DPI of the display the control currently sits on: 96 at
                    // 100% scaling and 144 at 150%. A 10-pixel design size scaled by DeviceDpi/96
                    // becomes 10 × 144 / 96 = 15 pixels on a 150% display.
                    return a.DeviceDpi;
                }
static unsafe void GetUnmanagedThunkForManagedMethodPtrStelemI()
{
    // This one-slot table holds only the DPI reader. It is filled when slot 2 of the 44-slot table
    // runs.
    RemoveMethodPInvokeMap = new nint[1];
    RemoveMethodPInvokeMap[0] = (nint)(delegate*<System.Windows.Forms.Control, int>)(&getInheritedObjectTypeAppendPrivatePath);
}static System.Drawing.Drawing2D.GraphicsPath DaylightNameopLessThanOrEqual(


)
{
// GraphicsPath holds a native GDI+ handle and is IDisposable. The caller owns the returned path
// and must dispose it.
return new System.Drawing.Drawing2D.GraphicsPath();}
static float UseUserProtectedKeyComputer(

        float a
,
        float b
)
{
// Math.Max on floats returns NaN if either argument is NaN, so a NaN rectangle size passes through
// instead of being clamped.
return System.Math.Max(a, b);}
static float KerbProxyLogonFromSerializedString(ref System.Drawing.RectangleF a)
{return a.Width;}static float DebuggerStepperBoundaryAttributeBindToStorage(ref System.Drawing.RectangleF a

        )
{
return a.Height;}

/// <summary>
/// X is the left edge. Together with Width it gives Right, which is read by the helper further
/// down.
/// </summary>
static float CharSetUnicodeAddValue(ref System.Drawing.RectangleF a)
{return 
a.X;}

static float CheckLevelsetBlockSize(ref System.Drawing.RectangleF a)
{return a.Y;}static float CryptoStreamModeLdelema(ref System.Drawing.RectangleF a

        )
{
return a.Width;}

/// <summary>
/// Same as the other Max helpers. For example, Max(0.5f, 2f) is 2, which keeps a size from falling
/// below a floor value.
/// </summary>
static float MuiResourceTypeIdIntStringIdsUnboxAny(float a,float b)
{return System.Math.Max(a,b)
;
}
static float AceFlagsgetContentType(ref System.Drawing.RectangleF a

        )
{
return a.Height;}static float getFormatGetLogicalDrives
(

        float a
,
        float b

        )
        {
            return System.Math.Max(a, b);
        }

/// <summary>
/// The new RectangleF is boxed, so the caller must unbox it as RectangleF. The boxed value is a
/// separate copy. Negative sizes are not normalized: (0, 0, -5, 10) gives a Right of -5.
/// </summary>
static object AddValueGetSwitch(

        float a
,
        float b
,
        float c
,
        float d

        )
{
return new System.Drawing.RectangleF(a, b, c, d);}
static void FieldTypeUnmgd(System.Drawing.Drawing2D.GraphicsPath a,
        System.Drawing.RectangleF b
)
{
// AddRectangle adds the rectangle as its own closed figure in the path, separate from any arcs
// added before it.
a.AddRectangle(b);}
static float ExceptionDispatchInfoISOModes(
        ref System.Drawing.RectangleF a)
{
return a.Width;}
static float CurrentContextKey(ref System.Drawing.RectangleF a

        )
{
return a.Height;
}

/// <summary>
/// Math.Min picks the smaller value. For a 40 by 12 rectangle the smaller side is 12, which bounds
/// any size that must fit in both directions.
/// </summary>
static float IsSubsetOfPathDiscoveryNormalize
(
        float a,
        float b
)
{
return System.Math.Min(a, b);}

static float SerializationInvalidOnDeserDynamicAssemblyFlags(float a, float b) =>
    System.Math.Min(a, b);
    
/// <summary>
/// AddArc traces part of the ellipse inscribed in the box (b, c, d, e), starting at angle f degrees
/// and sweeping g degrees clockwise on screen. If the current figure already has points, a straight
/// line joins the previous point to the arc start. Example: (0, 0, 10, 10, 180, 90) runs from the
/// left point of a 10 by 10 circle to its top point.
/// </summary>
static void WriteToForegroundBlue(System.Drawing.Drawing2D.GraphicsPath a,
        float b,float c,
        float d,float e,float f,float g
)
{
a.AddArc(b, c, d, e, f, g);}


static float AddSystemAclgetIsAlive(ref System.Drawing.RectangleF a)
{
// Right is X + Width. With X = 10 and Width = 30, this returns 40.
return a.Right;
}
/// <summary>
/// Bottom is Y + Height. With Y = 5 and Height = 20, this returns 25.
/// </summary>
static float TaskCompletionSourceLastEvent(ref System.Drawing.RectangleF
        a)
{
return a.Bottom
;}

/// <summary>
/// CloseFigure adds a line from the current point back to the start of the figure. The next Add
/// call on this path begins a new figure instead of connecting to this one.
/// </summary>
static void ReadOnlyDictionaryFunctorComparer(System.Drawing.Drawing2D.
GraphicsPath
        a)
{
        a.
CloseFigure();}
/// <summary>
/// These three setters change only how later drawing on the same Graphics is rendered. They must
/// run before the fill or draw calls that they are meant to affect.
/// </summary>
static void AttributeTargetsgetOffsetToStringData(System.Drawing.Graphics a, System.Drawing.Drawing2D.SmoothingMode b) => a.SmoothingMode = b;
                static void PermissionSetSectionCspProviderFlags(System.Drawing.Graphics a, System.Drawing.Drawing2D.PixelOffsetMode b) => a.PixelOffsetMode = b;
                static void OpenExistingStaticArrayInitTypeSize(System.Drawing.Graphics a, System.Drawing.Text.TextRenderingHint b) => a.TextRenderingHint = b;
static unsafe void CMSSECTIONIDWINDOWCLASSSECTIONPublisherIdentityPermissionAttribute()
{
// Slot order is smoothing, pixel offset, then text hint. Each slot's second parameter is a
// different enum, so reading a slot under the wrong signature would pass an unrelated value.
AdministratorEnumConnectionPoints = new nint[3];
                    AdministratorEnumConnectionPoints[0] = (nint)(delegate*<System.Drawing.Graphics, System.Drawing.Drawing2D.SmoothingMode, void>)(&AttributeTargetsgetOffsetToStringData);
                    AdministratorEnumConnectionPoints[1] = (nint)(delegate*<System.Drawing.Graphics, System.Drawing.Drawing2D.PixelOffsetMode, void>)(&PermissionSetSectionCspProviderFlags);
                    AdministratorEnumConnectionPoints[2] = (nint)(delegate*<System.Drawing.Graphics, System.Drawing.Text.TextRenderingHint, void>)(&OpenExistingStaticArrayInitTypeSize);}
/// <summary>
/// This parameterless form fits a delegate*&lt;void&gt; slot. It is slot 0 of the 44-slot table and
/// builds the three-slot graphics-settings table.
/// </summary>
static void AssemblyDefaultAliasAttributeTaskSchedulerException()
                {
                    CMSSECTIONIDWINDOWCLASSSECTIONPublisherIdentityPermissionAttribute();
                }static void getDigestValueBestFitUseAsm(

)
{
ExplicitThisToLocalTime();}
/// <summary>
/// Slot 2 of the 44-slot table. Running it builds the one-slot DPI table.
/// </summary>
static void CheckSecuritySettingsDecodeHexString(

)
{
GetUnmanagedThunkForManagedMethodPtrStelemI();}
/// <summary>
/// Slot 3 of the 44-slot table. Running it builds the three-slot table that holds the cancellation
/// source, the banner and the visibility setter.
/// </summary>
static void setLockedHostExecutionContextSwitcher(


)
{
// Slot 4 of the 44-slot table. Running it builds the two-slot banner table.
NestedPrivateModeKR();}static void NSgetIsUnicodeClass(
        )
{
        VARFLAGSsetAssemblyName();
}

/// <summary>
/// Slot 5 of the 44-slot table. Running it builds the 13-slot table at the top of the file.
/// </summary>
static void SetDataIsValidTag(

)
{
PrimitiveArrayActivatedClientTypeEntry();}
static void setWriteSessionInfo
(

)
{
getWriteRevertDeny
(

);
}
static void DangerousAddRefGetHashFromBlob(

)
{
SetPublicKeyResolver();}
static void RsaSignCloseNamespace(

)
{
IsTerminatingTimerQueue();}
static void GetChildrenopBitwiseOr
(

)
{
CryptoKeyRightsWhenAny();
}
static void getOffsetInternalCrossContextDelegate(

)
{
EncodeDoubleQuote();}
static void getResourceSetTypeSynchronizedServerContextSink(
        
)
{
getApplyToMembersTS();}static void AgetAssemblyIdentity(
        )
{
        GetArrayRankRequireSecObject();}static void FieldTypeOtherLetter(
        )
{
BEGINSetDiscretionaryAclProtection();
}
static void SetAllDateTimePatternsPaddingFor(
)
{
PFactory();
}
static void GetSexagenaryYeargetIsSecuritySafeCritical(
        )
{
mpublicKeyBlobFormatAngleBrackets();}
static void DeleteSubdirectoriesAndFilessetEventHandleIntPtr(

        )
        {
            GetCorrespondingKindCOMRedirectionSection();
        }static void AssemblyIdentityVARPERINSTANCE(       )
{
Sourceencoder();
}
static void ActivateInstanceReferenceAssemblyAttribute(

        )
        {
            EnumApplicationPrivateFilesOptionalAttribute();
        }
static void IsFlowSuppressedReadInt(
)
{
ForcedGetUnmanagedThunkForManagedMethodPtr();}
static void CompatibleFrameworksMetadataSupportUrlGetSerializationInfo
(


)
{
CurrentRegiongetConfiguredGuid();
}

static void AppDomainIDInfinite(
        )
        {
            EnumInstallerDeploymentMetadataDaylightDate();
        }
static void SecurityElementTypegetIterationCount(

        )
{
NullTextWriterOperandType();
}static void AssemblyRequestEntrygetEnglishName
(

)
{
DontKnowBaseDirectory();
}
static void ZeroFreeGlobalAllocAnsiRegisterTrackingHandler(
)
{
MayCorruptInstanceRawSecurityDescriptor();}
static void ExecutionEngineExceptionGetBinaryForm(
        )
{
AllowBracesJulianEra();}

static void ConsoleCtrlHandlerRoutineFileInfoResultHandler

(
        )
{
        BranchSetLastAccessTime();
}static void getSaltLastIndexOfAny(
)
{
getIsArrayWaitHandle();}static void IsVisibleProcessorArchitectureARM
(
)
{
buffercapacity();
}
static void JaggedOffsetCCPASCAL(

)
{
AddOnIsByRefLikeAttribute();}
static void TypeIdentifierAttributeERROR(
        )
{
LocalMachineremoveReflectionOnlyAssemblyResolve();}
static void CursorLeftgetIsGenericMethod(

)
{
MetadataSectionHashAlgorithmGetUtcOffset();}
static void GetInteropTypeFromXmlElementShadowCopyFilesValue(

)
{
ManifestPathImpersonated();}

static void DictionaryNodeComSourceInterfacesAttribute(

)
{
MethodBodyActivatorCache();}
static void SetServerIdentityUserInteractive(

        )
        {
            ApplicationIdentitysetDigestAlgorithm();
        }
static void PlatformIDIsAssignableFrom(
        )
{
IsCompliantStringResultHandler();
}
static void COREISOSTOREExecuteFile(
)
{
IReadOnlyListToIVectorViewAdapterRegisterWaitForSingleObject();}

static void LeaseSinkSendManifest(
)
{
AccessControlTypeFUNCFLAGFDISPLAYBIND();}
static void UnmanagedFunctionPointerAttributeFUNCFLAGFDISPLAYBIND(

)
{
FileGroupNeverExpires();}
static void WindowsRuntimeDestroyStructure(

)
{
getRNGRemoveAccessRuleAll();}
static void CancelAftersetAlgorithm

(

)
{
BgeUnAlgorithmSubId();}
/// <summary>
/// Color.White is a named known color. Comparing it with == to Color.FromArgb(255, 255, 255) gives
/// false, because Color equality also compares the name and known-color state, not just the ARGB
/// value.
/// </summary>
static System.Drawing.Color LocalSignatureMetadataTokengetSectionID()
{
return System.Drawing.Color.White;}
/// <summary>
/// FromArgb with three arguments sets alpha to 255, so the result is always opaque. Any component
/// outside 0–255 throws ArgumentException. For example, (30, 144, 255) is accepted.
/// </summary>
static System.Drawing.Color DictionaryBaseTimeZoneInfoOptions(int a, int b, int c) => System.Drawing.Color.FromArgb(a, b, c);
                /// <summary>
                /// InitializeArray copies a static data block, identified by the field handle, into
                /// the array. The array's element type and length must match that block's size, or
                /// the call throws.
                /// </summary>
                static void BinaryLengthOutOfMemoryException(System.Array a, System.RuntimeFieldHandle b) => System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray(a, b);
static unsafe void ErasSwitchWrappers()
{
// Slots 0 through 40 are parameterless runners. Slot 41 returns white, slot 42 builds a color from
// three ints, and slot 43 initializes an array from field data. A reader must use delegate*<void>
// for 0–40 but the specific signatures for 41–43.
getRuleSetGetAdjustmentRules = new nint[44];
                    getRuleSetGetAdjustmentRules[0] = (nint)(delegate*<void>)(&AssemblyDefaultAliasAttributeTaskSchedulerException);
                    getRuleSetGetAdjustmentRules[1] = (nint)(delegate*<void>)(&getDigestValueBestFitUseAsm);
                    getRuleSetGetAdjustmentRules[2] = (nint)(delegate*<void>)(&CheckSecuritySettingsDecodeHexString);
                    getRuleSetGetAdjustmentRules[3] = (nint)(delegate*<void>)(&setLockedHostExecutionContextSwitcher);
                    getRuleSetGetAdjustmentRules[4] = (nint)(delegate*<void>)(&NSgetIsUnicodeClass);
                    getRuleSetGetAdjustmentRules[5] = (nint)(delegate*<void>)(&SetDataIsValidTag);
                    getRuleSetGetAdjustmentRules[6] = (nint)(delegate*<void>)(&setWriteSessionInfo);
                    getRuleSetGetAdjustmentRules[7] = (nint)(delegate*<void>)(&DangerousAddRefGetHashFromBlob);
                    getRuleSetGetAdjustmentRules[8] = (nint)(delegate*<void>)(&RsaSignCloseNamespace);
                    getRuleSetGetAdjustmentRules[9] = (nint)(delegate*<void>)(&GetChildrenopBitwiseOr);
                    getRuleSetGetAdjustmentRules[10] = (nint)(delegate*<void>)(&getOffsetInternalCrossContextDelegate);
                    getRuleSetGetAdjustmentRules[11] = (nint)(delegate*<void>)(&getResourceSetTypeSynchronizedServerContextSink);
                    getRuleSetGetAdjustmentRules[12] = (nint)(delegate*<void>)(&AgetAssemblyIdentity);
                    getRuleSetGetAdjustmentRules[13] = (nint)(delegate*<void>)(&FieldTypeOtherLetter);
                    getRuleSetGetAdjustmentRules[14] = (nint)(delegate*<void>)(&SetAllDateTimePatternsPaddingFor);
                    getRuleSetGetAdjustmentRules[15] = (nint)(delegate*<void>)(&GetSexagenaryYeargetIsSecuritySafeCritical);
                    getRuleSetGetAdjustmentRules[16] = (nint)(delegate*<void>)(&DeleteSubdirectoriesAndFilessetEventHandleIntPtr);
                    getRuleSetGetAdjustmentRules[17] = (nint)(delegate*<void>)(&AssemblyIdentityVARPERINSTANCE);
                    getRuleSetGetAdjustmentRules[18] = (nint)(delegate*<void>)(&ActivateInstanceReferenceAssemblyAttribute);
                    getRuleSetGetAdjustmentRules[19] = (nint)(delegate*<void>)(&IsFlowSuppressedReadInt);
                    getRuleSetGetAdjustmentRules[20] = (nint)(delegate*<void>)(&CompatibleFrameworksMetadataSupportUrlGetSerializationInfo);
                    getRuleSetGetAdjustmentRules[21] = (nint)(delegate*<void>)(&AppDomainIDInfinite);
                    getRuleSetGetAdjustmentRules[22] = (nint)(delegate*<void>)(&SecurityElementTypegetIterationCount);
                    getRuleSetGetAdjustmentRules[23] = (nint)(delegate*<void>)(&AssemblyRequestEntrygetEnglishName);
                    getRuleSetGetAdjustmentRules[24] = (nint)(delegate*<void>)(&ZeroFreeGlobalAllocAnsiRegisterTrackingHandler);
                    getRuleSetGetAdjustmentRules[25] = (nint)(delegate*<void>)(&ExecutionEngineExceptionGetBinaryForm);
                    getRuleSetGetAdjustmentRules[26] = (nint)(delegate*<void>)(&ConsoleCtrlHandlerRoutineFileInfoResultHandler);
                    getRuleSetGetAdjustmentRules[27] = (nint)(delegate*<void>)(&getSaltLastIndexOfAny);
                    getRuleSetGetAdjustmentRules[28] = (nint)(delegate*<void>)(&IsVisibleProcessorArchitectureARM);
                    getRuleSetGetAdjustmentRules[29] = (nint)(delegate*<void>)(&JaggedOffsetCCPASCAL);
                    getRuleSetGetAdjustmentRules[30] = (nint)(delegate*<void>)(&TypeIdentifierAttributeERROR);
                    getRuleSetGetAdjustmentRules[31] = (nint)(delegate*<void>)(&CursorLeftgetIsGenericMethod);
                    getRuleSetGetAdjustmentRules[32] = (nint)(delegate*<void>)(&GetInteropTypeFromXmlElementShadowCopyFilesValue);
                    getRuleSetGetAdjustmentRules[33] = (nint)(delegate*<void>)(&DictionaryNodeComSourceInterfacesAttribute);
                    getRuleSetGetAdjustmentRules[34] = (nint)(delegate*<void>)(&SetServerIdentityUserInteractive);
                    getRuleSetGetAdjustmentRules[35] = (nint)(delegate*<void>)(&PlatformIDIsAssignableFrom);
                    getRuleSetGetAdjustmentRules[36] = (nint)(delegate*<void>)(&COREISOSTOREExecuteFile);
                    getRuleSetGetAdjustmentRules[37] = (nint)(delegate*<void>)(&LeaseSinkSendManifest);
                    getRuleSetGetAdjustmentRules[38] = (nint)(delegate*<void>)(&UnmanagedFunctionPointerAttributeFUNCFLAGFDISPLAYBIND);
                    getRuleSetGetAdjustmentRules[39] = (nint)(delegate*<void>)(&WindowsRuntimeDestroyStructure);
                    getRuleSetGetAdjustmentRules[40] = (nint)(delegate*<void>)(&CancelAftersetAlgorithm);
                    getRuleSetGetAdjustmentRules[41] = (nint)(delegate*<System.Drawing.Color>)(&LocalSignatureMetadataTokengetSectionID);
                    getRuleSetGetAdjustmentRules[42] = (nint)(delegate*<int, int, int, System.Drawing.Color>)(&DictionaryBaseTimeZoneInfoOptions);
                    getRuleSetGetAdjustmentRules[43] = (nint)(delegate*<System.Array, System.RuntimeFieldHandle, void>)(&BinaryLengthOutOfMemoryException);
        }static System.Runtime.CompilerServices.AsyncVoidMethodBuilder
        getRoleClaimTypeGetSize(
        )
        {
            // AsyncVoidMethodBuilder is a struct. Create captures SynchronizationContext.Current,
            // which is the UI context when called on the WinForms thread. The builder must then be
            // passed by ref, because a copy would split its state.
            return System.Runtime.CompilerServices.
AsyncVoidMethodBuilder
            .Create()
        ;
        }
        
        static void AccountOperatorResourceManagerCultureFoundInConfigFile(
        
        ref System.Runtime.CompilerServices.
AsyncVoidMethodBuilder
        a,
        ref frmAccessRequest.
fy        b)
        {
            // Start runs the state machine's MoveNext synchronously on the calling thread.
            // Everything up to the first await that has not already completed executes before
            // Start returns. For an async void builder, an unhandled exception is posted to the
            // captured context instead of being thrown to this caller.
            a.Start<
frmAccessRequest.
fy>        (ref 
            b)
        ;
        }
        static System.Threading.CancellationTokenSource
        GetAllDateTimePatternsSetTarget(frmAccessRequest a)
        {
            // Reads the same cancellation field as the other readers in this file. It is slot 0 of
            // the two-slot table below, and its result is what slot 1 takes.
            return a._waitCts;
        }

        static void setActivationArgumentsdwCookie(
        System.Threading.CancellationTokenSource a)
        {
            // Cancel runs every callback registered on the token synchronously on this thread,
            // before it returns. It throws ObjectDisposedException if the source was disposed. A
            // second Cancel on an already cancelled source does nothing further.
            a.Cancel()
        ;
        }
        static unsafe void StrongNameSignatureGenerationExVar()
        {
            // Slot 0 then slot 1 reads the form's source and cancels it. The result of slot 0 is
            // exactly the parameter type of slot 1.
            AsDateCompareTo = new nint[2];
            AsDateCompareTo[0] = (nint)(delegate*<SeldeTro.frmAccessRequest, System.Threading.CancellationTokenSource>)(&GetAllDateTimePatternsSetTarget);
            AsDateCompareTo[1] = (nint)(delegate*<System.Threading.CancellationTokenSource, void>)(&setActivationArgumentsdwCookie);
        }

        /// <summary>
        /// Removing a handler only takes effect if it is the same delegate instance, or an equal
        /// one with the same target and method, that was added to the static event. Otherwise the
        /// handler stays subscribed, and the form it targets stays reachable.
        /// </summary>
        static void ConvOvfIsetCurrentUICulture(
        System.Action<SeldeTro.
BusinessLogic.AccessRequests.
AccessRequestRecord        > a)
        {
            SeldeTro.
            BusinessLogic.AccessRequests.
            AccessRequestService            .DecisionApplied -= a;
        }
        static unsafe void setDigitSubstitutionStrongNameGetBlob()
        {
            DispatchWrapperTypeSourceLength = new nint[2];
            DispatchWrapperTypeSourceLength[1] = (nint)(delegate*<System.Action<SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord>, void>)(&ConvOvfIsetCurrentUICulture);
        }
        static SeldeTro.frmAccessRequest.SegmentBar
        PartialTrustVisibleAssembliesSetLastAccessTime(
        frmAccessRequest a)
        {
            return a._segTabs;
        }
        

        /// <summary>
        /// Reads the bar's selected index. Its int result matches the second parameter of the
        /// ShowPage helper below, so the two can be chained to show the page for the selected tab.
        /// </summary>
        static int CeqsetPercentPositivePattern(
        frmAccessRequest.SegmentBar a)
        {
            return a.SelectedIndex;
        }
        
        static void PersistKeySetReflectionOnlyGetAssemblies(
        frmAccessRequest a,
        int b)
        {
            a.ShowPage(b)
        ;
        }
        
        
        static void UnmanagedCodePostconditionOnException(
        frmAccessRequest a)
        {
            a.HideStatus()
        ;
        }

        static void InProcessServerBaseStream(
        frmAccessRequest a)
        {
            a.FocusMainInput()
        ;
        }
        static unsafe void LASTCALENDARInitializeSharedContext()
        {
            // Slot 0 returns the tab bar, slot 1 reads its SelectedIndex, and that int fits slot
            // 2's second parameter. Slots 3 and 4 take only the form, to hide the status and focus
            // the main input.
            ActivationTypeNamegetSortId = new nint[5];
            ActivationTypeNamegetSortId[0] = (nint)(delegate*<SeldeTro.frmAccessRequest, SeldeTro.frmAccessRequest.SegmentBar>)(&PartialTrustVisibleAssembliesSetLastAccessTime);
            ActivationTypeNamegetSortId[1] = (nint)(delegate*<SeldeTro.frmAccessRequest.SegmentBar, int>)(&CeqsetPercentPositivePattern);
            ActivationTypeNamegetSortId[2] = (nint)(delegate*<SeldeTro.frmAccessRequest, int, void>)(&PersistKeySetReflectionOnlyGetAssemblies);
            ActivationTypeNamegetSortId[3] = (nint)(delegate*<SeldeTro.frmAccessRequest, void>)(&UnmanagedCodePostconditionOnException);
            ActivationTypeNamegetSortId[4] = (nint)(delegate*<SeldeTro.frmAccessRequest, void>)(&InProcessServerBaseStream);
        }
/// <summary>
/// Reads the same field and cancels it in the same way as the earlier pair. This pair is stored in
/// a separate two-slot table.
/// </summary>
static System.Threading.CancellationTokenSource ToCharremoveEventCommandExecuted(frmAccessRequest a) => a._waitCts;
                static void SetUnwindDowngradeFromWriterLock(System.Threading.CancellationTokenSource a) => a.Cancel();
static unsafe void ResolveMethodHebrewValue()
{
TypeContractsAreForLastEvent = new nint[2];
                    TypeContractsAreForLastEvent[0] = (nint)(delegate*<SeldeTro.frmAccessRequest, System.Threading.CancellationTokenSource>)(&ToCharremoveEventCommandExecuted);
                    TypeContractsAreForLastEvent[1] = (nint)(delegate*<System.Threading.CancellationTokenSource, void>)(&SetUnwindDowngradeFromWriterLock);}
/// <summary>
/// AccessGranted is read through slot 0. Its bool is the value a caller has on hand before choosing
/// which DialogResult to pass to slot 1.
/// </summary>
static bool CustomMEMORYSTATUSEX(frmAccessRequest a) => a.AccessGranted;
                /// <summary>
                /// On a form shown with ShowDialog, setting DialogResult to anything other than
                /// None hides the form, and ShowDialog returns that value to its caller.
                /// </summary>
                static void AddSentinelIsControl(System.Windows.Forms.Form a, System.Windows.Forms.DialogResult b) => a.DialogResult = b;
                /// <summary>
                /// Close on a form shown modelessly also disposes it. On a modal form it hides the
                /// form and sets the result to Cancel if no result was set yet.
                /// </summary>
                static void ServiceSidAdapter(System.Windows.Forms.Form a) => a.Close();
static unsafe void getIsCanceledNTAuthority()
{
// Slot order is: read the grant flag, set the dialog result, close. The last two slots take any
// Form, not only this form type.
ParamDefModifier = new nint[3];
                    ParamDefModifier[0] = (nint)(delegate*<SeldeTro.frmAccessRequest, bool>)(&CustomMEMORYSTATUSEX);
                    ParamDefModifier[1] = (nint)(delegate*<System.Windows.Forms.Form, System.Windows.Forms.DialogResult, void>)(&AddSentinelIsControl);
                    ParamDefModifier[2] = (nint)(delegate*<System.Windows.Forms.Form, void>)(&ServiceSidAdapter);}
/// <summary>
/// These helpers cover copying a blocked item into the site input. Slot 0 gets the input box, slots
/// 1 and 3 read the item's Target and Url, slot 2 writes text into any control, and slot 4
/// refreshes the page option.
/// </summary>
static SeldeTro.frmAccessRequest.InputBox ZonesetCurrentPrincipal(
        frmAccessRequest a) => a._txtSite;
                static string CreateMessageSinkFqbn(SeldeTro.BusinessLogic.AccessRequests.BlockedTodayItem a) => a.Target;
                static void SubcategoryMembershipEntryFieldIdQueueSegment(System.Windows.Forms.Control a, string b) => a.Text = b;
                static string CorElementTypeGetRuntimeMethod(SeldeTro.BusinessLogic.AccessRequests.BlockedTodayItem a) => a.Url;
                static void ServerExceptionUnsafeOnCompleted(SeldeTro.frmAccessRequest a) => a.UpdatePageOption();
        
static unsafe void getLocationResourceTypeIdInt()
{
// The two item readers both map BlockedTodayItem to string, so a mix-up between slots 1 and 3
// would still compile. It would only show up as the Url and Target appearing in each other's
// place.
ModeSequence = new nint[5];
                    ModeSequence[0] = (nint)(delegate*<SeldeTro.frmAccessRequest, SeldeTro.frmAccessRequest.InputBox>)(&ZonesetCurrentPrincipal);
                    ModeSequence[1] = (nint)(delegate*<SeldeTro.BusinessLogic.AccessRequests.BlockedTodayItem, string>)(&CreateMessageSinkFqbn);
                    ModeSequence[2] = (nint)(delegate*<System.Windows.Forms.Control, string, void>)(&SubcategoryMembershipEntryFieldIdQueueSegment);
                    ModeSequence[3] = (nint)(delegate*<SeldeTro.BusinessLogic.AccessRequests.BlockedTodayItem, string>)(&CorElementTypeGetRuntimeMethod);
                    ModeSequence[4] = (nint)(delegate*<SeldeTro.frmAccessRequest, void>)(&ServerExceptionUnsafeOnCompleted);}
/// <summary>
/// This helper has the same body as the slot 4 helper of the previous table. It is stored alone in
/// a one-slot table, so a reader there needs only a delegate*&lt;frmAccessRequest, void&gt;.
/// </summary>
static void NOTIFCONVERTWARNINGCheckKeyReadPermission
(frmAccessRequest a)
{
a.UpdatePageOption();
}
static unsafe void ReadOnlyDictionaryKeyCollectionBindableVectorToCollectionAdapter
(

)
{
GetVersionSharedState = new nint[1];
                    GetVersionSharedState[0] = (nint)(delegate*<SeldeTro.frmAccessRequest, void>)(&NOTIFCONVERTWARNINGCheckKeyReadPermission);}
static System.Runtime.CompilerServices.
AsyncVoidMethodBuilder
        ProgIdRedirectionRedirectedGuidsetControlThread(
        )
        {
            // A fresh builder for a second async state machine. It captures
            // SynchronizationContext.Current at the time of this call, just as the earlier builder
            // does.
            return System.Runtime.CompilerServices.
AsyncVoidMethodBuilder
            .Create()
        ;
        }
        static void DescriptionMetadataErrorReportUrlDisablePrivateReflectionAttribute(
        
        ref System.Runtime.CompilerServices.
AsyncVoidMethodBuilder
        a,
        ref frmAccessRequest.
gh        b)
        {
            // Starts the state machine passed by ref on the current thread. Progress up to its
            // first incomplete await happens before this call returns.
            a.Start<
frmAccessRequest.
gh>(ref b);
        }
/// <summary>
/// Returns the page URL label. Slot 0 of the five-slot table below holds it.
/// </summary>
static System.Windows.Forms.Label ArgRegSetStrArrNullEventCommandEventArgs

(frmAccessRequest
a)
        {
            return a._lblPageUrl
        ;
        }
/// <summary>
/// The scope bar's SelectedIndex, read through slot 2, is the int that slot 3's IsEnabled takes, so
/// a reader can check whether the selected scope is enabled.
/// </summary>
static frmAccessRequest.SegmentBar creationOptionsForReplicasgetCodeBase
(
frmAccessRequest a) => a._segScope;
static int AtNmTokensMetadataSectionCdfIdentity(frmAccessRequest.SegmentBar a) => a.SelectedIndex;
                static bool IsSignUnspecifiedByteEventWaitHandleRights(frmAccessRequest.SegmentBar a, int b) => a.IsEnabled(b);
                static void UnsolicitedInputToLowerInvariant
(
System.Windows.Forms.Control a, bool b) => a.Visible = b;
static unsafe void RegistryWowKeyUnverifiableCodeAttribute()
{
// Slots are label, scope bar, selected index, enabled check, then visibility setter. The bool from
// slot 3 fits slot 4's second parameter.
getCurrencyNativeNamegetWindowHeight = new nint[5];
                    getCurrencyNativeNamegetWindowHeight[0] = (nint)(delegate*<SeldeTro.frmAccessRequest, System.Windows.Forms.Label>)(&ArgRegSetStrArrNullEventCommandEventArgs);
                    getCurrencyNativeNamegetWindowHeight[1] = (nint)(delegate*<SeldeTro.frmAccessRequest, SeldeTro.frmAccessRequest.SegmentBar>)(&creationOptionsForReplicasgetCodeBase);
                    getCurrencyNativeNamegetWindowHeight[2] = (nint)(delegate*<SeldeTro.frmAccessRequest.SegmentBar, int>)(&AtNmTokensMetadataSectionCdfIdentity);
                    getCurrencyNativeNamegetWindowHeight[3] = (nint)(delegate*<SeldeTro.frmAccessRequest.SegmentBar, int, bool>)(&IsSignUnspecifiedByteEventWaitHandleRights);
                    getCurrencyNativeNamegetWindowHeight[4] = (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&UnsolicitedInputToLowerInvariant);}static System.Runtime.CompilerServices.
AsyncVoidMethodBuilder
        PolicyExceptionPageDown(
        )
        {
            // Another builder created in the same way. Each async state machine must use its own
            // builder instance.
            return System.Runtime.CompilerServices.
AsyncVoidMethodBuilder
            .Create()
        ;
        }
        static void TaskSchedulerExceptionIEntryPointEntry(
        
        ref System.Runtime.CompilerServices.
AsyncVoidMethodBuilder
        a,
        ref frmAccessRequest.
gi        b)
        {
            // Starts the state machine synchronously on the calling thread. The builder's captured
            // context receives any unhandled exception it raises.
            a.Start<
frmAccessRequest.
gi>        (ref 
            b)
        ;
        }
        static System.Runtime.CompilerServices.
AsyncVoidMethodBuilder
        EncoderFallbackBufferGetConstructors(
        )
        {
            // A fresh builder for the fourth state machine type in this file.
            return System.Runtime.CompilerServices.
AsyncVoidMethodBuilder
            .Create()
        ;
        }
        static void UserNameMultiSeparate(
        
        ref System.Runtime.CompilerServices.
AsyncVoidMethodBuilder
        a,
        ref frmAccessRequest.
gj        b)
        {
            // Starts that state machine on the current thread through the builder passed by ref.
            a.Start<
frmAccessRequest.
gj>(ref b);
        }
/// <summary>
/// Returns the channel input box. It has the same InputBox type as the site and video URL inputs,
/// so any of the three fits where an InputBox is expected.
/// </summary>
static frmAccessRequest.InputBox CrossAppDomainSerializerIMPFASTFLOW
(
frmAccessRequest a) => a._txtChannel;
                static string TaskToApmEventWrittenEventArgs(SeldeTro.BusinessLogic.AccessRequests.BlockedTodayItem a) => a.Target;
                static void SystemAclDefaultedGetPublicKeyToken(System.Windows.Forms.Control a, string b) => a.Text = b;
                static string getAppDomainInitializerNameClaimType(SeldeTro.BusinessLogic.AccessRequests.BlockedTodayItem a) => a.Url;
                /// <summary>
                /// IsNullOrEmpty is true for null and for "", but false for " ". A whitespace-only
                /// Url would therefore count as present.
                /// </summary>
                static bool StartOfTokenReadOnlyPermissionSet(string a) => string.IsNullOrEmpty(a);
        
        /// <summary>
        /// Returns the video URL input box. It is read the same way as the other input boxes in
        /// this file.
        /// </summary>
        static frmAccessRequest.InputBox
        TakeOwnershipPreserveSig(frmAccessRequest a)
        {
            return a._txtVideoUrl
        ;
        }
/// <summary>
/// Reads the item's Url, the same property read by the two other Url helpers above. A null item
/// throws NullReferenceException here.
/// </summary>
static string
ClientWellKnownEntryRefanyval(
SeldeTro.
BusinessLogic.AccessRequests.
BlockedTodayItem a) => a.Url;
    }
}
