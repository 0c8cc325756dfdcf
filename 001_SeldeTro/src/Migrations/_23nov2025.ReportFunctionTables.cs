/*
 * Entity Framework Core migration that adds three standalone tables on upgrade and drops them on
 * rollback. Up creates nub_ut_dcd, keyed by a text autocode with every other column nullable text.
 * It then creates nub_ut_function, keyed by an integer rev and made mostly of non-nullable boolean
 * flags, and nub_ut_report, keyed by an integer REV with nullable text columns. The column types
 * follow SQLite's type names, with booleans stored as INTEGER. No foreign keys or indexes link the
 * tables, so neither Up nor Down depends on the order in which they are created or dropped.
 */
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
            // Every column here is TEXT, including the date and time fields such as engineer_date,
            // supervisor_idate, flow_date and flow_time, so the database applies no date rules:
            // their format is whatever the writing code stores, and SQL comparisons or ORDER BY on
            // them compare strings. For example, "9/1" sorts after "10/1". Only autocode is
            // non-nullable, because it is the key; every other field may be left null.
            migrationBuilder.CreateTable(
                name: "nub_ut_dcd",
                columns: table => new
                {
                    autocode = table.Column<string>(type: "TEXT", nullable: false),
                    reportnumber = table.Column<string>(type: "TEXT", nullable: true),
                    title = table.Column<string>(type: "TEXT", nullable: true),
                    designposid = table.Column<string>(type: "TEXT", nullable: true),
                    ik_name = table.Column<string>(type: "TEXT", nullable: true),
                    tk_name = table.Column<string>(type: "TEXT", nullable: true),
                    engineer_code = table.Column<string>(type: "TEXT", nullable: true),
                    engineer_name = table.Column<string>(type: "TEXT", nullable: true),
                    supervisor_code = table.Column<string>(type: "TEXT", nullable: true),
                    supervisor_name = table.Column<string>(type: "TEXT", nullable: true),
                    engineer_icode = table.Column<string>(type: "TEXT", nullable: true),
                    engineer_iname = table.Column<string>(type: "TEXT", nullable: true),
                    supervisor_idcode = table.Column<string>(type: "TEXT", nullable: true),
                    supervisor_iname = table.Column<string>(type: "TEXT", nullable: true),
                    engineer_date = table.Column<string>(type: "TEXT", nullable: true),
                    supervisor_date = table.Column<string>(type: "TEXT", nullable: true),
                    engineer_idate = table.Column<string>(type: "TEXT", nullable: true),
                    supervisor_idate = table.Column<string>(type: "TEXT", nullable: true),
                    module_code = table.Column<string>(type: "TEXT", nullable: true),
                    yplan = table.Column<string>(type: "TEXT", nullable: true),
                    section = table.Column<string>(type: "TEXT", nullable: true),
                    document_type1 = table.Column<string>(type: "TEXT", nullable: true),
                    document_type2 = table.Column<string>(type: "TEXT", nullable: true),
                    dtel = table.Column<string>(type: "TEXT", nullable: true),
                    subject = table.Column<string>(type: "TEXT", nullable: true),
                    location = table.Column<string>(type: "TEXT", nullable: true),
                    devicename = table.Column<string>(type: "TEXT", nullable: true),
                    assignee = table.Column<string>(type: "TEXT", nullable: true),
                    classification = table.Column<string>(type: "TEXT", nullable: true),
                    publicity = table.Column<string>(type: "TEXT", nullable: true),
                    sitename = table.Column<string>(type: "TEXT", nullable: true),
                    documentname = table.Column<string>(type: "TEXT", nullable: true),
                    ut_module_code = table.Column<string>(type: "TEXT", nullable: true),
                    remark = table.Column<string>(type: "TEXT", nullable: true),
                    flow_date = table.Column<string>(type: "TEXT", nullable: true),
                    flow_time = table.Column<string>(type: "TEXT", nullable: true),
                    status = table.Column<string>(type: "TEXT", nullable: true),
                    supervisor_scheck = table.Column<string>(type: "TEXT", nullable: true),
                    engineer_estype = table.Column<string>(type: "TEXT", nullable: true),
                    engineer_ii = table.Column<string>(type: "TEXT", nullable: true),
                    engineer_error = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // autocode is a string primary key with no default or value generation
                    // declared here, so each insert must supply a unique non-null value. Inserting
                    // an autocode that already exists fails with a constraint error instead of
                    // overwriting the row.
                    table.PrimaryKey("PK_nub_ut_dcd", x => x.autocode);
                });

            // All boolean flags are non-nullable INTEGER columns with no declared default. Inserts
            // through EF Core write false for an unset bool property, but raw SQL inserts must
            // give every flag a value or they fail. Only designpfsteel, designpfsteelty and
            // designpftypeother may be null. designautocode is required text but has no foreign
            // key to nub_ut_dcd.autocode, so the database does not check that the referenced row
            // exists.
            migrationBuilder.CreateTable(
                name: "nub_ut_function",
                columns: table => new
                {
                    rev = table.Column<long>(type: "INTEGER", nullable: false),
                    designautocode = table.Column<string>(type: "TEXT", nullable: false),
                    updateflow = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfmaker = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfmakerls = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfcheck = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfself = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfsteel = table.Column<string>(type: "TEXT", nullable: true),
                    designpfsteelty = table.Column<string>(type: "TEXT", nullable: true),
                    designpfreport = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfrt = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfpt = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfmt = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfut = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfwelder = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfwelderi = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfwelderf = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfqa = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfgeneral = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpffinal = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfmethodarc = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfmethodgen = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfmethodsub = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfmethodgta = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfmethodgtaf = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfmethodsmaw = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfconfirm = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfverify = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfapprove = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfthashape = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfcylinder = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfelliptical = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpffnf = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfsquare = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfhemispherica = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfsphersegment = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfconcentric = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfeccentric = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfflat = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpfreflat = table.Column<bool>(type: "INTEGER", nullable: false),
                    designpftypeother = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The key is rev alone, so designautocode is not unique, and several rows may
                    // carry the same design autocode with different rev values. In SQLite, a
                    // single-column INTEGER PRIMARY KEY is an alias for the rowid, so an insert
                    // that omits rev gets a value assigned by the database.
                    table.PrimaryKey("PK_nub_ut_function", x => x.rev);
                });

            // Unlike the other two tables, these column names are upper case. Entity mappings and
            // any raw SQL must use the names as written here, for example REV and DATE rather than
            // rev and date. DATE is TEXT, like the dates in nub_ut_dcd, so any date format is kept
            // only by the code that writes it.
            migrationBuilder.CreateTable(
                name: "nub_ut_report",
                columns: table => new
                {
                    REV = table.Column<long>(type: "INTEGER", nullable: false),
                    DATE = table.Column<string>(type: "TEXT", nullable: true),
                    CODE = table.Column<string>(type: "TEXT", nullable: true),
                    NAME = table.Column<string>(type: "TEXT", nullable: true),
                    IDEA = table.Column<string>(type: "TEXT", nullable: true),
                    ACTION = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // REV is this table's own integer key and has the same rowid behaviour in
                    // SQLite. No constraint ties it to nub_ut_function.rev, so equal numbers in
                    // the two tables are not linked by the database.
                    table.PrimaryKey("PK_nub_ut_report", x => x.REV);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down undoes Up by dropping the tables outright, so rolling back this migration
            // deletes every row stored in them; nothing is copied elsewhere first.
            migrationBuilder.DropTable(
                name: "nub_ut_dcd");

            // Dropping nub_ut_function does not touch nub_ut_dcd rows that share a designautocode,
            // since no foreign key connects the two tables.
            migrationBuilder.DropTable(
                name: "nub_ut_function");

            // nub_ut_report is dropped last, though with no dependencies between the tables any
            // order would succeed.
            migrationBuilder.DropTable(
                name: "nub_ut_report");
        }
    }
}
