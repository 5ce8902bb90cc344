#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Migrations.Sqlite.Data.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;

    /// <inheritdoc />
    [DbContext(typeof(global::Shared.Data.DbContexts.AppDbContext))]
    [Migration("20250707114516_AddComponentLocationIdAndFinishedProductLocationIdToTerminal")]
    public partial class AddComponentLocationIdAndFinishedProductLocationIdToTerminal
        : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Entity Framework Core creates migrations by reflection, so this class must keep a public
        /// parameterless constructor; adding required parameters would stop the migration from
        /// being discovered or applied.
        /// </summary>
        public AddComponentLocationIdAndFinishedProductLocationIdToTerminal()
        {
        }
    }
}
