using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Syncfusion.WinForms.DataGrid;
using SeldeTro.BusinessLogic;
using SeldeTro.UtilityFolder;
using Syncfusion.WinForms.DataGrid.Interactivity;
using Timer = System.Windows.Forms.Timer;

namespace SeldeTro
{
    // Targets and holders of the obfuscated function-pointer tables (ucMyUsageTab.*.cs). The tables
    // are filled but nothing reads them, so the use sites give each target's signature only: the
    // targets are written with that signature and do nothing, and the tables are plain fields.
    public partial class ucMyUsageTab
    {
        private static nint[] AddClaimFindMembers;
        private static nint[] AssemblyTargetedPatchBandAttributeCreateText;
        private static nint[] CMSASSEMBLYREFERENCEFLAGISPLATFORMDataAvailable;
        private static nint[] CustomErrorsModeGREGORIAN;
        private static nint[] FromBaseCharArraySTOREASSEMBLYFILESTATUSFLAGPRESENT;
        private static nint[] GetHashFromAssemblyFileWCrossContextDelegate;
        private static nint[] GetSizeMaxSecurityIdentifier;
        private static nint[] InterfaceMethodsMRMWrapperDictionary;
        private static nint[] LinkedSlotGetBaseException;
        private static nint[] LocalizedResourcesRawDefaultValue;
        private static nint[] MyComputerISO;
        private static nint[] ResourceManagerCultureNotFoundInConfigFileDebugView;
        private static nint[] SByteTypeInfoSerialNumber;
        private static nint[] STATakesSingleByteArgument;
        private static nint[] ShutdownBestFitMapping;
        private static nint[] SingleArrayOnSerializedAttribute;
        private static nint[] StoreOperationMetadataPropertyToShortTimeString;
        private static nint[] TryCodeSeparator;
        private static nint[] getActivationTypeT;
        private static nint[] getIsPointergetAreAccessRulesProtected;
        private static Task ASSEMBLYFLAGSSafeCspKeyHandle(ucMyUsageTab a0) => default!;
        private static global::System.Windows.Forms.Button AccessibleCurrentThreadActivityId(ucMyUsageTab a0) => default!;
        private static void AddCustomIsFullyTrusted(ucMyUsageTab a0) { }
        private static Label AddFieldClassInterfaceAttribute(ucMyUsageTab a0) => default!;
        private static Color AddOIDIsSeparator() => default!;
        private static void AdjustGroupsWait(Timer a0, EventHandler a1) { }
        private static void AllFlagsGetInteropTypeFromXmlElement(Control a0) { }
        private static void AppDomainIDSystemThreadingTasksTaskDebugView(global::System.Collections.ObjectModel.Collection<global::System.Windows.Forms.DataVisualization.Charting.Title> a0) { }
        private static bool ArrayProcessorArchitectureIA() => default!;
        private static Color AsyncCausalityOperationResourceManagerGetSatelliteAssemblySucceeded(TabCellInfo a0) => default!;
        private static void AuthenticationInstantDevPathValue(Control a0, bool a1) { }
        private static void CLRSurrogateEntryFieldIdCMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGOPTIONAL(Control a0, string a1) { }
        private static void CMSASSEMBLYDEPLOYMENTFLAGBEFOREAPPLICATIONSTARTUPXUtils(string a0) { }
        private static bool CMSASSEMBLYREFERENCEFLAGOPTIONALPinDeployment(TaskCompletionSource<bool> a0, bool a1) => default!;
        private static bool CMSSCHEMAVERSIONVFOleAutomation(System.Windows.Forms.Control a0) => default!;
        private static Timer COMServerConfiguredGuidBias(ucMyUsageTab a0) => default!;
        private static bool CallConvFastcallINVOCATIONFLAGSSPECIALFIELD(ucMyUsageTab a0) => default!;
        private static void CheckAccessOnOverrideDefaultRoleClaimType(global::System.Collections.ObjectModel.Collection<global::System.Windows.Forms.DataVisualization.Charting.Series> a0) { }
        private static void CompilerMarshalOverrideIsCallback(ucMyUsageTab a0, int a1) { }
        private static void ContextAttributeTypeLibConverter(System.Windows.Forms.Control a0) { }
        private static void ContextLevelActivatorGenericMethodInfo(Control a0) { }
        private static int ConvertAssemblyToTypeLibUserData(Control a0) => default!;
        private static void CreatePermanentTrimToSize(System.Windows.Forms.Control a0, bool a1) { }
        private static global::System.Windows.Forms.RadioButton CreationTimeDESCKINDTYPECOMP(ucMyUsageTab a0) => default!;
        private static bool CreatorsSecurityInfoGetSequencePoints() => default!;
        private static Timer CurrentAssemblyThreadPoolBoundHandleOverlapped(yn a0) => default!;
        private static bool CustomAttributeNamedArgumentVerifyHash(RadioButton a0) => default!;
        private static bool CustomAttributeNamedParameterInTypeVariableCountFlag(KeyEventArgs a0) => default!;
        private static Color CustomErrorsEntrygetIsNetFxLegacyManagedDeflateStream() => default!;
        private static global::System.Windows.Forms.Button DYNdlpstrSchema(ucMyUsageTab a0) => default!;
        private static Chart DYNgetAddressKind(ucMyUsageTab a0) => default!;
        private static int DateEndConfigNodeType(ucMyUsageTab a0) => default!;
        private static void DateStartInterrupt(IDisposable a0) { }
        private static void DebuggerHiddenAttributeIsValidText(KeyEventArgs a0, bool a1) { }
        private static void DeltaCodePageHeader(Control a0, bool a1) { }
        private static double DenyOnlyPrimarySidVARFLAGFREADONLY(PcActivitySummary a0) => default!;
        private static string DigestAuthenticationSidPreventClassMembers(System.Windows.Forms.Control a0) => default!;
        private static void DirectoryObjectSecuritygetLargestWindowHeight(ucMyUsageTab a0, bool a1) { }
        private static Label DynamicBaseGreaterThan(ucMyUsageTab a0) => default!;
        private static Rectangle EventFieldAttributegetReadTimeout(Control a0) => default!;
        private static Color EvidenceTypeDescriptorNtlmAuthenticationSid() => default!;
        private static void ExceptionArgumentHResults(Control a0) { }
        private static global::System.Windows.Forms.Panel[] ExternalProcessMgmtReadArray(ucMyUsageTab a0) => default!;
        private static void FUNCFLAGSSucceeded(ucMyUsageTab a0, string a1) { }
        private static RadioButton FXAssemblyAppDomainInitializerArguments(ucMyUsageTab a0) => default!;
        private static bool FileDialogPermissionAttributeSecurityZone(string a0, string a1) => default!;
        private static Keys FindTokenByIndexsetAsDecimal(KeyEventArgs a0) => default!;
        private static void FlushAsyncInternaldExceptionState(IDisposable a0) { }
        private static void FormCgetDomainPolicy(ucMyUsageTab a0) { }
        private static Panel FreeBSTRMapType(ucMyUsageTab a0) => default!;
        private static void FromSerializedStringResolveString(Control a0) { }
        private static DateTime? GenerateReferenceKeyAccessControlModification(PcActivitySummary a0) => default!;
        private static SfDataGrid GetAbbreviatedDayNameEnumerateFileSystemInfos(ucMyUsageTab a0) => default!;
        private static void GetAccessControlTypeBuilder(System.Windows.Forms.Control a0, string a1) { }
        private static int GetAllDateTimePatternssetItem(ucMyUsageTab a0) => default!;
        private static string GetAttributesSerializedStreamHeaderEnd(string a0) => default!;
        private static TimeSpan? GetEraNameStringExpressionSet(PcActivitySummary a0) => default!;
        private static void GetHostSuppliedAppDomainEvidenceTypesEuropeanNumberTerminator(System.Windows.Forms.Control a0, bool a1) { }
        private static double GetNamedDataSlotGetSerialNumberString(PcActivitySummary a0) => default!;
        private static global::System.Windows.Forms.DataVisualization.Charting.ChartAreaCollection GetPInvokeMapKeyAlgorithm(global::System.Windows.Forms.DataVisualization.Charting.Chart a0) => default!;
        private static global::System.Windows.Forms.Panel GetProgIdForTypeAllocateBuffer(ucMyUsageTab a0) => default!;
        private static Color GetRefTypeInfoJapaneseCalendar() => default!;
        private static global::System.Windows.Forms.Button GetResourceStringPOLICYVIEWLOCALINFORMATION(ucMyUsageTab a0) => default!;
        private static void GetRuntimePropertyCurrentSystemTimeZone(RadioButton a0, bool a1) { }
        private static string GetTypeInfoCountTYPEFLAGFDUAL(TabCellInfo a0) => default!;
        private static void GuidStylesProxy(ucMyUsageTab a0) { }
        private static int HEBREWPseudoCustomAttribute(TabCellInfo a0) => default!;
        private static void IActContextgetCachePath(ucMyUsageTab a0) { }
        private static global::System.Windows.Forms.Button IFormatProvidergetKeyAlgorithm(ucMyUsageTab a0) => default!;
        private static Panel INVOCATIONFLAGSNONWPFXAPIAM(ucMyUsageTab a0) => default!;
        private static global::System.Windows.Forms.Button IObjectHandleMyReaderWriterLock(ucMyUsageTab a0) => default!;
        private static int IProgressGetFrame(ucMyUsageTab.UsageStatistics a0) => default!;
        private static int ISCIIDecodergetTargetedPatchBand(Control a0) => default!;
        private static void ISOCurrencySymbolSByte(ucMyUsageTab a0) { }
        private static string IStructuralComparablegetEventWaitHandleRights() => default!;
        private static Chart ISymbolDocumentAssemblyInformationalVersionAttribute(ucMyUsageTab a0) => default!;
        private static void IVectorViewToIBindableVectorViewAdapterGetRefTypeInfo(ucMyUsageTab a0) { }
        private static string InitLocalsFormD(string a0) => default!;
        private static global::System.Windows.Forms.Panel InternalMessageWrapperEnterpriseServicesHelper(ucMyUsageTab a0) => default!;
        private static global::System.Windows.Forms.Panel InverseQInterfaceMarshaler(ucMyUsageTab a0) => default!;
        private static Rectangle IsApplicationTrustedToRunRequireSecObject(Control a0) => default!;
        private static void IsEmptyAssemblyCultureAttribute(Control a0, bool a1) { }
        private static System.Action IsReEntrantUriMarshaler(object a0, nint a1) => default!;
        private static void IsSerializableRemoveAtEnd(IDeviceContext a0, string a1, Font a2, Rectangle a3, Color a4, TextFormatFlags a5) { }
        private static TimeSpan IsSubsetOfTypeBinaryWriter(PcActivitySummary a0) => default!;
        private static void KeyboardLayoutIdAPPXFLAGSAPPXNGEN(ucMyUsageTab a0) { }
        private static void LaunchFindAll(Control a0, PaintEventHandler a1) { }
        private static int MarshalTypeStoreDeploymentMetadataPropertyEnumeration(Control a0) => default!;
        private static SfDataGrid MemberFilterLongRunning(ucMyUsageTab a0) => default!;
        private static bool ModeInvalidEscapeUCOMIEnumConnectionPoints(string a0) => default!;
        private static void ModuleBuilderDatacharBuffer(Graphics a0, Brush a1, int a2, int a3, int a4, int a5) { }
        private static string MuiResourceTypeIdStringStringIdsSizeAppDomainUnloadedException(Exception a0) => default!;
        private static Color MulOvfInvalidCultureId(int a0, int a1, int a2) => default!;
        private static Color NativeRegisterRelativeDoFixups(TabCellInfo a0) => default!;
        private static void NegativeSignUnionTypes(System.Windows.Forms.Control a0, bool a1) { }
        private static string NumEndInheritOnly(string a0, object[] a1) => default!;
        private static void ObservedBlocking(Control a0) { }
        private static void OpenMethodgetActivityOptions(ucMyUsageTab a0) { }
        private static void OutputBlockSizesetObjectMode(Control a0, bool a1) { }
        private static global::System.Windows.Forms.RadioButton PrePrepareMethodAttributeStoreListValid(ucMyUsageTab a0) => default!;
        private static object PrimaryGroupSidGetCultureInfo(Control a0) => default!;
        private static void PutRefDispPropertySetEnableAllKeywords(Timer a0) { }
        private static global::System.Windows.Forms.Panel RSAParametersDSA(ucMyUsageTab a0) => default!;
        private static TimeSpan? RegisterProviderIsDigit(PcActivitySummary a0) => default!;
        private static bool RelatedActivityIdBox(global::System.Windows.Forms.Control a0) => default!;
        private static Label RemoteShutdownEventWrittenEventArgs(ucMyUsageTab a0) => default!;
        private static TaskCompletionSource<bool> RemotingSurrogatesetKeywords(ucMyUsageTab a0) => default!;
        private static global::System.Windows.Forms.DataVisualization.Charting.LegendCollection RemotingTypeCachedDataGetSurrogateForCyclicalReference(global::System.Windows.Forms.DataVisualization.Charting.Chart a0) => default!;
        private static void RevokeObjectParamEnabledForETW(ucMyUsageTab a0) { }
        private static void RightWindowsBaseDirectory(ucMyUsageTab a0) { }
        private static int RunSynchronouslyParallelFork(Control a0) => default!;
        private static int SetAtsetEventHandleIntPtr(ucMyUsageTab.UsageStatistics a0) => default!;
        private static void SetCheckSumWindowsRuntimeMetadata(System.Windows.Forms.Control a0, bool a1) { }
        private static int SilentRemotingAssert(ucMyUsageTab a0) => default!;
        private static int StackCrawlMarkHandleDataCollectionStart(Control a0) => default!;
        private static Label StoreTransactionOperationAsBool(ucMyUsageTab a0) => default!;
        private static void StringTokenIsNestedPrivate(ucMyUsageTab a0) { }
        private static void SubcategoryMembershipEntryFieldIdCreateSubKey(System.Windows.Forms.Control a0, global::System.Action a1) { }
        private static global::System.Windows.Forms.RadioButton SwitchWrappersCultureAwareComparer(ucMyUsageTab a0) => default!;
        private static void TNtCriticalHandleZeroOrMinusOneIsInvalid(ucMyUsageTab a0, string a1) { }
        private static NLog.Logger TasksFlowActivityIdsgetInheritedObjectType() => default!;
        private static DateTime? TickCountDisallowApplicationBaseProbing(PcActivitySummary a0) => default!;
        private static InfoIcon TotalMillisecondsIActContext(Control a0, string a1, string a2, string a3) => default!;
        private static SolidBrush TransformDispRetValsTask(Color a0) => default!;
        private static void TryDequeueIfEncrypted(ucMyUsageTab a0) { }
        private static Color TryEnqueuePtrToStringHString() => default!;
        private static global::System.Windows.Forms.DataVisualization.Charting.TitleCollection UniqueKeyContainerNameComparison(global::System.Windows.Forms.DataVisualization.Charting.Chart a0) => default!;
        private static void UnsafeNativeMethodsgetIn(Control a0, bool a1) { }
        private static Chart UnwindTypeCode(ucMyUsageTab a0) => default!;
        private static global::System.Windows.Forms.DataVisualization.Charting.Chart VARFLAGFDEFAULTCOLLELEMcbSize(ucMyUsageTab a0) => default!;
        private static void VersiongetAppend(ucMyUsageTab a0, ucMyUsageTab.UsageRangePreset a1) { }
        private static void ViewSurrogate(global::System.Collections.ObjectModel.Collection<global::System.Windows.Forms.DataVisualization.Charting.Series> a0) { }
        private static global::System.Windows.Forms.DataVisualization.Charting.TitleCollection WaitDelegateFileStreamAsyncResult(global::System.Windows.Forms.DataVisualization.Charting.Chart a0) => default!;
        private static global::System.Windows.Forms.Button WindowsRuntimeBufferHelperPolicy(ucMyUsageTab a0) => default!;
        private static int WindowsRuntimeBufferHelperTokenizerStringBlock(ucMyUsageTab.UsageStatistics a0) => default!;
        private static void YearMonthDurationStream(global::System.Windows.Forms.DataVisualization.Charting.Chart a0) { }
        private static void addEventSourceCreatedgetLocation(NLog.Logger a0, string a1) { }
        private static Graphics creationOptionsForReplicasInTypeVariableCountFlag(PaintEventArgs a0) => default!;
        private static Font dictionaryCoClassAttribute(Control a0) => default!;
        private static string getAllFilesExceptionHandlingClause(string a0) => default!;
        private static bool getApplyToMembersTreatControlCAsInput(KeyEventArgs a0) => default!;
        private static EventHandler getByteLengthDeriveBytes(object a0, nint a1) => default!;
        private static System.Action getCalendarTypeSiteIdentityPermissionAttribute(object a0, nint a1) => default!;
        private static yn getContextPropertiesEvidenceEnumerator() => default!;
        private static void getCurrentSizeSorterObjectArray(ucMyUsageTab a0) { }
        private static string getDateEndgetNamespaceName(TimeSpan? a0, DateTime? a1) => default!;
        private static void getDependentAssemblysetFilterLevel(Control a0, bool a1) { }
        private static global::System.Windows.Forms.Label getEmbeddedgetModuleHandle(ucMyUsageTab a0) => default!;
        private static void getEncodedArgumentDisposition(System.Windows.Forms.Control a0) { }
        private static global::System.Windows.Forms.RadioButton getEncoderFallbackFromBaseTransformMode(ucMyUsageTab a0) => default!;
        private static void getEventChannelTypeCallingConvention(global::System.Collections.ObjectModel.Collection<global::System.Windows.Forms.DataVisualization.Charting.ChartArea> a0) { }
        private static void getExceptionObjectActivationType(ucMyUsageTab a0, int a1) { }
        private static void getIsAppEarlierThanWindowsPhoneMangoGetInteropTypeFromXmlType(Graphics a0, Brush a1, Rectangle a2) { }
        private static object getIsReadyIEnumUnknown(SfDataGrid a0) => default!;
        private static void getKeysOrderedAcrossPartitionsSoapIdref(Timer a0, int a1) { }
        private static System.Windows.Forms.Panel getKeysOrderedInEachPartitionSoapBaseBinary(ucMyUsageTab a0) => default!;
        private static global::System.Windows.Forms.DataVisualization.Charting.Chart getLeaseTimegetParamName(ucMyUsageTab a0) => default!;
        private static void getNoneR(global::System.Collections.ObjectModel.Collection<global::System.Windows.Forms.DataVisualization.Charting.Title> a0) { }
        private static void getPercentPositivePatternSetHandled(System.Windows.Forms.Control a0, bool a1) { }
        private static void getProtectedTryPopRange(ucMyUsageTab a0, global::System.Windows.Forms.DataVisualization.Charting.Chart a1, int a2, int a3, int a4, int a5, int a6, int a7) { }
        private static Color getRemainingEventPayload() => default!;
        private static int getSelfAffectingThreadingDaylightDelta(ucMyUsageTab.UsageStatistics a0) => default!;
        private static global::System.Windows.Forms.DataVisualization.Charting.SeriesCollection getServicePackMinorCausalityTraceLevel(global::System.Windows.Forms.DataVisualization.Charting.Chart a0) => default!;
        private static string getSignPaths(TimeSpan a0, double a1) => default!;
        private static global::System.Windows.Forms.Integration.ElementHost getSignatureCacheCoherencyGuid(ucMyUsageTab a0) => default!;
        private static SfDataGrid getVersionAddedIsMulticast(ucMyUsageTab a0) => default!;
        private static void grfStateBitsGetCustomAttributeProps(ucMyUsageTab a0) { }
        private static void setCertificateRegistryPermission(ucMyUsageTab a0) { }
        private static CurrentCellManager setCustomErrorsModeGetBuffer(SfDataGrid a0) => default!;
        private static void setGuidIidParameterIndex(ucMyUsageTab a0) { }
        private static Pen setLargeObjectHeapCompactionModeIDLFLAGFOUT(Color a0, float a1) => default!;
        private static global::System.Windows.Forms.DataVisualization.Charting.Chart setPartialTrustVisibilityLevelSafeIsolatedStorageFileHandle(ucMyUsageTab a0) => default!;
        private static int setReturnXmlElementNameIsGenericTypeDefinition(ucMyUsageTab a0) => default!;
        private static PaintEventHandler tickNowWriteAllBytes(object a0, nint a1) => default!;
        private static void APPXFLAGSAPPXMODELPrograms() { }
        private static void ATTPresenceMLangEncoder() { }
        private static void AppDomainManagerTypeStringToHGlobalAnsi() { }
        private static void CDataToByteArray() { }
        private static void CLRSurrogateRuntimeVersionOverflowException() { }
        private static void CertFileGetCorrespondingKind() { }
        private static void CreateSHAStringFormatMask() { }
        private static void DomainSpecificRemotingDataSourceValid() { }
        private static void GetKeyAlgorithmParametersStringAbortRequested() { }
        private static void NativeOrStaticEventRegistrationImplInternal() { }
        private static void ProcessgetPerMilleSymbol() { }
        private static void RequireDashesBindReferenceToAssemblyIdentity() { }
        private static void RuntimeCompatibilityAttributeJitImmediate() { }
        private static void SoapTokengetEvidenceType() { }
        private static void fsc(Button a0, bool a1) { }
        private static void StaticSetup1() { }
        private static void StaticSetup2() { }
        private static void StaticSetup3() { }
        private static void StaticSetup4() { }
        private static void StaticSetup5() { }
        private static void StrongNameTokenFromPublicKeyMemberHolder() { }
        private static void SyncSortedListFullTrustZoneInternet() { }
        private static void TraceBgtS() { }
        private static void TransliteratedFrenchWaitUntilCountOrTimeoutAsyncd() { }
        private static void getComparerUseAttribute() { }
        private static void getDefaultGrantSetBackgroundIntensity() { }
        private static void getFileNameValueClassMarshaler() { }
        private static void getIsPropertyGetDirectoryRoot() { }
        private static void getMachineNameMethod() { }
        private static void getManagedThreadIdwReserved() { }
        private static void outCharsMCMWrapperDictionary() { }
        private static void removeAssemblyLoadCharUnknown() { }
        private static void removeProgressChangedParse() { }
    }
}
