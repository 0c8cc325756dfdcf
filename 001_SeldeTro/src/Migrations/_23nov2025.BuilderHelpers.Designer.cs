using System;
using BrimeRex;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using AddColumn = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace SeldeTro.Migrations
{
    [DbContext(typeof(CustomDbContext))]
    [Migration("20251123060633_23nov2025")]
    public partial class _23nov2025 : Migration
    {
        private static CreateTableBuilder<TableColumns<AddColumn, AddColumn, AddColumn>> CreateThreeColumnTable(
            MigrationBuilder migrationBuilder,
            string name,
            Func<ColumnsBuilder, TableColumns<AddColumn, AddColumn, AddColumn>> columns,
            string schema,
            Action<CreateTableBuilder<TableColumns<AddColumn, AddColumn, AddColumn>>> constraints,
            string comment)
            => migrationBuilder.CreateTable(name, columns, schema, constraints, comment);

        private static Func<ColumnsBuilder, TableColumns<AddColumn, AddColumn, AddColumn, AddColumn, AddColumn>> GetFiveColumnsFactory()
            => _23nov2025.Lambdas.FiveColumns;

        private static Action<CreateTableBuilder<TableColumns<AddColumn, AddColumn, AddColumn, AddColumn, AddColumn>>> GetFiveColumnConstraints()
            => _23nov2025.Lambdas.FiveColumnConstraints;

        private static CreateTableBuilder<TableColumns<AddColumn, AddColumn, AddColumn, AddColumn, AddColumn>> CreateFiveColumnTable(
            MigrationBuilder migrationBuilder,
            string name,
            Func<ColumnsBuilder, TableColumns<AddColumn, AddColumn, AddColumn, AddColumn, AddColumn>> columns,
            string schema,
            Action<CreateTableBuilder<TableColumns<AddColumn, AddColumn, AddColumn, AddColumn, AddColumn>>> constraints,
            string comment)
            => migrationBuilder.CreateTable(name, columns, schema, constraints, comment);

        private static object[,] NewValueGrid(int rows, int columns) => new object[rows, columns];

        private static void SetGridValue(object[,] grid, int row, int column, object value) => grid[row, column] = value;

        private static void PutGridValue(object[,] grid, int row, int column, object value) => grid[row, column] = value;

        private static OperationBuilder<InsertDataOperation> InsertRows(MigrationBuilder migrationBuilder, string table, string[] columns, object[,] values, string schema)
            => migrationBuilder.InsertData(table, columns, values, schema);

        private static OperationBuilder<CreateIndexOperation> CreateMultiColumnIndex(MigrationBuilder migrationBuilder, string name, string table, string[] columns, string schema, bool unique, string filter, bool[] descending)
            => migrationBuilder.CreateIndex(name, table, columns, schema, unique, filter, descending);

        private static OperationBuilder<CreateIndexOperation> CreateSingleColumnIndex(MigrationBuilder migrationBuilder, string name, string table, string column, string schema, bool unique, string filter, bool[] descending)
            => migrationBuilder.CreateIndex(name, table, column, schema, unique, filter, descending);

        static _23nov2025()
        {
            InitializeStepOne();
            InitializeStepTwo();
            InitializeStepThree();
            InitializeStepFour();
        }
    }
}
