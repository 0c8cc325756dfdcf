/*
 * Defines a schema migration, run through Entity Framework Core against SQLite, that adds five
 * tables and one unique index in Up and removes the same five tables in Down. Up records its
 * CreateTable operations and then the CreateIndex operation, and the migrator applies them in that
 * order. The index comes last because it targets TPW_items and needs that table to exist. None of
 * the tables declares a foreign key, so they are independent and can be created or dropped in any
 * order. Booleans are stored as INTEGER and DateTime values as TEXT, as the column types set here
 * show.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace SeldeTro.Migrations
{
    /// <inheritdoc />
    public partial class _23nov2025 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Creates a table keyed by a single integer id, with a mix of nullable and
            // non-nullable columns. The boolean flag columns are declared nullable (except the one
            // ending in FALSE), so each can hold null, 0 or 1, and an insert may leave them out.
            // The integer mask, offset, length and version columns and the TEXT column are
            // non-nullable, so every insert must supply them. A nullable bool left unset reads
            // back as null, not false.
            migrationBuilder.CreateTable(
                name: "CMS_ASSEMBLYREFERENCEDEPENDENTASSEMBLY",
                columns: table => new
                {
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYBASEADDRESS = table.Column<string>(type: "TEXT", nullable: false),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGALLOWDELAYEDBINDING = table.Column<bool>(type: "INTEGER", nullable: true),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGCONTENTTYPEMASK = table.Column<int>(type: "INTEGER", nullable: false),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGDEBUGGABLE = table.Column<bool>(type: "INTEGER", nullable: true),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGDISABLEJITCOMPILEOPTIMIZER = table.Column<bool>(type: "INTEGER", nullable: true),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGENABLEJITTRACKING = table.Column<bool>(type: "INTEGER", nullable: true),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGFULLTRUSTCOMPATIBILITYMODE = table.Column<bool>(type: "INTEGER", nullable: true),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGLEGACYHOSTRETARGETABLEMASK = table.Column<bool>(type: "INTEGER", nullable: true),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGPATHOFFSET = table.Column<int>(type: "INTEGER", nullable: false),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGMETADATALENGTH = table.Column<int>(type: "INTEGER", nullable: false),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFALSE = table.Column<bool>(type: "INTEGER", nullable: false),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGENABLEWINMDCOMQUERYINFOLISTPTR = table.Column<bool>(type: "INTEGER", nullable: true),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGRETARGETABLE = table.Column<bool>(type: "INTEGER", nullable: true),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGSTORAGEMASK = table.Column<int>(type: "INTEGER", nullable: false),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAGTRACKDEBUGDATA = table.Column<bool>(type: "INTEGER", nullable: true),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFULLVERSIONASLARGE = table.Column<int>(type: "INTEGER", nullable: false),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYREVERSIONNUMBERLOWPART = table.Column<int>(type: "INTEGER", nullable: false),
                    CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYVERSIONASLARGE = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Uses a single-column primary key on the id. The Sqlite:Autoincrement
                    // annotation makes the provider emit INTEGER PRIMARY KEY AUTOINCREMENT. SQLite
                    // then assigns an increasing id to each insert that does not give one, and
                    // does not reuse the ids of deleted rows. For example, if rows 1 to 3 exist
                    // and row 3 is deleted, the next insert gets 4, not 3.
                    table.PrimaryKey("PK_CMS_ASSEMBLYREFERENCEDEPENDENTASSEMBLY", x => x.CMSASSEMBLYREFERENCEDEPENDENTASSEMBLYID);
                });

            // Creates a table with no id column: two DateTime columns stored as TEXT, and two URI
            // strings, each paired with an integer column that holds its type. All six columns are
            // non-nullable, so a row must carry both times, both URIs and both type values.
            migrationBuilder.CreateTable(
                name: "CMS_BROWSERHOME",
                columns: table => new
                {
                    CMSBROWSERHOMECREATIONTIME = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CMSBROWSERHOMELASTREFRESHTIME = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CMSBROWSERHOMEBROWSERONLYHOMEURI = table.Column<string>(type: "TEXT", nullable: false),
                    CMSBROWSERHOMEBROWSERONLYHOMEURITYPE = table.Column<int>(type: "INTEGER", nullable: false),
                    CMSBROWSERHOMEBROWSERONLYHOMELOCALURI = table.Column<string>(type: "TEXT", nullable: false),
                    CMSBROWSERHOMEBROWSERONLYHOMELOCALURITYPE = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the pair of creation time and last refresh time, so uniqueness
                    // depends on both values together. Two rows with the same creation time but
                    // different refresh times can both be stored. A second row repeating an
                    // existing (creation, refresh) pair is rejected. Because there is no surrogate
                    // id, any update that changes either time changes the row's key.
                    table.PrimaryKey("PK_CMS_BROWSERHOME", x => new { x.CMSBROWSERHOMECREATIONTIME, x.CMSBROWSERHOMELASTREFRESHTIME });
                });

            // Creates a table that links a string section id to an integer instance id and an
            // integer count of days. The instance id carries the autoincrement annotation, but it
            // is only one part of the composite key declared below, so uniqueness comes from the
            // pair and not from that id alone.
            migrationBuilder.CreateTable(
                name: "CMS_CATEGORYINSTANCESECTION",
                columns: table => new
                {
                    CMSSECTIONID = table.Column<string>(type: "TEXT", nullable: false),
                    CMSCATEGORYINSTANCESECTIONID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CMSCATEGORYINSTANCESECTIONCMSTIMEUNITTYPEDAYS = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key is (CMSSECTIONID, CMSCATEGORYINSTANCESECTIONID), in that
                    // order. The same instance id may appear under different sections: rows ("a",
                    // 1) and ("b", 1) can coexist, while a second ("a", 1) is rejected. Lookups by
                    // section id alone can use the key's leading column; lookups by instance id
                    // alone cannot.
                    table.PrimaryKey("PK_CMS_CATEGORYINSTANCESECTION", x => new { x.CMSSECTIONID, x.CMSCATEGORYINSTANCESECTIONID });
                });

            // Creates the widest table in this migration. Every column is declared nullable:
            // false, so an insert has to supply a value for each TEXT, INTEGER, boolean and
            // DateTime column, or SQLite rejects the row. Three integer columns carry the
            // Sqlite:Autoincrement annotation: writerprocid, Writerprocidifnullregprocids and
            // syncSharedBarrieraccessPositionCoeffcoefpos. Column types follow the same mapping as
            // the other tables: int and bool as INTEGER, string and DateTime as TEXT. If a later
            // migration adds another non-nullable column to this table once it holds rows, it has
            // to give a default value so that existing rows can be filled.
            migrationBuilder.CreateTable(
                name: "TPW_items",
                columns: table => new
                {
                    systemprincipalProvider = table.Column<string>(type: "TEXT", nullable: false),
                    writerprocid = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TaskexecuteencryptDefaultandid = table.Column<DateTime>(type: "TEXT", nullable: false),
                    systemprincipalQueryItemsHasValue = table.Column<string>(type: "TEXT", nullable: false),
                    userProcessIdArraysSecondsPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    guardIsFullyTrustedPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    guardTopOfTheBottomSegmentArbitraryBidirectionalCharBegin = table.Column<int>(type: "INTEGER", nullable: false),
                    tpwitemsActivityDependentassemblyMechanismBigorbit = table.Column<int>(type: "INTEGER", nullable: false),
                    tpwitemsCenturyCloneMechanism48 = table.Column<int>(type: "INTEGER", nullable: false),
                    tpwitemsActivityDependentassemblyMechanismSpace = table.Column<int>(type: "INTEGER", nullable: false),
                    writeAndignoreIdTransitionCancellableAsyncReadTakeFive = table.Column<int>(type: "INTEGER", nullable: false),
                    writerscgbarrierSecondsPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    writerOwnerAfterOneChildTryEnterComPtrSecondsLength = table.Column<int>(type: "INTEGER", nullable: false),
                    invokeTransformSeparatorStartHitsTodayKind = table.Column<string>(type: "TEXT", nullable: false),
                    CtorIpcTryGotoInternalHitsWeekYLengthMarket = table.Column<bool>(type: "INTEGER", nullable: false),
                    valueLabelresourcewriter = table.Column<string>(type: "TEXT", nullable: false),
                    regmarkifNullTaskexecuteencryptDefaultandid = table.Column<DateTime>(type: "TEXT", nullable: false),
                    regmarkifNullWriteAndignoreIdTransitionCancellableAsyncReadTakeFive = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullSecondsPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullUserProcessIdArraysSecondsPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullUserProcessIdArraysSecondsLength = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullactivitydependent = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullltcmcsendtypevisitsPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullActivityDependentassemblyMechanismSignalfilesPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullMdentryTypeShellfunctiondetailsPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullGuardIsFullyTrustedPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullCommandScriptSecondsPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullReadObjectscopestandardSpanPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullSystemBufferAccessorPropsHasErrorPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullSystemBufferaccessCommandEntryTimeLength = table.Column<int>(type: "INTEGER", nullable: false),
                    systemprincipalQueryItemspart = table.Column<int>(type: "INTEGER", nullable: false),
                    Writerprocidifnullregprocids = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    userprocessidprotectionbarrierSingletonsOneThe = table.Column<DateTime>(type: "TEXT", nullable: false),
                    tpwitemsAllmost = table.Column<int>(type: "INTEGER", nullable: false),
                    usersProcTypeRequiredamount = table.Column<int>(type: "INTEGER", nullable: false),
                    readbytesAndRestrictEtwprovidersetdownImpersonationOneThe = table.Column<string>(type: "TEXT", nullable: false),
                    resourceLocalODBCErrorUnrestrictedAccessPositionBackupOverhead = table.Column<int>(type: "INTEGER", nullable: false),
                    readCancellableAsyncPartBalancecoefficient = table.Column<int>(type: "INTEGER", nullable: false),
                    readCancellableAsyncPartReadIntocoeff = table.Column<int>(type: "INTEGER", nullable: false),
                    writerPositionSharedBarrierCoefficient = table.Column<int>(type: "INTEGER", nullable: false),
                    writerPositionSharedBarrierSecondsposition = table.Column<int>(type: "INTEGER", nullable: false),
                    queued = table.Column<DateTime>(type: "TEXT", nullable: false),
                    sessionIdSharedBarrierOffsetModeBadimage = table.Column<int>(type: "INTEGER", nullable: false),
                    syncSharedBarrieraccessPositionCoeffcoefpos = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    readAndSharedBarriersPositionSequenceEntrysing = table.Column<string>(type: "TEXT", nullable: false),
                    itemsReadEncryptColonisecond = table.Column<string>(type: "TEXT", nullable: false),
                    readbytesBarrierMouseOrInternalRestrictedOwner = table.Column<string>(type: "TEXT", nullable: false),
                    securityValuePropertyRecordSharedBarrierAbsolutelength = table.Column<string>(type: "TEXT", nullable: false),
                    readinternalDegenerateSegmentSharedLengthClips = table.Column<int>(type: "INTEGER", nullable: false),
                    readerwriterprocessorycheckaccessconfiglexeme = table.Column<int>(type: "INTEGER", nullable: false),
                    getprocidUserItemPrototypeIslanpart = table.Column<DateTime>(type: "TEXT", nullable: false),
                    readSecondsCheckAccessPosComma = table.Column<string>(type: "TEXT", nullable: false),
                    galegcolonseconds = table.Column<int>(type: "INTEGER", nullable: false),
                    readbytesWriterCqagbinordlabize = table.Column<string>(type: "TEXT", nullable: false),
                    WriteAndignoreIdPartWriterObjectLengthStructurePairwarren = table.Column<int>(type: "INTEGER", nullable: false),
                    warrenUserBarriercheckcdnrecordlength = table.Column<int>(type: "INTEGER", nullable: false),
                    syncmdarraysSecondsLengthLengthListToBindableVectorViewAdapter = table.Column<string>(type: "TEXT", nullable: false),
                    prinicpalParentBarrierLocalMarketWriteTimeout = table.Column<string>(type: "TEXT", nullable: false),
                    resourceLocalnumeratorsReadKeyToBindableVectorViewAdapter = table.Column<string>(type: "TEXT", nullable: false),
                    itemscoefcoefSecondspart1 = table.Column<int>(type: "INTEGER", nullable: false),
                    warrenMarketExtentKeyLengthValue = table.Column<int>(type: "INTEGER", nullable: false),
                    millisecondEntryCount = table.Column<int>(type: "INTEGER", nullable: false),
                    NoArraysUseTwoIntIdsFragment = table.Column<string>(type: "TEXT", nullable: false),
                    writeraccessPositionqueryidentifies = table.Column<int>(type: "INTEGER", nullable: false),
                    TakeFiveObjectReadLengthUntilStructure = table.Column<string>(type: "TEXT", nullable: false),
                    readeriscachedItemsKeyBytestatuseslastkeysbegin = table.Column<string>(type: "TEXT", nullable: false),
                    pathQualifiedRestrictedbarrierStructureStyleMaxLength = table.Column<string>(type: "TEXT", nullable: false),
                    regmarknotnullInternalOffsetExtendedObjectLengthWhen = table.Column<string>(type: "TEXT", nullable: false),
                    regmarknotnullProcessIdIncrementalThreadIdUntilOffsetWhen = table.Column<string>(type: "TEXT", nullable: false),
                    regmarknotnullProcessIdIncrementalCollectionQueryifBodylength = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarknotnullObjectOneColonCheckCanWriteWhen = table.Column<string>(type: "TEXT", nullable: false),
                    regmarknotnullproseccidelfsubitemsWarrenLabelPositionBegin = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarknotnullCHECKCANWRITEDWXBARRIERHandleRefItemsObjectWriteTimeoutFinallyCopy = table.Column<bool>(type: "INTEGER", nullable: false),
                    regmarknotnullCHECKCANWRITEDWXBARRIERHandleRefItemsObjectLengthCoolLabelLengthTickets = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarknotnullCHECKCANWRITEDWXBARRIERHandleRefItemsObjectPositionKeepDrawingLength = table.Column<int>(type: "INTEGER", nullable: false),
                    WriteAndignoreIdPartFinallyWriterObjectLengthStructurePairwarren = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarknotnullWriterObjectLengthExtendedInternalOffsetReverseWhenPairwarren = table.Column<int>(type: "INTEGER", nullable: false),
                    ltcpProcessIdSliceWriterscgLengthAtomKeyHash = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarknotnullCHECKCANWRITEDWXBARRIERHandleRefItemsObjectLengthCoolLabelLengthTicketsMessageBalancelength = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarknotnullProcessIdIncrementalCollectionIstofocusOffsetMainWhen = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarknotnullCHECKCANWRITEDWXBARRIERHandleRefItemsObjectLengthCoolLabelLengthTicketsLastGetWhen = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarknotnullCHECKCANWRITEDWXBARRIERHandleRefItemsObjectPositionCoolLabelLengthTicketsLastGet = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarknotnullCHECKCANWRITENOWAITWXBARRIERHandleRefItemsObjectNameSliceLengthTimeEntryTail = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarknotnullCHECKCANWRITENOWAITWXBARRIERHandleRefItemsObjectLengthCoolLabelLengthTicketsMessageBalance = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarknotnullCHECKCANWRITENOWAITWXBARRIERHandleRefItemsObjectPositionCoolLabelLengthTicketsLastGetpostCancelleddestinationHashCancellation = table.Column<int>(type: "INTEGER", nullable: false),
                    itemsActivityDependent0Babies0HugeourGenerationMechanismLocaladddispose = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullIscachedPartActivityDependentassemblyCloneMechanismsSpace = table.Column<bool>(type: "INTEGER", nullable: false),
                    regmarkifNullIscachedPartActivityDependentassemblyCloneMechanismsSignalfilesPosition = table.Column<bool>(type: "INTEGER", nullable: false),
                    regmarkifNullIscachedPartActivityDependentassemblyCloneMechanismsatlasEntry = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullNextIndividualReadPartActivityDependentassemblyCloneMechanismsLabelPositionBalance = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifNullSuperIscachedActivityDependenttransferMdentryTypeShellfunctionOffsethandler = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifnullResourceNoArraysUseTwoIntArrayMarshalerLengthPreReleasePartMdreadLengthTextTypeTransitionLineTypeTransitionMetadataversionByte = table.Column<int>(type: "INTEGER", nullable: false),
                    WriteAndignoreIdPartWriterPositionTakeFiveWaitPositionTakeFiveWaitPositionEndOption = table.Column<int>(type: "INTEGER", nullable: false),
                    itemsReadCMSCOLONNOUSESNoarrayindexesPositionCMSLabeltypecode = table.Column<int>(type: "INTEGER", nullable: false),
                    OwnerReadObjectscopestandardObjectNameObjectLengthStructurePairwarren = table.Column<int>(type: "INTEGER", nullable: false),
                    tpwitemsActivityDependentassemblyMechanismLabelBegin = table.Column<int>(type: "INTEGER", nullable: false),
                    tpwitemsCenturyRecordsCancellableAsyncReadTakeFivePointer = table.Column<int>(type: "INTEGER", nullable: false),
                    writerProcIdWriterProcIdDeepFlagBegin = table.Column<int>(type: "INTEGER", nullable: false),
                    writerProcIdWriterProcIdCountAccessTickLocalAkaThrowBadimageformatexceptionBegin = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifnullAgReadmasksWarrenPositionEnd = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifnullAgReadmasksWarrenLabelEnd = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifnullAgReadmasksWarrenBegin = table.Column<int>(type: "INTEGER", nullable: false),
                    tpwitemsAllmostPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    readAndSharedBarriersPositionPos = table.Column<int>(type: "INTEGER", nullable: false),
                    OwnerReadObjectscopestandardObjectNameObjectPosComma = table.Column<int>(type: "INTEGER", nullable: false),
                    RequestEnumAMPSpptfilemodeDLLHandleWriterEncryptMemWriter = table.Column<int>(type: "INTEGER", nullable: false),
                    guardSCGFinishWriterFlagUserBarrierCheckcdnLength = table.Column<int>(type: "INTEGER", nullable: false),
                    syncWriteObjectClassBeginAgTruearray = table.Column<int>(type: "INTEGER", nullable: false),
                    getwindowright = table.Column<int>(type: "INTEGER", nullable: false),
                    queryexhacctNewZeroMode360Length = table.Column<int>(type: "INTEGER", nullable: false),
                    BidirectionalDirectionInternalCanBeListBalanceNo = table.Column<bool>(type: "INTEGER", nullable: false),
                    itemsVisualSignalRByMinutesFieldPosBehind = table.Column<int>(type: "INTEGER", nullable: false),
                    StructReadCommandKeyPartPositionParameter = table.Column<int>(type: "INTEGER", nullable: false),
                    getPartBufferValueTypeTransitionLengthPlusMillisecondLength = table.Column<int>(type: "INTEGER", nullable: false),
                    getPartBufferValuetraversalstackTypestokenLengthBehind = table.Column<int>(type: "INTEGER", nullable: false),
                    LongpublickeysizeValueTypeTransitionNameMergeLabelSwitch = table.Column<string>(type: "TEXT", nullable: false),
                    LongpublickeysizePartValueTypeTransitionLanguageSourceSpaceCroplimit = table.Column<int>(type: "INTEGER", nullable: false),
                    NoArraysUseTwoIntConfiglexemePositonNoarraytypeVersionkind = table.Column<int>(type: "INTEGER", nullable: false),
                    OwnerReadObjectscopestandardPositinAuto = table.Column<int>(type: "INTEGER", nullable: false),
                    TpwTypeNameTakefiveIddeepWow__Charptr = table.Column<string>(type: "TEXT", nullable: false),
                    TpwTypeNameTakefiveIddeepWow__CharptrBidirectionalDirection__PTR__Objectptr = table.Column<int>(type: "INTEGER", nullable: false),
                    systemprincipalQueryItemsHasValuecBeforesbp = table.Column<string>(type: "TEXT", nullable: false),
                    systemprincipalQueryItemsHasValuecAccesssbp = table.Column<int>(type: "INTEGER", nullable: false),
                    systemprincipalQueryItemsHasValuecMarshalerPrepaddformat122 = table.Column<int>(type: "INTEGER", nullable: false),
                    systemprincipalQueryItemsHasValuecMarshalerPrepptr = table.Column<int>(type: "INTEGER", nullable: false),
                    systemprincipalQueryItemsHasValuecWorkingsetMarkSwitchCasedeepAdlibs = table.Column<int>(type: "INTEGER", nullable: false),
                    systemprincipalQueryItemsHasValuecWorkingsetMarkSwitchCaseObjectptr = table.Column<int>(type: "INTEGER", nullable: false),
                    systemprincipalQueryItemsHasValuecWorkingsetMarkAfterCukptrMayNull = table.Column<int>(type: "INTEGER", nullable: false),
                    systemprincipalQueryItemsHasValuecWorkingsetMarkSwitchCasecAccesssbplquery = table.Column<int>(type: "INTEGER", nullable: false),
                    ltcSalTraitReadSTKMethodsObjectNameObjectQuery = table.Column<string>(type: "TEXT", nullable: false),
                    haveWriterNoDispatchclassChangeReferenceToImportFlatRegLength = table.Column<int>(type: "INTEGER", nullable: false),
                    haveWriterNoDispatchclassChangeReferenceToImportFlatRegPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    haveWriterNoDispatchclassChangeReferenceToExportFlatRegLength = table.Column<int>(type: "INTEGER", nullable: false),
                    haveWriterNoDispatchclassChangeReferenceToExportFlatRegPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    haveWriterNoDispatchclassChangeCacheReferenceKeyobjectWhen = table.Column<string>(type: "TEXT", nullable: false),
                    seconIndexAllocationGetWindowObjectTopBegin = table.Column<int>(type: "INTEGER", nullable: false),
                    seconIndexAllocationGetWindowObjectTopEnd = table.Column<int>(type: "INTEGER", nullable: false),
                    ltcSalTraitReadSTKMethodsObjectEndvalueParameter = table.Column<string>(type: "TEXT", nullable: false),
                    readObjectSpanFetchGetWindowObjectPlusWhen = table.Column<string>(type: "TEXT", nullable: false),
                    readObjectPlusMillisecondPlusWhen = table.Column<string>(type: "TEXT", nullable: false),
                    readObjectPlusPositionPlusWhen = table.Column<string>(type: "TEXT", nullable: false),
                    tpwitemsActivityDependentassemblyMechanismsZoneMothersPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    readSecurityValuePropertyRecordAllObjectWriterBegin = table.Column<int>(type: "INTEGER", nullable: false),
                    readSecurityValuePropertyRecordObjectWhenBegin = table.Column<int>(type: "INTEGER", nullable: false),
                    tpwitemsActivityDependentassemblyMechanismVicePosition = table.Column<int>(type: "INTEGER", nullable: false),
                    tpwitemsActivityDependentassemblyMechanismAfterLabel = table.Column<int>(type: "INTEGER", nullable: false),
                    readStrangerPairwarrenBegin = table.Column<int>(type: "INTEGER", nullable: false),
                    TpwitemsHundredprocidTextPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifnullItemsHundredPrIdTextValueTypeTransitionNameMergeLabelSwitchEnd = table.Column<string>(type: "TEXT", nullable: false),
                    regmarkifnullItemsHundredPrIdTPWObjectWriterStandardSpanPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    regmarkifnullItemsHundredPrIdTPWObjectWriterStandardSpanLength = table.Column<int>(type: "INTEGER", nullable: false),
                    markifDrawFocusRectangleTpwItemsWriterUltimateBodyWarrenLabelLength = table.Column<int>(type: "INTEGER", nullable: false),
                    readAndTracddCollectTpwItemsValueBy = table.Column<string>(type: "TEXT", nullable: false),
                    resyncCoefProcListMutALPartimagePosition = table.Column<int>(type: "INTEGER", nullable: false),
                    SystemBufferAccessorPropsItemID = table.Column<int>(type: "INTEGER", nullable: false),
                    ltcpProcessIdDigPathOffsetNoAccessorNumberExtentPos = table.Column<int>(type: "INTEGER", nullable: false),
                    SystemBufferAccessorPropsItemBytecounttype = table.Column<int>(type: "INTEGER", nullable: false),
                    seconBitfieldMissingMaxItemLengthPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    seconBitfieldMissingMaxPartTitlesItemsCountRandomRetNullBegin = table.Column<int>(type: "INTEGER", nullable: false),
                    seconBitfieldMissingMaxPartDebuggerhiddenCharacterReltickindex = table.Column<int>(type: "INTEGER", nullable: false),
                    seconBitfieldMissingMaxPartChainFuckYouPositionLengthPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    UpgradePartIScrollArgbShortMassesItemsTextLabelBrushTpwitemsSecOffsetStyleData = table.Column<int>(type: "INTEGER", nullable: false),
                    BtfimpliesplatformPerceivedTpwitemsGMethodKindNewMoney = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the pair (systemprincipalProvider, writerprocid): a string first,
                    // then an integer. Rows ("p", 1) and ("p", 2) can coexist, and so can ("p", 1)
                    // and ("q", 1), but a second ("p", 1) is rejected. Searches filtered on
                    // systemprincipalProvider alone can use the key's leading column.
                    table.PrimaryKey("PK_TPW_items", x => new { x.systemprincipalProvider, x.writerprocid });
                });

            // Creates a small table with an integer id, an integer type value and a non-nullable
            // string column. The string column names in this table follow a different pattern from
            // the table's own name; EF Core and any raw SQL must use the names exactly as written
            // here.
            migrationBuilder.CreateTable(
                name: "cmsinquoteGroupsCMSMarketActiveMenusMarketPlaceAllOks",
                columns: table => new
                {
                    CMSMARKETPLACELAYOUTSECTIONID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CMSMARKETPLACELAYOUTSECTIONTYPE = table.Column<int>(type: "INTEGER", nullable: false),
                    CMSMARKETPLACELAYOUTSECTIONHASHTABLE = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Uses a single-column key on the autoincrement id. As in the first table, the
                    // provider emits INTEGER PRIMARY KEY AUTOINCREMENT, so ids increase with each
                    // insert and are not reused after a delete.
                    table.PrimaryKey("PK_cmsinquoteGroupsCMSMarketActiveMenusMarketPlaceAllOks", x => x.CMSMARKETPLACELAYOUTSECTIONID);
                });

            // Adds a unique index on the DateTime column TaskexecuteencryptDefaultandid. Beyond
            // the composite key, no two rows of TPW_items may then share that value. Rows ("p", 1)
            // and ("q", 7) with the same timestamp conflict, even though their keys differ. The
            // index name follows the IX_<table>_<column> pattern that EF Core uses, and any later
            // DropIndex has to use this name.
            migrationBuilder.CreateIndex(
                name: "IX_TPW_items_TaskexecuteencryptDefaultandid",
                table: "TPW_items",
                column: "TaskexecuteencryptDefaultandid",
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Undoes Up by dropping each of the five tables it created, which deletes all the rows
            // they hold. No foreign keys join these tables, so the drop order does not matter
            // here. The order would matter if a later migration added a reference between them.
            migrationBuilder.DropTable(
                name: "CMS_ASSEMBLYREFERENCEDEPENDENTASSEMBLY");

            // Drops the table keyed by the two DateTime columns, together with its stored URIs and
            // their type values.
            migrationBuilder.DropTable(
                name: "CMS_BROWSERHOME");

            // Drops the table keyed by the section id and instance id pair. SQLite also removes
            // the internal sequence entry it kept for that table's autoincrement column.
            migrationBuilder.DropTable(
                name: "CMS_CATEGORYINSTANCESECTION");

            // Drops TPW_items. No DropIndex call comes before this one, because SQLite removes a
            // table's indexes when it drops the table. The unique index on
            // TaskexecuteencryptDefaultandid therefore goes with it.
            migrationBuilder.DropTable(
                name: "TPW_items");

            // Drops the last table created in Up. After Down has run, none of the five tables or
            // the unique index is left in the database.
            migrationBuilder.DropTable(
                name: "cmsinquoteGroupsCMSMarketActiveMenusMarketPlaceAllOks");
        }
    }
}
