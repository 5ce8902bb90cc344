using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Migrations.Sqlite.Data;
using Shared.Data.DbContexts;

namespace Migrations.Sqlite.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250411164501_AddNumCopiesToTerminal")]
    public partial class AddNumCopiesToTerminal : Migration
    {
    }
}
