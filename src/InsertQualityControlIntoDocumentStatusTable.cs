#pragma warning disable CA1050

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250521113724_InsertQualityControlIntoDocumentStatusTable")]
    public partial class InsertQualityControlIntoDocumentStatusTable : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.InsertData(table: "DocumentStatus", column: "Name", columnType: "TEXT", value: "QualityControl");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DeleteData(table: "DocumentStatus", keyColumn: "Name", keyColumnType: "TEXT", keyValue: "QualityControl");
        }
    }
}
