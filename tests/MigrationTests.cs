/*
 * Runs the migrations against a throwaway SQLite file, the way dotnet ef does, and checks the
 * schema, seed and backfill steps in both directions. Each test seeds rows with raw SQL between
 * calls to Migrate, then reads the result back through Query as flat text. That text is compared
 * with a fixed string. The constructor points APP_DB_CONNECTION at the test's file before any
 * context or data step opens a connection. Because AppDbContextFactory reads that variable on
 * every call, the migrator and the data steps all share that one database.
 */
using System;
using System.IO;
using System.Linq;
using Data.Context;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Xunit;

namespace Migrations.Sqlite.Tests;

// Each test migrates a file of its own as dotnet ef does: EF's migrator, on a context from the project's factory.
public class MigrationTests : IDisposable
{
    private const string BeforeStatusBackfill = "AddComponentLocationIdAndFinishedProductLocationIdToTerminal";
    private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

    /// <summary>
    /// Turning pooling off lets closed connections release the file, so Dispose can delete it.
    /// </summary>
    public MigrationTests() => Environment.SetEnvironmentVariable("APP_DB_CONNECTION", $"Data Source={file};Pooling=False");

    public void Dispose() => File.Delete(file);

    /// <summary>
    /// A null target migrates up to the last migration. "0" reverts every migration. A migration's
    /// name moves up or down to that migration.
    /// </summary>
    private static void Migrate(string target = null)
    {
        using var context = new AppDbContextFactory().CreateDbContext([]);
        context.GetService<IMigrator>().Migrate(target);
    }

