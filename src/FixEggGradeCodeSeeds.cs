using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250415093000_FixEggGradeCodeSeeds")]
    public partial class FixEggGradeCodeSeeds : Migration
    {
        // The baseline seeded the grades' names as their codes; the EU weight grades are S, M, L and XL.
        private static readonly (string Seeded, string Code)[] Codes =
            [("Small", "S"), ("Medium", "M"), ("Large", "L"), ("ExtraLarge", "XL")];

        /// <inheritdoc />
        public FixEggGradeCodeSeeds()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            foreach (var (seeded, code) in Codes)
            {
                migrationBuilder.UpdateData("EggGrade", ["Code"], ["TEXT"], [seeded], ["Code"], ["TEXT"], [code]);
            }
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            foreach (var (seeded, code) in Codes)
            {
                migrationBuilder.UpdateData("EggGrade", ["Code"], ["TEXT"], [code], ["Code"], ["TEXT"], [seeded]);
            }
        }
    }
}
