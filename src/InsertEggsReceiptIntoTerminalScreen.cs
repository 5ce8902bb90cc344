#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;


namespace Migrations.Sqlite.Data.Migrations
{
    /// <inheritdoc />
    public partial class InsertEggsReceiptIntoTerminalScreen : Migration
    {
        /// <summary>
        /// Empty constructor; EF Core needs a parameterless one to instantiate migrations.
        /// </summary>
        public InsertEggsReceiptIntoTerminalScreen()
        {
        }
    }
}
