using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;
using Microsoft.EntityFrameworkCore;
using Shared.Data;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250527091322_MakePackingMaterialTransportTerminalScreenInactive")]
    public partial class MakePackingMaterialTransportTerminalScreenInactive : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.UpdateData("TerminalScreen", ["Name"], ["TEXT"], ["PackingMaterialTransport"], ["IsActive"], ["INTEGER"], [false]);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.UpdateData("TerminalScreen", ["Name"], ["TEXT"], ["PackingMaterialTransport"], ["IsActive"], ["INTEGER"], [true]);
        }
    }
}
