/*
 * Buffers query items in memory and writes them to a SQLite table in batches of up to 1000 rows.
 * Callers may add items from several threads; a lock guards only the buffer. The constructor
 * creates the table and prepares one insert command that every later batch write reuses. Reading
 * QueryItems first flushes whatever is still buffered, then rebuilds a dictionary that holds the
 * earliest stored row for each object id. Clear drops both the buffer and the stored rows.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Data;
using Miberia.Assessment.AssessmentMode.Storage;
using Microsoft.Data.Sqlite;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

public interface IQueryCalculator
{
    ConcurrentDictionary<string, SqlObjectItem> QueryItems { get; }

    void AddQueryItem(SqlObjectItem item);

    void Clear();
}

[Export(typeof(IQueryCalculator))]
public class QueriesCalculator : IQueryCalculator, IAssessmentComponent
{
    /// <summary>
    /// With 2500 additions, the 1000th and 2000th calls each write a full batch, and the last 500
    /// stay buffered until QueryItems is read.
    /// </summary>
    private const int BatchSize = 1000;

    /// <summary>
    /// All text columns are NOT NULL with an empty default, so ReadDistinct can call GetString
    /// without null checks; only file_extension and target_format may hold NULL. The index on
    /// sql_object_id supports the GROUP BY used when reading.
    /// </summary>
    private const string Ddl = """
        CREATE TABLE IF NOT EXISTS query_items (
          id INTEGER PRIMARY KEY,
          sql_object_id TEXT NOT NULL DEFAULT '',
          sql_object_type TEXT NOT NULL DEFAULT '',
          file_path TEXT NOT NULL DEFAULT '',
          full_path TEXT NOT NULL DEFAULT '',
          presence TEXT NOT NULL DEFAULT '',
          line_number TEXT NOT NULL DEFAULT '',
          lines_of_code TEXT NOT NULL DEFAULT '',
          deployment_order TEXT NOT NULL DEFAULT '',
          source_database TEXT NOT NULL DEFAULT '',
          source_schema TEXT NOT NULL DEFAULT '',
          source_name TEXT NOT NULL DEFAULT '',
          contains_commit INTEGER NOT NULL DEFAULT 0,
          kind INTEGER NOT NULL DEFAULT 0,
          file_extension INTEGER,
          target_format INTEGER
        );
        CREATE INDEX IF NOT EXISTS idx_query_items_object_id ON query_items(sql_object_id);
        """;

    private readonly IAssessmentDb db;
    /// <summary>
    /// Built once and reused for every row, with parameter values rebound per item and its
    /// transaction reassigned for each batch.
    /// </summary>
    private readonly SqliteCommand insertCmd;
    private readonly Lock gate = new();
    /// <summary>
    /// Holds items not yet written, and is read or changed only inside the gate lock.
    /// </summary>
    private readonly List<SqlObjectItem> batch = new();

    [ImportingConstructor]
    public QueriesCalculator(IAssessmentDb db)
    {
        this.db = db;
        this.db.EnsureSchema(Ddl);
        insertCmd = CreateInsertCommand();
    }

    public ConcurrentDictionary<string, SqlObjectItem> QueryItems
    {
        get
        {
            // Without this flush, items still under the batch threshold would be missing from the
            // result.
            FlushPending();
            var result = new ConcurrentDictionary<string, SqlObjectItem>();
            // ReadDistinct already yields one row per id, so TryAdd never meets a duplicate here.
            // The returned dictionary is a fresh copy, and changes to it are not written back.
            foreach (var item in ReadDistinct())
                result.TryAdd(item.SQLObjectId, item);
            return result;
        }
    }

    public void AddQueryItem(SqlObjectItem item)
    {
        // The full batch is copied and cleared while the lock is held, but written after it is
        // released, so other threads can keep adding during the database write.
        List<SqlObjectItem> flush = null;
        using (gate.EnterScope())
        {
            batch.Add(item);
            if (batch.Count >= BatchSize)
            {
                flush = new List<SqlObjectItem>(batch);
                batch.Clear();
            }
        }
        if (flush != null) FlushBatch(flush);
    }

    public void Clear()
    {
        // Clears the buffer first, so items still pending are not written after the table is
        // emptied.
        using (gate.EnterScope()) batch.Clear();
        db.ExecuteWrite(tx =>
        {
            using var cmd = tx.Connection.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = "DELETE FROM query_items;";
            cmd.ExecuteNonQuery();
        });
    }

    private void FlushPending()
    {
        List<SqlObjectItem> snapshot;
        using (gate.EnterScope())
        {
            if (batch.Count == 0) return;
            snapshot = new List<SqlObjectItem>(batch);
            batch.Clear();
        }
        // The snapshot is written outside the lock, like a full batch in AddQueryItem.
        FlushBatch(snapshot);
    }

    private void FlushBatch(List<SqlObjectItem> snapshot)
    {
        db.ExecuteWrite(tx =>
        {
            // One ExecuteWrite call wraps the whole snapshot, so a batch of 1000 rows goes in
            // under a single transaction.
            insertCmd.Transaction = tx;
            foreach (var item in snapshot)
            {
                Bind(item);
                insertCmd.ExecuteNonQuery();
            }
        });
    }

    private List<SqlObjectItem> ReadDistinct()
    {
        var result = new List<SqlObjectItem>();
        using var conn = db.OpenRead();
        using var cmd = conn.CreateCommand();
        // Keeps the lowest id per sql_object_id, which is the first row inserted for it. If "Q1"
        // was stored as ids 3 and 8, only row 3 is returned.
        cmd.CommandText = """
            SELECT sql_object_id, sql_object_type, file_path, full_path, presence,
                   line_number, lines_of_code, deployment_order,
                   source_database, source_schema, source_name,
                   contains_commit, kind, file_extension, target_format
            FROM query_items
            WHERE id IN (SELECT MIN(id) FROM query_items GROUP BY sql_object_id)
            """;
        using var r = cmd.ExecuteReader();
        while (r.Read())
        {
            // Integer columns are converted back to the types Bind wrote: 1 becomes true, and the
            // enum values are cast from their stored ints.
            result.Add(new SqlObjectItem
            {
                SQLObjectId = r.GetString(0),
                SQLObjectType = r.GetString(1),
                FilePath = r.GetString(2),
                FullPath = r.GetString(3),
                Presence = r.GetString(4),
                LineNumber = r.GetString(5),
                LinesOfCode = r.GetString(6),
                DeploymentOrder = r.GetString(7),
                SourceDatabase = r.GetString(8),
                SourceSchema = r.GetString(9),
                SourceName = r.GetString(10),
                ContainsCommit = r.GetInt32(11) == 1,
                Kind = (CodeUnitKind)r.GetInt32(12),
                FileExtension = r.IsDBNull(13) ? null : (FileExtensions?)r.GetInt32(13),
                TargetFormat = r.IsDBNull(14) ? null : (TargetFormat?)r.GetInt32(14),
            });
        }
        return result;
    }

    private SqliteCommand CreateInsertCommand()
    {
        var cmd = db.CreateWriteCommand();
        cmd.CommandText = """
            INSERT INTO query_items (
              sql_object_id, sql_object_type, file_path, full_path, presence,
              line_number, lines_of_code, deployment_order, source_database, source_schema, source_name,
              contains_commit, kind, file_extension, target_format)
            VALUES (
              $sql_object_id, $sql_object_type, $file_path, $full_path, $presence,
              $line_number, $lines_of_code, $deployment_order, $source_database, $source_schema, $source_name,
              $contains_commit, $kind, $file_extension, $target_format)
            """;
        cmd.Parameters.Add("$sql_object_id", SqliteType.Text);
        cmd.Parameters.Add("$sql_object_type", SqliteType.Text);
        cmd.Parameters.Add("$file_path", SqliteType.Text);
        cmd.Parameters.Add("$full_path", SqliteType.Text);
        cmd.Parameters.Add("$presence", SqliteType.Text);
        cmd.Parameters.Add("$line_number", SqliteType.Text);
        cmd.Parameters.Add("$lines_of_code", SqliteType.Text);
        cmd.Parameters.Add("$deployment_order", SqliteType.Text);
        cmd.Parameters.Add("$source_database", SqliteType.Text);
        cmd.Parameters.Add("$source_schema", SqliteType.Text);
        cmd.Parameters.Add("$source_name", SqliteType.Text);
        cmd.Parameters.Add("$contains_commit", SqliteType.Integer);
        cmd.Parameters.Add("$kind", SqliteType.Integer);
        cmd.Parameters.Add("$file_extension", SqliteType.Integer);
        cmd.Parameters.Add("$target_format", SqliteType.Integer);
        return cmd;
    }

    private void Bind(SqlObjectItem item)
    {
        // Null strings are bound as empty text so the NOT NULL columns accept them, which also
        // means null and empty read back the same way.
        insertCmd.Parameters["$sql_object_id"].Value = item.SQLObjectId ?? string.Empty;
        insertCmd.Parameters["$sql_object_type"].Value = item.SQLObjectType ?? string.Empty;
        insertCmd.Parameters["$file_path"].Value = item.FilePath ?? string.Empty;
        insertCmd.Parameters["$full_path"].Value = item.FullPath ?? string.Empty;
        insertCmd.Parameters["$presence"].Value = item.Presence ?? string.Empty;
        insertCmd.Parameters["$line_number"].Value = item.LineNumber ?? string.Empty;
        insertCmd.Parameters["$lines_of_code"].Value = item.LinesOfCode ?? string.Empty;
        insertCmd.Parameters["$deployment_order"].Value = item.DeploymentOrder ?? string.Empty;
        insertCmd.Parameters["$source_database"].Value = item.SourceDatabase ?? string.Empty;
        insertCmd.Parameters["$source_schema"].Value = item.SourceSchema ?? string.Empty;
        insertCmd.Parameters["$source_name"].Value = item.SourceName ?? string.Empty;
        // SQLite has no boolean type, so the flag is stored as 0 or 1, and ReadDistinct treats
        // only 1 as true.
        insertCmd.Parameters["$contains_commit"].Value = item.ContainsCommit ? 1 : 0;
        insertCmd.Parameters["$kind"].Value = (int)item.Kind;
        // A missing enum value is bound as DBNull, so the column stays NULL and ReadDistinct turns
        // it back into null.
        insertCmd.Parameters["$file_extension"].Value = item.FileExtension.HasValue ? (int)item.FileExtension.Value : DBNull.Value;
        insertCmd.Parameters["$target_format"].Value = item.TargetFormat.HasValue ? (int)item.TargetFormat.Value : DBNull.Value;
    }
}
