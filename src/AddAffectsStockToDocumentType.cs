using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(Shared.Data.DbContexts.AppDbContext))]
    [Migration("20250526110650_AddAffectsStockToDocumentType")]
    /// <inheritdoc />
    public partial class AddAffectsStockToDocumentType : Migration
    {
    }
}
