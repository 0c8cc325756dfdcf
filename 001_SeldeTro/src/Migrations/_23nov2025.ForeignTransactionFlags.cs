/*
 * Schema and seed-data step for the EF Core migration history: Up removes three Menu entries, adds
 * a nullable CreatedDate column and five nullable IsForeignTransaction flags, seeds one ConfigKeys
 * row and relabels one menu item. Down undoes each of these, mostly in reverse order, so rolling
 * back to the previous migration restores the earlier shape. The Migration attribute's identifier
 * is what EF compares with the migrations history table to decide whether this step has run.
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
            // The three deletions match rows by MenuId alone, so a missing row is not an error
            // here; Down re-creates all three.
            migrationBuilder.DeleteData(
                table: "Menu",
                keyColumn: "MenuId",
                keyValue: "1-4-15");

            migrationBuilder.DeleteData(
                table: "Menu",
                keyColumn: "MenuId",
                keyValue: "1-4-19");

            migrationBuilder.DeleteData(
                table: "Menu",
                keyColumn: "MenuId",
                keyValue: "1-4-6");

            // Nullable, so rows that already exist need no value when the column is added.
            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedDate",
                table: "StatusUpdateRequests",
                type: "TEXT",
                nullable: true);

            // The same nullable flag with a false default goes onto five header-style tables, so
            // inserts that leave it out get false rather than null.
            migrationBuilder.AddColumn<bool>(
                name: "IsForeignTransaction",
                table: "SalesOrderHed",
                type: "bit",
                nullable: true,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsForeignTransaction",
                table: "QuotationHed",
                type: "bit",
                nullable: true,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsForeignTransaction",
                table: "PackageHed",
                type: "bit",
                nullable: true,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsForeignTransaction",
                table: "Invoice",
                type: "bit",
                nullable: true,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsForeignTransaction",
                table: "Delivery",
                type: "bit",
                nullable: true,
                defaultValue: false);

            // Only ConfigID, Description and Name are given; any other ConfigKeys columns take
            // their database defaults.
            migrationBuilder.InsertData(
                table: "ConfigKeys",
                columns: new[] { "ConfigID", "Description", "Name" },
                values: new object[] { 1, "ConfigID for ReturnQtyApprovalLogic for Returns", "ReturnQtyApprovalLogic" });

            // Changes only the displayed name key of menu 1-4-86; MenuId and every other column
            // stay as they are.
            migrationBuilder.UpdateData(
                table: "Menu",
                keyColumn: "MenuId",
                keyValue: "1-4-86",
                column: "MenuNameKey",
                value: "Exchange Gain/(Loss)");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removed first, since it is the last thing Up added.
            migrationBuilder.DeleteData(
                table: "ConfigKeys",
                keyColumn: "ConfigID",
                keyValue: 1);

            // Dropping these columns discards whatever values were stored in them after Up ran.
            migrationBuilder.DropColumn(
                name: "CreatedDate",
                table: "StatusUpdateRequests");

            migrationBuilder.DropColumn(
                name: "IsForeignTransaction",
                table: "SalesOrderHed");

            migrationBuilder.DropColumn(
                name: "IsForeignTransaction",
                table: "QuotationHed");

            migrationBuilder.DropColumn(
                name: "IsForeignTransaction",
                table: "PackageHed");

            migrationBuilder.DropColumn(
                name: "IsForeignTransaction",
                table: "Invoice");

            migrationBuilder.DropColumn(
                name: "IsForeignTransaction",
                table: "Delivery");

            // Restores the label Up replaced, so a round trip of Up then Down leaves this row's
            // name unchanged.
            migrationBuilder.UpdateData(
                table: "Menu",
                keyColumn: "MenuId",
                keyValue: "1-4-86",
                column: "MenuNameKey",
                value: "Exchange Gain/Loss");

            // Re-creates the three menu rows Up deleted, using only the values listed here;
            // CreatedDate, ModifiedBy, SortOrder and the other null columns come back empty, not
            // with whatever they held before Up.
            migrationBuilder.InsertData(
                table: "Menu",
                columns: new[] { "MenuId", "Caption", "CreatedBy", "CreatedDate", "MenuNameKey", "MenuPath", "ModuleId", "ModifiedBy", "ModifiedDate", "SubMenuId", "SubMenuNameKey", "SortOrder", "WebFromName" },
                values: new object[,]
                {
                    { "1-4-15", "Works Order Reconciliation", "0", null, "Works Order Reconciliation", "TrdTakeHedCnt", "G_1", null, null, null, null, null, null },
                    { "1-4-19", "Sales AP/AR Adj Transaction", "0", null, "Sales AP/AR Adj Transaction", "SlsCreditNote", "G_1", null, null, null, null, null, null },
                    { "1-4-6", "Purchase Invoice", "0", null, "Purchase Invoice", "TrdBoughtInvoiceHed", "G_1", null, null, null, null, null, null }
                });
        }
    }
}
