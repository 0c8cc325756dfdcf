/*
 * Moves the schema forward by renaming thirty-seven existing tables and then creating three new
 * tables, AudioMessage, AudioSetting and Session, each keyed by an autoincrementing Id. Down
 * undoes this by dropping the three new tables and renaming every table back. Renames change only
 * names, so rows in the renamed tables survive in both directions, while rows in the new tables
 * are lost when Down drops them. Types follow SQLite storage: long, int and bool become INTEGER,
 * and string and DateTime become TEXT. The other part of this partial class ties the migration to
 * CustomDbContext and gives the id that EF Core records once Up completes.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace SeldeTro.Migrations
{
    /// <inheritdoc />
    public partial class _23nov2025 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each rename below maps one old table name to one new name, and Down repeats the same
            // pair reversed. Changing a rename here needs the matching edit there, or Down will
            // leave the table under the wrong name or fail on a table it cannot find.
            migrationBuilder.RenameTable(
                name: "vw107G302BF",
                newName: "FixedInUpdateStack3");

            // No new name in this block matches an old name used by another rename, so the order
            // of these renames does not change the result. Reusing a name would make order matter,
            // because renaming onto a name that is already taken fails.
            migrationBuilder.RenameTable(
                name: "S11DropCreateFunCorrupt",
                newName: "ResolvedClaimsPrincipal11");

            migrationBuilder.RenameTable(
                name: "RadioWaveFile7DisableInvoke",
                newName: "drag_drige26");

            // Names are passed exactly as written, including digits, underscores and case.
            // Anything that refers to this table by name must use the new spelling,
            // out_of_execution_file, after Up has run.
            migrationBuilder.RenameTable(
                name: "ExtraCallsPipeline",
                newName: "out_of_execution_file");

            migrationBuilder.RenameTable(
                name: "MallocDataContext",
                newName: "isoformProcessingChecking39");

            migrationBuilder.RenameTable(
                name: "LoadDoubleInterruptMutex",
                newName: "InvalidResourceNode48");

            migrationBuilder.RenameTable(
                name: "RowNumberAdvapi32SourceFork",
                newName: "ResumeLocalExporterException22");

            migrationBuilder.RenameTable(
                name: "DatabaseManagerAbsolute",
                newName: "JavaScriptInteropuTransection57");

            migrationBuilder.RenameTable(
                name: "PathForefrontEda",
                newName: "RuleOnMissingQualificationAccessAware36");

            migrationBuilder.RenameTable(
                name: "DirectoryNameSetGetUTInitdayExportInvoke",
                newName: "Code_ActiveContainer49");

            migrationBuilder.RenameTable(
                name: "UInt163DemandPathVar",
                newName: "ResourceManagerMeasurable28");

            migrationBuilder.RenameTable(
                name: "ActiveProbeArray",
                newName: "IProbe30");

            // SQLite compares table names without regard to case. A new all-capitals name like
            // this one would clash with any table whose name differs from it only in case, and no
            // other name in this migration does.
            migrationBuilder.RenameTable(
                name: "IoControlNegativeDlg",
                newName: "ENGLISHSELECTIONRANGE");

            migrationBuilder.RenameTable(
                name: "MainArray2NETCF",
                newName: "MODULEPOINTERVALUETYPE");

            migrationBuilder.RenameTable(
                name: "EFileModeKind",
                newName: "UnsafeNativeMethods11");

            migrationBuilder.RenameTable(
                name: "CopyGenericBrowsableEnumCast",
                newName: "ShouldThrownaksenglish59");

            migrationBuilder.RenameTable(
                name: "Interlocked28ExplicitRegistrationPromise",
                newName: "uint2055_HistoryComparer");

            migrationBuilder.RenameTable(
                name: "isArgsDiscard",
                newName: "dateformatNotCompletedSynchronously37");

            migrationBuilder.RenameTable(
                name: "string7257",
                newName: "GenericStreamMeasurable59");

            migrationBuilder.RenameTable(
                name: "StringRepeatThrowNullParameterResult",
                newName: "TransactionsUTF8SubstringAutoFlushOftenUTF74");

            // Long joined names like this one are still a single identifier, and EF quotes every
            // table name in the SQL it emits for SQLite.
            migrationBuilder.RenameTable(
                name: "NativeMethodsGreaterThanENGLISH",
                newName: "TSimpleQueuecatchExpressionHIGHSURROGATERANGE");

            migrationBuilder.RenameTable(
                name: "NewuIntPtrSafeWaitHandle",
                newName: "RuntimeProtectedByteFLATFILENAME");

            migrationBuilder.RenameTable(
                name: "System26Currency",
                newName: "FileListKeyValuePairEnumerator35");

            migrationBuilder.RenameTable(
                name: "UnsupportedOperationBoolRowException",
                newName: "LockDebugPassCallsIsAssignableTo23");

            migrationBuilder.RenameTable(
                name: "TryFindArrayWithoutSet",
                newName: "AssemblyBuilderSyncEventsysmlinkNegativeCurrencyFormat31");

            migrationBuilder.RenameTable(
                name: "LoadActiveDesignerHandleMetadataUpdate",
                newName: "BreadthFirstwebSystemcodePage2");

            migrationBuilder.RenameTable(
                name: "UserTableOnlyFirstfilenotfoundntRemoveAt",
                newName: "StringAnOutInBufferGetAuthToken20");

            migrationBuilder.RenameTable(
                name: "EndStateDatafalse",
                newName: "RtlEventCodeRuntimeNamespacecharsRead18");

            migrationBuilder.RenameTable(
                name: "setSingleThreadorRemoveAt",
                newName: "ITuplebyteLengthNullTypeInfoEqual47");

            migrationBuilder.RenameTable(
                name: "CL1ComponentUIConverter",
                newName: "VT_I2ContractInitializationnegativeHighSurrogate5");

            migrationBuilder.RenameTable(
                name: "BinaryReadInternalInfoObject",
                newName: "SortableBindingListSetMonitoringobjectdefault");

            migrationBuilder.RenameTable(
                name: "IntPtr111VisibleResourceAccessor",
                newName: "GetPropertyUInt16_IMaskableEventTableThreadIdField");

            migrationBuilder.RenameTable(
                name: "StreamSecureRsaSE2",
                newName: "ContractFailedEventAlreadyStarted015");

            migrationBuilder.RenameTable(
                name: "UnknownNonUnicodeInstanceNotificSubType",
                newName: "AddSuccessOrFailureDifferenceCacheProbe17");

            migrationBuilder.RenameTable(
                name: "alreadyConsumedDisposingFileNamedirectDerivedQ",
                newName: "varResultsKEndOfStreamDigitsObferenceSerializingQ57");

            migrationBuilder.RenameTable(
                name: "IntPtrDataContractGetDatadt",
                newName: "GetAddMethodImplicitlyConstructed26");

            // This is the last of the thirty-seven renames. The table creations that follow depend
            // on none of them, because the new tables declare no foreign keys to the renamed ones.
            migrationBuilder.RenameTable(
                name: "EqualsMonitorSLOT",
                newName: "PathAvailableSetMarshalObjectActualSizeUnliftedULong43");

            // AgentId, TaggedClipType and NumTime are required, while Timestamp, DTime, TxMessage
            // and the three path columns may be null. The trailing columns from SettingId to
            // SyncStatus repeat in all three new tables. Of those, CreationTime, ModificationTime
            // and SyncOn are required DateTime values stored as TEXT, so any SQL comparison on
            // them is a string comparison.
            migrationBuilder.CreateTable(
                name: "AudioMessage",
                columns: table => new
                {
                    Timestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    AgentId = table.Column<long>(type: "INTEGER", nullable: false),
                    DTime = table.Column<string>(type: "TEXT", nullable: true),
                    BasePath = table.Column<string>(type: "TEXT", nullable: true),
                    FilePath = table.Column<string>(type: "TEXT", nullable: true),
                    OnMediaPath = table.Column<string>(type: "TEXT", nullable: true),
                    TaggedClipType = table.Column<int>(type: "INTEGER", nullable: false),
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SettingId = table.Column<long>(type: "INTEGER", nullable: false),
                    RecordStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    ApproveStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    ApproveRecommendedBy = table.Column<string>(type: "TEXT", nullable: true),
                    CreationTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ModificationTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    SyncOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    SyncStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    TxMessage = table.Column<string>(type: "TEXT", nullable: true),
                    NumTime = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the sole primary key, and the Sqlite:Autoincrement annotation makes EF
                    // emit INTEGER PRIMARY KEY AUTOINCREMENT, so SQLite never reuses ids. For
                    // example, if rows 1 to 3 exist and row 3 is deleted, the next insert still
                    // gets 4.
                    table.PrimaryKey("PK_AudioMessage", x => x.Id);
                });

            // Every column here is required except AudioDirectory, OnMediaLocationPath and
            // ApproveRecommendedBy. Int columns such as AudioFormat, SampleRate and AudioBitRate
            // have no check constraint, so the code that writes them must keep any range rule.
            // Each bool column lands in an INTEGER column, where EF writes 1 for true and 0 for
            // false.
            migrationBuilder.CreateTable(
                name: "AudioSetting",
                columns: table => new
                {
                    AudioDirectory = table.Column<string>(type: "TEXT", nullable: true),
                    OnMediaLocationPath = table.Column<string>(type: "TEXT", nullable: true),
                    ContinousRecordDuration = table.Column<int>(type: "INTEGER", nullable: false),
                    MinDurationForSave = table.Column<int>(type: "INTEGER", nullable: false),
                    MinDurationForBoost = table.Column<int>(type: "INTEGER", nullable: false),
                    AudioFormat = table.Column<int>(type: "INTEGER", nullable: false),
                    SampleRate = table.Column<int>(type: "INTEGER", nullable: false),
                    AudioQuality = table.Column<int>(type: "INTEGER", nullable: false),
                    AudioTone = table.Column<int>(type: "INTEGER", nullable: false),
                    AudioInput = table.Column<int>(type: "INTEGER", nullable: false),
                    AudioOutput = table.Column<int>(type: "INTEGER", nullable: false),
                    AudioConverter = table.Column<int>(type: "INTEGER", nullable: false),
                    AudioBitRate = table.Column<int>(type: "INTEGER", nullable: false),
                    Compression = table.Column<bool>(type: "INTEGER", nullable: false),
                    StereoChanel = table.Column<bool>(type: "INTEGER", nullable: false),
                    AlwaysRec = table.Column<bool>(type: "INTEGER", nullable: false),
                    TripleRec = table.Column<bool>(type: "INTEGER", nullable: false),
                    Host = table.Column<bool>(type: "INTEGER", nullable: false),
                    UseCompressor = table.Column<bool>(type: "INTEGER", nullable: false),
                    SynTime = table.Column<bool>(type: "INTEGER", nullable: false),
                    SecondRecord = table.Column<bool>(type: "INTEGER", nullable: false),
                    Status = table.Column<bool>(type: "INTEGER", nullable: false),
                    MixLine = table.Column<bool>(type: "INTEGER", nullable: false),
                    TaggedOnly = table.Column<bool>(type: "INTEGER", nullable: false),
                    AnalyseContinous = table.Column<bool>(type: "INTEGER", nullable: false),
                    Amplify = table.Column<bool>(type: "INTEGER", nullable: false),
                    AdjustEquilizer = table.Column<bool>(type: "INTEGER", nullable: false),
                    LimitToTagedClip = table.Column<bool>(type: "INTEGER", nullable: false),
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SettingId = table.Column<long>(type: "INTEGER", nullable: false),
                    RecordStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    ApproveStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    ApproveRecommendedBy = table.Column<string>(type: "TEXT", nullable: true),
                    CreationTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ModificationTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    SyncOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    SyncStatus = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // As with AudioMessage, the key is the autoincrementing Id alone. SettingId is
                    // an ordinary required column with no foreign key, so the schema lets two rows
                    // share a SettingId or hold one that matches no other row.
                    table.PrimaryKey("PK_AudioSetting", x => x.Id);
                });

            // Session requires AgentId, SessionBegin and SessionEnd as 64-bit integers, and
            // AllowContinueSession and IsRunning as 0/1 INTEGER flags, while Remarks and Host may
            // be null. Host here is TEXT, unlike the bool Host column in AudioSetting, so the two
            // columns do not hold the same kind of value.
            migrationBuilder.CreateTable(
                name: "Session",
                columns: table => new
                {
                    AgentId = table.Column<long>(type: "INTEGER", nullable: false),
                    SessionBegin = table.Column<long>(type: "INTEGER", nullable: false),
                    SessionEnd = table.Column<long>(type: "INTEGER", nullable: false),
                    AllowContinueSession = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsRunning = table.Column<bool>(type: "INTEGER", nullable: false),
                    Remarks = table.Column<string>(type: "TEXT", nullable: true),
                    Host = table.Column<string>(type: "TEXT", nullable: true),
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SettingId = table.Column<long>(type: "INTEGER", nullable: false),
                    RecordStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    ApproveStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    ApproveRecommendedBy = table.Column<string>(type: "TEXT", nullable: true),
                    CreationTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ModificationTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    SyncOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    SyncStatus = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Only Id is constrained. No unique constraint covers AgentId or IsRunning, so
                    // the schema allows several rows with IsRunning set for the same AgentId.
                    table.PrimaryKey("PK_Session", x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops the three created tables first, and their rows go with them. Running Up
            // again recreates these tables empty and does not bring those rows back.
            migrationBuilder.DropTable(
                name: "AudioMessage");

            // The order of the three drops does not matter, because none of these tables has a
            // foreign key to another.
            migrationBuilder.DropTable(
                name: "AudioSetting");

            // After this drop no table created in Up remains, so the renames below touch only
            // tables that Up renamed.
            migrationBuilder.DropTable(
                name: "Session");

            // Each rename below reverses one from Up, in the same order. Because no name is shared
            // between pairs, order again makes no difference. Each step needs its table to exist
            // under the new name, and it fails if the table cannot be found.
            migrationBuilder.RenameTable(
                name: "FixedInUpdateStack3",
                newName: "vw107G302BF");

            migrationBuilder.RenameTable(
                name: "ResolvedClaimsPrincipal11",
                newName: "S11DropCreateFunCorrupt");

            migrationBuilder.RenameTable(
                name: "drag_drige26",
                newName: "RadioWaveFile7DisableInvoke");

            migrationBuilder.RenameTable(
                name: "out_of_execution_file",
                newName: "ExtraCallsPipeline");

            migrationBuilder.RenameTable(
                name: "isoformProcessingChecking39",
                newName: "MallocDataContext");

            migrationBuilder.RenameTable(
                name: "InvalidResourceNode48",
                newName: "LoadDoubleInterruptMutex");

            migrationBuilder.RenameTable(
                name: "ResumeLocalExporterException22",
                newName: "RowNumberAdvapi32SourceFork");

            migrationBuilder.RenameTable(
                name: "JavaScriptInteropuTransection57",
                newName: "DatabaseManagerAbsolute");

            migrationBuilder.RenameTable(
                name: "RuleOnMissingQualificationAccessAware36",
                newName: "PathForefrontEda");

            // Old names come back exactly as spelled in Up, including case, digits and
            // underscores.
            migrationBuilder.RenameTable(
                name: "Code_ActiveContainer49",
                newName: "DirectoryNameSetGetUTInitdayExportInvoke");

            migrationBuilder.RenameTable(
                name: "ResourceManagerMeasurable28",
                newName: "UInt163DemandPathVar");

            migrationBuilder.RenameTable(
                name: "IProbe30",
                newName: "ActiveProbeArray");

            migrationBuilder.RenameTable(
                name: "ENGLISHSELECTIONRANGE",
                newName: "IoControlNegativeDlg");

            migrationBuilder.RenameTable(
                name: "MODULEPOINTERVALUETYPE",
                newName: "MainArray2NETCF");

            migrationBuilder.RenameTable(
                name: "UnsafeNativeMethods11",
                newName: "EFileModeKind");

            migrationBuilder.RenameTable(
                name: "ShouldThrownaksenglish59",
                newName: "CopyGenericBrowsableEnumCast");

            migrationBuilder.RenameTable(
                name: "uint2055_HistoryComparer",
                newName: "Interlocked28ExplicitRegistrationPromise");

            migrationBuilder.RenameTable(
                name: "dateformatNotCompletedSynchronously37",
                newName: "isArgsDiscard");

            // If a later migration has changed this table, that migration's Down must run first.
            // This rename expects to find the table under GenericStreamMeasurable59.
            migrationBuilder.RenameTable(
                name: "GenericStreamMeasurable59",
                newName: "string7257");

            migrationBuilder.RenameTable(
                name: "TransactionsUTF8SubstringAutoFlushOftenUTF74",
                newName: "StringRepeatThrowNullParameterResult");

            migrationBuilder.RenameTable(
                name: "TSimpleQueuecatchExpressionHIGHSURROGATERANGE",
                newName: "NativeMethodsGreaterThanENGLISH");

            migrationBuilder.RenameTable(
                name: "RuntimeProtectedByteFLATFILENAME",
                newName: "NewuIntPtrSafeWaitHandle");

            migrationBuilder.RenameTable(
                name: "FileListKeyValuePairEnumerator35",
                newName: "System26Currency");

            migrationBuilder.RenameTable(
                name: "LockDebugPassCallsIsAssignableTo23",
                newName: "UnsupportedOperationBoolRowException");

            migrationBuilder.RenameTable(
                name: "AssemblyBuilderSyncEventsysmlinkNegativeCurrencyFormat31",
                newName: "TryFindArrayWithoutSet");

            migrationBuilder.RenameTable(
                name: "BreadthFirstwebSystemcodePage2",
                newName: "LoadActiveDesignerHandleMetadataUpdate");

            migrationBuilder.RenameTable(
                name: "StringAnOutInBufferGetAuthToken20",
                newName: "UserTableOnlyFirstfilenotfoundntRemoveAt");

            migrationBuilder.RenameTable(
                name: "RtlEventCodeRuntimeNamespacecharsRead18",
                newName: "EndStateDatafalse");

            migrationBuilder.RenameTable(
                name: "ITuplebyteLengthNullTypeInfoEqual47",
                newName: "setSingleThreadorRemoveAt");

            migrationBuilder.RenameTable(
                name: "VT_I2ContractInitializationnegativeHighSurrogate5",
                newName: "CL1ComponentUIConverter");

            migrationBuilder.RenameTable(
                name: "SortableBindingListSetMonitoringobjectdefault",
                newName: "BinaryReadInternalInfoObject");

            migrationBuilder.RenameTable(
                name: "GetPropertyUInt16_IMaskableEventTableThreadIdField",
                newName: "IntPtr111VisibleResourceAccessor");

            migrationBuilder.RenameTable(
                name: "ContractFailedEventAlreadyStarted015",
                newName: "StreamSecureRsaSE2");

            migrationBuilder.RenameTable(
                name: "AddSuccessOrFailureDifferenceCacheProbe17",
                newName: "UnknownNonUnicodeInstanceNotificSubType");

            migrationBuilder.RenameTable(
                name: "varResultsKEndOfStreamDigitsObferenceSerializingQ57",
                newName: "alreadyConsumedDisposingFileNamedirectDerivedQ");

            migrationBuilder.RenameTable(
                name: "GetAddMethodImplicitlyConstructed26",
                newName: "IntPtrDataContractGetDatadt");

            // After this last reverse rename, every renamed table carries its name from before Up
            // again. The rows that were in the three dropped tables are gone.
            migrationBuilder.RenameTable(
                name: "PathAvailableSetMarshalObjectActualSizeUnliftedULong43",
                newName: "EqualsMonitorSLOT");
        }
    }
}
