namespace Migrations.Sqlite.Data.Migrations
{
    using Microsoft.EntityFrameworkCore.Migrations;

    public partial class AddSuppliesEggsToSupplier : Migration
    {
        public AddSuppliesEggsToSupplier()
        {
        }
    }
}
