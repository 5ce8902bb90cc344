using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Data.Context;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;
using SqlKata;
using SqlKata.Compilers;
using SqlKata.Execution;

#nullable disable

namespace Shared.Data.Extensions
{
    /// <summary>
    /// Data steps that run while a migration applies, on connections of their own to the update's database.
    /// </summary>
    public static class MigrationBuilderExtensions
    {
        /// <summary>Configures and runs a step only where sqlite_master holds a table or view of that name.</summary>
        public static void WhenTableOrViewExists(this MigrationBuilder migrationBuilder, string name, Action<MigrationDataStep> configure)
        {
            using var database = new SqliteConnection(AppDbContextFactory.ConnectionString);
            var query = new Query("sqlite_master").WhereIn("type", new[] { "table", "view" }).Where("name", name);
            if (Read(database, new SqliteCompiler(), query).Any())
            {
                configure(new MigrationDataStep(database));
            }
        }

        /// <summary>Inserts into the table the items that fill makes of the rows handed on.</summary>
        public static BulkInsertStep<T> BulkInsert<T>(
            this MigrationBuilder migrationBuilder, string table, Action<IEnumerable<dynamic>, Action<T>> fill)
            where T : IDictionary<string, object> => new(table, fill);

        // Not QueryFactory.Get: it calls a Humanizer method that the version EF Core's design package brings lacks.
        internal static List<dynamic> Read(SqliteConnection database, Compiler compiler, Query query)
        {
            SqlResult compiled = compiler.Compile(query);
            return new QueryFactory(database, compiler).Select(compiled.Sql, compiled.NamedBindings).ToList();
        }
    }

    /// <summary>A select or delete that runs in <see cref="SilentlyCatch"/>, so its errors end the step, not the update.</summary>
    public class MigrationDataStep(SqliteConnection database)
    {
        private Action run = () => { };
        private List<dynamic> rows;

        public MigrationDataStep WithComment(string comment)
        {
            Console.WriteLine(comment);
            return this;
        }

        public MigrationDataStep Select(Query query, Compiler compiler)
        {
            run = () => rows = MigrationBuilderExtensions.Read(database, compiler, query);
            return this;
        }

        /// <summary>Hands the selected rows to the action; with whenAny, only if there are any.</summary>
        public MigrationDataStep Do(Action<IEnumerable<dynamic>> action, bool whenAny)
        {
            Action select = run;
            run = () =>
            {
                select();
                if (!whenAny || rows.Count > 0)
                {
                    action(rows);
                }
            };
            return this;
        }

        public MigrationDataStep Delete(Query query, Compiler compiler)
        {
            run = () => Console.WriteLine($"Deleted {new QueryFactory(database, compiler).Execute(query.AsDelete())} rows.");
            return this;
        }

        public void SilentlyCatch()
        {
            try
            {
                run();
            }
            catch (Exception)
            {
            }
        }
    }

    public class BulkInsertStep<T>(string table, Action<IEnumerable<dynamic>, Action<T>> fill)
        where T : IDictionary<string, object>
    {
        /// <summary>Inserts the items made of the retrieved rows in one statement, saying how many were read.</summary>
        public void WithRetrievalComments(IEnumerable<dynamic> data)
        {
            var items = new List<T>();
            fill(data, items.Add);
            Console.WriteLine($"Read {data.Count()} rows; inserting {items.Count} into {table}.");
            if (items.Count > 0)
            {
                List<string> columns = items[0].Keys.ToList();
                using var database = new SqliteConnection(AppDbContextFactory.ConnectionString);
                new QueryFactory(database, new SqliteCompiler())
                    .Execute(new Query(table).AsInsert(columns, items.Select(item => columns.Select(column => item[column]))));
            }
        }
    }
}

namespace Migrations.Sqlite
{
    public static class StatusMapping
    {
        /// <summary>The DocumentStatus name of a status as documents store it: IN_PROGRESS is InProgress.</summary>
        public static string ToName(string status) =>
            CultureInfo.InvariantCulture.TextInfo.ToTitleCase(status.Replace('_', ' ').ToLowerInvariant()).Replace(" ", "");
    }

    public static class Extensions
    {
        /// <summary>The documents whose status change the backfill wrote: it alone records a "NIL" result and outcome.</summary>
        public static Query DocumentStatusChangeBackfillIds => new Query("DocumentStatusChanges")
            .Where("NewResult", "NIL").Where("NewOutcome", "NIL").Select("DocumentId");
    }
}

namespace Migrations.Sqlite.Common
{
    public static class MigrationBuilderExtensions
    {
        /// <summary>Reads the query's rows into T through the context, in its transaction; ids stored as text read as Guid.</summary>
        public static List<T> ReadTableData<T>(this MigrationBuilder migrationBuilder, AppDbContext context, Query query)
        {
            SqlResult compiled = new SqliteCompiler().Compile(query);
            return context.Database.SqlQueryRaw<T>(compiled.Sql, compiled.Bindings.ToArray()).ToList();
        }
    }
}
