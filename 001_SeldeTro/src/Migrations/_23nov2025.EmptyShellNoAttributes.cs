using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace SeldeTro.Migrations
{
    /// <inheritdoc />
    public partial class _23nov2025 : Migration
    {
    }
}
