using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.Json;
using System.Threading;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Microsoft.Data.Sqlite;
using Miberia.Assessment.AssessmentMode.Storage;

namespace Miberia.Snow.Assessment;

/// <summary>
/// The workspace-wide store of <see cref="ScriptItem"/>s, backed by the assessment's relational store.
/// Items are queued via <see cref="AddScriptItem"/>, committed via <see cref="CommitScriptItem"/> and
/// written to the DB in batches of <see cref="BatchSize"/> so memory stays bounded on large sets. The
/// bindings/io slices are serialized as JSON. <see cref="ScriptItems"/> is keyed by <c>ObjectId</c>
/// (first occurrence wins); <see cref="AllSubmittedScripts"/> returns every item.
/// </summary>
[Export(typeof(IScriptCalculator))]
public class ScriptsCalculator : IScriptCalculator
{
    /// <summary>
    /// Number of committed items held in memory before they are written in one transaction. With
    /// 2,500 commits, two flushes of 1,000 happen inside CommitScriptItem and the last 500 wait for
    /// the next read or FlushPending.
    /// </summary>
    private const int BatchSize = 1000;

    /// <summary>
    /// Every text column defaults to an empty string so ReadItem can call GetString without a null
    /// check. The object_id index supports the per-object MIN(id) grouping used by ScriptItems.
    /// </summary>
    private const string Ddl = @"CREATE TABLE IF NOT EXISTS script_items (
  id INTEGER PRIMARY KEY,
  object_id TEXT NOT NULL DEFAULT '',
  file_path TEXT NOT NULL DEFAULT '',
  full_path TEXT NOT NULL DEFAULT '',
  object_type TEXT NOT NULL DEFAULT '',
  presence TEXT NOT NULL DEFAULT '',
  lines_of_code TEXT NOT NULL DEFAULT '',
  line_number TEXT NOT NULL DEFAULT '',
  source_name TEXT NOT NULL DEFAULT '',
  file_extension INTEGER,
  target_format INTEGER,
  bindings_json TEXT NOT NULL DEFAULT '[]',
  io_json TEXT NOT NULL DEFAULT '[]'
);
CREATE INDEX IF NOT EXISTS idx_script_items_object_id ON script_items(object_id);";

    private readonly IAssessmentDb db;
    private readonly SqliteCommand insertCmd;
    /// <summary>
    /// Guards pending, batch and flushedUncommitted only. Database writes happen outside it so other threads can keep
    /// queuing while a flush runs.
    /// </summary>
    private readonly Lock gate = new();
    private readonly List<ScriptItem> pending = new(); // added, not yet committed (AddScriptItem)
    private readonly List<ScriptItem> batch = new(); // committed, awaiting a bulk flush
    private readonly Dictionary<ScriptItem, long> flushedUncommitted = new(); // added, written by a read before commit: its row id, 0 until written

    /// <summary>
    /// The schema must exist before the insert command is prepared against it.
    /// </summary>
    [ImportingConstructor]
    public ScriptsCalculator(IAssessmentDb db)
    {
        this.db = db;
        db.EnsureSchema(Ddl);
        insertCmd = CreateInsertCommand();
    }

    public ConcurrentDictionary<string, ScriptItem> ScriptItems
    {
        get
        {
            // Queued and committed items are written first so the read sees every item submitted
            // so far, including ones that were added but never committed.
            FlushPending();
            var map = new ConcurrentDictionary<string, ScriptItem>();
            // The query already keeps the lowest id per object_id, so TryAdd never meets a
            // duplicate key here. A new map is built on every access, and changes to it are not
            // stored.
            foreach (var item in Read(distinct: true))
            {
                map.TryAdd(item.ObjectId, item);
            }
            return map;
        }
    }

    /// <summary>All submitted scripts, in insertion order.</summary>
    public IReadOnlyList<ScriptItem> AllSubmittedScripts
    {
        get
        {
            FlushPending();
            // Ordered by id, so duplicates by ObjectId are all returned in the order they were
            // written.
            return Read(distinct: false);
        }
    }

    public void AddScriptItem(ScriptItem item)
    {
        using (gate.EnterScope())
        {
            pending.Add(item);
        }
    }

    /// <summary>
    /// Committing an item that was never added still queues it, because Remove simply finds
    /// nothing. The batch is copied and cleared under the lock and written after the lock is
    /// released, so a slow write does not block other callers.
    /// </summary>
    public void CommitScriptItem(ScriptItem item)
    {
        List<ScriptItem>? snapshot = null;
        bool flushed;
        using (gate.EnterScope())
        {
            // Removes the first entry that compares equal to the item. If the same item was added
            // twice, one copy stays pending and is written again by the next FlushPending.
            flushed = !pending.Remove(item) && flushedUncommitted.ContainsKey(item);
            if (!flushed)
            {
                batch.Add(item);
                if (batch.Count >= BatchSize)
                {
                    snapshot = new List<ScriptItem>(batch);
                    batch.Clear();
                }
            }
        }

        if (flushed)
        {
            // Already written by a read while it was pending: its row is rewritten from the
            // committed item rather than stored a second time.
            db.ExecuteWrite(transaction => RewriteFlushedRow(transaction, item));
        }

        if (snapshot != null)
        {
            FlushBatch(snapshot);
        }
    }

    /// <summary>
    /// Writes run one at a time, so the read's flush of the item has either stored its row id
    /// already, or has not run yet and will store the item as it now stands.
    /// </summary>
    private void RewriteFlushedRow(SqliteTransaction transaction, ScriptItem item)
    {
        long rowId;
        using (gate.EnterScope())
        {
            flushedUncommitted.Remove(item, out rowId);
        }
        if (rowId == 0)
        {
            return;
        }

        using var cmd = transaction.Connection!.CreateCommand();
        cmd.Transaction = transaction;
        cmd.CommandText = "DELETE FROM script_items WHERE id = $id;";
        cmd.Parameters.AddWithValue("$id", rowId);
        cmd.ExecuteNonQuery();
        insertCmd.Transaction = transaction;
        Bind(item);
        insertCmd.ExecuteNonQuery();
        // The committed copy keeps the place of the copy it replaces.
        cmd.CommandText = "UPDATE script_items SET id = $id WHERE id = last_insert_rowid();";
        cmd.ExecuteNonQuery();
    }

    public void Clear()
    {
        // In-memory queues are dropped before the table is emptied. Otherwise a later flush would
        // write items that were cleared.
        using (gate.EnterScope())
        {
            pending.Clear();
            batch.Clear();
            flushedUncommitted.Clear();
        }

        db.ExecuteWrite(transaction =>
        {
            using var cmd = transaction.Connection!.CreateCommand();
            cmd.Transaction = transaction;
            cmd.CommandText = "DELETE FROM script_items;";
            cmd.ExecuteNonQuery();
        });
    }

    /// <summary>
    /// Writes both committed and uncommitted items. Batch items go first so they keep their commit
    /// order ahead of pending ones.
    /// </summary>
    private void FlushPending()
    {
        List<ScriptItem> snapshot;
        int pendingFrom;
        using (gate.EnterScope())
        {
            snapshot = new List<ScriptItem>(batch);
            pendingFrom = batch.Count;
            snapshot.AddRange(pending);
            foreach (var item in pending)
            {
                flushedUncommitted[item] = 0;
            }
            batch.Clear();
            pending.Clear();
        }

        // Skips opening a write transaction when nothing is queued.
        if (snapshot.Count == 0)
        {
            return;
        }

        FlushBatch(snapshot, pendingFrom);
    }

    /// <summary>
    /// Reuses the single prepared insert command. Concurrent flushes would rebind the same
    /// parameters, so correctness depends on ExecuteWrite running one write at a time. The items
    /// from pendingFrom on are pending ones a read writes.
    /// </summary>
    private void FlushBatch(List<ScriptItem> snapshot, int pendingFrom = int.MaxValue)
    {
        db.ExecuteWrite(transaction =>
        {
            // The reused command must be attached to each new transaction before it runs.
            insertCmd.Transaction = transaction;
            for (var i = 0; i < snapshot.Count; i++)
            {
                Bind(snapshot[i]);
                insertCmd.ExecuteNonQuery();
                if (i >= pendingFrom)
                {
                    RecordRowId(transaction, snapshot[i]);
                }
            }
        });
    }

    /// <summary>
    /// A pending item written by a read keeps its row id, so its commit can rewrite that row; one
    /// committed meanwhile (its rewrite found no row id) is written as it now stands and not kept.
    /// </summary>
    private void RecordRowId(SqliteTransaction transaction, ScriptItem item)
    {
        using var idCmd = transaction.Connection!.CreateCommand();
        idCmd.Transaction = transaction;
        idCmd.CommandText = "SELECT last_insert_rowid();";
        var rowId = (long)idCmd.ExecuteScalar()!;
        using (gate.EnterScope())
        {
            if (flushedUncommitted.ContainsKey(item))
            {
                flushedUncommitted[item] = rowId;
            }
        }
    }

    private List<ScriptItem> Read(bool distinct)
    {
        var items = new List<ScriptItem>();
        using (var connection = db.OpenRead())
        using (var cmd = connection.CreateCommand())
        {
            // The distinct query keeps the first written row for each object_id, which gives the
            // first-occurrence-wins rule. The other query returns every row in insertion order.
            cmd.CommandText = distinct
                ? @"SELECT object_id, file_path, full_path, object_type, presence, lines_of_code, line_number,
       source_name, file_extension, target_format, bindings_json, io_json
FROM script_items
WHERE id IN (SELECT MIN(id) FROM script_items GROUP BY object_id)"
                : @"SELECT object_id, file_path, full_path, object_type, presence, lines_of_code, line_number,
       source_name, file_extension, target_format, bindings_json, io_json
FROM script_items
ORDER BY id";
            using var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                items.Add(ReadItem(reader));
            }
        }

        return items;
    }

    private SqliteCommand CreateInsertCommand()
    {
        var cmd = db.CreateWriteCommand();
        cmd.CommandText = @"INSERT INTO script_items (
  object_id, file_path, full_path, object_type, presence, lines_of_code, line_number,
  source_name, file_extension, target_format, bindings_json, io_json)
