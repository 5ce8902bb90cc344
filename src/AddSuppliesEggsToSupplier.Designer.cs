namespace Migrations.Sqlite.Data.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Shared.Data.DbContexts;

    [DbContext(typeof(AppDbContext))]
    [Migration("20250603101500_AddSuppliesEggsToSupplier")]
    public partial class AddSuppliesEggsToSupplier : Migration
    {
        public AddSuppliesEggsToSupplier()
        {
        }

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(name: "SuppliesEggs", table: "Supplier", type: "INTEGER", nullable: false, defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(name: "SuppliesEggs", table: "Supplier");
        }
    }
}
