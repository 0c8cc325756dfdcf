/*
 * Creates the complete SQLite schema for CustomDbContext in one migration, and removes it again.
 * Up creates 22 tables, each with a single autoincrementing INTEGER key. It then adds five
 * cascading foreign keys, each from a detail or attachment table to one of three parents (tbIRURs,
 * tbBanks, tbImports), plus one index on each foreign key column. Down drops the same 22 tables,
 * the three parents last. The EF Core migration runner calls Up when the database moves to this
 * migration and Down when it moves back, and records the Migration attribute's id in its history
 * table.
 */
using System;
using System.Collections.Generic;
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
            // Every column passes an explicit store type, so SQLite only ever sees INTEGER, TEXT,
            // REAL or BLOB. The maxLength, unicode, precision and scale arguments are model
            // metadata that SQLite does not enforce: a 60-character Side is stored whole, and
            // unicode: false does not stop SQLite TEXT from holding any Unicode text. nullable:
            // false is the one rule that reaches the DDL, as NOT NULL, so saving a null in any of
            // these columns fails. The three double columns become REAL, an 8-byte binary float,
            // so scale 2 does not round: 0.1 + 0.2 reads back as 0.30000000000000004.
            migrationBuilder.CreateTable(
                name: "tbSide",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Side = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    PrimaryAccounts = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    SherpaOrOps = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    UbMembership = table.Column<double>(type: "REAL", unicode: false, precision: 12, scale: 2, nullable: false),
                    TbRestriction = table.Column<double>(type: "REAL", unicode: false, precision: 10, scale: 2, nullable: false),
                    PercentMbr = table.Column<double>(type: "REAL", unicode: false, precision: 10, scale: 2, nullable: false),
                    ModifyDate = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    UpdatedBy = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    EnableDisable = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false)
                },
                constraints: table =>
                {
                    // The Sqlite:Autoincrement annotation on Id makes it INTEGER PRIMARY KEY
                    // AUTOINCREMENT, an alias of the rowid. SQLite then always issues an id above
                    // the largest ever used and tracks it in sqlite_sequence. So with rows 1 to 7,
                    // deleting row 7 and inserting again yields 8, not 7.
                    table.PrimaryKey("PK_tbSide", x => x.Id);
                });

            // Apart from Id, Sherpa, the two effective-date columns and Base, every column is a
            // non-nullable decimal stored as TEXT, and precision 28 without a scale is not
            // enforced. SQLite compares TEXT as strings, so in raw SQL '10' sorts before '9' and a
            // range filter on these columns does not follow numeric order. EffectiveDate is a TEXT
            // date, while EffectiveDateEpoch is an INTEGER that SQLite compares numerically; no
            // constraint or trigger here keeps the two in step.
            migrationBuilder.CreateTable(
                name: "tbSITAccounts",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Sherpa = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    EffectiveDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    EffectiveDateEpoch = table.Column<long>(type: "INTEGER", nullable: false),
                    Base = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    Air = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SAF = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    NG = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Gas = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    BH = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    BL = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Municions = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Bullets = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Bomb = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Rounds = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Seats = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Tires = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    A = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    AC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    AV = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    B = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    BC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    C = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    D = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    E = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    F = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    G = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    J = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    K = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    L = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    LC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    M = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    N = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    NT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    P = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    PC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Q = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    R = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    RC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    S = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SB = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SM = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SO = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SR = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    T = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    AEC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    AT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    BT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    DAC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    EAC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    EDAC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    ELC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    ETC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Links = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    LT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    NOT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    NTC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    NTLT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    PAC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    PAT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    PGAT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    RT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    RTC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SAG = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SRTC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    TR = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    TST = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    WR = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    AIB = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    ACU = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SMU = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false)
                },
                constraints: table =>
                {
                    // Each of the many decimal columns is NOT NULL, so every insert must carry a
                    // value for all of them. When a decimal property is left unset, EF Core sends
                    // the CLR default 0 rather than null, so the row is still accepted.
                    table.PrimaryKey("PK_tbSITAccounts", x => x.Id);
                });

            // FBpic is the only nullable column in this table and the only BLOB, with no length
            // metadata, so a row can be saved without a picture. IsActive is a TEXT value of up to
            // 25 characters rather than an integer flag. SQLite's default BINARY collation
            // compares it case-sensitively, so a query must match the exact stored spelling and
            // case.
            migrationBuilder.CreateTable(
                name: "tbAccess",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Empid = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    Fullname = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Role = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Sector = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    SBU = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Position = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    IsActive = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    DateCreated = table.Column<DateTime>(type: "TEXT", nullable: false),
                    FBpic = table.Column<byte[]>(type: "BLOB", nullable: true)
                },
                constraints: table =>
                {
                    // Only Id is constrained. Nothing in this migration makes Empid unique or
                    // indexes it, so two rows may share an Empid and a lookup by Empid scans the
                    // table.
                    table.PrimaryKey("PK_tbAccess", x => x.Id);
                });

            // All six data columns are NOT NULL. ModifyDate is a DateTime kept as TEXT, which EF
            // Core's SQLite provider writes year first in a fixed-width 'yyyy-MM-dd HH:mm:ss'
            // style. Plain string comparison on it therefore follows time order.
            migrationBuilder.CreateTable(
                name: "tbAirportLists",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Airport = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Codes = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Stations = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Country = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Origins = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    ModifyDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedBy = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false)
                },
                constraints: table =>
                {
                    // No column besides Id has an index, so a search by Codes, Airport or Stations
                    // reads every row.
                    table.PrimaryKey("PK_tbAirportLists", x => x.Id);
                });

            // Weights is a decimal stored as TEXT; its precision 12 and scale 2 are only recorded,
            // so a value like 12.345 keeps all three decimals. Filling holds the date as TEXT and
            // DateEpoch holds a separate INTEGER, and the schema derives neither from the other,
            // so each insert has to set both. Telephone, Telephone1 and Telephone2 are TEXT, which
            // keeps leading zeros and plus signs as written.
            migrationBuilder.CreateTable(
                name: "tbAirwayBill",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AWB = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Mydea = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    PayType = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    CarrierCode = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    CompanyName = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Filling = table.Column<DateTime>(type: "TEXT", nullable: false),
                    DateEpoch = table.Column<long>(type: "INTEGER", nullable: false),
                    Pieces = table.Column<int>(type: "INTEGER", unicode: false, maxLength: 100, nullable: false),
                    Weights = table.Column<decimal>(type: "TEXT", unicode: false, precision: 12, scale: 2, nullable: false),
                    Consignor = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Telephone = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    Consignee = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Telephone1 = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    Supplier = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Telephone2 = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    ARIRL = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false)
                },
                constraints: table =>
                {
                    // AWB has neither a unique constraint nor an index, so the same bill number
                    // can appear on several rows and each search by it scans the table.
                    table.PrimaryKey("PK_tbAirwayBill", x => x.Id);
                });

            // Keyed by ITEMID rather than Id. Like tbSITAccounts, it is a wide row of non-nullable
            // decimals stored as TEXT, and many column names repeat between the two tables. The
            // two column sets are not the same, though, so code that copies values from one table
            // to the other cannot assume that every column exists on both.
            migrationBuilder.CreateTable(
                name: "tbITEMSDATA",
                columns: table => new
                {
                    ITEMID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Cmdty = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Air = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SAF = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    ELC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    NG = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    ETC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    BH = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    BL = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    AC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Municions = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    NTC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Bullets = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    AV = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    C = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    BC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Girls = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    NTLT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Tires = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    RT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Seats = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    RC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    NOT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Stator = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    LAC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    A = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    LT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SBU = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    LC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Links = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Rounds = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    RTC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    T = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    TST = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    M = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Steelhelmet = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    B = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    CBULAR = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    WR = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    E = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    BT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    K = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    AT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    UNTIRES = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    EDAC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SMU = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    DAC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SAG = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    N = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    PGAT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    PAT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    S = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    EAC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    AEC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    DOZEN = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    PC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SRTC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    PAC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    UB = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    D = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    KB = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    EDCG = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SAIS = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    ACU = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SB = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    OCU = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    PKG = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    NTT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    PLIS = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SLIS = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    IB = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    CRIB = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    RSRTC = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    KT = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    WSL = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    PST = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false)
                },
                constraints: table =>
                {
                    // ITEMID is also the name of a plain integer column in tbITEMDETAIL, but no
                    // foreign key links them. Deleting a row here therefore leaves detail rows
                    // carrying its ITEMID unchanged and raises no error.
                    table.PrimaryKey("PK_tbITEMSDATA", x => x.ITEMID);
                });

            // UB, TB and PercentageTB are REAL doubles, unlike the TEXT decimals in the wide
            // tables, so SQLite sorts and compares them numerically. AvailDateCreated and
            // ModifyDate are TEXT dates whose precision 5 is not applied by SQLite. Primary_A_ and
            // Secondary_B_ are the exact column identifiers, trailing underscores included, and
            // any raw SQL must use them that way.
            migrationBuilder.CreateTable(
                name: "tbMemberProfile",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Side = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    Primary_A_ = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Secondary_B_ = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Sherpa = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    FBEmail = table.Column<string>(type: "TEXT", unicode: false, maxLength: 200, nullable: false),
                    UB = table.Column<double>(type: "REAL", unicode: false, precision: 12, scale: 2, nullable: false),
                    TB = table.Column<double>(type: "REAL", unicode: false, precision: 10, scale: 2, nullable: false),
                    PercentageTB = table.Column<double>(type: "REAL", unicode: false, precision: 10, scale: 2, nullable: false),
                    AvailDateCreated = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    IsActive = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    ModifyDate = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    UpdatedBy = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    Rights = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false)
                },
                constraints: table =>
                {
                    // Side is a TEXT column of up to 50 characters, the same shape as tbSide.Side,
                    // but no foreign key ties the two. A profile may therefore name a side that
                    // has no tbSide row, and deleting a tbSide row leaves profiles untouched.
                    table.PrimaryKey("PK_tbMemberProfile", x => x.Id);
                });

            // Verification maps a List<string> onto one TEXT column, so a row's whole list sits in
            // a single value and SQL cannot index or join it item by item. NOT NULL means a null
            // list cannot be saved. ApprovalDate is a TEXT date and ApprovalDateEpoch an INTEGER;
            // nothing in the schema makes them agree.
            migrationBuilder.CreateTable(
                name: "tbPower",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Power = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Verification = table.Column<List<string>>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Fullname = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Position = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    RequestorSector = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    ApprovalDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ApprovalDateEpoch = table.Column<long>(type: "INTEGER", nullable: false),
                    IsActive = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false)
                },
                constraints: table =>
                {
                    // Fullname, Position and RequestorSector are plain TEXT here with no foreign
                    // key to tbAccess. Edits to a tbAccess row therefore do not change rows
                    // already in this table.
                    table.PrimaryKey("PK_tbPower", x => x.Id);
                });

            // Amount is REAL, so 19.99 is held as the nearest binary double, and precision 18 with
            // scale 2 does not round it. The 25-character limits on Cmdty, UploadedByUser and
            // Availability exist only in the model; SQLite stores longer text unchanged.
            migrationBuilder.CreateTable(
                name: "tbPriceMonitoring",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Cmdty = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    Amount = table.Column<double>(type: "REAL", unicode: false, precision: 18, scale: 2, nullable: false),
                    UploadedDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UploadedByUser = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    Availability = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    DateEpoch = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // No unique constraint covers Cmdty and DateEpoch together, so the same
                    // commodity can be recorded more than once for one epoch value, and queries
                    // that expect a single price per commodity and time must choose among them.
                    table.PrimaryKey("PK_tbPriceMonitoring", x => x.Id);
                });

            // Has exactly the same columns, types and lengths as tbPriceMonitoring, but it is a
            // separate table. Rows written to one never show up in the other, and a schema change
            // made to one is not carried to the other.
            migrationBuilder.CreateTable(
                name: "tbPricings",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Cmdty = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    Amount = table.Column<double>(type: "REAL", unicode: false, precision: 18, scale: 2, nullable: false),
                    UploadedDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UploadedByUser = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    Availability = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    DateEpoch = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // As in tbPriceMonitoring, the key is the only index here, so filters on Cmdty
                    // or DateEpoch scan the whole table.
                    table.PrimaryKey("PK_tbPricings", x => x.Id);
                });

            // NATOStockNumber, NCBCode and Manufacturer are nullable TEXT with no length metadata,
            // and they are the only optional columns. The other eleven data columns are NOT NULL,
            // so a row cannot be saved without, for example, a Category and an Hscode.
            migrationBuilder.CreateTable(
                name: "tbNatoStockLists",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    NATOStockNumber = table.Column<string>(type: "TEXT", nullable: true),
                    Cmdty = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    CentralizedItem = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    CmdtyArmsRestricted = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    FederalStockClass = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    Category = table.Column<string>(type: "TEXT", unicode: false, maxLength: 15, nullable: false),
                    Hscode = table.Column<string>(type: "TEXT", unicode: false, maxLength: 15, nullable: false),
                    EquivalentCmdty = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    UnitsOfMeasurement = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    ModifyDate = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    UpdatedBy = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    ItemsRemark = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    NCBCode = table.Column<string>(type: "TEXT", nullable: true),
                    Manufacturer = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // NATOStockNumber has no unique constraint, and SQLite would treat each null
                    // as distinct in any case. A repeated number and a missing number are
                    // therefore both accepted.
                    table.PrimaryKey("PK_tbNatoStockLists", x => x.Id);
                });

            // The key column is IRURid. It is the principal for two cascading foreign keys further
            // down, tbIRURDetails.IRURID and tbMilitaryAttachmentFiles.IRUR_Id, so deleting one
            // row here also removes its detail lines and attachments. IsValid and IsExpired are
            // TEXT flags and ExpiredDate a TEXT date. The schema does not recompute them from
            // DateIssued and ValidityDay as time passes or when those change.
            migrationBuilder.CreateTable(
                name: "tbIRURs",
                columns: table => new
                {
                    IRURid = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ReceivedFrom = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    RequestorEmail = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    RequestorMobileNumber = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    BillingInfo = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    DateIssued = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    ValidityDay = table.Column<int>(type: "INTEGER", nullable: false),
                    IsValid = table.Column<string>(type: "TEXT", unicode: false, maxLength: 15, nullable: false),
                    ExpiredDate = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    IsExpired = table.Column<string>(type: "TEXT", unicode: false, maxLength: 15, nullable: false),
                    IRURType = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    UploadedBy = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    Unit = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Unit is nullable in this table, while the Unit column in tbIRURDetails is
                    // NOT NULL. Copying a null from here into a detail row therefore fails.
                    table.PrimaryKey("PK_tbIRURs", x => x.IRURid);
                });

            // Its key column is ID, in capitals. Description, Remarks and HSCOM carry a maxLength
            // of 20000, which, like every length here, is only metadata: SQLite stores the full
            // string up to its own configured size limit.
            migrationBuilder.CreateTable(
                name: "tbItemLists",
                columns: table => new
                {
                    ID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    VariousCmdty = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Category = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    Hscode = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    IteamReference = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    NS = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    EndUser = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    UniBase = table.Column<string>(type: "TEXT", unicode: false, maxLength: 30, nullable: false),
                    Description = table.Column<string>(type: "TEXT", unicode: false, maxLength: 20000, nullable: false),
                    Remarks = table.Column<string>(type: "TEXT", unicode: false, maxLength: 20000, nullable: false),
                    HSCOM = table.Column<string>(type: "TEXT", unicode: false, maxLength: 20000, nullable: false)
                },
                constraints: table =>
                {
                    // No foreign key or index covers IteamReference or Hscode. Any join from them
                    // to tbNatoStockLists or tbITEMSDATA matches by value alone and scans the
                    // table.
                    table.PrimaryKey("PK_tbItemLists", x => x.ID);
                });

            // Principal for tbBANKAttachmentFiles through a cascading key. Two dates each come as
            // a TEXT and INTEGER pair: Filling with DateEpoch, and MDS_Date with MDSDateEpoch.
            // DocumentFile is a NOT NULL BLOB, so every bank row must carry a byte array, and its
            // maxLength of 4000 does not cap the bytes SQLite keeps.
            migrationBuilder.CreateTable(
                name: "tbBanks",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TransactionNumber = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    Filling = table.Column<DateTime>(type: "TEXT", nullable: false),
                    DateEpoch = table.Column<long>(type: "INTEGER", nullable: false),
                    Beneficiary = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    PaymentType = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    IssuingBank = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    NotifyingBank = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Telephone = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    MDS_Date = table.Column<DateTime>(type: "TEXT", nullable: false),
                    MDSDateEpoch = table.Column<long>(type: "INTEGER", nullable: false),
                    Confidentiality = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    EndUse = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    ReleaseNumber = table.Column<string>(type: "TEXT", unicode: false, maxLength: 200, nullable: false),
                    Mydea = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    DocumentFile = table.Column<byte[]>(type: "BLOB", unicode: false, maxLength: 4000, nullable: false),
                    DocumentFilename = table.Column<string>(type: "TEXT", unicode: false, maxLength: 200, nullable: false)
                },
                constraints: table =>
                {
                    // A bank row holds one file in its own DocumentFile column and can own more
                    // rows in tbBANKAttachmentFiles. Deleting the bank row removes both: the
                    // column goes with the row, and the attachment rows go by cascade.
                    table.PrimaryKey("PK_tbBanks", x => x.Id);
                });

            // GrossTonnage is a REAL with no precision or scale arguments and is the table's only
            // numeric column besides the key. ModifyDate is a TEXT-stored date, and the remaining
            // columns are NOT NULL TEXT.
            migrationBuilder.CreateTable(
                name: "tbVesselLists",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ShipName = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    VATPIN_Shipper = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    VATPIN_Consignee = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Country = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Capital = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Description = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    ModifyDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedBy = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    ShipType = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    GrossTonnage = table.Column<double>(type: "REAL", nullable: false),
                    FlagAffiliation = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false)
                },
                constraints: table =>
                {
                    // ShipName has no unique constraint or index, so two rows may carry the same
                    // name, and a lookup by name scans the table.
                    table.PrimaryKey("PK_tbVesselLists", x => x.Id);
                });

            // Principal for two cascading children, tbImportsAttachmentFiles and tbITEMDETAIL, so
            // removing an import also removes its files and item lines. Total and Progress are
            // decimals held as TEXT. The precision 5 and scale 2 on Progress are not checked, so
            // 150.5 or 0.333 is stored as written. Authority, DateDelivery, DeliveryDateTime,
            // RefDate and Filling are DateTime values stored as TEXT, and DateEpoch is a separate
            // INTEGER.
            migrationBuilder.CreateTable(
                name: "tbImports",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ImportReferenceID = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    RequestType = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    Forms = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    CompanyName = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    CompanyAddress = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    TIN = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    Email = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    LiabilityCountry = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    ProjectAddress = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    deliveryLocation = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    ProjectTitle = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    TypeofAcquisition = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    Authority = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    DateDelivery = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    DeliveryDateTime = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    RefPRDRAN = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    RefDate = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    Filling = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    Total = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    SITStatus = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    DateEpoch = table.Column<long>(type: "INTEGER", nullable: false),
                    MCRAN = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    Progress = table.Column<decimal>(type: "TEXT", unicode: false, precision: 5, scale: 2, nullable: false),
                    AllocSector = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false)
                },
                constraints: table =>
                {
                    // ImportReferenceID is limited to 25 characters only in the model and has no
                    // unique constraint, so Id is the only value SQLite keeps distinct across
                    // rows.
                    table.PrimaryKey("PK_tbImports", x => x.Id);
                });

            // Its eighteen columns after the key match tbImports in name, type and length, except
            // that the reference column is ExportsReferenceID. It lacks Filling, Total, DateEpoch,
            // MCRAN, Progress and AllocSector, and no table in this migration has a foreign key to
            // it, so deleting an export removes only that row.
            migrationBuilder.CreateTable(
                name: "tbExports",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ExportsReferenceID = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    RequestType = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    Forms = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    CompanyName = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    CompanyAddress = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    TIN = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    Email = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    LiabilityCountry = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    ProjectAddress = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    deliveryLocation = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    ProjectTitle = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    TypeofAcquisition = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    Authority = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    DateDelivery = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    DeliveryDateTime = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    RefPRDRAN = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false),
                    RefDate = table.Column<DateTime>(type: "TEXT", unicode: false, precision: 5, nullable: false),
                    SITStatus = table.Column<string>(type: "TEXT", unicode: false, maxLength: 25, nullable: false)
                },
                constraints: table =>
                {
                    // With no child table pointing here, the primary key is the table's only
                    // index, and searches by ExportsReferenceID or CompanyName scan every row.
                    table.PrimaryKey("PK_tbExports", x => x.Id);
                });

            // Each row belongs to one tbIRURs row through IRURID; ItemRef is a plain integer with
            // no constraint. The quantity columns are decimals stored as TEXT with scale 2
            // recorded only as metadata. SIT_AvailableCmdtyQty has scale 0, which is also
            // unenforced, so 2.5 is kept as 2.5. Position is an integer with no uniqueness rule,
            // so two lines of the same request can share a position.
            migrationBuilder.CreateTable(
                name: "tbIRURDetails",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ItemRef = table.Column<int>(type: "INTEGER", nullable: false),
                    IRURID = table.Column<int>(type: "INTEGER", nullable: false),
                    Cmdty = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    Description = table.Column<string>(type: "TEXT", unicode: false, maxLength: 1000, nullable: false),
                    Remarks = table.Column<string>(type: "TEXT", unicode: false, maxLength: 1000, nullable: false),
                    RequestedQuantity = table.Column<decimal>(type: "TEXT", unicode: false, precision: 18, scale: 2, nullable: false),
                    SIT_Quantity = table.Column<decimal>(type: "TEXT", unicode: false, precision: 18, scale: 2, nullable: false),
                    IRURStatus = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    IRURRemarks = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    ApproveCapCmdtyQuantity = table.Column<decimal>(type: "TEXT", unicode: false, precision: 18, scale: 2, nullable: false),
                    IssuedQuantity = table.Column<decimal>(type: "TEXT", unicode: false, precision: 18, scale: 2, nullable: false),
                    Base = table.Column<decimal>(type: "TEXT", unicode: false, precision: 18, scale: 2, nullable: false),
                    RemainingIRUR = table.Column<decimal>(type: "TEXT", unicode: false, precision: 18, scale: 2, nullable: false),
                    RemainingIRUR_IssuedVariance = table.Column<decimal>(type: "TEXT", unicode: false, precision: 18, scale: 2, nullable: false),
                    SIT_Committed_qty = table.Column<decimal>(type: "TEXT", unicode: false, precision: 18, scale: 2, nullable: false),
                    SIT_AvailableCmdtyQty = table.Column<decimal>(type: "TEXT", unicode: false, precision: 18, scale: 0, nullable: false),
                    Consumed = table.Column<decimal>(type: "TEXT", unicode: false, precision: 18, scale: 2, nullable: false),
                    Uncosumed = table.Column<decimal>(type: "TEXT", unicode: false, precision: 18, scale: 2, nullable: false),
                    TransactionNum = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    Unit = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    Allocation = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    Status = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    Position = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the detail row's own key; the link to the parent request is the
                    // separate IRURID column, constrained in the next step.
                    table.PrimaryKey("PK_tbIRURDetails", x => x.Id);
                    // FK_tbIRURDetails_tbIRURs_IRURID requires every IRURID to equal an existing
                    // tbIRURs.IRURid. Inserting a detail for request 42 fails if request 42 does
                    // not exist, and deleting request 42 deletes all of its details through
                    // ReferentialAction.Cascade. SQLite enforces both only while foreign key
                    // checking is on for the connection.
                    table.ForeignKey(
                        name: "FK_tbIRURDetails_tbIRURs_IRURID",
                        column: x => x.IRURID,
                        principalTable: "tbIRURs",
                        principalColumn: "IRURid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Attachment rows for tbBanks. FileSize is TEXT, not a number, so comparing sizes in
            // SQL compares strings: '900' sorts after '1000' because '9' is greater than '1'.
            // FileData is a NOT NULL BLOB whose maxLength of 4000 does not limit the bytes stored.
            migrationBuilder.CreateTable(
                name: "tbBANKAttachmentFiles",
                columns: table => new
                {
                    ID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Filename = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Extension = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    FileSize = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    FileType = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    FileData = table.Column<byte[]>(type: "BLOB", unicode: false, maxLength: 4000, nullable: false),
                    Bank_id = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // ID is the attachment's own key, and Bank_id names the owning bank. Several
                    // attachment rows may share one Bank_id.
                    table.PrimaryKey("PK_tbBANKAttachmentFiles", x => x.ID);
                    // Bank_id must match an existing tbBanks.Id, and deleting a bank cascades
                    // here. Removing bank 5, for example, removes every attachment whose Bank_id
                    // is 5, with no separate delete needed for them.
                    table.ForeignKey(
                        name: "FK_tbBANKAttachmentFiles_tbBanks_Bank_id",
                        column: x => x.Bank_id,
                        principalTable: "tbBanks",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same file layout as tbBANKAttachmentFiles, but with shorter length metadata on
            // Filename, Extension and FileType and an extra NOT NULL Comment. SQLite enforces none
            // of the lengths, so a 600-character Filename is stored in full.
            migrationBuilder.CreateTable(
                name: "tbImportsAttachmentFiles",
                columns: table => new
                {
                    ID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Filename = table.Column<string>(type: "TEXT", unicode: false, maxLength: 500, nullable: false),
                    Extension = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    FileSize = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    FileType = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    FileData = table.Column<byte[]>(type: "BLOB", unicode: false, maxLength: 4000, nullable: false),
                    Imports_id = table.Column<int>(type: "INTEGER", nullable: false),
                    Comment = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false)
                },
                constraints: table =>
                {
                    // ID is the attachment's own key, and Imports_id names the owning import. One
                    // import can have any number of attachment rows.
                    table.PrimaryKey("PK_tbImportsAttachmentFiles", x => x.ID);
                    // Imports_id must name an existing tbImports.Id. Deleting an import cascades
                    // to its attachments here and, through the tbITEMDETAIL key below, to its item
                    // lines in the same statement.
                    table.ForeignKey(
                        name: "FK_tbImportsAttachmentFiles_tbImports_Imports_id",
                        column: x => x.Imports_id,
                        principalTable: "tbImports",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Item lines for an import: Impid links to tbImports.Id. ITEMID, Cmdty, Category,
            // Hscode and NSN are stored directly on the row with no constraint to any list table,
            // so later edits to those tables do not change existing lines. Quantity is a
            // TEXT-stored decimal, and Position is an unconstrained integer.
            migrationBuilder.CreateTable(
                name: "tbITEMDETAIL",
                columns: table => new
                {
                    ImpDetailID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Impid = table.Column<int>(type: "INTEGER", nullable: false),
                    ITEMID = table.Column<int>(type: "INTEGER", nullable: false),
                    Cmdty = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    Category = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    Hscode = table.Column<string>(type: "TEXT", unicode: false, maxLength: 4000, nullable: false),
                    NSN = table.Column<string>(type: "TEXT", unicode: false, maxLength: 100, nullable: false),
                    Units = table.Column<string>(type: "TEXT", unicode: false, maxLength: 30, nullable: false),
                    Quantity = table.Column<decimal>(type: "TEXT", unicode: false, precision: 28, nullable: false),
                    Remarks = table.Column<string>(type: "TEXT", unicode: false, maxLength: 20000, nullable: false),
                    Position = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is ImpDetailID, not ITEMID; ITEMID is just a data column, and
                    // several lines may share it.
                    table.PrimaryKey("PK_tbITEMDETAIL", x => x.ImpDetailID);
                    // Impid must name an existing tbImports.Id, so a line cannot be inserted
                    // before its import row exists. Deleting the import cascades and removes every
                    // line whose Impid matches.
                    table.ForeignKey(
                        name: "FK_tbITEMDETAIL_tbImports_Impid",
                        column: x => x.Impid,
                        principalTable: "tbImports",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Second child table of tbIRURs, beside tbIRURDetails. Its file layout matches
            // tbImportsAttachmentFiles without the Comment column, with the same unenforced
            // lengths and a NOT NULL FileData BLOB.
            migrationBuilder.CreateTable(
                name: "tbMilitaryAttachmentFiles",
                columns: table => new
                {
                    ID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Filename = table.Column<string>(type: "TEXT", unicode: false, maxLength: 500, nullable: false),
                    Extension = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    FileSize = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    FileType = table.Column<string>(type: "TEXT", unicode: false, maxLength: 50, nullable: false),
                    FileData = table.Column<byte[]>(type: "BLOB", unicode: false, maxLength: 4000, nullable: false),
                    IRUR_Id = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // ID is the attachment's own key; IRUR_Id holds the parent request's IRURid.
                    table.PrimaryKey("PK_tbMilitaryAttachmentFiles", x => x.ID);
                    // IRUR_Id must name an existing tbIRURs.IRURid. Deleting one request therefore
                    // cascades into both this table and tbIRURDetails, so its attachments and
                    // detail lines disappear together.
                    table.ForeignKey(
                        name: "FK_tbMilitaryAttachmentFiles_tbIRURs_IRUR_Id",
                        column: x => x.IRUR_Id,
                        principalTable: "tbIRURs",
                        principalColumn: "IRURid",
                        onDelete: ReferentialAction.Cascade);
                });

            // SQLite does not index a foreign key column by itself. Without this index, every
            // cascade delete from tbBanks and every fetch of one bank's attachments would scan the
            // whole attachment table. The index is non-unique, so one bank can still own many
            // rows. It has to come after the CreateTable calls, because each index needs its table
            // to exist.
            migrationBuilder.CreateIndex(
                name: "IX_tbBANKAttachmentFiles_Bank_id",
                table: "tbBANKAttachmentFiles",
                column: "Bank_id");

            // Non-unique index on IRURID, so the detail lines of one request are found without a
            // full scan, both when they are loaded and when a tbIRURs delete cascades into this
            // table.
            migrationBuilder.CreateIndex(
                name: "IX_tbIRURDetails_IRURID",
                table: "tbIRURDetails",
                column: "IRURID");

            // Indexes Impid so that loading or cascade-deleting the item lines of one import
            // touches only that import's rows. ITEMID gets no index here, since it has no foreign
            // key.
            migrationBuilder.CreateIndex(
                name: "IX_tbITEMDETAIL_Impid",
                table: "tbITEMDETAIL",
                column: "Impid");

            // Indexes Imports_id for the same reason as the bank attachment index: cascade deletes
            // from tbImports and per-import file lookups use it instead of scanning.
            migrationBuilder.CreateIndex(
                name: "IX_tbImportsAttachmentFiles_Imports_id",
                table: "tbImportsAttachmentFiles",
                column: "Imports_id");

            // Indexes IRUR_Id. Together with the IRURID index on tbIRURDetails, this means
            // deleting one tbIRURs row finds both sets of dependent rows without scanning either
            // child table.
            migrationBuilder.CreateIndex(
                name: "IX_tbMilitaryAttachmentFiles_IRUR_Id",
                table: "tbMilitaryAttachmentFiles",
                column: "IRUR_Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down removes every table Up created, along with all of their data. Dropping a table
            // in SQLite also drops its indexes and its own foreign keys, so no DropIndex calls are
            // needed. Standalone and child tables are dropped first, and the three parent tables
            // come at the end.
            migrationBuilder.DropTable(
                name: "tbAccess");

            // tbAirportLists has no foreign keys in either direction, so its place in this order
            // does not matter.
            migrationBuilder.DropTable(
                name: "tbAirportLists");

            // tbAirwayBill stands alone, so dropping it affects no other table.
            migrationBuilder.DropTable(
                name: "tbAirwayBill");

            // Dropped before tbBanks. Because this child table is already gone when tbBanks is
            // dropped, no cascade runs into it at that point.
            migrationBuilder.DropTable(
                name: "tbBANKAttachmentFiles");

            // tbExports has no children and no parent, so dropping it here affects only its own
            // rows.
            migrationBuilder.DropTable(
                name: "tbExports");

            // Dropped before tbIRURs, the table its foreign key points at. With foreign key
            // checking on, SQLite's DROP TABLE on a parent first deletes the parent's rows, which
            // would cascade into any child tables still present.
            migrationBuilder.DropTable(
                name: "tbIRURDetails");

            // One of the two children of tbImports. It is removed ahead of the tbImports drop at
            // the end.
            migrationBuilder.DropTable(
                name: "tbImportsAttachmentFiles");

            // The other child of tbImports. Its Impid foreign key and index go with it, leaving
            // tbImports with no dependents by the time it is dropped.
            migrationBuilder.DropTable(
                name: "tbITEMDETAIL");

            // tbITEMSDATA is not referenced by any foreign key, including from
            // tbITEMDETAIL.ITEMID, so it could be dropped at any point in this list.
            migrationBuilder.DropTable(
                name: "tbITEMSDATA");

            // tbItemLists has no constraints to other tables and drops on its own.
            migrationBuilder.DropTable(
                name: "tbItemLists");

            // tbMemberProfile has no foreign key to tbSide, so the order of these two drops does
            // not matter.
            migrationBuilder.DropTable(
                name: "tbMemberProfile");

            // The second child of tbIRURs. It is dropped before tbIRURs so that no cascade from
            // that later drop reaches it.
            migrationBuilder.DropTable(
                name: "tbMilitaryAttachmentFiles");

            // tbNatoStockLists stands alone; its nullable and non-nullable columns go with it.
            migrationBuilder.DropTable(
                name: "tbNatoStockLists");

            // tbPower stands alone, and the TEXT column holding each row's Verification list is
            // removed with it.
            migrationBuilder.DropTable(
                name: "tbPower");

            // tbPriceMonitoring and tbPricings are independent tables with the same layout, and
            // each needs its own drop.
            migrationBuilder.DropTable(
                name: "tbPriceMonitoring");

            // Dropping tbPricings does not affect tbPriceMonitoring; the two share no constraint.
            migrationBuilder.DropTable(
                name: "tbPricings");

            // tbSide stands alone. Member profiles that hold the same Side text are not linked to
            // it.
            migrationBuilder.DropTable(
                name: "tbSide");

            // Drops the wide decimal table keyed by Id. It has no relationship to tbITEMSDATA
            // despite their shared column names.
            migrationBuilder.DropTable(
                name: "tbSITAccounts");

            // tbVesselLists is the last standalone table, and after it only the three parents
            // remain.
            migrationBuilder.DropTable(
                name: "tbVesselLists");

            // All of tbBanks' dependents, namely tbBANKAttachmentFiles, have been dropped above,
            // so this drop has no child rows to cascade into.
            migrationBuilder.DropTable(
                name: "tbBanks");

            // Both of tbImports' children, tbImportsAttachmentFiles and tbITEMDETAIL, are already
            // gone, so tbImports can be dropped without touching other tables.
            migrationBuilder.DropTable(
                name: "tbImports");

            // tbIRURs is dropped last, after both of its children, tbIRURDetails and
            // tbMilitaryAttachmentFiles. This mirrors Up, which creates it before them.
            migrationBuilder.DropTable(
                name: "tbIRURs");
        }
    }
}
