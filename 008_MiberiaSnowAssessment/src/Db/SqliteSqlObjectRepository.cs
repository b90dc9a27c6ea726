/*
 * Keeps SqlObjectItem records in a SQLite table and reads them back one per sql_object_id. Add
 * collects items in per-thread buffers. When a buffer reaches BatchSize, it is copied out and
 * inserted in a single write transaction through one reused insert command. Every query opens its
 * connection with db.FlushAndOpenRead and passes FlushBuffers as the flush step, so items still
 * sitting in any thread's buffer are handed over to be written. The first row per object is picked
 * by file path and then line order, and each enumerated item carries a callback that reloads that
 * same row by id.
 */
using System.Threading;
using Miberia.Assessment.AssessmentMode.Storage;
using Miberia.Snow.Assessment.Store;
using Microsoft.Data.Sqlite;

namespace Miberia.Snow.Assessment.Db;

public sealed class SqliteSqlObjectRepository : ISqlObjectRepository, IDisposable
{
    /// <summary>
    /// Items a single thread's buffer holds before Add writes them; for example, the 1000th Add on
    /// a thread flushes those 1000 items in one transaction.
    /// </summary>
    private const int BatchSize = 1000;

    /// <summary>
    /// "line_number" and "lines_of_code" are stored as TEXT (not INTEGER) because
    /// SqlObjectItem already declares them as <see cref="System.String"/>.
    /// </summary>
    private const string Ddl = @"CREATE TABLE IF NOT EXISTS sql_objects (
  id INTEGER PRIMARY KEY,
  sql_object_id TEXT NOT NULL DEFAULT '',
  sql_object_type TEXT NOT NULL DEFAULT '',
  file_path TEXT NOT NULL DEFAULT '',
  full_path TEXT NOT NULL DEFAULT '',
  presence TEXT NOT NULL DEFAULT '',
  -- line_number / lines_of_code arrive from SqlObjectItem as strings (the DTO
  -- contract), so they are stored as TEXT to match.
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
CREATE INDEX IF NOT EXISTS idx_sql_objects_object_id ON sql_objects(sql_object_id);";

    /// <summary>
    /// Identifies, for each distinct SqlObjectId, the rowid of its FIRST row in
    /// (file path, line order). "file_path, length(line_number), line_number" is a
    /// line-number-aware sort: length() first keeps "2-5" before "10-12", then plain
    /// string order breaks ties within the same length.
    /// </summary>
    private const string FirstRowIds = @"SELECT id FROM (
  SELECT id, ROW_NUMBER() OVER (
    PARTITION BY sql_object_id ORDER BY file_path, length(line_number), line_number, id) AS position
  FROM sql_objects) AS ranked
