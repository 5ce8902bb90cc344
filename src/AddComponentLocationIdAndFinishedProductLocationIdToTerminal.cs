/*
 * Schema migration that adds two nullable GUID columns, ComponentLocationId and
 * FinishedProductLocationId, to the Terminal table in a SQLite database, and whose Down removes
 * them again.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Migrations.Sqlite.Data.Migrations
{
    using System;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;

    /// <inheritdoc />
    [DbContext(typeof(global::Shared.Data.DbContexts.AppDbContext))]
    [Migration("20250707114516_AddComponentLocationIdAndFinishedProductLocationIdToTerminal")]
    public partial class AddComponentLocationIdAndFinishedProductLocationIdToTerminal
        : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        public AddComponentLocationIdAndFinishedProductLocationIdToTerminal()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Terminal rows get NULL and no default value is needed; the
            // Guid is stored as SQLite TEXT.
            migrationBuilder.AddColumn<Guid>(name: "ComponentLocationId", table: "Terminal", type: "TEXT", nullable: true);

            migrationBuilder.AddColumn<Guid>(name: "FinishedProductLocationId", table: "Terminal", type: "TEXT", nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards any location ids stored in them, so reverting loses
            // that data.
            migrationBuilder.DropColumn(name: "ComponentLocationId", table: "Terminal");

            migrationBuilder.DropColumn(name: "FinishedProductLocationId", table: "Terminal");
        }
    }
}
