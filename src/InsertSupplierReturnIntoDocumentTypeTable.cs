/*
 * Adds a "SupplierReturn" row to the DocumentType table when the schema is upgraded, and removes
 * it on downgrade. The attributes tie the migration to AppDbContext and give it the id that orders
 * it among the other migrations.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250521093751_InsertSupplierReturnIntoDocumentTypeTable")]
    public partial class InsertSupplierReturnIntoDocumentTypeTable : Migration
    {
        public InsertSupplierReturnIntoDocumentTypeTable() { }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only Name is supplied, so every other column of the new row takes its database
            // default.
            migrationBuilder.InsertData(table: "DocumentType", column: "Name", columnType: "TEXT", value: "SupplierReturn");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The row is found by Name, not by key, so every row named "SupplierReturn" is
            // deleted, including any duplicates.
            migrationBuilder.DeleteData(table: "DocumentType", keyColumn: "Name", keyColumnType: "TEXT", keyValue: "SupplierReturn");
        }
    }
}