WHERE position = 1";

    /// <summary>
    /// Supplies schema setup, write transactions, the write command and read connections; this
    /// class does not dispose it.
    /// </summary>
    private readonly IAssessmentDb db;
    /// <summary>
    /// Prepared once and reused for every insert; FlushBatch reassigns its Transaction per batch
    /// and BindParameters overwrites its parameter values per item.
    /// </summary>
    private readonly SqliteCommand insertCmd;
    /// <summary>
    /// Lets Dispose run its body only once.
    /// </summary>
    private bool disposed;

    /// <summary>
    /// Each thread buffers its own SqlObjectItems; a full buffer is handed off
    /// under <see cref="bufferLock"/>, so no item is flushed by more than one thread.
    /// </summary>
    private readonly ThreadLocal<List<SqlObjectItem>> buffer = new(trackAllValues: true);
    /// <summary>
    /// Guards every buffer list, including the other threads' lists that FlushBuffers and Clear
    /// walk through buffer.Values.
    /// </summary>
    private readonly Lock bufferLock = new();

    /// <summary>
    /// The schema is ensured before the insert command is built, so the table and index exist for
    /// every later insert.
    /// </summary>
    [System.ComponentModel.Composition.ImportingConstructor]
    public SqliteSqlObjectRepository(IAssessmentDb db)
    {
        this.db = db;
        this.db.EnsureSchema(Ddl);
        insertCmd = CreateInsertCommand();
    }

    public void Add(SqlObjectItem item)
    {
        // Stays null unless this Add filled the buffer; the write happens after the lock is
        // released, so other threads can keep buffering during the database write.
        List<SqlObjectItem>? snapshot = null;
        using (bufferLock.EnterScope())
        {
            // Each thread's list is created on its first Add; trackAllValues makes it reachable
            // from FlushBuffers and Clear.
            var buf = buffer.Value ??= [];
            buf.Add(item);
            if (buf.Count >= BatchSize)
            {
                // A copy is flushed so the list given to FlushBatch is not the thread's live
                // buffer, which is cleared and reused at once.
                snapshot = new List<SqlObjectItem>(buf);
                buf.Clear();
            }
        }
        if (snapshot != null)
        {
            FlushBatch(snapshot);
        }
    }

    /// <summary>
    /// Lazy iterator: the flush and the query run on the first MoveNext, and the connection and
    /// reader stay open until enumeration ends or is disposed. FirstRowIds picks one row per id;
    /// for rows of object "A" in the same file with line_number "10-12" and "2-5", "2-5" wins
    /// because its length 3 sorts before 5.
    /// </summary>
    public IEnumerable<SqlObjectItem> EnumerateDistinct()
    {
        using var conn = db.FlushAndOpenRead(FlushBuffers);
        using var cmd = conn.CreateCommand();
        cmd.CommandText = $@"SELECT sql_object_id, sql_object_type, file_path, full_path, presence,
       line_number, lines_of_code, deployment_order,
       source_database, source_schema, source_name,
       contains_commit, kind, file_extension, target_format
FROM sql_objects
WHERE id IN ({FirstRowIds})";

        using var reader = cmd.ExecuteReader();
        while (reader.Read())
        {
            var sqlObjectId = reader.GetString(0);
            var payload = ReadPayload(reader);
            // Column 0 is read separately because ReadPayload skips it; LoadPayloadBySqlObjectId
            // is passed so the item can reload its payload by this id.
            yield return new SqlObjectItem(sqlObjectId, payload, LoadPayloadBySqlObjectId);
        }
    }

    /// <summary>
    /// Returns every row of each (type, id) pair stored more than once, ordered by type, id and
    /// then row id. Two rows of (PROCEDURE, X) both come back; a single (TABLE, Y) row does not.
    /// </summary>
    public IEnumerable<DuplicateObjectRow> QueryDuplicateSubmissions()
    {
        using var conn = db.FlushAndOpenRead(FlushBuffers);
        using var cmd = conn.CreateCommand();
        cmd.CommandText = @"SELECT s.sql_object_type, s.sql_object_id, s.file_path, s.source_database
FROM sql_objects AS s
INNER JOIN (
  SELECT sql_object_type, sql_object_id
  FROM sql_objects
  GROUP BY sql_object_type, sql_object_id
  HAVING COUNT(*) > 1
) AS g
  ON s.sql_object_type = g.sql_object_type
  AND s.sql_object_id = g.sql_object_id
ORDER BY s.sql_object_type, s.sql_object_id, s.id";

        using var reader = cmd.ExecuteReader();
        while (reader.Read())
        {
            yield return new DuplicateObjectRow
            {
                SqlObjectType = reader.GetString(0),
                SqlObjectId = reader.GetString(1),
                FilePath = reader.GetString(2),
                SourceDatabase = reader.GetString(3)
            };
        }
    }

    /// <summary>
    /// Returns every non-empty file path that is shared by more than one distinct
    /// SqlObjectId, in a single grouped query.
    /// </summary>
    public IEnumerable<SharedFilePathRow> QuerySharedFilePaths()
    {
        // If objects A and B both have their first row in "a.sql", both are returned. A path where
        // only A has rows is not flagged, and rows with an empty path are never grouped.
        using var conn = db.FlushAndOpenRead(FlushBuffers);
        using var cmd = conn.CreateCommand();

        // Only the FIRST row per SqlObjectId is compared, so repeated rows of the
        // SAME object count as one while a path shared by DIFFERENT objects is flagged.
        cmd.CommandText = $@"WITH first_rows AS (
  SELECT sql_object_id, file_path
  FROM sql_objects
  WHERE id IN ({FirstRowIds})
)
SELECT file_path, sql_object_id
FROM first_rows
WHERE file_path IN (
  SELECT file_path
  FROM first_rows
  WHERE file_path != ''
  GROUP BY file_path
  HAVING COUNT(*) > 1
)
ORDER BY file_path, sql_object_id";

        using var reader = cmd.ExecuteReader();
        while (reader.Read())
        {
            yield return new SharedFilePathRow
            {
                FilePath = reader.GetString(0),
                SqlObjectId = reader.GetString(1)
            };
        }
    }

    /// <summary>
    /// Buffered items on every thread are discarded first, so a later flush cannot re-insert them
    /// after the delete.
    /// </summary>
    public void Clear()
    {
        using (bufferLock.EnterScope())
        {
            foreach (var buf in buffer.Values)
            {
                // A thread that has read Value without assigning a list leaves a null entry here,
                // so null entries are skipped.
                buf?.Clear();
            }
        }
        // All rows are removed in a write transaction; the table and index remain.
        db.ExecuteWrite(tx =>
        {
            using var cmd = tx.Connection!.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = "DELETE FROM sql_objects;";
            cmd.ExecuteNonQuery();
        });
    }

    /// <summary>
    /// The per-thread buffers are dropped without flushing, so items not yet written are lost.
    /// </summary>
    public void Dispose()
    {
        if (disposed)
        {
            return;
        }
        disposed = true;
        insertCmd.Dispose();
        buffer.Dispose();
    }

    /// <summary>
    /// All threads' buffers are drained into one list under the lock, and the write happens outside
    /// it. When nothing is buffered it returns without opening a write transaction.
    /// </summary>
    private void FlushBuffers()
    {
        var flushed = new List<SqlObjectItem>();
        using (bufferLock.EnterScope())
        {
            foreach (var buf in buffer.Values)
            {
                if (buf != null && buf.Count > 0)
                {
                    flushed.AddRange(buf);
                    buf.Clear();
                }
            }
        }
        if (flushed.Count == 0)
        {
            return;
        }
        FlushBatch(flushed);
    }

    /// <summary>
    /// Every item of the batch goes through the shared insertCmd inside one db.ExecuteWrite call,
    /// with the command bound to that call's transaction.
    /// </summary>
    private void FlushBatch(List<SqlObjectItem> snapshot)
    {
        db.ExecuteWrite(tx =>
        {
            insertCmd.Transaction = tx;
            foreach (var item in snapshot)
            {
                BindParameters(insertCmd, item);
                insertCmd.ExecuteNonQuery();
            }
        });
    }

    /// <summary>
    /// Uses the same ORDER BY as FirstRowIds with LIMIT 1, so it returns the same row that
    /// EnumerateDistinct chose for this id.
    /// </summary>
    private SqlObjectItem.Payload LoadPayloadBySqlObjectId(string sqlObjectId)
    {
        using var conn = db.FlushAndOpenRead(FlushBuffers);
        using var cmd = conn.CreateCommand();
        // Same ordering as FirstRowIds, so the pick is deterministic for any
        // repeated row of this object.
        cmd.CommandText = @"SELECT sql_object_id, sql_object_type, file_path, full_path, presence,
       line_number, lines_of_code, deployment_order,
       source_database, source_schema, source_name,
       contains_commit, kind, file_extension, target_format
FROM sql_objects
WHERE sql_object_id = $id
ORDER BY file_path, length(line_number), line_number, id
LIMIT 1";
        cmd.Parameters.AddWithValue("$id", sqlObjectId);
        using var reader = cmd.ExecuteReader();
        if (reader.Read())
        {
            return ReadPayload(reader);
        }

        // When no row matches, for example after Clear, a default Payload is returned instead of
        // throwing.
        return new SqlObjectItem.Payload();
    }

    /// <summary>
    /// Parameters are declared once with their SQLite types; only their values change per insert.
    /// </summary>
    private SqliteCommand CreateInsertCommand()
    {
        var cmd = db.CreateWriteCommand();
        cmd.CommandText = @"INSERT INTO sql_objects (sql_object_id, sql_object_type, file_path, full_path, presence,
  line_number, lines_of_code, deployment_order, source_database, source_schema, source_name,
  contains_commit, kind, file_extension, target_format)
