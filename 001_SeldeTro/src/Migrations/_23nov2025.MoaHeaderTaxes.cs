/*
 * Extends a SQLite schema through Entity Framework Core: Up adds a nullable fiscal-year column to
 * MasterAppData, four columns to AnnualTaxes, and a new MOAHeader table linked to MasterAppData by
 * foreign key and index. Down removes everything Up added, dropping the table and then the
 * columns.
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
            // Nullable, so existing MasterAppData rows simply get null and no default is needed.
            migrationBuilder.AddColumn<int>(
                name: "StartFY",
                table: "MasterAppData",
                type: "INTEGER",
                nullable: true);

            // SQLite has no date type, so the value is stored as TEXT; existing rows must get a
            // value because the column is non-nullable, and receive the year-1 minimum date.
            migrationBuilder.AddColumn<DateTime>(
                name: "SEPDate",
                table: "AnnualTaxes",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // Booleans are stored as INTEGER in SQLite, so existing rows get 0 (false).
            migrationBuilder.AddColumn<bool>(
                name: "IsOriginalMOA",
                table: "AnnualTaxes",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Existing rows get 0; this migration adds no foreign key on this column, so 0 is not
            // checked against MOAHeader.
            migrationBuilder.AddColumn<int>(
                name: "MOAHeaderID",
                table: "AnnualTaxes",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "MOAOpenDesc",
                table: "AnnualTaxes",
                type: "TEXT",
                nullable: true);

            // The Sqlite:Autoincrement annotation makes ID an AUTOINCREMENT key, so new headers
            // get generated IDs.
            migrationBuilder.CreateTable(
                name: "MOAHeader",
                columns: table => new
                {
                    ID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    StartFY = table.Column<int>(type: "INTEGER", nullable: false),
                    MOAInstallYear = table.Column<int>(type: "INTEGER", nullable: false),
                    SEPDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsOriginalMOA = table.Column<bool>(type: "INTEGER", nullable: false),
                    MasterDataId = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MOAHeader", x => x.ID);
                    // MasterDataId is nullable, so a header row may exist without a MasterAppData
                    // parent.
                    table.ForeignKey(
                        name: "FK_MOAHeader_MasterAppData_MasterDataId",
                        column: x => x.MasterDataId,
                        principalTable: "MasterAppData",
                        principalColumn: "ID");
                });

            // Indexes the foreign key column so lookups of headers by MasterAppData row avoid a
            // full scan.
            migrationBuilder.CreateIndex(
                name: "IX_MOAHeader_MasterDataId",
                table: "MOAHeader",
                column: "MasterDataId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its index and foreign key; data in it and in the
            // dropped columns is lost.
            migrationBuilder.DropTable(
                name: "MOAHeader");

            migrationBuilder.DropColumn(
                name: "StartFY",
                table: "MasterAppData");

            migrationBuilder.DropColumn(
                name: "SEPDate",
                table: "AnnualTaxes");

            migrationBuilder.DropColumn(
                name: "IsOriginalMOA",
                table: "AnnualTaxes");

            migrationBuilder.DropColumn(
                name: "MOAHeaderID",
                table: "AnnualTaxes");

            migrationBuilder.DropColumn(
                name: "MOAOpenDesc",
                table: "AnnualTaxes");
        }
    }
}
