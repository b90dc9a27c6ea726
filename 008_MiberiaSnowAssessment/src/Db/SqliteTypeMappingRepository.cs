using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment.Db;
/// <summary>
///     Append-only SQLite implementation of <see cref="ITypeMappingRepository"/>.
///
///     Rows are buffered in memory and flushed to SQLite in batches. Repeated rows for the same
///     entity are stored as separate rows.
///
///     Call <see cref="Dispose"/> when the session ends.
///
///     Writes and reads on the same database do not overlap. <see cref="Add"/> and <see cref="Clear"/>
///     write through <see cref="Miberia.Assessment.AssessmentMode.Storage.IAssessmentDb.ExecuteWrite(System.Action{Microsoft.Data.Sqlite.SqliteTransaction})"/>.
///     <see cref="Enumerate"/> reads through <see cref="Miberia.Assessment.AssessmentMode.Storage.IAssessmentDb.FlushAndOpenRead(System.Action)"/>.
///     Each batch is written in one transaction.
/// </summary>
public sealed class SqliteTypeMappingRepository : ITypeMappingRepository, IDisposable
{
    /// <summary>
    /// Each thread gets its own list; trackAllValues is true so Flush and Clear can reach every
    /// thread's list through Values.
    /// </summary>
    private readonly ThreadLocal<List<TypeMappingReportItem>> buffer = new(true);
    /// <summary>
    /// One lock guards all per-thread lists, because Flush and Clear read lists owned by other
    /// threads.
    /// </summary>
    private readonly Lock                                     bufferLock = new();
    /// <summary>
    /// A thread's list is handed to FlushBatch once it reaches 1,000 rows, so at most 999 rows per
    /// thread wait for the next read.
    /// </summary>
    private const    int BatchSize = 1_000;
    private const    string                                     Ddl =
        """
        CREATE TABLE IF NOT EXISTS type_mappings (
          id INTEGER PRIMARY KEY,
          object_type TEXT NOT NULL DEFAULT '',
          object_id TEXT NOT NULL DEFAULT '',
          file_name TEXT NOT NULL DEFAULT '',
          line_number INTEGER NOT NULL DEFAULT 0,
          original_type TEXT NOT NULL DEFAULT '',
          target_type TEXT NOT NULL DEFAULT ''
        );
        """;
    private readonly Miberia.Assessment.AssessmentMode.Storage.IAssessmentDb db;
    private readonly Microsoft.Data.Sqlite.SqliteCommand insertCmd;
    private bool disposed;

    [ImportingConstructor]
    public SqliteTypeMappingRepository(Miberia.Assessment.AssessmentMode.Storage.IAssessmentDb db)
    {
        this.db = db;
        // The table must exist before the insert command is built on it.
        this.db.EnsureSchema(Ddl);
        insertCmd = CreateInsertCommand();
    }

    /// <inheritdoc />
    public void Add(TypeMappingReportItem item)
    {
        // The batch is copied under the lock but written outside it, so other threads can keep
        // adding while SQLite writes.
        List<TypeMappingReportItem>? snapshot = null;
        lock (bufferLock)
        {
            var list = buffer.Value ??= [];
            list.Add(item);
            if (list.Count >= BatchSize)
            {
                // A copy is needed because the list itself is cleared and reused by this thread.
                snapshot = new List<TypeMappingReportItem>(list);
                list.Clear();
            }
        }
        if (snapshot != null) FlushBatch(snapshot);
    }

