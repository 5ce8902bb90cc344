using System.Linq;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <summary>
    /// Creates each table that the later migrations change or read, with an Id and only the columns that
    /// those steps use, and seeds the rows that the seed migrations change.
    /// </summary>
    [DbContext(typeof(AppDbContext))]
    [Migration("20250410090000_Baseline")]
    public partial class Baseline : Migration
    {
        // Each table's name, then its columns beside the Id.
        private static readonly string[][] Tables =
        [
            ["Terminal"], ["Supplier"], ["ProductionRunProduction"], ["MaterialSupplierDocumentTypeMapping"],
            ["MaterialMasterDocumentTypeMapping"], ["RMSupplierDocumentTypeMapping"], ["IcdbGradeDocTypeMapping"],
            ["FGMarketDocumentTypeMapping"], ["FGFG2MarketDocumentTypeMapping"], ["RMDocumentTypeMapping"],
            ["DocumentType", "Name TEXT"], ["DocumentStatus", "Name TEXT"], ["TerminalScreen", "Name TEXT", "IsActive INTEGER"],
            ["TerminalType", "Code TEXT"], ["EggGrade", "Code TEXT"], ["EggProductionSystem", "Code INTEGER", "Name TEXT"],
            ["Documents", "Status TEXT"],
            ["DocumentStatusChanges", "DocumentId INTEGER", "NewStatus TEXT", "NewResult TEXT", "NewOutcome TEXT"],
            ["SampleTypeSetting", "SampleTypeId TEXT"], ["Location", "IsVirtual INTEGER"],
            ["SampleTypeSettingLocation", "SampleTypeSettingId TEXT", "LocationId TEXT"],
        ];

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            foreach (string[] columns in Tables)
            {
                // The settings and locations have Guid ids, stored as text; the other ids count up by themselves.
                string table = columns[0], idType = table is "SampleTypeSetting" or "Location" or "SampleTypeSettingLocation" ? "TEXT" : "INTEGER";
                migrationBuilder.CreateTable(
                    name: table,
                    columns: t => new { Id = t.Column<object>(type: idType, nullable: false).Annotation("Sqlite:Autoincrement", idType == "INTEGER") },
                    constraints: t => t.PrimaryKey("PK_" + table, x => x.Id));

                foreach (string[] column in columns.Skip(1).Select(column => column.Split(' ')))
                {
                    migrationBuilder.AddColumn<object>(name: column[0], table: table, type: column[1], nullable: true);
                }
            }

            migrationBuilder.CreateIndex(name: "IX_TerminalType_Code", table: "TerminalType", column: "Code");
            migrationBuilder.InsertData("DocumentStatus", "Name", "TEXT", ["Draft", "InProgress", "Completed", "Cancelled"]);
            migrationBuilder.InsertData("TerminalScreen", ["Name", "IsActive"], ["TEXT", "INTEGER"], ["PackingMaterialTransport", true]);

            // Seeded with the grades' names where their codes belong; FixEggGradeCodeSeeds mends them.
            migrationBuilder.InsertData("EggGrade", "Code", "TEXT", ["Small", "Medium", "Large", "ExtraLarge"]);

            // The EU production system codes; UpdateEggProductionSystemNames names them.
            migrationBuilder.InsertData("EggProductionSystem", "Code", "INTEGER", [0, 1, 2, 3]);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            foreach (string[] columns in Tables)
            {
                migrationBuilder.DropTable(name: columns[0]);
            }
        }
    }
}