VALUES (
  $object_id, $file_path, $full_path, $object_type, $presence, $lines_of_code, $line_number,
  $source_name, $file_extension, $target_format, $bindings_json, $io_json)";
        cmd.Parameters.Add("$object_id", SqliteType.Text);
        cmd.Parameters.Add("$file_path", SqliteType.Text);
        cmd.Parameters.Add("$full_path", SqliteType.Text);
        cmd.Parameters.Add("$object_type", SqliteType.Text);
        cmd.Parameters.Add("$presence", SqliteType.Text);
        cmd.Parameters.Add("$lines_of_code", SqliteType.Text);
        cmd.Parameters.Add("$line_number", SqliteType.Text);
        cmd.Parameters.Add("$source_name", SqliteType.Text);
        cmd.Parameters.Add("$file_extension", SqliteType.Integer);
        cmd.Parameters.Add("$target_format", SqliteType.Integer);
        cmd.Parameters.Add("$bindings_json", SqliteType.Text);
        cmd.Parameters.Add("$io_json", SqliteType.Text);
        return cmd;
    }

    /// <summary>
    /// Nulls become empty strings to match the NOT NULL columns. Missing enums are stored as SQL
    /// NULL, and missing lists as "[]", so ReadItem can round-trip them.
    /// </summary>
    private void Bind(ScriptItem item)
    {
        insertCmd.Parameters["$object_id"].Value = item.ObjectId ?? string.Empty;
        insertCmd.Parameters["$file_path"].Value = item.FilePath ?? string.Empty;
        insertCmd.Parameters["$full_path"].Value = item.FullPath ?? string.Empty;
        insertCmd.Parameters["$object_type"].Value = item.ObjectType ?? string.Empty;
        insertCmd.Parameters["$presence"].Value = item.Presence ?? string.Empty;
        insertCmd.Parameters["$lines_of_code"].Value = item.LinesOfCode ?? string.Empty;
        insertCmd.Parameters["$line_number"].Value = item.LineNumber ?? string.Empty;
        insertCmd.Parameters["$source_name"].Value = item.SourceName ?? string.Empty;
        // Enums are stored as their integer value, so renumbering FileExtensions or TargetFormat
        // changes the meaning of existing rows.
        insertCmd.Parameters["$file_extension"].Value =
            item.FileExtension.HasValue ? (int)item.FileExtension!.Value : DBNull.Value;
        insertCmd.Parameters["$target_format"].Value =
            item.TargetFormat.HasValue ? (int)item.TargetFormat!.Value : DBNull.Value;
        insertCmd.Parameters["$bindings_json"].Value = JsonSerializer.Serialize(item.Bindings ?? Array.Empty<ScriptBindings>());
        insertCmd.Parameters["$io_json"].Value = JsonSerializer.Serialize(item.Io ?? Array.Empty<ScriptIoEntry>());
    }

    private static ScriptItem ReadItem(SqliteDataReader reader)
    {
        // Columns 10 and 11 are the JSON lists. A stored "null" deserializes to null and is
        // replaced with an empty list.
        var bindings = JsonSerializer.Deserialize<List<ScriptBindings>>(reader.GetString(10)) ?? new List<ScriptBindings>();
        var io = JsonSerializer.Deserialize<List<ScriptIoEntry>>(reader.GetString(11)) ?? new List<ScriptIoEntry>();
        return new ScriptItem
        {
            ObjectId = reader.GetString(0),
            FilePath = reader.GetString(1),
            FullPath = reader.GetString(2),
            ObjectType = reader.GetString(3),
            Presence = reader.GetString(4),
            LinesOfCode = reader.GetString(5),
            LineNumber = reader.GetString(6),
            SourceName = reader.GetString(7),
            FileExtension = reader.IsDBNull(8) ? null : (FileExtensions)reader.GetInt32(8),
            TargetFormat = reader.IsDBNull(9) ? null : (TargetFormat)reader.GetInt32(9),
            Bindings = bindings,
            Io = io,
        };
    }
}