VALUES ($sql_object_id, $sql_object_type, $file_path, $full_path, $presence,
  $line_number, $lines_of_code, $deployment_order, $source_database, $source_schema, $source_name,
  $contains_commit, $kind, $file_extension, $target_format)";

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

    /// <summary>
    /// Null strings are stored as '' to satisfy the NOT NULL columns, the bool becomes 0 or 1, and
    /// enums become their int value. A missing FileExtension or TargetFormat is stored as NULL.
    /// </summary>
    private static void BindParameters(SqliteCommand cmd, SqlObjectItem item)
    {
        cmd.Parameters["$sql_object_id"].Value = item.SQLObjectId ?? string.Empty;
        cmd.Parameters["$sql_object_type"].Value = item.SQLObjectType ?? string.Empty;
        cmd.Parameters["$file_path"].Value = item.FilePath ?? string.Empty;
        cmd.Parameters["$full_path"].Value = item.FullPath ?? string.Empty;
        cmd.Parameters["$presence"].Value = item.Presence ?? string.Empty;
        cmd.Parameters["$line_number"].Value = item.LineNumber ?? string.Empty;
        cmd.Parameters["$lines_of_code"].Value = item.LinesOfCode ?? string.Empty;
        cmd.Parameters["$deployment_order"].Value = item.DeploymentOrder ?? string.Empty;
        cmd.Parameters["$source_database"].Value = item.SourceDatabase ?? string.Empty;
        cmd.Parameters["$source_schema"].Value = item.SourceSchema ?? string.Empty;
        cmd.Parameters["$source_name"].Value = item.SourceName ?? string.Empty;
        cmd.Parameters["$contains_commit"].Value = item.ContainsCommit ? 1 : 0;
        cmd.Parameters["$kind"].Value = (int)item.Kind;
        cmd.Parameters["$file_extension"].Value = item.FileExtension.HasValue ? (int)item.FileExtension.Value : DBNull.Value;
        cmd.Parameters["$target_format"].Value = item.TargetFormat.HasValue ? (int)item.TargetFormat.Value : DBNull.Value;
    }

    /// <summary>
    /// Ordinals match the column order of the SELECTs in EnumerateDistinct and
    /// LoadPayloadBySqlObjectId; column 0, sql_object_id, is read by the caller instead.
    /// </summary>
    private static SqlObjectItem.Payload ReadPayload(SqliteDataReader reader)
    {
        FileExtensions? fileExt = null;
        // NULL in file_extension and target_format maps back to null, mirroring the DBNull written
        // by BindParameters.
        if (!reader.IsDBNull(13))
        {
            fileExt = (FileExtensions)reader.GetInt32(13);
        }

        Snowflake.SnowConvert.CodeUnitRegistry.TargetFormat? tf = null;
        if (!reader.IsDBNull(14))
        {
            tf = (Snowflake.SnowConvert.CodeUnitRegistry.TargetFormat)reader.GetInt32(14);
        }

        var commit = false;
        // Only exactly 1 reads as true; BindParameters writes only 0 or 1.
        if (reader.GetInt32(11) == 1)
        {
            commit = true;
        }

        return new SqlObjectItem.Payload
        {
            SQLObjectType = reader.GetString(1),
            FilePath = reader.GetString(2),
            FullPath = reader.GetString(3),
            Presence = reader.GetString(4),
            LineNumber = reader.GetString(5),
            LinesOfCode = reader.GetString(6),
            DeploymentOrder = reader.GetString(7),
            SourceDatabase = reader.GetString(8),
            SourceSchema = reader.GetString(9),
            SourceName = reader.GetString(10),
            ContainsCommit = commit,
            Kind = (Snowflake.SnowConvert.CodeUnitRegistry.CodeUnitKind)reader.GetInt32(12),
            FileExtension = fileExt,
            TargetFormat = tf
        };
    }
}
