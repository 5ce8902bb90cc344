/*
 * Adds a required boolean QualityControl column to seven document-type mapping tables, and its
 * Down method removes the same column from the same seven tables. Each table name comes from
 * nameof on a using alias, so the string passed is the alias identifier, which here matches the
 * entity class name. The column is stored as SQLite INTEGER. The default of false fills every
 * existing row with 0, so no data backfill step is needed.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;
using MaterialMasterDocumentTypeMapping = Data.Entities.MaterialMasterDocumentTypeMapping;
using RMSupplierDocumentTypeMapping = Data.Entities.RMSupplierDocumentTypeMapping;
using MaterialSupplierDocumentTypeMapping = Data.Entities.MaterialSupplierDocumentTypeMapping;
using IcdbGradeDocTypeMapping = Data.Entities.IcdbGradeDocTypeMapping;
using FGFG2MarketDocumentTypeMapping = Data.Entities.FGFG2MarketDocumentTypeMapping;
using FGMarketDocumentTypeMapping = Data.Entities.FGMarketDocumentTypeMapping;
using RMDocumentTypeMapping = Data.Entities.RMDocumentTypeMapping; 


#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250521115007_AddQualityControlToRMDocumentTypeMappings")]
    public partial class AddQualityControlToRMDocumentTypeMappings : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
                        // On SQLite, ADD COLUMN with NOT NULL needs a non-null default, so
                        // nullable false works here only because a default is given. If
                        // defaultValue were removed, the ALTER TABLE would fail. Existing mappings
                        // read as false until they are updated.
                        migrationBuilder.AddColumn<bool>(
                name: "QualityControl",
                table: nameof(MaterialSupplierDocumentTypeMapping),
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // nameof(MaterialMasterDocumentTypeMapping) evaluates to
            // "MaterialMasterDocumentTypeMapping". If the alias at the top were renamed, this call
            // would target a different table name even though the entity type is the same.
            migrationBuilder.AddColumn<bool>(
                name: "QualityControl",
                table: nameof(MaterialMasterDocumentTypeMapping),
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // The column name is repeated as a plain "QualityControl" literal in every call. Any
            // change to it must be made in all seven AddColumn calls and all seven DropColumn
            // calls, or Up and Down will no longer match.
            migrationBuilder.AddColumn<bool>(
                name: "QualityControl",
                table: nameof(RMSupplierDocumentTypeMapping),
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Add QualityControl column to IcdbGradeDocTypeMapping
            migrationBuilder.AddColumn<bool>(
                name: "QualityControl",
                table: nameof(IcdbGradeDocTypeMapping),
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // ADD QualityControl to FGMarketDocumentTypeMapping
            migrationBuilder.AddColumn<bool>(
                name: "QualityControl",
                table: nameof(FGMarketDocumentTypeMapping),
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
            
            // ADD QualityControl to FGFG2MarketDocumentTypeMapping
            migrationBuilder.AddColumn<bool>(
                name: "QualityControl",
                table: nameof(FGFG2MarketDocumentTypeMapping),
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // ADD QualityControl to RMDocumentTypeMapping
            migrationBuilder.AddColumn<bool>(
                name: "QualityControl",
                table: nameof(RMDocumentTypeMapping),
                type: "INTEGER",
                nullable: false,
                defaultValue: false); 
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
                        // DropColumn must use the same nameof targets as Up so that rolling back
                        // removes exactly the columns added; on SQLite, with no model to rebuild the
                        // table from, the column is dropped in place (SqliteDropColumnSqlGenerator).
                        migrationBuilder.DropColumn(
                name: "QualityControl",
                table: nameof(MaterialSupplierDocumentTypeMapping));

            // Down drops the columns in the same order Up added them, one table per call, using
            // the same literal and nameof pairs.
            migrationBuilder.DropColumn(
                name: "QualityControl",
                table: nameof(MaterialMasterDocumentTypeMapping));

            // Rolling back this migration discards every stored QualityControl value in these
            // tables. Reapplying Up afterwards resets each row to false rather than restoring the
            // earlier settings.
            migrationBuilder.DropColumn(
                name: "QualityControl",
                table: nameof(RMSupplierDocumentTypeMapping));

            // Remove QualityControl column from IcdbGradeDocTypeMapping
            migrationBuilder.DropColumn(
                name: "QualityControl",
                table: nameof(IcdbGradeDocTypeMapping));

            // REMOVE QualityControl from FGMarketDocumentTypeMapping
            migrationBuilder.DropColumn(
                name: "QualityControl",
                table: nameof(FGMarketDocumentTypeMapping));

            // REMOVE QualityControl from FGFG2MarketDocumentTypeMapping
            migrationBuilder.DropColumn(
                name: "QualityControl",
                table: nameof(FGFG2MarketDocumentTypeMapping));

            // REMOVE QualityControl from RMDocumentTypeMapping
            migrationBuilder.DropColumn(
                name: "QualityControl",
                table: nameof(RMDocumentTypeMapping));
        }
    }
}
