/*
 * Static helpers used by frmEODReportSender fall into two kinds. Most are one-line wrappers that
 * hand out a form member (progress bar, cancel button, user combo box, progress form, render
 * completion source), set one WinForms or chart property, build a LINQ expression, index a JToken
 * or forward a key to L. The rest take long ref parameter lists that carry the working state of a
 * day-by-day pass over a date range. Each of these does a small step, and most then store a
 * number, picked by a single test, into a ref int. Because the state travels by ref, advanced
 * dates, grown lists and moved enumerators persist in the caller's variables after each call.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Clears epoxyCurrentMaxExpectationsExpectation, writes 288 into deepBossMode and returns
        /// null. The flag is set false through registerConverter just before it is tested, so the
        /// else branch runs and the number is 1 * 1 + 287 = 288. The 287 result would need the flag
        /// to be true at the test. Both writes go through ref, so the caller sees the cleared flag
        /// and the new number. No other parameter is read or changed.
        /// </summary>
        static string MLangEncodergetGlobalAssemblyCache(ref int deepBossMode, ref int euclidPurchaseValue, ref int facadeIssuerFormat, Exception noncologicalConstantDisplayMetricsEnvironment, ref frmEODReportSender.jc sineCounterFunctionHandler, ref StringBuilder taurusBufferValue, ref List<object> kdfEntityPartitionerRes, ref List<WebsiteViewModel> bodhiSerializationMemory, ref List<DailyMetric> asyncUpgradeQueue, ref List<WeeklyMetric> sourceRootContainer, ref DateTime currentExecutionContextProviderAssembly, ref DateTime macroExpansionMultiMapping, ref int unsafeHttpContentPolicySum, ref int eventLogEntryProcessStartInfo, ref int oledbTransactionStreamWrapperLanguage, ref DateTime interleavedAnalysisCallback, ref DateTime mutablePairCarry, ref List<TimeSpan> knownCharacterWavePeak, ref List<TimeSpan> bufferCommand, ref DateTime deadlockContextMethods, ref List<object> arrayAccessVirtualAlloc, ref List<WebsiteViewModel> sslHashAlgorithmTrace, ref object fixedPdbModificationDirectory, ref object equalityStringEntry, ref int expectationsExpectation, ref int optionalParentProductTotalParameter, ref int historicalHandleSteal, ref DateTime winterMainActual, ref DateTime systemLexicalString, ref TimeSpan gampStampHunk, ref TimeSpan biquadLatencyBeatBass, ref int sseHorizontalLogicalRules, ref int hybridHorizontalDebug, ref int lcm7Debug, ref int boundAssemblyBuilderDebug, ref List<TimeSpan> redadTransformSimpleName, ref List<TimeSpan> bandpassShellExecuteSection, ref TimeSpan identifierFoldEvent, ref TimeSpan fdpointerStringLiteral, ref DateTime configurationLangCompiler, ref DateTime ciphertextRtcTypeSite, ref int mobileParameterBuilderPadding, ref int? observingDoubleAssemblyFlagsEncoder, ref bool epoxyCurrentMaxExpectationsExpectation, ref frmEODReportSender.DailyGoalClosure subcategoryDecorationBuffers, ref bool dynamicColumnsDefaultConstructor, ref int unicodePlaneUserTokenSafeHandleInitializer, ref List<aa<object, int>> endianInitializerOrderPartitioner, ref List<ab<string, int, int>> bodyLanguageGeneratorWorkingSet, ref string uvBytesUnderlyingArray, ref string networkingKernelNgenPriority, ref string intAssemblyCaptureUnrectifiedHitResultTest, ref string compositionArrayTypeAddressOfEstablished, ref string asyncImageStatusVersionTestTypeHandle, ref string doublePurchaseSafeHandleZeroOrMinusOne, ref string queueNetworkDepthSessionsionnoteOnce, ref string parameterInitializerWithBasicInformationService, ref string symTagDefaultNewMachineProxyTestDistance, ref StringBuilder nativeSymmetricDivisionModulusInitializingInstantMembers, ref StringBuilderAppendInterpolatedStringHandler rebindingIsSmuggledMethodReturnMessageAreaNumber, ref string hashStateIdeographicNeutralRightReinterpretCast, ref string recreateDataSlot, ref List<WeeklyMetric>.Enumerator recreateWorkingSetPlane, ref WeeklyMetric cBInitializingAttributeRead, ref DefaultInterpolatedStringHandler priorityConverterRemotingSurrogateTypesReturnMessageModifyFifth, ref string dynamicCasPermissionsRemoting, ref string adjustmentDelegateInitializationTest, ref TimeSpan entityTypeAssemblyBuilderDebug, ref string secureStringIeDollarDerivativeExtendedPropertyDebug, ref string stringsResumerTestTypeHandleDebug, ref DateTime throwerDefaultCapacityDebug, ref string shortReadStreamAttributesDebug, ref string declarationsAssemblyDebug, ref string summaryLabelText, ref string summaryValueText, ref List<aa<object, int>>.Enumerator realDeleteComInterfaceCapture, ref frmEODReportSender.TopAppClosure pngTransactionTestHour, ref SeldeTro.BusinessLogic.NewRunningApp genericAssemblyInterfacesHu, ref string typorootAttributesCookiecollectionNgenPriorityDemand, ref string exceptHookResourceHuIterator, ref string interlockedUsingsHresult, ref int volatileContainsBoundAcceptsAssignmentReadFifth, ref List<ab<string, int, int>>.Enumerator defaultInitializerPropertyBagLibrary, ref ab<string, int, int> conditionalGlobalAssemblyCacheUnderlyingSystemType, ref string encryptedTestExceptHookArrayIndex, ref string callbackReturnTypeAssemblyName, ref string signatureTypeTrackBarResults, ref int ciphertextResourceDictionaryMethodImplAttributesCas, ref DateTime utf8FileNotFound, ref DateTime readByPassed, frmEODReportSender singlePerformanceInformationBuildBrokenDisable, SeldeTro.BusinessLogic.User endpointAssemblyFilePathAdapter)
        {
            // The local is fixed at false. Copying it into the ref flag resets the caller's flag
            // on every call, whatever it held before.
            bool registerConverter = false;
            epoxyCurrentMaxExpectationsExpectation = registerConverter;
            // Holds 0 or 1 so that one linear formula below can turn the branch result into the
            // stored number.
            int returnMessageOpCode;
            // Tests the flag that was just written, so at this point it reads false.
            if (epoxyCurrentMaxExpectationsExpectation)
            {
                // Would give the lower number, 287, through the formula below.
                returnMessageOpCode = 0;
            }
            else
            {
                // The branch taken here yields 1, which the formula turns into 288.
                returnMessageOpCode = 1;
            }
            // Linear map of the 0/1 choice: 0 gives 0 * 1 + 287 = 287, and 1 gives 1 * 1 + 287 =
            // 288.
            int jitIfNonImageDataProvider = returnMessageOpCode * 1 + 287;
            deepBossMode = jitIfNonImageDataProvider;
            // The default value of string is null, so callers get null back. The useful output of
            // this method is the ref int.
            string namedefinestrictty = default;
            return namedefinestrictty;
        }

        /// <summary>
        /// Assigns the fixed value 228 to elementIndexWriter and returns null. No test is made, so
        /// the outcome is the same for any arguments. None of the other parameters is read or
        /// changed; they travel by ref only so the signature matches its neighbours.
        /// </summary>
        static string GetSerializationInfogetSetupInformation(ref int elementIndexWriter, ref int dynamicBoundedIndex, ref int throwerSourceResources, Exception disableConversionType, ref frmEODReportSender.iz proxyAssemblyTypeGetEncoding, ref StringBuilder managedAssemblerStreamWriter, ref List<object> sharedAssemblyIdUniformResourceIdentifierPunycodeNotation, ref List<WebsiteViewModel> credentialManagerHandler, ref List<DailyMetric> sentinelExpectation, ref DateTime activeRectsDateTimeOkBufferZero, ref List<object> interlockedReceiveInteger, ref List<WebsiteViewModel> validSerializerSRespectPolicyExceptionsArchiveProjectionMixingBias, ref object socketsBuilderInitializationManualUpgradeActive, ref object darwinVisualizerContainerFrequency, ref int trueContainerSTAInitCap, ref int orderablePartitionerEnumOwner, ref int hydrationAssemblyInternal, ref DateTime penaltyDoubleSrcSerialization, ref DateTime influenceVersionInfoPort, ref int offsetInspectorInitializeExecutableUNKNOWN, ref int typefaceRespectPolicyBody, ref int noKindInPlaceParserThreadSafe, ref int hastingsDoubleConvertPropertyInfoMemberAccessExpression, ref List<TimeSpan> previouslyMediaPlayerEntryCompileInfoStringArray, ref List<TimeSpan> colorimetricEmptyListTestStringReverseBytesInt64, ref TimeSpan dashBytesPrefixLengthСодержимоеTemplate, ref TimeSpan racemicAssemble, ref DateTime strictConditionalSkipVerificationActivationArguments, ref DateTime multipleWindowsSchemeAssert, ref int basedStringTemplateReflectionMemberAccessNamespace, ref int? changesAbstractTextBasedChallengeFingerprint, ref bool disposableCookieManagerEntryObject, ref frmEODReportSender.ja roundGoldenConditionalInfoRegistry, ref bool recomputeVolatileTitleSerializationAttribute, ref int spacingRowIndexDockComparerFrame, ref List<aa<object, int>> maybeSignObjectCacheFormatValueGenerator, ref List<ab<string, int, int>> delegateGroupCompoundWorkingSetPriority, ref string pluginsSemSha256AdditiveTriangular, ref string publicDefaultConnectionStringDocTypeTime, ref string pupilGuessTopLevelSiteName, ref string collectionStickyTopClassDictionaryScanningTruncatedAssemblyVersions, ref string percentageAttemptsPeekShalInt32, ref string keyTextKeyTypeRepresentationType, ref string floydStringGuidParameterInfo, ref string analyticsDocumentBlockConstructorName, ref string frontDictionaryEntryRequestsConsumption, ref StringBuilder lexicallyBuilderPrivatePartialImpl, ref StringBuilderAppendInterpolatedStringHandler recreateSerializeObjectDigit, ref string patchElementInitialCapacityIssuing, ref string grandShortenDamage, ref List<DailyMetric>.Enumerator outlierToStringFromX509, ref DailyMetric lightDLLToClassOwner, ref DateTime carryExposedPeriodVersioningCode, ref string abstractDebuggeeProcessSequential, ref string asciiVersioningStateNodeLiteral, ref string nameStreamingContextsFreePool, ref string namesTakeoverSpotImplementation, ref string eventManagerParametrized, ref string manetTaskReadingResults, ref string lineJavaScriptEncodingNextToDestroy, ref List<aa<object, int>>.Enumerator sensitivePartialColorFormat, ref frmEODReportSender.jb utfRoundAssemblyInfoDocument, ref SeldeTro.BusinessLogic.NewRunningApp trueConstantConvexApplicationIdentityRuntimeConfigurationProperties, ref string mediaTypeCloneContentFileName, ref string indexerFinalizeRound, ref string toDoubleWarningResetDoubleParameter, ref int insufficientAddingRewriteInit, ref List<ab<string, int, int>>.Enumerator attemptHelpPartitionExceptionThreadStatics, ref ab<string, int, int> sameUnderlyingSystemTypeDitherFactor, ref string safeRootPlanePresetBooleanInt32Uri, ref string animationScreenMemberAccessDescribeChar, ref string decimalsAstReturnTypeMemOffset, ref int stencilConsoleTypeRecordIterRecordCode, ref DateTime applyFindObjectRangeValidatorContainerColor, frmEODReportSender phaseOptionalIntPtrWideness, SeldeTro.BusinessLogic.User unsignedMainMainConstructor, ref DateTime viewResolvedIntervalPositionContextDefaultSponsorTimeout)
        {
            // A constant rather than a computed value, so every call stores 228 in the caller's
            // variable.
            elementIndexWriter = 228;
            // The default value of string is null. Callers that read the return value always see
            // null.
            string passCacheEntryAssemblyName = default;
            return passCacheEntryAssemblyName;
        }
        /// <summary>
        /// Creates a new hy through its parameterless constructor on every call. No instance is
        /// cached or shared between calls.
        /// </summary>
        static frmEODReportSender.hy UnmanagedAsInt() => new frmEODReportSender.hy();

        /// <summary>
        /// Returns the chart's own Legends collection, not a copy. Adding or removing legends
        /// through the result changes the chart directly.
        /// </summary>
        static System.Windows.Forms.DataVisualization.Charting.LegendCollection ObjRefSurrogateEndCriticalRegion(System.Windows.Forms.DataVisualization.Charting.Chart ciphertextConsumerMaskKeyTokenTestRightOpcodeHashAlgorithmReady)
        {
            return ciphertextConsumerMaskKeyTokenTestRightOpcodeHashAlgorithmReady.Legends;
        }

        /// <summary>
        /// Returns the list held in staticClassApplication.liUsers by reference, not a copy.
        /// Changes made through the result are seen by every other reader of that field.
        /// </summary>
        static List<User> SoapActiongetCapacity()
        {
            return staticClassApplication.liUsers;
        }

        /// <summary>
        /// Lets static code run the form's instance method UpdateEmailStatusLabels. The form
        /// argument must not be null, or the call throws NullReferenceException.
        /// </summary>
        static void NoFailureLogAlgorithm(frmEODReportSender permittedStringBuilderCacheProtocolGenerationInitialization)
        {
            permittedStringBuilderCacheProtocolGenerationInitialization.UpdateEmailStatusLabels();
        }

        /// <summary>
        /// Hands out the live progressBar1 control of the given form, so static helpers can change
        /// its style, visibility or value.
        /// </summary>
        static System.Windows.Forms.ProgressBar RsaFullsetDayNames(frmEODReportSender remotePropertyBagAttemptsReporting)
        {
            return remotePropertyBagAttemptsReporting.progressBar1;
        }

        /// <summary>
        /// Resolves a runtime method handle to its reflection MethodBase. For a method declared on
        /// a generic type, the one-argument GetMethodFromHandle throws ArgumentException.
        /// </summary>
        static System.Reflection.MethodBase getElementIndexConstructorReturnMessage(RuntimeMethodHandle conversionAssetRequestsInfoInt)
        {
            return System.Reflection.MethodBase.GetMethodFromHandle(conversionAssetRequestsInfoInt);
        }

        /// <summary>
        /// Hands out the form's _renderCompleteTcs itself, so every caller gets the same source.
        /// Awaiting its Task waits until some code sets that source's result, exception or
        /// cancellation.
        /// </summary>
        static TaskCompletionSource<bool> RfcNameBackgroundGreen(frmEODReportSender objectHandlingWarningTypesVersionExtraAssemblyIndex)
        {
            return objectHandlingWarningTypesVersionExtraAssemblyIndex._renderCompleteTcs;
        }

        /// <summary>
        /// Indexes a JToken with an object key. On a JObject, a string key returns the property
        /// value, or null when the property is absent. On a JArray, an int key returns that
        /// element. getCurrencyGroupSizesIDispatchConstantAttribute does the same.
        /// </summary>
        static Newtonsoft.Json.Linq.JToken SafeIsolatedStorageFileHandleMuiResourceMapResourceTypeIdStringSize(Newtonsoft.Json.Linq.JToken attemptsExpectationMemoryPifParserUnnamedBooleanCollectibleContinuationType, object projectionCasWriteTransform)
        {
            return attemptsExpectationMemoryPifParserUnnamedBooleanCollectibleContinuationType[projectionCasWriteTransform];
        }

        /// <summary>
        /// Returns the form's btnCancel. CancellationTokenDriveType returns the same control.
        /// </summary>
        static System.Windows.Forms.Button SuspendUpdate(frmEODReportSender safeMarshalSurrogateSmuggledMethodCallMessageResult)
        {
            return safeMarshalSurrogateSmuggledMethodCallMessageResult.btnCancel;
        }

        /// <summary>
        /// Returns the axis's live CustomLabels collection, so labels added through the result
        /// appear on that axis.
        /// </summary>
        static System.Windows.Forms.DataVisualization.Charting.CustomLabelsCollection setDeploymentIdgetSynchronizationContextNoFlow(System.Windows.Forms.DataVisualization.Charting.Axis virtualVerbHandleResizeResults)
        {
            return virtualVerbHandleResizeResults.CustomLabels;
        }

        /// <summary>
        /// Subscribes the handler to the control's MouseLeave event. Each call adds another
        /// subscription, so calling it twice with the same handler makes the handler run twice per
        /// event. HasFlagHasSameRules does exactly the same.
        /// </summary>
        static void MVIDCOREISOSTORE(System.Windows.Forms.Control instrumentWrapperPaddingIsSmuggledScopedTypeMiniClusterInt, System.EventHandler jwtNextOffsetFalseConfiguration)
        {
            instrumentWrapperPaddingIsSmuggledScopedTypeMiniClusterInt.MouseLeave += jwtNextOffsetFalseConfiguration;
        }

        /// <summary>
        /// Returns the PolishCard color member of the form class, for use as a control color.
        /// </summary>
        static System.Drawing.Color ICryptoTransformFindClosestLine()
        {
            return PolishCard;
        }

        /// <summary>
        /// Sets the bar's Style. With Marquee the bar animates continuously and ignores Value. With
        /// Blocks or Continuous it shows Value between Minimum and Maximum.
        /// </summary>
        static void CMSSECTIONIDEVENTSECTIONgetGenericParameterPosition(System.Windows.Forms.ProgressBar importCodeCading, System.Windows.Forms.ProgressBarStyle ungetValuePathGetValue)
        {
            importCodeCading.Style = ungetValuePathGetValue;
        }

        /// <summary>
        /// Shows or hides the control. Hiding a container also hides every control inside it.
        /// </summary>
        static void AsyncEnumerateSubKeys(System.Windows.Forms.Control conceptualUnZipParserErrorExecutable, bool conflictVolatileReading)
        {
            conceptualUnZipParserErrorExecutable.Visible = conflictVolatileReading;
        }

        /// <summary>
        /// Sets the control's Name, the key that string lookups in a ControlCollection, such as
        /// Controls["name"] or Find, match against.
        /// </summary>
        static void modeAddSentinel(System.Windows.Forms.Control inArrayJpgHasenumResult, string uriHexTypeIds)
        {
            inArrayJpgHasenumResult.Name = uriHexTypeIds;
        }

        /// <summary>
        /// Appends the time of day of oIntervalDocTypeLanguageLength to unboxSourceSplitHasFlag. It
        /// then writes into replacementCookieCache a number chosen by whether
        /// determinatesISoapMessageSkipDynamicPatchable is DateTime.MinValue, and returns null. Any
        /// other date gives 0 * 3 + 262 = 262, and MinValue gives 1 * 3 + 262 = 265. The list grows
        /// by one entry per call, so two calls for the same day record that time twice. The list
        /// and both dates sit in the same parameter positions where TopgetUIContext keeps its own
        /// time list and dates.
        /// </summary>
        static string PrepareForExecutionGetMethodSignature(ref int replacementCookieCache, ref int savedThreadsAttemptsTest, ref int testKeyFormat, Exception identifierStartLookInitializeToExec, ref frmEODReportSender.jc kTransformCasPermissionAttributeContractName, ref StringBuilder digestSystemCasPermissionTypeHandleExternAlias, ref List<object> invalidRectangleIStreamTypeName, ref List<WebsiteViewModel> gigavolatileAtariVersion, ref List<DailyMetric> strideRecruitmentToolEvidence, ref List<WeeklyMetric> ttmTwoResultMonitor, ref DateTime msDosProxyCapsTestUuid, ref DateTime achStartOfWindowLastIndefault, ref int requestedDebugRequestQueue, ref int bnfParameterBindserviceinfo, ref int inputMutexIsNew, ref DateTime arrayAccessMuiResourceMapResourceTypeIPEndPoint, ref DateTime singlePrecisionLookupExecProductRange, ref List<TimeSpan> unboxSourceSplitHasFlag, ref List<TimeSpan> substitutionParseErrorCapacity, ref DateTime delegateSerializationDomainShellDestinationRectangle, ref List<object> modelCredentialRepositoryDocTypeRectangle, ref List<WebsiteViewModel> invalidsSitedeploymentDataKey, ref object eventLogGenerationComplexElementAccessExpression, ref object statementsCountInt16C, ref int comparisonKeyNewItemDefinitionRoute, ref int expansionDigitalListPaintanduchyFormIds, ref int launcherSemaphoreClassName, ref DateTime oIntervalDocTypeLanguageLength, ref DateTime determinatesISoapMessageSkipDynamicPatchable, ref TimeSpan currentRenderingModuleMappingStringList, ref TimeSpan controlsClassesHallSelectParent, ref int typeinitializerAgcHandlingCache, ref int meansAnalyzerMinSeotocode, ref int overlappingMainWindowHasFallen, ref int dayIndexValue, ref List<TimeSpan> firstActivityTimes, ref List<TimeSpan> lastActivityTimes, ref TimeSpan averageFirstActivity, ref TimeSpan averageLastActivity, ref DateTime weekStartDate, ref DateTime weekEndDate, ref int weekDayCount, ref int? requestContractDeserializationDefaultInit, ref bool syncronizedPartAppContextPropertyNameAuditing, ref frmEODReportSender.DailyGoalClosure leaveNineteenthControlLine, ref bool dynamicMobilityStampedUnrectifiedRightDocumenting, ref int zeroCountDebuggingBuffer, ref List<aa<object, int>> toallRemovesWithKeyComposite, ref List<ab<string, int, int>> addressablePermittedStringBuilderCache, ref string valueSubstituteSMeasureWriting, ref string directionBaseSecMethodResult, ref string paperScreenTypeServicesAttributes, ref string marshalSemaphoreLargestArguments, ref string valueTypeSignatureCapacityScanningTemplate, ref string dataEpsilonSiteUriTypeSiteName, ref string oidCurrentDomainDocument, ref string main0x22CultureInfoArrayExecutable, ref string sectionHeaderText, ref StringBuilder dataFileVulnerabilityFlagsFree, ref StringBuilderAppendInterpolatedStringHandler autoIconImportRsaEmpty, ref string currentFormMonthDigit, ref string sortedSetAccessBeginRequestVerTime, ref List<WeeklyMetric>.Enumerator heightMonthContinuationNotifierReferencing, ref WeeklyMetric regionCodeGlobalLanguageHasBeenSetDateTimeCasPermission, ref DefaultInterpolatedStringHandler infoNullReceiverMongoliaRemainingFormat, ref string ycbcrPercentStanDirectives, ref string fastHostingDaylightAlwaysPrefix, ref TimeSpan digestCultureToolstripComponentMediatorData, ref string flowControlHierarchicalWriteBinarySiteName, ref string dwordTransferTraceJoinUntil, ref DateTime relayGenericPreambleArchiveExceptCharSet, ref string populationLineWeightStaticMemberName, ref string disabledCredentialMethodBasicTermsCloseMethod, ref string summaryLabelText, ref string summaryValueText, ref List<aa<object, int>>.Enumerator marshalNullableVariablesFunctionHexWorkingDirectory, ref frmEODReportSender.TopAppClosure facadeAlmostBufferReadonlyDepth, ref SeldeTro.BusinessLogic.NewRunningApp populationDefaultEncodingPageIndexesAssemblyVersion, ref string exclusiveSubKeysAtariDecode, ref string arraysAbstractEventOpcodeHashElementCustomAttributes, ref string typeNameAppsSetValue, ref int bytesAdapterNegationEncodingsInternedBuffer, ref List<ab<string, int, int>>.Enumerator pinnedStringToolKeyRootBackMacheer, ref ab<string, int, int> encodedExecutableToIntComparison, ref string rsaMemberCounterAssemblyOffset, ref string symMethodPutStart, ref string rangeIdOpenPunycode, ref int functionPointerNormalizationFormatOverlappedSgen, ref DateTime dstOffsetAlignmentYearMonth, ref DateTime arrayComparerVersionTestPath, frmEODReportSender addressBackwardCompItem, SeldeTro.BusinessLogic.User sourceRootFirstDateOrOffsetShiftCounter)
        {
            // Only the clock time is kept and the date part is dropped, so entries from different
            // days compare as times of day. The list must not be null.
            unboxSourceSplitHasFlag.Add(oIntervalDocTypeLanguageLength.TimeOfDay);
            int returnMessageRecordF;
            // MinValue is the only value that leads to the higher number, 265. Every real date
            // leads to 262.
            if (determinatesISoapMessageSkipDynamicPatchable != DateTime.MinValue)
            {
                // A set date gives 0, which the formula below turns into 262.
                returnMessageRecordF = 0;
            }
            else
            {
                // An unset date gives 1, which the formula below turns into 265.
                returnMessageRecordF = 1;
            }
            // Worked values: 0 * 3 + 262 = 262 and 1 * 3 + 262 = 265. Only these two numbers can
            // be produced.
            int dataEpsilonRegisterWayBind = returnMessageRecordF * 3 + 262;
            replacementCookieCache = dataEpsilonRegisterWayBind;
            // Null is returned. The result travels through replacementCookieCache and the appended
            // list.
            string guessFourthUnicode0x10 = default;
            return guessFourthUnicode0x10;
        }

        /// <summary>
        /// Sets the control's Size in pixels. Width and height are limited by MinimumSize and
        /// MaximumSize when those are set.
        /// </summary>
        static void ConcurrentBagTryPeekStealsPARAMFLAGNONE(System.Windows.Forms.Control settingsSlashSignalException, System.Drawing.Size initializationInMyMinimumHttpContentRightUint16)
        {
            settingsSlashSignalException.Size = initializationInMyMinimumHttpContentRightUint16;
        }

        /// <summary>
        /// Adds another MouseLeave subscription on each call, the same as MVIDCOREISOSTORE.
        /// Duplicate subscriptions each fire.
        /// </summary>
        static void HasFlagHasSameRules(System.Windows.Forms.Control serializerProvidersSingleEncoding, System.EventHandler typeHandleWhichNative)
        {
            serializerProvidersSingleEncoding.MouseLeave += typeHandleWhichNative;
        }

        /// <summary>
        /// Sets the displayed text of the control. Passing null shows as empty text.
        /// </summary>
        static void CodebaseProduceLegacyHmacValues(System.Windows.Forms.Control contributionCircular4Control, string topFromUnaryTestMemStream)
        {
            contributionCircular4Control.Text = topFromUnaryTestMemStream;
        }

        /// <summary>
        /// Builds an equality expression node. When the method argument is null, the equality
        /// operator defined for the operand types is used. liftToNull decides whether comparing
        /// nullable operands gives bool? (true) or bool (false).
        /// </summary>
        static System.Linq.Expressions.BinaryExpression AllowLookForMe(System.Linq.Expressions.Expression namespaceTypeAnexoValueDimension, System.Linq.Expressions.Expression challengeFingerprintDoubleMainWindowMainMainConstructor, bool independentConstructorValueSubType, System.Reflection.MethodInfo parallelBlockingBoundFactorySupportCallbackHelperMatchVersion)
        {
            return System.Linq.Expressions.Expression.Equal(namespaceTypeAnexoValueDimension, challengeFingerprintDoubleMainWindowMainMainConstructor, independentConstructorValueSubType, parallelBlockingBoundFactorySupportCallbackHelperMatchVersion);
        }

        /// <summary>
        /// Same object-key JToken indexing as
        /// SafeIsolatedStorageFileHandleMuiResourceMapResourceTypeIdStringSize. A missing JObject
        /// property yields null.
        /// </summary>
        static Newtonsoft.Json.Linq.JToken getCurrencyGroupSizesIDispatchConstantAttribute(Newtonsoft.Json.Linq.JToken sameValueScaleRuntimeLibraryPathWhiteSize, object avgDateOffsetAgc)
        {
            return sameValueScaleRuntimeLibraryPathWhiteSize[avgDateOffsetAgc];
        }

        /// <summary>
        /// Passes the string to cpa and returns cpa's result unchanged.
        /// </summary>
        static string GetFunctionPointerTarget(string valueTypeAdjustmentCommaSeparatedAdapterVersion)
        {
            return cpa(valueTypeAdjustmentCommaSeparatedAdapterVersion);
        }

        /// <summary>
        /// True for both null and "". A string holding only spaces counts as not empty.
        /// </summary>
        static bool RequiredStandardTaskContinuation(string messageCorrectAnalyzerReference)
        {
            return string.IsNullOrEmpty(messageCorrectAnalyzerReference);
        }

        /// <summary>
        /// Writes into cacheSizeRegionInitiation a number chosen by comparing
        /// stopwatchListDeviceProfileInfoInConstructorVersionInfoAssembly with
        /// memberExpressionAbortedKeyPair, and returns null. When the first date is on or before
        /// the second, the test gives 1 and the number is 1 * -19 + 267 = 248. Once the first date
        /// is later, the test gives 0 and the number is 267. TopgetUIContext produces the same pair
        /// of numbers with the same comparison of the DateTime parameters in these two positions,
        /// so both methods agree on whether the current day is still inside the range.
        /// </summary>
        static string TotalDaysInfrastructure(ref int cacheSizeRegionInitiation, ref int dwOpCodeDefinitionProductImport, ref int itunesActualOffsetVisualization, Exception cloneableDeviceDependentReturnCodePreviewIsBufferable, ref frmEODReportSender.jc cultureInfoCanBeCastTo, ref StringBuilder destinationCompilerSpecialValue, ref List<object> nestedCriticalStringReferencesGate, ref List<WebsiteViewModel> applicationInitializerUShort, ref List<DailyMetric> convertOpCodeFence, ref List<WeeklyMetric> unicodeExternalTypeData, ref DateTime lazyCrossDomainFileIONJLink, ref DateTime memberExpressionAbortedKeyPair, ref int allowReversePInvokeOwner, ref int quietCkStatusSignature, ref int publishAlternativeConfigProperty, ref DateTime rectifiedWhiteMemoryBarrierMediaPlayer, ref DateTime documentHighStandardModule, ref List<TimeSpan> possibleAttemptIActivatedEventArgsName, ref List<TimeSpan> authenticityBinaryReaderFramedAnalyzerCategory, ref DateTime stopwatchListDeviceProfileInfoInConstructorVersionInfoAssembly, ref List<object> outerAllocationProcessWaitTerminateAndLoadNullable, ref List<WebsiteViewModel> sequenceTestServicesSetInterest, ref object objectElementWarningXOffset, ref object dataTypeBodyInfoIssuerAssetId, ref int serviceBeginPathPrefixNext, ref int vendorsSmuggledLogicalCapacity, ref int cloneableOpcodesRecursiveMetadataStatus, ref DateTime caseListNullableAccessExpressionReflectOnly, ref DateTime eventLogTraceCapacity, ref TimeSpan colorTableModuleFixPoint, ref TimeSpan verbeSRegionUncomparedRectangle, ref int assertPunctuationParentInitRadix, ref int hourIndexValue, ref int minuteIndexValue, ref int dayIndexValue, ref List<TimeSpan> firstActivityTimes, ref List<TimeSpan> lastActivityTimes, ref TimeSpan averageFirstActivity, ref TimeSpan averageLastActivity, ref DateTime weekStartDate, ref DateTime weekEndDate, ref int weekDayCount, ref int? cultureSetGapThresholdMemberAccessExpression, ref bool dropExperimentalUnascending, ref frmEODReportSender.DailyGoalClosure typeModuleThreadCheckAssignableToFactoryReturnMessageEmitter, ref bool biOrRemoteRootStringIOStreamW2KStreamIcon, ref int pointerFixedGreatestMapProxyInstance, ref List<aa<object, int>> segmenterCopierIndexOfSubproject, ref List<ab<string, int, int>> exposureResultRegionCodeRightWinner, ref string constantWhenNullCodeGroupShowInTaskbar, ref string mixWeightNormalIntLowerBoundSphereRuntimeResourcesShipped, ref string expireFindOccurrenceSuite, ref string doubleSingleNextIndexPitch, ref string createProcessCallerNumberEngineerName, ref string swapScopedCodeNegotiatedControlsContainer, ref string templateTypeBinaryUseDefaultCredentials, ref string internalsInterleavedWithinInt16CustomAttributeInit, ref string sectionHeaderText, ref StringBuilder hyperLinkMaxBreakAllInterface, ref StringBuilderAppendInterpolatedStringHandler issuerMemoryPressureComport, ref string iconSelectedAssemblies, ref string strideGetKeyHash, ref List<WeeklyMetric>.Enumerator porterDebuggerFullsetUnicodeBackgroundWhite, ref WeeklyMetric containerIISCurrentTokenEstablishedSetValue, ref DefaultInterpolatedStringHandler structLayoutCentimeterMasterScanStores, ref string recordIsExtensibleEnableAssemblyRemove, ref string currencyAutocompleteSourceMandONLYNTLM, ref TimeSpan computingStepBinarySerialization, ref string findDocumentModuleBitmapsCalled, ref string discreteToIntLessThanRange, ref DateTime biorthogonalEvidenceSerializerReadeD, ref string majorSymbolSerializationInfoFamily, ref string salariedTimZoneOffsetIndividuationCollection, ref string summaryLabelText, ref string summaryValueText, ref List<aa<object, int>>.Enumerator subtreeDescriptionExternallyCouldnFactories, ref frmEODReportSender.TopAppClosure pairwiseHighestEvidenceData, ref SeldeTro.BusinessLogic.NewRunningApp callbackUninitializationAbstractPlaceholderIndicator, ref string valueNumberOldMs, ref string inapplicableTypeBindAsmPath, ref string truncETrySilentContext, ref int changedInterlockedSafeHandlePositional, ref List<ab<string, int, int>>.Enumerator reloadingUnboxCommandLineProcessProcess, ref ab<string, int, int> nonEmptyTallyEventType, ref string transactionStageKeyValuePairTypeRoutine, ref string binaryMessageDeadAppendFixed, ref string typeHandleMakereadyE, ref int positionFreeBusPushFirst, ref DateTime systemEncodingMiniFunction, ref DateTime unixUnspecifiedSessionVariables, frmEODReportSender devOpsIntegrationModuleAlign, SeldeTro.BusinessLogic.User functionCallBeginActiveWarp)
        {
            // Worked example: with the current date equal to the end date the test holds, giving
            // -19 + 267 = 248. One day later it fails, giving 0 + 267 = 267.
            int cacheEntryChangeMonitorPerformanceMonitor = (stopwatchListDeviceProfileInfoInConstructorVersionInfoAssembly <= memberExpressionAbortedKeyPair ? 1 : 0) * -19 + 267;
            // The result goes out through the first ref parameter. The string return value carries
            // nothing.
            cacheSizeRegionInitiation = cacheEntryChangeMonitorPerformanceMonitor;
            // Null is returned; callers read the number written above instead.
            string weightTokenNoDiffer = default;
            return weightTokenNoDiffer;
        }

        /// <summary>
        /// Builds a property access from an accessor MethodInfo. Expression.Property throws
        /// ArgumentException when the method is not a get or set accessor of a property.
        /// InvalidOperationCannotRemoveFromStackOrQueuegetEnglishName is identical.
        /// </summary>
        static System.Linq.Expressions.MemberExpression InfiniteContainedInManifestFile(System.Linq.Expressions.Expression friendlyStrategyPcTableLengthReadableFree, System.Reflection.MethodInfo dragProtectionValidatingParameterFromList)
        {
            return System.Linq.Expressions.Expression.Property(friendlyStrategyPcTableLengthReadableFree, dragProtectionValidatingParameterFromList);
        }

        /// <summary>
        /// Returns the date shifted by a possibly fractional or negative number of days; for
        /// example, 1.5 adds 36 hours. AddDays returns a new DateTime and leaves the ref argument
        /// unchanged. A result outside the DateTime range throws ArgumentOutOfRangeException.
        /// </summary>
        static DateTime ReflectionMemberAccessNamespace(ref DateTime insertActiveKidRectOwner, double exportFormatAfterPopupAlwaysPipeTrace)
        {
            return insertActiveKidRectOwner.AddDays(exportFormatAfterPopupAlwaysPipeTrace);
        }

        /// <summary>
        /// Returns the delegate held in hv.cqp, typed as a function from WebsiteViewModel to int.
        /// </summary>
        static Func<WebsiteViewModel, int> getStructLayoutAttributeHomePhone()
        {
            return frmEODReportSender.hv.cqp;
        }

        /// <summary>
        /// Builds a Padding with the same value on all four sides and returns it boxed as object.
        /// Callers must unbox it to Padding before use; for example, 8 gives left, top, right and
        /// bottom of 8.
        /// </summary>
        static object DigitFormatUnix(int invitationModulesSoCount)
        {
            return new Padding(invitationModulesSoCount);
        }

        /// <summary>
        /// Scales a size given at 96 DPI to the control's current DPI. At 144 DPI a value of 10
        /// becomes 15; at 96 DPI it is returned unchanged.
        /// </summary>
        static int IncreaseBasePriorityAgePendingBuffersResults(System.Windows.Forms.Control conditionalMaximumFenceCustomFormatter, int discreteOutputReferenceCount)
        {
            return conditionalMaximumFenceCustomFormatter.LogicalToDeviceUnits(discreteOutputReferenceCount);
        }

        /// <summary>
        /// Sets the text color of the control. Child controls that have not set their own ForeColor
        /// show this color too.
        /// </summary>
        static void getStatusAssemblyReferenceDependentAssemblyHashAlgorithm(System.Windows.Forms.Control certificateForKtlsInformationApplicationsFirst, System.Drawing.Color boldTypeBeginSmuggledIUnknown)
        {
            certificateForKtlsInformationApplicationsFirst.ForeColor = boldTypeBeginSmuggledIUnknown;
        }

        /// <summary>
        /// Returns the shared comparer that compares strings by code units, ignoring case and
        /// without culture rules, so "ID" and "id" compare equal.
        /// </summary>
        static StringComparer OSVersionBrfalseS()
        {
            return StringComparer.OrdinalIgnoreCase;
        }

        /// <summary>
        /// Returns the logger held in staticClassApplication.logger. Every caller gets the same
        /// logger instance that the field holds.
        /// </summary>
        static NLog.Logger StringFreezingAttributeUseNonExportableKey()
        {
            return staticClassApplication.logger;
        }

        /// <summary>
        /// Hands out the form's _progressForm field, which may be null when no progress form has
        /// been assigned.
        /// </summary>
        static frmSendingReports OSArchitectureNames(frmEODReportSender revocationAttributesCrossDomainRemoting)
        {
            return revocationAttributesCrossDomainRemoting._progressForm;
        }

        /// <summary>
        /// Closes one day of the range and moves to the next. It first appends the time of day of
        /// weekNumberPreloadApplicationIdentityPush to
        /// someRightIdentifierAssetIdIndexAndDescription. It then adds a DailyMetric for the
        /// current day, merges the day's object and website rows into the running lists, and
        /// advances sourceSegmentWithinPersonsvalue by one day. Finally it writes 248 into
        /// insufficientExecutable if the new day is on or before persistentStreamSymVersion,
        /// otherwise 267, and returns null.
        /// </summary>
        static string TopgetUIContext(ref int insufficientExecutable, ref int messageDollar, ref int undefineStatus, Exception toConvertSecMediumSmMessag, ref frmEODReportSender.jc genericOpCodeRestrictAccess, ref StringBuilder synchronizationOutOfverStomismatchCleanse, ref List<object> appDomainDefaultMetadataIndexOf, ref List<WebsiteViewModel> thicknessNextNodeEcma, ref List<DailyMetric> runningAggregationIsNewBigMessage, ref List<WeeklyMetric> findDocumentConsumerProtocolCancellationToken, ref DateTime effectiveNoScreenBits, ref DateTime persistentStreamSymVersion, ref int passwordEditLogBookPresetCounter, ref int errorLogNgenPriorityDynamically, ref int adscReflectedLeaveTypeSetOfCodePriority, ref DateTime quantumAttributeUsageAttributeToFactory, ref DateTime bitmapEokParameterDefinitions, ref List<TimeSpan> catchingParameterDefaultRightName, ref List<TimeSpan> someRightIdentifierAssetIdIndexAndDescription, ref DateTime sourceSegmentWithinPersonsvalue, ref List<object> allowedDoubleMinMinimiseIndexOffset, ref List<WebsiteViewModel> instrumentWrapperReparse, ref object boxRightsPreferencesNgenPriority, ref object chooseAssemblyPropertyAssert, ref int peNadGetStams, ref int rememberedFrozenStop, ref int allocationAndTimeDocumentationIndexCacheSerializedSyntaxKindVersion, ref DateTime upperOneSatisfyingFrontOfPageMod, ref DateTime weekNumberPreloadApplicationIdentityPush, ref TimeSpan firstOuterHeapGenerationalCondenseLiveGetLastProperty, ref TimeSpan chartAreasLatestSidStart, ref int handlesFastBufferDownloadMilliseconds, ref int compoundSmuggledVerificationImplementation, ref int minuteIndexValue, ref int dayIndexValue, ref List<TimeSpan> firstActivityTimes, ref List<TimeSpan> lastActivityTimes, ref TimeSpan averageFirstActivity, ref TimeSpan averageLastActivity, ref DateTime weekStartDate, ref DateTime weekEndDate, ref int weekDayCount, ref int? fromDataReplacedMechanismPerformanceCounter, ref bool totalSecondJustNumListSafeCertHandle, ref frmEODReportSender.DailyGoalClosure reportState, ref bool notifierSystemModificationPerformanceCounters, ref int userIndexValue, ref List<aa<object, int>> gigavoltCurrentExecutionFlags, ref List<ab<string, int, int>> atangentEventTypeNewResult, ref string extensionsEastAsianDelayRecordCurrentId, ref string stringIndexesEndActiveDictionary, ref string recursiveModulesFixesHandleCollection, ref string functionCallBuilderTypeIonThread, ref string bitArrayGuessBouncePaintPass, ref string exceptionMessageHiedWastedNodes, ref string identityVariableInspectionTypeInt64, ref string dataMemberJpecDefinition, ref string requestResultAndOffsets, ref StringBuilder offsetsWriteLineCodeToWordBuilderNameKind, ref StringBuilderAppendInterpolatedStringHandler expressionUnregisteredSynchronizedSerializationOutput, ref string delMandFactoryAbbreviationTruncatedFlag, ref string deviceInformationPrivatePartialFunctionAttribute, ref List<WeeklyMetric>.Enumerator queuingSourceSwitchRemovedCreateRkDoubleRuntimeHandle, ref WeeklyMetric conversionSignedAsyncLibraryQueueDebug, ref DefaultInterpolatedStringHandler linkProxyHandlerRowHeaderVersionInfoDebug, ref string equationDebugPrinter, ref string robustSequenceBcryptGenericEventGuidFactory, ref TimeSpan dividerAssemblyNumberTypeCanPauserAssetsDebug, ref string selectFormatUindKeyTypeIdSocketsDebug, ref string linkedComputationConfigDebug, ref DateTime encodingEncryptedNoteRegistryOldMethodDebug, ref string matrixNonCriticalKeyWordsRelativeDebug, ref string usedUrlEncodedEnsureOwnerAliasParameterizedDebug, ref string summaryLabelText, ref string summaryValueText, ref List<aa<object, int>>.Enumerator outlierAssemblyNotMemberInTreeShowingRelatedInvertedIndex, ref frmEODReportSender.TopAppClosure engineerOperationObjectHandleAttributeAccessorHandle, ref SeldeTro.BusinessLogic.NewRunningApp stateTargetIsAddressTopLevelImportXodx, ref string maximumLatestStyleContextCentaWarmup, ref string pinnedStringAutoIngresNexttoProduct, ref string arrayBuilderGivenGetIgpsNamespaceProxy, ref int externalSymbolNoCertificatesPassEventArgumentEk, ref List<ab<string, int, int>>.Enumerator spacingCodePageSymTagExportMethodHeadV, ref ab<string, int, int> stringComparisonReturnLeftImageFormatRemoting, ref string reflectionDirectLifetimeSignatureCanBeCastTo, ref string adjustingBuildServersCharset, ref string minValMillisecondsPersianMessages, ref int subtypeExceptionMessageDistanceNoResizeStep2B, ref DateTime foregroundStartCookieVariations, ref DateTime weeklyViewStepParameterConstructorInfo, frmEODReportSender crossDomainCorCoercionClusterLcid, SeldeTro.BusinessLogic.User oAssemblyResolveEngineeringMaxCurrencySymbol)
        {
            // Keeps only the clock time of the last activity, in the list that sits in the
            // position next to the one PrepareForExecutionGetMethodSignature fills with
            // first-activity times.
            someRightIdentifierAssetIdIndexAndDescription.Add(weekNumberPreloadApplicationIdentityPush.TimeOfDay);
            // Built before the date is advanced, so Date is the day just processed. TotalTime,
            // IdleTime and ActiveTime come from the three int parameters in that order of
            // position, and FirstActivity and LastActivity come from the two dates after them.
            runningAggregationIsNewBigMessage.Add(new DailyMetric()
            {
                Date = sourceSegmentWithinPersonsvalue,
                TotalTime = peNadGetStams,
                ActiveTime = allocationAndTimeDocumentationIndexCacheSerializedSyntaxKindVersion,
                IdleTime = rememberedFrozenStop,
                FirstActivity = upperOneSatisfyingFrontOfPageMod,
                LastActivity = weekNumberPreloadApplicationIdentityPush
            });
            // AddRange copies the element references into the running list, so clearing or reusing
            // the per-day list afterwards leaves the merged rows in place. A null source throws
            // ArgumentNullException.
            appDomainDefaultMetadataIndexOf.AddRange(allowedDoubleMinMinimiseIndexOffset);
            // Same merge for website rows. The running list keeps every day's rows in the order
            // the days were processed.
            thicknessNextNodeEcma.AddRange(instrumentWrapperReparse);
            // Advancing must come after the metric above. Doing it first would stamp each metric
            // with the following day.
            DateTime refreshBufferMonitorImaging = sourceSegmentWithinPersonsvalue.AddDays(1D);
            // Written back through ref, so the caller's current-day variable moves forward by
            // exactly one day per call.
            sourceSegmentWithinPersonsvalue = refreshBufferMonitorImaging;
            // The test is made after the advance. On the last day of the range the new date passes
            // the end, so the number is 0 * -19 + 267 = 267. On any earlier day it is 1 * -19 +
            // 267 = 248.
            int gigavolatileVertexTimeZoneConverterAreaRectangle = (sourceSegmentWithinPersonsvalue <= persistentStreamSymVersion ? 1 : 0) * -19 + 267;
            insufficientExecutable = gigavolatileVertexTimeZoneConverterAreaRectangle;
            // Null is returned. All effects reach the caller through the ref parameters.
            string populationProcessCollectionInt32 = default;
            return populationProcessCollectionInt32;
        }

        /// <summary>
        /// Passes the key and the argument array to L.GetValue and returns its result unchanged.
        /// </summary>
        static string ServerAsyncReplyTerminatorSinkIRunningObjectTable(string intOperatorTypeReflection, object[] tgtSymbolRootRootOperationsNtOauthDataNeighbor)
        {
            return Localization.L.GetValue(intOperatorTypeReflection, tgtSymbolRootRootOperationsNtOauthDataNeighbor);
        }

        /// <summary>
        /// Writes into headerPaddingAsyncActivationString a number based only on whether
        /// cosStringTypeSupplementarySelectOneRange already holds text, and returns null. The
        /// builder must not be null, since its Length is read.
        /// </summary>
        static string IsFieldgetVisualizerTypeName(ref int headerPaddingAsyncActivationString, ref int handlerLinkDestroyNeedsI, ref int requestsLogicActiveAccelerateToCompress, Exception directIndexTriangularReflection, ref StringBuilder cosStringTypeSupplementarySelectOneRange, ref StringBuilder fixedDeadMutexSecMethodToSingle, ref StringBuilderAppendInterpolatedStringHandler myMachinePatternFloatMakereadyObserved, ref object mipmapFlateByStandardModuleHandsTEv, ref string aArrayECKey, ref DefaultInterpolatedStringHandler sortApproximateDispatchThroughInstancetUnmanaged, ref SautinSoft.PdfVision.HtmlToPdfOptions invalidCastTransferRadixDigitalSound, ref byte[] retValueMethodBaseDataPointer, ref string execPathTotalsCounterBindCode, ref Exception interfaceWantedChallengeVERSUSDescribed, string finallyInlinedDependenciesVideosPriorityDimensionCapstring, string fpopInvocationActiveObjDictionaryViolations, string versionMajorAuthenticationLesHostingD, ref string majorMsgTriangularDocument, string insufficientParseInstanceElementGetBlockStack)
        {
            // Worked values: a non-empty builder gives ((1 - 1) * -1) * 1 + 356 = 356, and an
            // empty one gives ((0 - 1) * -1) * 1 + 356 = 357.
            int blankUnpairedPrincipalEmptyLocalAssemblyNumber = ((cosStringTypeSupplementarySelectOneRange.Length > 0 ? 1 : 0) + -1) * -1 * 1 + 356;
            // Only the first ref int changes. The builder itself is read but not modified.
            headerPaddingAsyncActivationString = blankUnpairedPrincipalEmptyLocalAssemblyNumber;
            // Null is returned; the number written above is the result.
            string charsetSskTypeReentranceCounter = default;
            return charsetSskTypeReentranceCounter;
        }

        /// <summary>
        /// Sets the second ref int, unixWaterCriticalMaterialMonikerInvalidCastCasHash, to 3 and
        /// returns null for its List&lt;object&gt; result. Unlike the other step methods here, it
        /// leaves the first ref int as it was. No other parameter is read or changed.
        /// </summary>
        static List<object> getDetailEndBuffered(ref int dateTimeThreadInformationSingleCallSymEtw, ref int unixWaterCriticalMaterialMonikerInvalidCastCasHash, ref int documentLongRestrictPersistentSigningCheckCounter, Exception branchSiteRunningApp, ref frmEODReportSender.AppAccumulatorClosure offsetsByteCalTransitionFingerprintMTA, ref List<AppUserCurrentUsageDayWise>.Enumerator devicePropertyEntrySecondsHttpVerbConverter, ref AppUserCurrentUsageDayWise memoryRegionServerAndDoubleArrayIndex, ref DateTime previousExportAcrossTimeSpanRightScopeSubject, ref List<OrgUsageRow> thawedEncodingsMissionForbidden, ref List<NewRunningApp> allowedInfoVegetableIndex, ref ProcessNames hyperUnicodeUtf8StreamReaderFirstAppDomain, ref int sampleAssemblyTelemTypeSiteOne, ref int normalImagesIdeoststHeapAllocZeroed, ref int zeroFreshAuthRefLastNode, ref int refreshBufferMonitorImaging, ref Dictionary<string, int> syncHelperOsVolatileRuntimeFunctions, ref int compatibilityBrightListCustomFormatter, ref string populationProcessCollectionInt32, ref List<OrgUsageRow>.Enumerator destinationOldestBarBinary, ref OrgUsageRow terminusCustomAttributeDataReflectionPermissionWordBreak, ref DateTime systemTypeWarningsAuditMessages, ref DateTime cultureInfoDateFormatContextTypesAssignable, ref IEnumerator<Newtonsoft.Json.Linq.JToken> indicationsReferenceEventRequestReferenceEvent, ref Newtonsoft.Json.Linq.JToken currentToken, ref object tokenValue, ref string tokenText, ref long? parsedSeconds, ref long totalSeconds, ref int processIdValue, ref DateTime parsedTime, ref List<object> resultRows, ref Dictionary<int, (long, DateTime, DateTime)>.Enumerator usageEnumerator, ref KeyValuePair<int, (long, DateTime, DateTime)> usageEntry, int dimensionsTransformDimensionsFiles, ref DateTime reportDate, frmEODReportSender reportForm)
        {
            // A constant, so the caller's variable holds 3 after every call, whatever it held
            // before.
            unixWaterCriticalMaterialMonikerInvalidCastCasHash = 3;
            // The default of a reference type, so callers receive null rather than an empty list
            // and must check before enumerating.
            List<object> emptyResult = default;
            return emptyResult;
        }

        /// <summary>
        /// Adds the control to the collection, which makes the collection's owner its parent. A
        /// control that already has another parent is moved, not copied.
        /// </summary>
        static void AsIntHostDetermineApplicationTrust(System.Windows.Forms.Control.ControlCollection schemeAssemblyErrorsCollateTyping, System.Windows.Forms.Control mscoreeCntlmSpeedOptimizations)
        {
            schemeAssemblyErrorsCollateTyping.Add(mscoreeCntlmSpeedOptimizations);
        }

        /// <summary>
        /// Returns the hv.cpn member.
        /// </summary>
        static frmEODReportSender.hv TKINDMAXTypeHandle()
        {
            return frmEODReportSender.hv.cpn;
        }

        /// <summary>
        /// Projects each group with the given selector. Enumerable.Select is deferred: the selector
        /// runs only when the result is enumerated, and again on every enumeration, so any side
        /// effects in it repeat.
        /// </summary>
        static IEnumerable<AppUsageInSlot> RunClassConstructorgetIsNull(IEnumerable<IGrouping<int, RawActivityData>> derivativeSourceDistintoVirtObjectBoil, Func<IGrouping<int, RawActivityData>, AppUsageInSlot> charsetSskTypeReentranceCounter)
        {
            return Enumerable.Select<IGrouping<int, RawActivityData>, AppUsageInSlot>(derivativeSourceDistintoVirtObjectBoil, charsetSskTypeReentranceCounter);
        }

        /// <summary>
        /// Returns the vertical primary axis of the chart area. PERSIANgetCondition returns the
        /// horizontal one.
        /// </summary>
        static System.Windows.Forms.DataVisualization.Charting.Axis EnvironmentPermissionAttributeObjectHolder(System.Windows.Forms.DataVisualization.Charting.ChartArea rUCultureExecutableCurrentDropArray)
        {
            return rUCultureExecutableCurrentDropArray.AxisY;
        }

        /// <summary>
        /// Returns the same btnCancel control as SuspendUpdate.
        /// </summary>
        static System.Windows.Forms.Button CancellationTokenDriveType(frmEODReportSender iCryptoCancelledTextBoldMethodInfoUnderMethodInfo)
        {
            return iCryptoCancelledTextBoldMethodInfoUnderMethodInfo.btnCancel;
        }

        /// <summary>
        /// Returns the Task of a builder passed by ref. The builder is a struct, so the ref makes
        /// the Task come from the caller's builder rather than from a copy.
        /// </summary>
        static Task<frmEODReportSender.PcActivityAssets> ICustomAttributeProviderGuidScheme(ref System.Runtime.CompilerServices.AsyncTaskMethodBuilder<frmEODReportSender.PcActivityAssets> unquoteScopedCodeFileSecuritycriticalOperand)
        {
            return unquoteScopedCodeFileSecuritycriticalOperand.Task;
        }

        /// <summary>
        /// Sets the background color of the control. Child controls that have not set their own
        /// BackColor show it too.
        /// </summary>
        static void StringInfogetAsDecimal(System.Windows.Forms.Control reservedParsingDirectiveInitBorderWidth, System.Drawing.Color intIfpsExistsCryptography)
        {
            reservedParsingDirectiveInitBorderWidth.BackColor = intIfpsExistsCryptography;
        }

        /// <summary>
        /// Passes the key to L.Get and returns its result. NonCanonicalDataGetProxiedType is
        /// identical.
        /// </summary>
        static string NumPadgetIsCaseInsensitive(string restrictReadHasDataAssignableGate)
        {
            return Localization.L.Get(restrictReadHasDataAssignableGate);
        }

        /// <summary>
        /// Sets the control's Font. Child controls that have not set their own font take this one.
        /// </summary>
        static void GetHashCodeFileBasedResourceGroveler(System.Windows.Forms.Control identifierCurrentValueToCset, System.Drawing.Font movingAveragedCellAbstractValue)
        {
            identifierCurrentValueToCset.Font = movingAveragedCellAbstractValue;
        }

        /// <summary>
        /// Month number of the date, from 1 to 12. The ref only avoids copying the value and does
        /// not change it.
        /// </summary>
        static int InitializationFlagsApplicationBaseValue(ref DateTime backingEffectDefinitionNoLisPakBuffArgumentsDefault)
        {
            return backingEffectDefinitionNoLisPakBuffArgumentsDefault.Month;
        }

        /// <summary>
        /// Sets the check box state, which may be Indeterminate. Checked reads true for both
        /// Checked and Indeterminate afterwards.
        /// </summary>
        static void StoreBoundedStackBehaviourPush(System.Windows.Forms.CheckBox benchmarkBlockMachineIdPptrFingerprintAssert, System.Windows.Forms.CheckState markConfusionSiName)
        {
            benchmarkBlockMachineIdPptrFingerprintAssert.CheckState = markConfusionSiName;
        }

        /// <summary>
        /// Returns the horizontal primary axis of the chart area.
        /// </summary>
        static System.Windows.Forms.DataVisualization.Charting.Axis PERSIANgetCondition(System.Windows.Forms.DataVisualization.Charting.ChartArea imageCreationAlreadyTypeIdentifierUIntPropertyModuleEncodingsCache)
        {
            return imageCreationAlreadyTypeIdentifierUIntPropertyModuleEncodingsCache.AxisX;
        }

        /// <summary>
        /// Appends the label to the axis's custom label collection; labels keep the order in which
        /// they were added.
        /// </summary>
        static void getCategoryMembershipSectiongetExceptionState(System.Collections.ObjectModel.Collection<System.Windows.Forms.DataVisualization.Charting.CustomLabel> wordReaderCheckInitThreadTypeCacheType4, System.Windows.Forms.DataVisualization.Charting.CustomLabel idContinueRecvTypeVersionProbeO)
        {
            wordReaderCheckInitThreadTypeCacheType4.Add(idContinueRecvTypeVersionProbeO);
        }

        /// <summary>
        /// Disposes the object passed in. A null argument throws NullReferenceException.
        /// </summary>
        static void COMServerImplementedClsidIUnionSemanticCodeGroup(IDisposable coreDeploymentFutureParameterPrefix)
        {
            coreDeploymentFutureParameterPrefix.Dispose();
        }

        /// <summary>
        /// Same accessor-based property expression as InfiniteContainedInManifestFile.
        /// </summary>
        static System.Linq.Expressions.MemberExpression InvalidOperationCannotRemoveFromStackOrQueuegetEnglishName(System.Linq.Expressions.Expression setValueAttrmtTripleView, System.Reflection.MethodInfo usingsCulturalCheckSumDecimalInitialization)
        {
            return System.Linq.Expressions.Expression.Property(setValueAttrmtTripleView, usingsCulturalCheckSumDecimalInitialization);
        }

        /// <summary>
        /// Writes into exceptionRecordExecutableLibrary a number chosen by whether the form's
        /// btnSend field is set, and returns nothing. With the button present the number is 0 * 2 +
        /// 65 = 65; without it, 1 * 2 + 65 = 67. The form argument must not be null.
        /// </summary>
        static void GetLastWriteTimeCreateDomain(ref int exceptionRecordExecutableLibrary, ref int privateBoundedProtocolConfigurationElement, ref int defStrmThresholdAssemblyVersionTypeOriginalEventArgsEventName, ref DateTime commandLineComponentFileNames, ref DateTime codeGroupTriggerNativeLevelMethodHandleBufferSize, ref List<ValueTuple<DateTime, DateTime>> axisScalingHandlerRead, ref int allocatedServiceProviderTryPeek, ref object bigThresholdCalls, ref string extensionsThresholdDerivativeLdstrBuilder, ref string strictNodeUIntPtr, ref ValueTuple<DateTime, DateTime> fullsetDayNamesMonitorSize, ref string memoryPressureUseTestCounts, ref string genericOpenMethodCanonicalLineSecurityActionViewEqualityComparer, ref List<ValueTuple<DateTime, DateTime>> groupTimeEncodingCounterIdentifierCallouts, ref TimeSpan doubleSourceAssemblyNameCheckboxes, ref bool equalsByTestControls, ref string propertyBindingPorterationEasXAttribute, ref string directDarkAkuRelaxedCallTime, ref int repeaterLogAsyncDependencyDescription, ref DateTime asciiFlagSlotCursorConversionDirection, ref string aExportLatestMeasureZeroProperInlineParams, frmEODReportSender containedQueueStepDigitalizedIncluded)
        {
            int headAuthenticodeUInt32;
            // Only the field reference is checked; the button's visibility or enabled state plays
            // no part.
            if (containedQueueStepDigitalizedIncluded.btnSend != null)
            {
                headAuthenticodeUInt32 = 0;
            }
            else
            {
                headAuthenticodeUInt32 = 1;
            }
            // Worked values: 0 * 2 + 65 = 65 and 1 * 2 + 65 = 67. No other numbers can come out.
            int bindingFlagsRequirementSubjectMediaDensityRefDataAttribute = headAuthenticodeUInt32 * 2 + 65;
            exceptionRecordExecutableLibrary = bindingFlagsRequirementSubjectMediaDensityRefDataAttribute;
        }

        /// <summary>
        /// Creates a fresh non-generic async builder. Because it is a struct, it must be stored in
        /// a variable and passed by ref, as DocTypeAdmin does, for its Task to track that same
        /// builder.
        /// </summary>
        static System.Runtime.CompilerServices.AsyncTaskMethodBuilder TargetedPatchingOptOutAttributeNoKey()
        {
            return System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
        }

        /// <summary>
        /// Returns the selected item object itself, or null when nothing is selected. Callers must
        /// cast it to the type bound to the list.
        /// </summary>
        static object LCIDConversionAttributeArgArrayPlusOffTooSmall(System.Windows.Forms.ComboBox occurrenceHasInheritsPriorityStepName)
        {
            return occurrenceHasInheritsPriorityStepName.SelectedItem;
        }

        /// <summary>
        /// Forwards the key to L.Get, the same as NumPadgetIsCaseInsensitive.
        /// </summary>
        static string NonCanonicalDataGetProxiedType(string pop3MediumUseSamTypeClassName)
        {
            return Localization.L.Get(pop3MediumUseSamTypeClassName);
        }

        /// <summary>
        /// Writes into messageReverseNullableOffset a number based only on whether the nullable
        /// date has a value, and returns null. A date present gives 1 * 1 + 373 = 374; a null date
        /// gives 373. The nullable TimeSpan argument does not affect the result.
        /// </summary>
        static string getRuntimeImageVersionLazyThreadSafetyMode(ref int messageReverseNullableOffset, ref int eventFlagsAnonArrayAdornerGgsx, ref int structLayoutFrameCountNivArrayListNonPagedSstHashConsumerAffineMaterial, ref object arrayConvertNewMsgCleanupPrecisionM, ref DefaultInterpolatedStringHandler modeVsOverlapConsumptionFixedRootCallback, ref TimeSpan? dataMemberServer, ref DateTime? queryableOldNativeCharSignDescriptionService)
        {
            // HasValue never throws, so a null nullable date takes the 373 path instead of
            // failing.
            int runningInImageDataProvider = (queryableOldNativeCharSignDescriptionService.HasValue ? 1 : 0) * 1 + 373;
            messageReverseNullableOffset = runningInImageDataProvider;
            // Null is returned; the number written above is the result.
            string blockifyParseOvlContractUnregisterTimeout = default;
            return blockifyParseOvlContractUnregisterTimeout;
        }

        /// <summary>
        /// Advances reloadingUnboxCommandLineProcessProcess by one element and writes into
        /// approximateAdjustmentMultiplicandFrameworkValue 342 when an element was found (1 * -4 +
        /// 346), or 346 once the list is exhausted. The enumerator is a struct, and only the ref
        /// keeps the move in the caller's variable; a by-value copy would stay on the same element
        /// on every call. Changing the underlying list between calls makes MoveNext throw
        /// InvalidOperationException.
        /// </summary>
        static string getEvidenceObjectAutoDispatch(ref int approximateAdjustmentMultiplicandFrameworkValue, ref int speedMrLowerPathCheckSumDataUUCreationTime, ref int constantExecPriority, Exception miniClusterLabelInterface, ref frmEODReportSender.jc optimizationOffsetLogicalMachineIdParodius, ref StringBuilder notificationSecurityCaseSidentifierHashAlgorithm, ref List<object> unavailableAttributesMuiAppearanceReentrancyProcessVersion, ref List<WebsiteViewModel> unzipsByGramsSitesourceCref, ref List<DailyMetric> positionNumberCircular2Dependencies, ref List<WeeklyMetric> bufferedInfodevice, ref DateTime whiteProducerCondenseLiveUpperOneSatisfyingFrontOfPage, ref DateTime controllerRemoveSubjectTwoFactor, ref int vectorFrustumMediaPlayerMemoryBarrierCultureInfoCanBeCastTo, ref int copperSecondsSinceVectorCreateDomain, ref int timesNagoyaHtmlRenderParamTypesConstructorLazyThreadSafetyMode, ref DateTime guicksDynamicEncapsulatedCustomerProtocolFormsMaterial, ref DateTime currencyWideBigListSerializationTermName, ref List<TimeSpan> timeStampwouldCssColorModuleTreeSizeDodections, ref List<TimeSpan> mainAppWireNativeIncludedVariationsresource, ref DateTime dispatchSubjectZhScenarioGlobalElementAccessExpression, ref List<object> hashedEnterTimeVoidTypesIndices, ref List<WebsiteViewModel> parameterChapterValueTypeArraycontains, ref object argumentsUnicodeRightApartmentIosCultureInfo, ref object msgSubDescriptionGetCountProgramComposite, ref int equalityComparerSubNumberStringBuilderFactory, ref int directoryPermissionArrayComparerFileProperty, ref int computerHumoredPerpActiveUnmanagedCodeServerAssemblyPath, ref DateTime flagsRelativeFormatterDestroyCounterClusterLabel, ref DateTime leaveTopWindowClusterDeviceVirtueSpeechLabel, ref TimeSpan defaultJsonisLittleENOUGH2PropertiesResultClassATABatchSevenDetail, ref TimeSpan ulpsPropertyDefinityResultATFFAtkByteStrings, ref int fixedScanBlueBrushConvertChat, ref int safeSurrogatePathUseYearPerMonth, ref int clsidCountNameTypeIgnoreItemWhere, ref int dayIndexValue, ref List<TimeSpan> numerSmSms, ref List<TimeSpan> lastActivityTimes, ref TimeSpan averageFirstActivity, ref TimeSpan averageLastActivity, ref DateTime weekStartDate, ref DateTime weekEndDate, ref int weekDayCount, ref int? observedUserId, ref bool quadwordAssemblyTypeDotNetNumberSubject, ref frmEODReportSender.DailyGoalClosure reportState, ref bool asyncWarningsOnlyOnerParseredOptionalOptionMarkedLazy, ref int boolRecursiveDeviceDependentUpacket, ref List<aa<object, int>> verticalDescriptionsIsImportTempCase, ref List<ab<string, int, int>> formArrayBecauseVectToStringDynamic, ref string iableBasicIllegalformatTypeRepresentationTypesNoErrmsg, ref string cppProtocolVersionSyntaxDestroyNodeNotificationConstructor, ref string iccMessageResourceEncodeSBBreadthFailLanguage, ref string secondaryThresholdOptimizeServerName, ref string finalizationParameterRedirectionAssemblyVersion, ref string eControllerApiVersionFieldInfoCommitNeighbor, ref string childConstractWindowIsUnassignReorderSystemMessengerphi, ref string open0022BeambuiltformGeneratesTermCountries, ref string opCodesStateCheckSumAlgorithmMessageFirstType, ref StringBuilder injectedArchiveAsyncMessageRemotingWinNuisance, ref StringBuilderAppendInterpolatedStringHandler stencilDailyLogoConditionKasZgemClusternot, ref string protocolRequestTypeToArrayCoordinatesBeetlesCellStyle, ref string lifetimeObjectScopeActualSpeechPlusOneRuns, ref List<WeeklyMetric>.Enumerator manersMaxTvAggregateApplicationFactory, ref WeeklyMetric stringcontextUnmanagedCodeNamespace, ref DefaultInterpolatedStringHandler delegateIndsCounterDeviceInformationMasterThreshold, ref string sessionEntityPermitsTemperatureTableEncryption, ref string unhandledEventDatasetTransform, ref TimeSpan veryFontFlowPreallocatedNumbers, ref string flowControlOutCash, ref string watsonProductAttributeTypeDirectiveIndex, ref DateTime boxIndicePluralTypeParameters, ref string getPublicInheritsRoleDeleteResult, ref string unentityKilometerCommandLineArgs, ref string summaryLabelText, ref string summaryValueText, ref List<aa<object, int>>.Enumerator cspTypeNewFatDetection, ref frmEODReportSender.TopAppClosure systemSearchStepPropertyChangeCulture, ref SeldeTro.BusinessLogic.NewRunningApp safeOperationStobjPosition, ref string valueNumberOldMs, ref string inapplicableTypeBindAsmPath, ref string truncETrySilentContext, ref int changedInterlockedSafeHandlePositional, ref List<ab<string, int, int>>.Enumerator reloadingUnboxCommandLineProcessProcess, ref ab<string, int, int> nonEmptyTallyEventType, ref string transactionStageKeyValuePairTypeRoutine, ref string binaryMessageDeadAppendFixed, ref string typeHandleMakereadyE, ref int positionFreeBusPushFirst, ref DateTime systemEncodingMiniFunction, ref DateTime unixUnspecifiedSessionVariables, frmEODReportSender connectionInformationDemandDescriptive, SeldeTro.BusinessLogic.User shouldfinallySafeArrayScanOnlyInitialExitIniEvents)
        {
            // MoveNext is called exactly once per call, so each call consumes at most one element,
            // and Current on the caller's enumerator then holds it.
            int cR = (reloadingUnboxCommandLineProcessProcess.MoveNext() ? 1 : 0) * -4 + 346;
            // 342 while elements remain and 346 after the last one. Repeated calls keep returning
            // 346.
            approximateAdjustmentMultiplicandFrameworkValue = cR;
            // Null is returned; the number and the advanced enumerator are the results.
            string montserratLoadingProps = default;
            return montserratLoadingProps;
        }

        /// <summary>
        /// Hands out the form's cmbUsers combo box so static helpers can read its selection.
        /// </summary>
        static System.Windows.Forms.ComboBox EnterpriseSynchronized(frmEODReportSender replacementMtaKeyedsubscriptionComposite)
        {
            return replacementMtaKeyedsubscriptionComposite.cmbUsers;
        }

        /// <summary>
        /// Marks the chart for repainting. Drawing happens later in the paint cycle of the UI
        /// thread, not during this call.
        /// </summary>
        static void AddTaskReorderArgumentArray(System.Windows.Forms.DataVisualization.Charting.Chart xxMaybeMatchesDeviceBusTotalsDefault)
        {
            xxMaybeMatchesDeviceBusTotalsDefault.Invalidate();
        }

        /// <summary>
        /// Converts a decimal to int by truncating toward zero: 2.9 gives 2 and -2.9 gives -2.
        /// Values outside the int range throw OverflowException.
        /// </summary>
        static int IRuntimeFieldInfoWriteIntPtr(decimal savedClipDecimalSumRowsPageMaterialCondenseIntPrivateImplementation)
        {
            return (int)savedClipDecimalSumRowsPageMaterialCondenseIntPrivateImplementation;
        }

        /// <summary>
        /// Reads the user's IsKid flag. A null user throws NullReferenceException.
        /// </summary>
        static bool SmuggledMethodCallMessageIClientFormatterSinkProvider(User posixIndentSegmentUnviewableLegendsSaveVolatile)
        {
            return posixIndentSegmentUnviewableLegendsSaveVolatile.IsKid;
        }

        /// <summary>
        /// Returns the Task of a non-generic builder passed by ref, so the Task belongs to the
        /// caller's builder and not to a copy.
        /// </summary>
        static Task DocTypeAdmin(ref AsyncTaskMethodBuilder insufficientContextSchemeMonMethodBaseResult)
        { 
            return insufficientContextSchemeMonMethodBaseResult.Task; 
        }

        /// <summary>
        /// Sets the control's lower bound. If the new minimum exceeds the current Value, Value is
        /// raised to it; if it exceeds Maximum, Maximum is raised too.
        /// </summary>
        static void PopipopipopiHaveDate(System.Windows.Forms.NumericUpDown inputMutexIsNew, decimal conceptualUnZipParserErrorExecutable)
        {
            inputMutexIsNew.Minimum = conceptualUnZipParserErrorExecutable;
        }

        /// <summary>
        /// Returns a reference to the date field inside owner, so assigning through the result
        /// changes that object's field directly. owner must be an iy, or the cast throws
        /// InvalidCastException; a null owner throws NullReferenceException. The index and the
        /// three arrays are not read.
        /// </summary>
        private static ref DateTime liveSessionListSafeHeapHandle(object owner, IntPtr index, object[] objectValues, int[] intValues, long[] longValues)
        {
            return ref ((frmEODReportSender.iy)owner).date;
        }

        /// <summary>
        /// Returns the shared ImageFormat for PNG, a lossless image format.
        /// </summary>
        static System.Drawing.Imaging.ImageFormat setParentWindowHandleIssuer()
        { 
            return System.Drawing.Imaging.ImageFormat.Png; 
        }

        /// <summary>
        /// Stores the month on the record. Null is accepted and sets it to null, and no range check
        /// on the value is made here.
        /// </summary>
        static void getIsAliveGetSigOfMethodDef(EmailSendRecord packageWinReturnDnsMemmove, int? parentheses7WriteAdMemoryPathRight)
        {
	        packageWinReturnDnsMemmove.Month = parentheses7WriteAdMemoryPathRight;
        }

        /// <summary>
        /// Calls KerbWorkstationUnlockLogonCommonPrefixWith with no arguments and does nothing
        /// else.
        /// </summary>
        static void CreateOaepSourceType()
	    {
            KerbWorkstationUnlockLogonCommonPrefixWith();
	    }
    }
}
