/*
 * Builds the SQLite schema for seven tables: two log tables, scan history, signature definitions,
 * two signature file tables and a video table. It also seeds the signature definition table with
 * 106 pattern rows. EF Core runs Up when the database moves forward past this migration, which is
 * identified and ordered by the id in its Migration attribute, and runs Down when the database is
 * rolled back before it. None of the tables declares a foreign key, so the order in which tables
 * are created or dropped carries no dependency. The one fixed order is that SignatureDefinition
 * must exist before its rows are inserted.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace SeldeTro.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(CustomDbContext))]
    [Migration("20251123060633_23nov2025")]
    public partial class _23nov2025 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ExceptionLog keeps code, message, method and class as separate nullable text
            // columns, so writers can fill only the parts they have. The Sqlite:Autoincrement
            // annotation makes Id an INTEGER PRIMARY KEY AUTOINCREMENT. SQLite then hands out
            // strictly increasing ids and never reuses the id of a deleted row, even the highest
            // one.
            migrationBuilder.CreateTable(
                name: "ExceptionLog",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ECode = table.Column<string>(type: "TEXT", nullable: true),
                    EMsg = table.Column<string>(type: "TEXT", nullable: true),
                    EMethod = table.Column<string>(type: "TEXT", nullable: true),
                    EClass = table.Column<string>(type: "TEXT", nullable: true),
                    DateTime = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The key lambda refers to the Id property of the anonymous columns object
                    // above, not to an entity class, so renaming that property without also
                    // renaming it in the lambda stops the build. Later migrations that alter or
                    // drop this key refer to it by the name PK_ExceptionLog.
                    table.PrimaryKey("PK_ExceptionLog", x => x.Id);
                });

            // Logging has the same shape as ExceptionLog but adds Level and keeps Error apart from
            // Message. DateTime is a CLR DateTime stored as TEXT, so any filtering or ordering by
            // time written in raw SQL compares strings, not numbers.
            migrationBuilder.CreateTable(
                name: "Logging",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Level = table.Column<string>(type: "TEXT", nullable: true),
                    Message = table.Column<string>(type: "TEXT", nullable: true),
                    Error = table.Column<string>(type: "TEXT", nullable: true),
                    Method = table.Column<string>(type: "TEXT", nullable: true),
                    Class = table.Column<string>(type: "TEXT", nullable: true),
                    DateTime = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Like every table in this migration, the only constraint is a single-column
                    // primary key on the autoincrement Id, and every other column accepts null.
                    table.PrimaryKey("PK_Logging", x => x.Id);
                });

            // ScanHistory stores its counts and all of its Is-prefixed columns as nullable INTEGER
            // mapped to int, not bool. Code reading them gets int? values and has to tell null
            // apart from 0. CPURamHDDUsage, AsyncResult and CurrentFilepath are free text, and
            // both DateTime and OfflineBackupDate are stored as TEXT.
            migrationBuilder.CreateTable(
                name: "ScanHistory",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TotalFilesScanned = table.Column<int>(type: "INTEGER", nullable: true),
                    ExtensionFilesScanned = table.Column<int>(type: "INTEGER", nullable: true),
                    Vulnerabilities = table.Column<int>(type: "INTEGER", nullable: true),
                    NotificationSent = table.Column<int>(type: "INTEGER", nullable: true),
                    CPURamHDDUsage = table.Column<string>(type: "TEXT", nullable: true),
                    DateTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    AsyncResult = table.Column<string>(type: "TEXT", nullable: true),
                    CurrentFilepath = table.Column<string>(type: "TEXT", nullable: true),
                    CompletionTimeInMins = table.Column<int>(type: "INTEGER", nullable: true),
                    OldFiles = table.Column<int>(type: "INTEGER", nullable: true),
                    ActionType = table.Column<int>(type: "INTEGER", nullable: true),
                    IsMailNewsSaveRequested = table.Column<int>(type: "INTEGER", nullable: true),
                    SpecificPath = table.Column<int>(type: "INTEGER", nullable: true),
                    IsSAS = table.Column<int>(type: "INTEGER", nullable: true),
                    IsMailNewsScan = table.Column<int>(type: "INTEGER", nullable: true),
                    IsCustomScanNewMails = table.Column<int>(type: "INTEGER", nullable: true),
                    IsApplicationScan = table.Column<int>(type: "INTEGER", nullable: true),
                    OfflineBackupDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    IsDrive = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The key constraint is named PK_ScanHistory; there are no indexes, so queries
                    // on any other column scan the whole table.
                    table.PrimaryKey("PK_ScanHistory", x => x.Id);
                });

            // SignatureDefinition pairs a Name with a Pattern string plus integer Severity and
            // Type columns. The InsertData call further down targets this table, so this
            // CreateTable has to run before it. Otherwise the insert fails on a missing table.
            migrationBuilder.CreateTable(
                name: "SignatureDefinition",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Pattern = table.Column<string>(type: "TEXT", nullable: true),
                    Severity = table.Column<int>(type: "INTEGER", nullable: true),
                    Type = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The seed rows below supply their own Id values, so these must be unique
                    // under this key. SQLite starts later ids after the largest one inserted, so
                    // the first row added afterwards without an Id gets 5915, not 1.
                    table.PrimaryKey("PK_SignatureDefinition", x => x.Id);
                });

            // SignatureFileHistory keeps a file's path, name, hash and size together with a threat
            // name, severity, detection source and several int flag columns. FileSize is a CLR
            // long, so it holds sizes past int's 2,147,483,647. For example, a 3 GB file of
            // 3,221,225,472 bytes fits here but would overflow an int-typed column.
            migrationBuilder.CreateTable(
                name: "SignatureFileHistory",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    FilePath = table.Column<string>(type: "TEXT", nullable: true),
                    FileName = table.Column<string>(type: "TEXT", nullable: true),
                    FileHash = table.Column<string>(type: "TEXT", nullable: true),
                    FileSize = table.Column<long>(type: "INTEGER", nullable: true),
                    ThreatName = table.Column<string>(type: "TEXT", nullable: true),
                    Severity = table.Column<int>(type: "INTEGER", nullable: true),
                    DetectedDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    IsQuarantined = table.Column<int>(type: "INTEGER", nullable: true),
                    DetectionSource = table.Column<string>(type: "TEXT", nullable: true),
                    CPUUsage = table.Column<string>(type: "TEXT", nullable: true),
                    IsFalsePositive = table.Column<int>(type: "INTEGER", nullable: true),
                    DetectionType = table.Column<int>(type: "INTEGER", nullable: true),
                    IsRemovedOrMoved = table.Column<int>(type: "INTEGER", nullable: true),
                    ProcessId = table.Column<int>(type: "INTEGER", nullable: true),
                    IsJSVS = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // As elsewhere, Id is the only constrained column, so the same FilePath or
                    // FileHash can appear in any number of rows.
                    table.PrimaryKey("PK_SignatureFileHistory", x => x.Id);
                });

            // SignatureFileMonitoring shares the path, name, hash and size columns with
            // SignatureFileHistory but adds scan and modification dates, a ScanCount and a
            // SignatureId integer. This migration declares no foreign key on SignatureId. The
            // database therefore does not check that the value matches a SignatureDefinition Id
            // and keeps it even after that definition row is deleted.
            migrationBuilder.CreateTable(
                name: "SignatureFileMonitoring",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    FilePath = table.Column<string>(type: "TEXT", nullable: true),
                    FileName = table.Column<string>(type: "TEXT", nullable: true),
                    FileHash = table.Column<string>(type: "TEXT", nullable: true),
                    FileSize = table.Column<long>(type: "INTEGER", nullable: true),
                    LastScanDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    LastModified = table.Column<DateTime>(type: "TEXT", nullable: true),
                    IsMalicious = table.Column<int>(type: "INTEGER", nullable: true),
                    ThreatName = table.Column<string>(type: "TEXT", nullable: true),
                    SignatureId = table.Column<int>(type: "INTEGER", nullable: true),
                    DetectionType = table.Column<int>(type: "INTEGER", nullable: true),
                    ScanCount = table.Column<int>(type: "INTEGER", nullable: true),
                    IsWhiteListed = table.Column<int>(type: "INTEGER", nullable: true),
                    Driver = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The key constraint is named PK_SignatureFileMonitoring; nothing makes
                    // FilePath unique, so any one-row-per-file rule has to be kept by the code
                    // that writes here.
                    table.PrimaryKey("PK_SignatureFileMonitoring", x => x.Id);
                });

            // Video_Column uses bool for IsImportant, IsDataSynced, IsDownloaded and
            // IsVideoFileExists. The SQLite provider stores these as INTEGER 0 or 1, so in the
            // database they look the same as the int flags in the other tables but map to bool? in
            // code. Thumbnail is the only BLOB column and holds raw bytes, while the other
            // thumbnail-related columns are text.
            migrationBuilder.CreateTable(
                name: "Video_Column",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DownloadPath = table.Column<string>(type: "TEXT", nullable: true),
                    VideoType = table.Column<string>(type: "TEXT", nullable: true),
                    Title = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    ShortDescription = table.Column<string>(type: "TEXT", nullable: true),
                    Category = table.Column<string>(type: "TEXT", nullable: true),
                    LongDescription = table.Column<string>(type: "TEXT", nullable: true),
                    IsImportant = table.Column<bool>(type: "INTEGER", nullable: true),
                    VideoTime = table.Column<string>(type: "TEXT", nullable: true),
                    VideoSize = table.Column<string>(type: "TEXT", nullable: true),
                    OnlineUrl = table.Column<string>(type: "TEXT", nullable: true),
                    Thumbnail = table.Column<byte[]>(type: "BLOB", nullable: true),
                    IsDataSynced = table.Column<bool>(type: "INTEGER", nullable: true),
                    SyncCreateTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    SyncUpdateTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ResponseData = table.Column<string>(type: "TEXT", nullable: true),
                    EndDescription = table.Column<string>(type: "TEXT", nullable: true),
                    TutorialDescription = table.Column<string>(type: "TEXT", nullable: true),
                    IsDownloaded = table.Column<bool>(type: "INTEGER", nullable: true),
                    IsVideoFileExists = table.Column<bool>(type: "INTEGER", nullable: true),
                    ThumbnailWrongResolution = table.Column<string>(type: "TEXT", nullable: true),
                    NewDescGPTGenerated = table.Column<string>(type: "TEXT", nullable: true),
                    NewDescFerelyGenerated = table.Column<string>(type: "TEXT", nullable: true),
                    ThumbnailDalle = table.Column<string>(type: "TEXT", nullable: true),
                    Thumbnail2DViewDBPath = table.Column<string>(type: "TEXT", nullable: true),
                    YouTubeVideoID = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The key constraint is named PK_Video_Column; SyncCreateTime and
                    // SyncUpdateTime are TEXT like every other DateTime column here.
                    table.PrimaryKey("PK_Video_Column", x => x.Id);
                });

            // Seeds 106 rows with Ids 5809 through 5914, and every row sets both Severity and Type
            // to 1. The two-dimensional object array is read row by row, and each row's values
            // line up with the columns array by position: Id, Name, Pattern, Severity, Type.
            // Swapping two entries in a row would store, for instance, a name in the Pattern
            // column. Names such as Malware Pattern or CSharp Pattern repeat across rows, since
            // only Id is constrained to be unique.
            migrationBuilder.InsertData(
                table: "SignatureDefinition",
                columns: new[] { "Id", "Name", "Pattern", "Severity", "Type" },
                values: new object[,]
                {
                    { 5809, "EICAR Test File", "X5O!P%@AP[4\\PZX54(P^)7CC)7}$EICAR", 1, 1 },
                    { 5810, "EICAR Test File (Alt)", "X5O(P^)7CC)7}$EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*", 1, 1 },
                    { 5811, "EICAR String", "EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*", 1, 1 },
                    { 5812, "EICAR Signature", "EICAR-ANTIVIRUS-TEST-FILE", 1, 1 },
                    { 5813, "EICAR Signature 2", "EICAR-TEST-FILE", 1, 1 },
                    { 5814, "EICAR Simple", "<<EICAR-COM>>", 1, 1 },
                    { 5815, "EICAR Generic", "EICAR-For testing purposes", 1, 1 },
                    { 5816, "EICAR Comment", "REM This file is used for EICAR test", 1, 1 },
                    { 5817, "EICAR HTML", "<title>EICAR Standard Antivirus Test File</title>", 1, 1 },
                    { 5818, "EICAR XML", "<eicar>Standard Antivirus Test File</eicar>", 1, 1 },
                    { 5819, "EICAR Signature 3", "EICAR-STANDARD-ANTIVIRUS-TEST-FILE!", 1, 1 },
                    { 5820, "EICAR Character", "[%EICAR-ANTIVIRUS-TEST-FILE!$%@]", 1, 1 },
                    { 5821, "EICAR Simple Test", "X5O!P%@AP[%EICAR/", 1, 1 },
                    { 5822, "EICAR Basic", "X5!P%AP[4\\PZX54(P^)7CC)7}$EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*", 1, 1 },
                    { 5823, "EICAR Binary", "X5O!P%@AP[4\\PZX54(P^)7CC)7", 1, 1 },
                    { 5824, "EICAR Shell", "X5O$PZX54(P^)7CC)7}$EICAR", 1, 1 },
                    { 5825, "EICAR Pattern", "X5O%AP[4\\PZX54(P^)7CC)7", 1, 1 },
                    { 5826, "EICAR Block", "X5O}$H+H*", 1, 1 },
                    { 5827, "EICAR Test", "X5OEICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*", 1, 1 },
                    { 5828, "EICAR Sample", "X5O!P@EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*", 1, 1 },
                    { 5829, "EICAR Simple String", "EICAR-STANDARD-ANTIVIRUS", 1, 1 },
                    { 5830, "Risk Tool", "HackTool", 1, 1 },
                    { 5831, "Suspicious Code", "powershell -enc", 1, 1 },
                    { 5832, "Malware Pattern", "CreateRemoteThread", 1, 1 },
                    { 5833, "Injection Pattern", "VirtualAllocEx", 1, 1 },
                    { 5834, "Injection Write", "WriteProcessMemory", 1, 1 },
                    { 5835, "Injection Control", "SetWindowsHookEx", 1, 1 },
                    { 5836, "Windows API", "CreateToolhelp32Snapshot", 1, 1 },
                    { 5837, "Malicious API", "GetProcAddress", 1, 1 },
                    { 5838, "Malware Pattern", "Reflective DLL Injection", 1, 1 },
                    { 5839, "Debug Check", "IsDebuggerPresent", 1, 1 },
                    { 5840, "Packer", "UPX", 1, 1 },
                    { 5841, "Suspicious File", ".vbs,.bat,.ps1,.exe", 1, 1 },
                    { 5842, "VBS Launcher", "C:\\Windows\\system32\\cscript.exe", 1, 1 },
                    { 5843, "Suspicious Process", "WScript.Shell", 1, 1 },
                    { 5844, "File Handle", "ObjShell", 1, 1 },
                    { 5845, "File Creation", "CreateObject", 1, 1 },
                    { 5846, "File Creation", "CreateNewFile", 1, 1 },
                    { 5847, "Stream Handle", "ObjFileStream", 1, 1 },
                    { 5848, "Stream Handle", "BufferStream", 1, 1 },
                    { 5849, "Stream Handle", "hStdOut", 1, 1 },
                    { 5850, "Virus String", "Trojan", 1, 1 },
                    { 5851, "Malware String", "Virus", 1, 1 },
                    { 5852, "Malware String", "Malware", 1, 1 },
                    { 5853, "Worm String", "Win32/DoubleJoke", 1, 1 },
                    { 5854, "Downloader String", "Win32.Trojan.Agent", 1, 1 },
                    { 5855, "Malware String", "Win32/Agent.YHS6", 1, 1 },
                    { 5856, "Malware String", "Trojan_Downloader", 1, 1 },
                    { 5857, "Virus String", "Win32/Dimnie", 1, 1 },
                    { 5858, "Virus String", "TROJAN_GENERIC", 1, 1 },
                    { 5859, "Virus String", "Win32/Spoolsv", 1, 1 },
                    { 5860, "Virus String", "Win32.Cridex", 1, 1 },
                    { 5861, "Virus String", "Win32/Alureon", 1, 1 },
                    { 5862, "Malware String", "Suspicious", 1, 1 },
                    { 5863, "Malware String", "PUA", 1, 1 },
                    { 5864, "CSharp Pattern", "AmsiScanBuffer", 1, 1 },
                    { 5865, "CSharp Pattern", "GetPreferredUILanguageObfuscatedKnownValue", 1, 1 },
                    { 5866, "CSharp Pattern", "RandomizedComparer", 1, 1 },
                    { 5867, "CSharp Pattern", "CheckSUM", 1, 1 },
                    { 5868, "CSharp Pattern", "sRESTUIPath e= \"\"", 1, 1 },
                    { 5869, "CSharp Pattern", "sRESTUIPath =\"\"", 1, 1 },
                    { 5870, "CSharp Pattern", "FromBase64CharArray", 1, 1 },
                    { 5871, "CSharp Pattern", "ToBoolean", 1, 1 },
                    { 5872, "CSharp Pattern", "ToChar", 1, 1 },
                    { 5873, "CSharp Pattern", "System.Convert", 1, 1 },
                    { 5874, "CSharp Pattern", "sRESTUIPath =\"\"", 1, 1 },
                    { 5875, "CSharp Pattern", "Invoke", 1, 1 },
                    { 5876, "CSharp Pattern", "get_Content", 1, 1 },
                    { 5877, "CSharp Pattern", "get_Content()", 1, 1 },
                    { 5878, "CSharp Pattern", "Content.Length", 1, 1 },
                    { 5879, "CSharp Pattern", "int i", 1, 1 },
                    { 5880, "CSharp Pattern", "byte b in ", 1, 1 },
                    { 5881, "CSharp Pattern", "Content[i]", 1, 1 },
                    { 5882, "CSharp Pattern", "RateLimit", 1, 1 },
                    { 5883, "CSharp Pattern", "GetRuntimeMethod", 1, 1 },
                    { 5884, "CSharp Pattern", "GetAssembly", 1, 1 },
                    { 5885, "CSharp Pattern", "GetType", 1, 1 },
                    { 5886, "CSharp Pattern", "DynamicMethod", 1, 1 },
                    { 5887, "CSharp Pattern", "IsDefined", 1, 1 },
                    { 5888, "CSharp Pattern", "GetTextEncoder", 1, 1 },
                    { 5889, "CSharp Pattern", "Environment.Exit", 1, 1 },
                    { 5890, "CSharp Pattern", "Encoding", 1, 1 },
                    { 5891, "CSharp Pattern", "DllImport", 1, 1 },
                    { 5892, "CSharp Pattern", "ClassAttribute", 1, 1 },
                    { 5893, "CSharp Pattern", "", 1, 1 },
                    { 5894, "CSharp Pattern", "", 1, 1 },
                    { 5895, "CSharp Pattern", "", 1, 1 },
                    { 5896, "CSharp Pattern", "", 1, 1 },
                    { 5897, "CSharp Pattern", "", 1, 1 },
                    { 5898, "Perl Pattern", "ActiveState", 1, 1 },
                    { 5899, "Perl Pattern", "Perl Script", 1, 1 },
                    { 5900, "Perl Pattern", "Perl command line", 1, 1 },
                    { 5901, "Perl Pattern", "#!/usr/bin/perl", 1, 1 },
                    { 5902, "Python Pattern", "Python Script", 1, 1 },
                    { 5903, "Python Pattern", "#!/usr/bin/python", 1, 1 },
                    { 5904, "Pattern", "module.exports =", 1, 1 },
                    { 5905, "Pattern", "vbs", 1, 1 },
                    { 5906, "Pattern", "cpp", 1, 1 },
                    { 5907, "Pattern", "ocx", 1, 1 },
                    { 5908, "Pattern", "dll", 1, 1 },
                    { 5909, "Pattern", "pyc", 1, 1 },
                    { 5910, "Pattern", "pl", 1, 1 },
                    { 5911, "Pattern", "js", 1, 1 },
                    { 5912, "Pattern", "py", 1, 1 },
                    { 5913, "Pattern", "exe", 1, 1 },
                    { 5914, "Pattern", "bat", 1, 1 }
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down removes everything Up created, and all rows stored in these tables since are
            // lost on rollback. With no foreign keys between them, the tables can be dropped in
            // any order without a constraint error.
            migrationBuilder.DropTable(
                name: "ExceptionLog");

            migrationBuilder.DropTable(
                name: "Logging");

            migrationBuilder.DropTable(
                name: "ScanHistory");

            // Dropping SignatureDefinition discards its seeded rows as well, so Down needs no
            // separate DeleteData. Running Up again re-creates the table and inserts the same rows
            // with the same Ids 5809 to 5914.
            migrationBuilder.DropTable(
                name: "SignatureDefinition");

            migrationBuilder.DropTable(
                name: "SignatureFileHistory");

            migrationBuilder.DropTable(
                name: "SignatureFileMonitoring");

            // Video_Column is dropped last, but since no table references it its position is not
            // significant; its Thumbnail BLOB data goes with it.
            migrationBuilder.DropTable(
                name: "Video_Column");
        }
    }
}
