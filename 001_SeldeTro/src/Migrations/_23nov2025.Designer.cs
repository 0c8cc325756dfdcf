using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#pragma warning disable CS1591
namespace SeldeTro.Migrations
{
    [DbContext(typeof(CustomDbContext))]
    [Migration("20251123060633_23nov2025")]
    public partial class _23nov2025 : Migration
    {
        private static CreateTableBuilder<TColumns> CreateTableWith<TColumns>(MigrationBuilder migrationBuilder, string name, Func<ColumnsBuilder, TColumns> columns, string schema, Action<CreateTableBuilder<TColumns>> constraints, string comment) => migrationBuilder.CreateTable(name, columns, schema, constraints, comment);
    }

    #pragma warning restore CS1591
}
