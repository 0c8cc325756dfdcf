/*
 * Defines an Entity Framework Core migration that adds a table of per-employee monthly cost
 * figures, with an email-sent flag and timestamps. Up creates the table, its key, a foreign key to
 * the employee detail table and lookup indexes. Down drops the table again. The employee table
 * must already exist when Up runs, because the foreign key references it.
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
// Every decimal column is declared with SQL type TEXT, precision 18 and scale 2, so values are
// held as text rather than as a native numeric type. email_sent is a boolean stored as INTEGER and
// is false when an insert omits it. sapid is nullable, so a row can exist with no linked employee.
migrationBuilder.CreateTable(
                name: "excess_liability_details",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Autoincrement", true),
                    sapid = table.Column<string>(type: "TEXT", maxLength: 50, nullable: true),
                    voice_limit_amount = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    voice_limit_count = table.Column<int>(type: "INTEGER", nullable: false),
                    roaming_cost = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    data_cost = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    calldivert_cost = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    total_cost = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    reversal_call_cost = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    international_call_cost = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    other_nw_call_cost = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    other_roaming_call_cost = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    voice_cost_limit = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    grand_sum = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    month = table.Column<int>(type: "INTEGER", nullable: false),
                    year = table.Column<int>(type: "INTEGER", nullable: false),
                    email_sent = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: false),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: false)
                },
                constraints: table =>
                {
                    // The Autoincrement annotation fills id, so inserts leave it unset.
                    table.PrimaryKey("PK_excess_liability_details", x => x.id);
                    // No delete action is given, so the NoAction default applies and deleting an
                    // employee row does not cascade to its cost rows. SAPID must be a key of the
                    // principal table for the constraint to be created.
                    table.ForeignKey(
                        name: "FK_excess_liability_details_ozphone_employee_detail_sapid",
                        column: x => x.sapid,
                        principalTable: "ozphone_employee_detail",
                        principalColumn: "SAPID");
                });

            migrationBuilder.CreateIndex(
                name: "IX_excess_liability_details_sapid",
                table: "excess_liability_details",
                column: "sapid");

            // Lets queries that pick rows by whether their email has been sent avoid a full table
            // scan.
            migrationBuilder.CreateIndex(
                name: "ix_excess_detail_email_sent",
                table: "excess_liability_details",
                column: "email_sent");

            migrationBuilder.CreateIndex(
                name: "ix_excess_detail_sapid",
                table: "excess_liability_details",
                column: "sapid");

            // Year comes first, so this index serves filters on year alone or on year and month
            // together, but not on month alone.
            migrationBuilder.CreateIndex(
                name: "ix_excess_detail_year_month",
                table: "excess_liability_details",
                columns: new[] { "year", "month" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
// Dropping the table also removes its indexes and foreign key and deletes every stored row.
migrationBuilder.DropTable(
                name: "excess_liability_details");
        }
    }
}