    // The rows of a query: fields joined by '|', rows by ';'.
    private string Query(string sql)
    {
        using var connection = new SqliteConnection($"Data Source={file};Pooling=False");
        connection.Open();
        using var reader = new SqliteCommand(sql, connection).ExecuteReader();
        // Also runs plain statements. For a select, two rows of two fields read "1|a;2|b", and a
        // NULL field reads as empty.
        return string.Join(";", Enumerable.Range(0, int.MaxValue).TakeWhile(_ => reader.Read())
            .Select(_ => string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue))).ToList());
    }

    /// <summary>
    /// A missing table yields NULL and therefore an empty string. That is how ProductionRunSupply
    /// reads "" once reverted.
    /// </summary>
    private string Columns(string table) => Query($"SELECT group_concat(name, ' ') FROM pragma_table_info('{table}')");

    private string History() => Query("SELECT group_concat(MigrationId, ' ') FROM __EFMigrationsHistory");

    [Fact]
    public void UpdateAppliesEveryMigrationInOrderOnceAndZeroRevertsThemAll()
    {
        Migrate();
        // The second update must apply nothing, so the history lists each migration exactly once,
        // in order.
        Migrate();
        using (var context = new AppDbContextFactory().CreateDbContext([]))
        {
            Assert.Equal(string.Join(" ", context.Database.GetMigrations()), History());
        }

        Migrate("0");
        // After reverting everything, only EF's own history and lock tables remain.
        Assert.Equal("__EFMigrationsHistory;__EFMigrationsLock", Query("SELECT name FROM sqlite_master WHERE name NOT LIKE 'sqlite%' ORDER BY name"));
    }

    [Fact]
    public void SchemaStepsChangeTablesAndKeepRowsBothWays()
    {
        const string Unique = "SELECT \"unique\" FROM pragma_index_list('TerminalType')";
        Migrate("Baseline");
        Query("INSERT INTO Terminal DEFAULT VALUES; INSERT INTO RMDocumentTypeMapping DEFAULT VALUES; INSERT INTO ProductionRunProduction DEFAULT VALUES");
        Migrate();
        // The cross join of the two one-row tables shows that both rows survived. Their new
        // columns read as null or 0.
        Assert.Equal("1|1|||1|0", Query("SELECT * FROM Terminal, RMDocumentTypeMapping"));
        Assert.Equal("Id Name AffectsStock|Id SuppliesEggs|Id ProductionRunId SupplierId", $"{Columns("DocumentType")}|{Columns("Supplier")}|{Columns("ProductionRunSupply")}");
        // The renamed table keeps row 1, and the TerminalType index is now unique.
        Assert.Equal("1|1", Query("SELECT Id FROM ProductionRunProcutionOrder") + "|" + Query(Unique));

        Migrate("Baseline");
        Assert.Equal("1|1", Query("SELECT * FROM Terminal, RMDocumentTypeMapping"));
        Assert.Equal("Id Name|Id|", $"{Columns("DocumentType")}|{Columns("Supplier")}|{Columns("ProductionRunSupply")}");
        Assert.Equal("1|0", Query("SELECT Id FROM ProductionRunProduction") + "|" + Query(Unique));
    }

    [Fact]
    public void SeedStepsChangeRowsAndDownRestoresThem()
    {
        const string Rows = "SELECT group_concat(Name) FROM DocumentType UNION ALL SELECT group_concat(Name) FROM DocumentStatus "
            + "UNION ALL SELECT group_concat(Name || IsActive) FROM TerminalScreen UNION ALL SELECT group_concat(Code) FROM EggGrade "
            + "UNION ALL SELECT group_concat(Code || Name) FROM EggProductionSystem";
        Migrate();
        Assert.Equal("SupplierReturn;Draft,InProgress,Completed,Cancelled,QualityControl;PackingMaterialTransport0,EggsReceipt1;"
            + "S,M,L,XL;0Organic,1Free range,2Barn,3Cages", Query(Rows));

        Migrate("Baseline");
        // DocumentType is empty, so its field is empty. With no names, Code || Name is NULL for
        // every row, so group_concat yields NULL and the last field is also empty.
        Assert.Equal(";Draft,InProgress,Completed,Cancelled;PackingMaterialTransport1;Small,Medium,Large,ExtraLarge;", Query(Rows));
    }

    [Fact]
    public void StatusBackfillGivesDocumentsWithoutHistoryOneRowAndDownRemovesOnlyThose()
    {
        Migrate(BeforeStatusBackfill);
        Query("INSERT INTO Documents VALUES (1, 'DRAFT'), (2, 'QUALITY_CONTROL'), (3, 'COMPLETED'); "
            + "INSERT INTO DocumentStatusChanges VALUES (1, 3, 'Completed', 'OK', 'Passed')");
        Migrate("BackfillDocumentStatusChanges");
        // Document 3 already had history, so only documents 1 and 2 get new rows, with Ids 2 and
        // 3. Their statuses go through StatusMapping.ToName, and the NIL result and outcome mark
        // them for Down.
        Assert.Equal("1|3|Completed|OK|Passed;2|1|Draft|NIL|NIL;3|2|QualityControl|NIL|NIL", Query("SELECT * FROM DocumentStatusChanges"));

        Migrate(BeforeStatusBackfill);
        Assert.Equal("1|3|Completed|OK|Passed", Query("SELECT * FROM DocumentStatusChanges"));
    }

    [Fact]
    public void StatusBackfillIsSkippedWhereDocumentsIsMissing()
    {
        Migrate(BeforeStatusBackfill);
        Query("DROP TABLE Documents");
        Migrate();
        // The backfill is skipped without error, so the update still reaches the last migration.
        Assert.EndsWith("BackfillEggGraderVirtualLocations", History());
    }

    [Fact]
    public void EggGraderBackfillSharesOneVirtualLocationPerSampleTypeAndDownRemovesThem()
    {
        // Uppercase matches the Guid text that EF Core's SQLite provider reads. ids[3] and ids[4]
        // act as two sample types.
        string[] ids = [.. Enumerable.Range(0, 5).Select(_ => Guid.NewGuid().ToString().ToUpperInvariant())];
        Migrate("BackfillDocumentStatusChanges");
        Query($"INSERT INTO SampleTypeSetting VALUES ('{ids[0]}', '{ids[3]}'), ('{ids[1]}', '{ids[3]}'), ('{ids[2]}', '{ids[4]}')");
        Migrate();
        // Three settings share two sample types, so two virtual locations serve three links.
        Assert.Equal("2|3|2|2", Query("SELECT (SELECT count(*) FROM Location WHERE IsVirtual = 1), count(*), count(DISTINCT LocationId), "
            + "count(DISTINCT SampleTypeId || LocationId) FROM SampleTypeSettingLocation JOIN SampleTypeSetting s ON s.Id = SampleTypeSettingId"));

        Migrate("BackfillDocumentStatusChanges");
        Assert.Equal("0|0|3", Query("SELECT (SELECT count(*) FROM Location), (SELECT count(*) FROM SampleTypeSettingLocation), count(*) FROM SampleTypeSetting"));
    }

    [Fact]
    public void EggGraderBackfillFailureWritesNothingAndIsNotRecorded()
    {
        Migrate("BackfillDocumentStatusChanges");
        Query($"INSERT INTO SampleTypeSetting VALUES ('{Guid.NewGuid()}', '{Guid.NewGuid()}'); DROP TABLE SampleTypeSettingLocation");
        Assert.ThrowsAny<Exception>(() => Migrate());
        // An empty lock table shows that SqliteMigrator's catch committed the lock's release.
        Assert.Equal("0|0", Query("SELECT (SELECT count(*) FROM Location), (SELECT count(*) FROM __EFMigrationsLock)"));
        Assert.EndsWith("BackfillDocumentStatusChanges", History());
    }
}
