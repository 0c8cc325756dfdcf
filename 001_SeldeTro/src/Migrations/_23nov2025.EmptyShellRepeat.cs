using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace SeldeTro.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(CustomDbContext))]
    [Migration("20251123060633_23nov2025")]
    public partial class _23nov2025 : Migration
    {
    }
}
