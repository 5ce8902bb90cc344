/*
 * Migration that rebuilds the index on TerminalType.Code: Up replaces it with a unique index, and
 * Down restores the non-unique form.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250623141200_FixCodeUniqueIndexInTerminalType")]
    public partial class FixCodeUniqueIndexInTerminalType : Migration
    {
        public FixCodeUniqueIndexInTerminalType()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old index must be dropped first, because a second index with the same name
            // cannot be created beside it.
            migrationBuilder.DropIndex(name: "IX_TerminalType_Code", table: "TerminalType");
            // Creating the index fails if two existing rows already share a Code.
            migrationBuilder.CreateIndex(name: "IX_TerminalType_Code", table: "TerminalType", column: "Code", unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(name: "IX_TerminalType_Code", table: "TerminalType");
            // Without uniqueness, duplicate Code values are accepted again.
            migrationBuilder.CreateIndex(name: "IX_TerminalType_Code", table: "TerminalType", column: "Code");
        }
    }
}
