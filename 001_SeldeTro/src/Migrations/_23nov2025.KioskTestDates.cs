/*
 * Schema migration for the SQLite database behind CustomDbContext: Up gives the LoaderMaster,
 * Kiosks and HopperMasters tables nullable TestDate and TestInterval columns and creates a
 * BillHopperMapping table keyed by an autoincrement Id, and Down undoes each of those changes. EF
 * Core runs Up when this migration is applied and Down when the database is reverted past it.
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
            // Nullable, so rows already in LoaderMaster get NULL and no default value is needed;
            // the DateTime is stored as SQLite TEXT.
            migrationBuilder.AddColumn<DateTime>(
                name: "TestDate",
                table: "LoaderMaster",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "TestDate",
                table: "Kiosks",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "TestDate",
                table: "HopperMasters",
                type: "TEXT",
                nullable: true);

            // TestInterval is a plain integer with no unit fixed here; like TestDate it is
            // nullable, so existing rows stay valid.
            migrationBuilder.AddColumn<int>(
                name: "TestInterval",
                table: "LoaderMaster",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "TestInterval",
                table: "Kiosks",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "TestInterval",
                table: "HopperMasters",
                type: "INTEGER",
                nullable: true);

            // Only the primary key is declared: KioskId, BillId and HopperId get no foreign key or
            // index, so the database does not check that they match rows in other tables.
            migrationBuilder.CreateTable(
                name: "BillHopperMapping",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    KioskId = table.Column<int>(type: "INTEGER", nullable: false),
                    BillId = table.Column<int>(type: "INTEGER", nullable: false),
                    HopperId = table.Column<int>(type: "INTEGER", nullable: false),
                    AddReff = table.Column<DateTime>(type: "TEXT", nullable: false),
                    EditReff = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BillHopperMapping", x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting discards every stored TestDate and TestInterval value; the drops need no
            // particular order since none depends on another.
            migrationBuilder.DropColumn(
                name: "TestDate",
                table: "LoaderMaster");

            migrationBuilder.DropColumn(
                name: "TestDate",
                table: "Kiosks");

            migrationBuilder.DropColumn(
                name: "TestDate",
                table: "HopperMasters");

            migrationBuilder.DropColumn(
                name: "TestInterval",
                table: "LoaderMaster");

            migrationBuilder.DropColumn(
                name: "TestInterval",
                table: "Kiosks");

            migrationBuilder.DropColumn(
                name: "TestInterval",
                table: "HopperMasters");

            // Dropping the table deletes all of its mapping rows with it.
            migrationBuilder.DropTable(
                name: "BillHopperMapping");
        }
    }
}
