using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Internal;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Storage;
using Shared.Data.DbContexts;

#pragma warning disable EF1001 // Migrator is EF Core's internal API.

namespace Data.Context;

/// <summary>Makes the contexts that <c>dotnet ef</c> and the data migrations use, on one database.</summary>
public class AppDbContextFactory : IDesignTimeDbContextFactory<AppDbContext>
{
    /// <summary>The APP_DB_CONNECTION environment variable, else app.db in the working directory.</summary>
    public static string ConnectionString =>
        Environment.GetEnvironmentVariable("APP_DB_CONNECTION") ?? "Data Source=app.db";

    /// <inheritdoc />
    public AppDbContext CreateDbContext(string[] args) => new(new DbContextOptionsBuilder<AppDbContext>()
        .UseSqlite(ConnectionString)
        .ReplaceService<IMigrator, SqliteMigrator>()
        .ReplaceService<IMigrationsSqlGenerator, SqliteDropColumnSqlGenerator>()
        .Options);
}

/// <summary>
/// EF Core opens the update's transaction (BEGIN IMMEDIATE) before the first pending migration's Up or Down
/// runs, and commits each migration at its end. A migration writing through a context of its own then would
/// wait on that lock until it timed out, so this commits the opening transaction, still empty, around that call.
/// </summary>
public class SqliteMigrator(
    IMigrationsAssembly migrationsAssembly, IHistoryRepository historyRepository, IDatabaseCreator databaseCreator,
    IMigrationsSqlGenerator migrationsSqlGenerator, IRawSqlCommandBuilder rawSqlCommandBuilder,
    IMigrationCommandExecutor migrationCommandExecutor, IRelationalConnection connection,
    ISqlGenerationHelper sqlGenerationHelper, ICurrentDbContext currentContext,
    IModelRuntimeInitializer modelRuntimeInitializer, IDiagnosticsLogger<DbLoggerCategory.Migrations> logger,
    IRelationalCommandDiagnosticsLogger commandLogger, IDatabaseProvider databaseProvider,
    IMigrationsModelDiffer migrationsModelDiffer, IDesignTimeModel designTimeModel, IDbContextOptions contextOptions,
    IExecutionStrategy executionStrategy)
    : Migrator(migrationsAssembly, historyRepository, databaseCreator, migrationsSqlGenerator, rawSqlCommandBuilder,
        migrationCommandExecutor, connection, sqlGenerationHelper, currentContext, modelRuntimeInitializer, logger,
        commandLogger, databaseProvider, migrationsModelDiffer, designTimeModel, contextOptions, executionStrategy)
{
    private readonly IRelationalConnection relationalConnection = connection;

    /// <inheritdoc />
    protected override IReadOnlyList<MigrationCommand> GenerateUpSql(
        Migration migration, MigrationsSqlGenerationOptions options = MigrationsSqlGenerationOptions.Default) =>
        OutsideTransaction(() => base.GenerateUpSql(migration, options));

    /// <inheritdoc />
    protected override IReadOnlyList<MigrationCommand> GenerateDownSql(Migration migration, Migration previousMigration,
        MigrationsSqlGenerationOptions options = MigrationsSqlGenerationOptions.Default) =>
        OutsideTransaction(() => base.GenerateDownSql(migration, previousMigration, options));

    private IReadOnlyList<MigrationCommand> OutsideTransaction(Func<IReadOnlyList<MigrationCommand>> generate)
    {
        if (relationalConnection.CurrentTransaction == null)
        {
            return generate();
        }

        // The transaction object stays open in EF's eyes; only SQLite's lock is let go meanwhile.
        Execute("COMMIT;");
        try
        {
            IReadOnlyList<MigrationCommand> commands = generate();
            Execute("BEGIN IMMEDIATE;");
            return commands;
        }
        catch
        {
            // EF releases its migration lock inside the open transaction and then rolls that back, which
            // would keep the next update waiting; ending the transaction lets the release stick.
            Execute("BEGIN;");
            relationalConnection.CommitTransaction();
            throw;
        }
    }

    private void Execute(string sql)
    {
        using var command = relationalConnection.DbConnection.CreateCommand();
        command.Transaction = relationalConnection.CurrentTransaction.GetDbTransaction();
        command.CommandText = sql;
        command.ExecuteNonQuery();
    }
}

/// <summary>
/// Drops a column in place with ALTER TABLE ... DROP COLUMN. EF Core's SQLite generator drops one only by
/// rebuilding the table from the migration's model, and these migrations carry no model.
/// </summary>
public class SqliteDropColumnSqlGenerator(MigrationsSqlGeneratorDependencies dependencies, IRelationalAnnotationProvider annotations)
    : SqliteMigrationsSqlGenerator(dependencies, annotations)
{
    /// <inheritdoc />
    protected override void Generate(DropColumnOperation operation, IModel model, MigrationCommandListBuilder builder, bool terminate = true)
    {
        ISqlGenerationHelper sql = Dependencies.SqlGenerationHelper;
        builder.Append($"ALTER TABLE {sql.DelimitIdentifier(operation.Table)} DROP COLUMN {sql.DelimitIdentifier(operation.Name)}");
        if (terminate)
        {
            builder.AppendLine(sql.StatementTerminator);
            EndStatement(builder);
        }
    }
}
