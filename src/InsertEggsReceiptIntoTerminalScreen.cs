/*
 * EF Core migration that adds an active EggsReceipt row to TerminalScreen on upgrade and deletes
 * it by name on rollback.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;


namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250604120000_InsertEggsReceiptIntoTerminalScreen")]
    public partial class InsertEggsReceiptIntoTerminalScreen : Migration
    {
        public InsertEggsReceiptIntoTerminalScreen()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only Name and IsActive are given, so other columns take their defaults; true goes
            // into an INTEGER column.
            migrationBuilder.InsertData(
                table: "TerminalScreen",
                columns: ["Name", "IsActive"],
                columnTypes: ["TEXT", "INTEGER"],
                values: ["EggsReceipt", true]);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Matches on Name, so every row named EggsReceipt is removed, including one present
            // before Up ran.
            migrationBuilder.DeleteData(table: "TerminalScreen", keyColumn: "Name", keyColumnType: "TEXT", keyValue: "EggsReceipt");
        }
    }
}
