using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Shared.Data.DbContexts;
using Migrations.Sqlite.Common;
using SqlKata.Execution;
using Data.Entities.Settings;
using Data.Context;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20251006154118_BackfillEggGraderVirtualLocations")]
public partial class BackfillEggGraderVirtualLocations : Migration
{
    /// <summary>
    /// Only the two ids used to work out locations are read.
    /// </summary>
    private class SampleTypeSettingRow
    {
        public Guid Id { get; set; }
        public Guid SampleTypeId { get; set; }
    }

    protected override void Up(MigrationBuilder migrationBuilder)
    {
        using AppDbContext context = GetDbContext(migrationBuilder);
        // Reading settings, building locations and seeding share this one transaction, so no
        // partial set of locations is left behind.
        using var transaction = context.Database.BeginTransaction();
        try
        {
            var sampleTypeSettings = migrationBuilder.ReadTableData<SampleTypeSettingRow>(context, SampleTypeSetting.ReadQuery);
            var settingLocations = GetSettingLocations(sampleTypeSettings, migrationBuilder, context);

            SeedSampleTypeSettingLocations(settingLocations, migrationBuilder, context);
            transaction.Commit();
        }
        catch (Exception ex)
        {
            // Rollback comes before the message, so nothing stays half written.
            transaction.Rollback();
            DisplayExceptionMessage(ex);
            // Rethrowing after the rollback makes the migration itself fail, so Entity Framework
            // Core does not record it as applied and it runs again next time.
            throw;
        }
    }
}
