using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Migrations.Sqlite.Data;
using Shared.Data.DbContexts;

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250411164501_AddNumCopiesToTerminal")]
    public partial class AddNumCopiesToTerminal : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Terminals already there print one copy.
            migrationBuilder.AddColumn<int>(name: "NumCopies", table: "Terminal", type: "INTEGER", nullable: false, defaultValue: 1);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(name: "NumCopies", table: "Terminal");
        }
    }
}
