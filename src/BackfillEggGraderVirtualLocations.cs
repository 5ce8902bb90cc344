/*
 * Creates one virtual Location per sample type and links each sample type setting to its type's
 * location, running immediate SQL through its own context inside a single transaction. Up reads
 * the setting rows, GetSettingLocations inserts the locations and builds the setting-to-location
 * map, and SeedSampleTypeSettingLocations writes one link row per map entry before the commit. Any
 * exception rolls back, is reported to standard error and is rethrown.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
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
    /// Holds just the two columns the backfill reads from each setting row.
    /// </summary>
    private class SampleTypeSettingRow
    {
        public Guid Id { get; set; }
        public Guid SampleTypeId { get; set; }
    }

    protected override void Up(MigrationBuilder migrationBuilder)
    {
        using AppDbContext context = GetDbContext(migrationBuilder);
        // Both insert phases share this transaction, so a failure partway leaves neither stray
        // locations nor partial links.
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
            transaction.Rollback();
            DisplayExceptionMessage(ex);
            // Rethrowing after the rollback makes the migration run fail rather than continue.
            throw;
        }
    }

    /// <summary>
    /// Removes the setting locations and the virtual locations that they point at, which Up made.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Locations are deleted first, while the link table still lists their Ids for the
        // subquery; deleting the links first would leave these locations behind.
        migrationBuilder.Sql(
            "DELETE FROM Location WHERE IsVirtual = 1 AND Id IN (SELECT LocationId FROM SampleTypeSettingLocation);");
        migrationBuilder.Sql("DELETE FROM SampleTypeSettingLocation;");
    }

    /// <summary>
    /// A context on the database that the update works on, for the reads and writes that Up does
    /// itself.
    /// </summary>
    private static AppDbContext GetDbContext(MigrationBuilder migrationBuilder) =>
        new AppDbContextFactory().CreateDbContext([]);

    /// <summary>
    /// Makes one virtual location for each sample type and gives it to every setting of that type.
    /// </summary>
    /// <returns>Each setting's Id, with the Id of its location.</returns>
    private static Dictionary<Guid, Guid> GetSettingLocations(
        IEnumerable<SampleTypeSettingRow> sampleTypeSettings, MigrationBuilder migrationBuilder, AppDbContext context)
    {
        var locations = new Dictionary<Guid, Guid>();
        var settingLocations = new Dictionary<Guid, Guid>();
        foreach (SampleTypeSettingRow setting in sampleTypeSettings)
        {
            // For example, settings A and B of type T and C of type U produce two Location rows,
            // with A and B sharing one Id.
            if (!locations.TryGetValue(setting.SampleTypeId, out Guid locationId))
            {
                locationId = locations[setting.SampleTypeId] = Guid.NewGuid();
                context.Database.ExecuteSql($"INSERT INTO Location (Id, IsVirtual) VALUES ({locationId}, 1)");
            }

            // A repeated setting Id keeps the location set last.
            settingLocations[setting.Id] = locationId;
        }

        return settingLocations;
    }

    private static void SeedSampleTypeSettingLocations(
        Dictionary<Guid, Guid> settingLocations, MigrationBuilder migrationBuilder, AppDbContext context)
    {
        foreach (var (settingId, locationId) in settingLocations)
        {
            // The interpolated Guids go to the database as parameters rather than as spliced text.
            context.Database.ExecuteSql(
                $"INSERT INTO SampleTypeSettingLocation (Id, SampleTypeSettingId, LocationId) VALUES ({Guid.NewGuid()}, {settingId}, {locationId})");
        }
    }

    /// <summary>
    /// Writes only the exception's message, not its stack trace.
    /// </summary>
    private static void DisplayExceptionMessage(Exception ex) =>
        Console.Error.WriteLine($"BackfillEggGraderVirtualLocations failed and was rolled back: {ex.Message}");
}