    /// <summary>
    /// Enumerates type mapping report rows persisted in SQLite.
    /// Buffered rows are flushed before the <c>SELECT</c> runs.
    /// </summary>
    /// <returns>Type mapping report items loaded from the type_mappings table.</returns>
    public IEnumerable<TypeMappingReportItem> Enumerate()
    {
        // Flush runs before the read opens, so rows still sitting in any thread's buffer show up
        // in the result.
        using (var read = db.FlushAndOpenRead(Flush))
        using (var cmd = read.CreateCommand())
        {
            cmd.CommandText = "SELECT object_type, object_id, file_name, line_number, original_type, target_type FROM type_mappings";
            // The body runs lazily: nothing is flushed or read until the caller starts
            // enumerating, and the reader stays open until enumeration ends or is disposed.
            using var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                yield return new TypeMappingReportItem
                {
                    ObjectType   = reader.GetString(0),
                    ObjectId     = reader.GetString(1),
                    FileName     = reader.GetString(2),
                    LineNumber   = reader.GetInt32(3),
                    OriginalType = reader.GetString(4),
                    TargetType   = reader.GetString(5)
                };
            }
        }
    }

    /// <summary>
    /// Discards buffered rows and deletes all type mapping report rows.
    /// </summary>
    public void Clear()
    {
        lock (bufferLock)
        {
            // Lists can be null for threads that never added a row.
            foreach (var list in buffer.Values) list?.Clear();
        }

        // Buffered rows are dropped first, so none of them are written after the DELETE.
        db.ExecuteWrite(tx =>
        {
            using var cmd = tx.Connection!.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = "DELETE FROM type_mappings;";
            cmd.ExecuteNonQuery();
        });
    }

    /// <summary>Releases the buffers and the insert command. Safe to call multiple times.</summary>
    public void Dispose()
    {
        // A second call returns early, so the command and ThreadLocal are disposed once only.
        if (disposed) return;
        disposed = true;
        insertCmd.Dispose();
        buffer.Dispose();
    }

    /// <summary>
    /// Gathers rows from every thread's buffer and writes them in one transaction; does nothing
    /// when all buffers are empty.
    /// </summary>
    private void Flush()
    {
        var drained = new List<TypeMappingReportItem>();
        lock (bufferLock)
        {
            foreach (var list in buffer.Values)
            {
                if (list is not { Count: > 0 }) continue;
                drained.AddRange(list);
                list.Clear();
            }
        }
        if (drained.Count == 0) return;
        FlushBatch(drained);
    }

    private void FlushBatch(List<TypeMappingReportItem> snapshot)
    {
        db.ExecuteWrite(tx =>
        {
            // The one shared insert command is bound to each new transaction before use.
            insertCmd.Transaction = tx;
            foreach (var item in snapshot)
            {
                // Null text is stored as an empty string to meet the NOT NULL columns.
                insertCmd.Parameters["$object_type"].Value   = item.ObjectType   ?? string.Empty;
                insertCmd.Parameters["$object_id"].Value     = item.ObjectId     ?? string.Empty;
                insertCmd.Parameters["$file_name"].Value     = item.FileName     ?? string.Empty;
                insertCmd.Parameters["$line_number"].Value   = item.LineNumber;
                insertCmd.Parameters["$original_type"].Value = item.OriginalType ?? string.Empty;
                insertCmd.Parameters["$target_type"].Value = item.TargetType ?? string.Empty;
                insertCmd.ExecuteNonQuery();
            }
        });
    }

    private Microsoft.Data.Sqlite.SqliteCommand CreateInsertCommand()
    {
        // Built once and reused with new parameter values for every row.
        var cmd = db.CreateWriteCommand();
        cmd.CommandText =
            """
            INSERT INTO type_mappings (object_type, object_id, file_name, line_number, original_type, target_type)
            VALUES ($object_type, $object_id, $file_name, $line_number, $original_type, $target_type)
            """;
        cmd.Parameters.Add("$object_type", Microsoft.Data.Sqlite.SqliteType.Text);
        cmd.Parameters.Add("$object_id", Microsoft.Data.Sqlite.SqliteType.Text);
        cmd.Parameters.Add("$file_name", Microsoft.Data.Sqlite.SqliteType.Text);
        cmd.Parameters.Add("$line_number", Microsoft.Data.Sqlite.SqliteType.Integer);
        cmd.Parameters.Add("$original_type", Microsoft.Data.Sqlite.SqliteType.Text);
        cmd.Parameters.Add("$target_type", Microsoft.Data.Sqlite.SqliteType.Text);
        return cmd;
    }
}
