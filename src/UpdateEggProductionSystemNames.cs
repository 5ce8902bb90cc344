using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;

    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250414170233_UpdateEggProductionSystemNames")]
    public partial class UpdateEggProductionSystemNames : Migration
    {
        // Names by EU code: 0 Organic, 1 Free range, 2 Barn, 3 Cages. The baseline seeded the codes without names.
        private static readonly string[] Names = ["Organic", "Free range", "Barn", "Cages"];

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            for (int code = 0; code < Names.Length; code++)
            {
                migrationBuilder.UpdateData("EggProductionSystem", ["Code"], ["INTEGER"], [code], ["Name"], ["TEXT"], [Names[code]]);
            }
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            for (int code = 0; code < Names.Length; code++)
            {
                migrationBuilder.UpdateData("EggProductionSystem", ["Code"], ["INTEGER"], [code], ["Name"], ["TEXT"], [null]);
            }
        }
    }
}
