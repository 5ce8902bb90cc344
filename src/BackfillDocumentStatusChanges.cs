/*
 * Backfills one DocumentStatusChanges row for each document that has none, and deletes backfilled
 * rows on rollback. Up builds a SQLite select of Id and Status from Documents, filtered by a NOT
 * EXISTS subquery. It registers that select under a check keyed on the Documents table, then feeds
 * the selected rows into a bulk insert that maps each status and fills result and outcome with a
 * fixed value. Down compiles a delete on DocumentStatusChanges limited to the document ids held in
 * a shared collection.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;
using Shared.Data.Extensions;
using SqlKata;
using SqlKata.Compilers;
using SqlKata.Execution;

#nullable disable

namespace Migrations.Sqlite.Data.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250801110900_BackfillDocumentStatusChanges")]
public class BackfillDocumentStatusChanges : Migration
{
    public BackfillDocumentStatusChanges()
    {
    }

    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The SqlKata queries are compiled to SQLite SQL with this compiler, and Down uses the
        // same compiler type for its delete.
        SqliteCompiler compiler = new();
        string tableName = "Documents";

        // Raw SQLite select with NOT EXISTS subquery; guard by table presence
        Query selectQuery = new Query(tableName)
            .Where(q => q.WhereRaw(
                "NOT EXISTS (SELECT 1 FROM DocumentStatusChanges dsc WHERE dsc.DocumentId = Documents.Id)"))
            .Select("Id", "Status");

        migrationBuilder.WhenTableOrViewExists(tableName, selectBuilder =>
        {
            selectBuilder
                .WithComment("Select all documents that don't have a status change in the table.")
                .Select(selectQuery, compiler)
                .Do(
                    data =>
                    {
                        migrationBuilder.BulkInsert<IDictionary<string, object>>(
                            "DocumentStatusChanges",
                            (rows, onItem) =>
                            {
                                // Rows are read as dynamic, so Id and Status resolve by column
                                // name; the select lists exactly these two columns.
                                foreach (dynamic row in rows)
                                {
                                    // The stored status arrives as a string and is converted
                                    // through StatusMapping before it is written to NewStatus.
                                    string status = StatusMapping.ToName((string)row.Status);

                                    // Each key names a DocumentStatusChanges column; Documents
                                    // holds no result or outcome to copy, so both get the literal
                                    // NIL.
                                    onItem(new Dictionary<string, object>
                                    {
                                        ["DocumentId"] = row.Id,
                                        ["NewStatus"] = status,
                                        ["NewResult"] = "NIL",
                                        ["NewOutcome"] = "NIL"
                                    });
                                }
                            }
                        )
                        .WithRetrievalComments(data);
                    },
                    true
                )
                .SilentlyCatch();
        });
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        SqliteCompiler compiler = new();
        string tableName = "DocumentStatusChanges";

        // Only rows whose DocumentId appears in the shared id collection are deleted, not every
        // row in the table.
        Query deleteQuery = new Query(tableName)
            .WhereIn("DocumentId", global::Migrations.Sqlite.Extensions.DocumentStatusChangeBackfillIds);

        // Delete the status changes that were created in the up function
        migrationBuilder.WhenTableOrViewExists(tableName, deleteBuilder =>
        {
            deleteBuilder
                .WithComment("Delete the statuses created in the up function.")
                .Delete(deleteQuery, compiler)
                .SilentlyCatch();
        });
    }
}
