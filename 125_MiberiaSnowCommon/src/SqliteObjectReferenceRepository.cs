using System.ComponentModel.Composition;
using System.Data.Common;
using Miberia.Assessment.AssessmentMode.Storage;
using Miberia.Snow.Assessment;
using Microsoft.Data.Sqlite;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// SQLite-backed implementation of <see cref="IObjectReferenceRepository"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Writes go into per-thread staging buffers; reads first drain all buffers into
    /// the database. Because of this, the per-thread buffers are the only authority
    /// for in-flight data; there is no separate global collection to keep in sync.
    /// </para>
    /// </remarks>
    public sealed class SqliteObjectReferenceRepository : IObjectReferenceRepository, IDisposable
    {
        private readonly IAssessmentDb db;

        // Every text column is `TEXT NOT NULL DEFAULT ''` so that values that
        // round-trip through the database are indistinguishable from values that
        // never went through the database (null and "" are treated differently
        // downstream). Only cell_id may hold null.
        private const string Ddl = @"CREATE TABLE IF NOT EXISTS object_references (
  id INTEGER PRIMARY KEY,
  is_missing INTEGER NOT NULL DEFAULT 0,
  partition_key TEXT NOT NULL DEFAULT '',
  file_name TEXT NOT NULL DEFAULT '',
  caller_code_unit TEXT NOT NULL DEFAULT '',
  caller_code_unit_db TEXT NOT NULL DEFAULT '',
  caller_code_unit_sch TEXT NOT NULL DEFAULT '',
  caller_code_unit_nm TEXT NOT NULL DEFAULT '',
  caller_code_unit_full_name TEXT NOT NULL DEFAULT '',
  referenced_element_type TEXT NOT NULL DEFAULT '',
  referenced_element_db TEXT NOT NULL DEFAULT '',
  referenced_element_sch TEXT NOT NULL DEFAULT '',
  referenced_element_nm TEXT NOT NULL DEFAULT '',
  referenced_element_full_name TEXT NOT NULL DEFAULT '',
  line TEXT NOT NULL DEFAULT '',
  relation_type TEXT NOT NULL DEFAULT '',
  cell_id TEXT
);
CREATE INDEX IF NOT EXISTS idx_ref_missing ON object_references(is_missing);
CREATE INDEX IF NOT EXISTS idx_ref_caller ON object_references(caller_code_unit_full_name);
CREATE INDEX IF NOT EXISTS idx_ref_referenced ON object_references(referenced_element_full_name);";

        // Insert command is created once and reused; binding parameters per call
        // avoids parsing the SQL each time.
        private readonly SqliteCommand insertCmd;

        // Flush threshold: once a thread accumulates this many entries, the
        // buffer is flushed to SQLite even if no reader has asked for data.
        // Bounds memory usage and prevents the per-record overhead from piling
        // up for the entire run.
        private const int BatchSize = 1000;

        // Per-thread staging buffers. trackAllValues lets flushes and Clear
        // reach the buffers of every thread.
        private readonly ThreadLocal<List<(Reference reference, bool isMissing)>> buffer
            = new ThreadLocal<List<(Reference, bool)>>(trackAllValues: true);

        // Guards the buffers, both while Add stages an entry and while the
        // buffers are drained for a flush or cleared.
        private readonly Lock bufferLock = new Lock();

        private bool disposed;

        [ImportingConstructor]
        public SqliteObjectReferenceRepository(IAssessmentDb db)
        {
            this.db = db;
            this.db.EnsureSchema(Ddl);
            insertCmd = CreateInsertCommand();
        }

        public void Add(Reference reference, bool isMissing)
        {
            // Stage in the per-thread buffer under the lock; when the buffer is
            // full, take a snapshot and write it after the lock is released.
            List<(Reference, bool)> snapshot = null;
            using (bufferLock.EnterScope())
            {
                // A thread's first Add creates its buffer; trackAllValues makes it visible to
                // FlushBuffers and Clear from any thread.
                var ml = buffer.Value ?? (buffer.Value = new List<(Reference, bool)>());
                ml.Add((reference, isMissing));
                if (ml.Count >= BatchSize)
                {
                    // Copy before clearing so the batch can be written outside the lock; the live
                    // list is reused for the next 1000 entries.
                    snapshot = new List<(Reference, bool)>(ml);
                    ml.Clear();
                }
            }
            // The write happens outside the lock so other threads can keep staging while this
            // thread's batch goes to the database.
            if (snapshot != null)
                FlushBatch(snapshot);
        }

        // Check-and-insert. Drains the buffers first so the check sees
        // everything currently in flight; then runs both the SELECT and the
        // INSERT inside one write transaction.
        public bool TryAddIfAbsent(Reference reference)
        {
            // Without this drain, a matching reference still sitting in some thread's buffer would
            // be missed and a duplicate inserted.
            FlushBuffers();
            bool added = false;
            db.ExecuteWrite(tx =>
            {
                using var check = tx.Connection.CreateCommand();
                check.Transaction = tx;
                // Only match against actual (non-missing) references, so that a
                // missing-reference entry with the same caller/referenced/relation
                // type does not prevent this insert.
                check.CommandText = @"SELECT 1 FROM object_references
WHERE caller_code_unit_full_name = $c
  AND referenced_element_full_name = $r
  AND relation_type = $t
  AND is_missing = 0
LIMIT 1";
                check.Parameters.AddWithValue("$c", reference.CallerCodeUnitFullName ?? string.Empty);
                check.Parameters.AddWithValue("$r", reference.ReferencedElementFullName ?? string.Empty);
                check.Parameters.AddWithValue("$t", reference.RelationType ?? string.Empty);
                // A row was found: added stays false and nothing is written.
                if (check.ExecuteScalar() != null)
                    return;

                // The shared insert command is reused here, so its Transaction must be set to this
                // transaction before executing.
                BindParameters(insertCmd, reference, isMissing: false);
                insertCmd.Transaction = tx;
                insertCmd.ExecuteNonQuery();
                added = true;
            });
            return added;
        }

        public IEnumerable<Reference> Query(bool? isMissing, bool sortedByLine)
        {
            // FlushAndOpenRead drains pending entries first so that the reader
            // sees everything Add() has returned for. The connection is held for
            // the lifetime of the iterator and released when it is disposed.
            using var conn = db.FlushAndOpenRead(FlushBuffers);

            using var cmd = conn.CreateCommand();
            // isMissing null means no filter: both missing and present references are returned.
            var where = string.Empty;
            if (isMissing.HasValue)
            {
                // The value is only ever 0 or 1, so formatting it into the SQL text cannot inject
                // anything.
                int value = 0;
                if (isMissing.Value) value = 1;
                where = $"WHERE is_missing = {value}";
            }
            var orderBy = "ORDER BY id DESC";
            if (sortedByLine)
                orderBy = "ORDER BY file_name, CAST(line AS INTEGER), id DESC";
            cmd.CommandText = @"SELECT partition_key, file_name, caller_code_unit, caller_code_unit_db, caller_code_unit_sch, caller_code_unit_nm, caller_code_unit_full_name, referenced_element_type, referenced_element_db, referenced_element_sch, referenced_element_nm, referenced_element_full_name, line, relation_type, cell_id FROM object_references " + where + " " + orderBy;

            using var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                string? cellId = null;
                // Column 14 is cell_id, the only nullable column; GetString on a NULL would throw.
                if (!reader.IsDBNull(14))
                    cellId = reader.GetString(14);
                yield return new Reference(
                    reader.GetString(0),  // partition_key
                    reader.GetString(1),  // file_name
                    reader.GetString(2),  // caller_code_unit
                    reader.GetString(3),  // caller_code_unit_db
                    reader.GetString(4),  // caller_code_unit_sch
                    reader.GetString(5),  // caller_code_unit_nm
                    reader.GetString(6),  // caller_code_unit_full_name
                    reader.GetString(7),  // referenced_element_type
                    reader.GetString(8),  // referenced_element_db
                    reader.GetString(9),  // referenced_element_sch
                    reader.GetString(10), // referenced_element_nm
                    reader.GetString(11), // referenced_element_full_name
                    reader.GetString(12), // line
                    reader.GetString(13)  // relation_type
                )
                { CellId = cellId };
            }
        }

        public void Clear()
        {
            // Drop any in-flight buffered entries first so they cannot reappear
            // after this Clear call.
            using (bufferLock.EnterScope())
            {
                // Entries already handed to FlushBatch as a snapshot are not in these lists and
                // may still be written after this point.
                foreach (var entry in buffer.Values)
                    entry?.Clear();
            }

            // The delete runs after the buffers are emptied, so nothing staged before Clear can
            // land after the delete from the buffers.
            db.ExecuteWrite(tx =>
            {
                using var cmd = tx.Connection.CreateCommand();
                cmd.Transaction = tx;
                cmd.CommandText = "DELETE FROM object_references;";
                cmd.ExecuteNonQuery();
            });
        }

        public void Dispose()
        {
            // Repeated Dispose calls are no-ops. The database handle is not disposed here.
            if (disposed) return;
            disposed = true;
            insertCmd.Dispose();
            buffer.Dispose();
        }

        private void FlushBuffers()
        {
            // Drain all per-thread buffers under the lock into one list, then
            // write that list in a single transaction after the lock is released.
            var combined = new List<(Reference, bool)>();
            using (bufferLock.EnterScope())
            {
                foreach (var entry in buffer.Values)
                {
                    // Threads that never called Add have a null buffer; empty ones are skipped to
                    // avoid a needless write.
                    if (entry is null || entry.Count == 0) continue;
                    combined.AddRange(entry);
                    entry.Clear();
                }
            }
            // With nothing buffered, no write transaction is opened.
            if (combined.Count == 0) return;
            FlushBatch(combined);
        }

        private void FlushBatch(List<(Reference reference, bool isMissing)> snapshot)
        {
            // Writes the whole snapshot inside one write transaction.
            db.ExecuteWrite(tx =>
            {
                // One transaction for the whole snapshot: a failure rolls back all of it, and 1000
                // inserts cost one commit.
                insertCmd.Transaction = tx;
                foreach (var (ref2, isMiss) in snapshot)
                {
                    // Parameters are overwritten in place on each row, so every column, including
                    // cell_id, is set on every pass.
                    BindParameters(insertCmd, ref2, isMiss);
                    insertCmd.ExecuteNonQuery();
                }
            });
        }

        private SqliteCommand CreateInsertCommand()
        {
            var cmd = db.CreateWriteCommand();
            cmd.CommandText = @"INSERT INTO object_references (is_missing, partition_key, file_name, caller_code_unit,
  caller_code_unit_db, caller_code_unit_sch, caller_code_unit_nm, caller_code_unit_full_name,
  referenced_element_type, referenced_element_db, referenced_element_sch, referenced_element_nm,
  referenced_element_full_name, line, relation_type, cell_id)
VALUES ($is_missing, $partition_key, $file_name, $caller_code_unit,
  $caller_code_unit_db, $caller_code_unit_sch, $caller_code_unit_nm, $caller_code_unit_full_name,
  $referenced_element_type, $referenced_element_db, $referenced_element_sch, $referenced_element_nm,
  $referenced_element_full_name, $line, $relation_type, $cell_id)";
            // Parameters are declared once with their types; BindParameters only assigns values by
            // name, so names here must match it.
            cmd.Parameters.Add("$is_missing", SqliteType.Integer);
            cmd.Parameters.Add("$partition_key", SqliteType.Text);
            cmd.Parameters.Add("$file_name", SqliteType.Text);
            cmd.Parameters.Add("$caller_code_unit", SqliteType.Text);
            cmd.Parameters.Add("$caller_code_unit_db", SqliteType.Text);
            cmd.Parameters.Add("$caller_code_unit_sch", SqliteType.Text);
            cmd.Parameters.Add("$caller_code_unit_nm", SqliteType.Text);
            cmd.Parameters.Add("$caller_code_unit_full_name", SqliteType.Text);
            cmd.Parameters.Add("$referenced_element_type", SqliteType.Text);
            cmd.Parameters.Add("$referenced_element_db", SqliteType.Text);
            cmd.Parameters.Add("$referenced_element_sch", SqliteType.Text);
            cmd.Parameters.Add("$referenced_element_nm", SqliteType.Text);
            cmd.Parameters.Add("$referenced_element_full_name", SqliteType.Text);
            cmd.Parameters.Add("$line", SqliteType.Text);
            cmd.Parameters.Add("$relation_type", SqliteType.Text);
            cmd.Parameters.Add("$cell_id", SqliteType.Text);
            return cmd;
        }

        private static void BindParameters(SqliteCommand cmd, Reference reference, bool isMissing)
        {
            int missingInt = 0;
            if (isMissing) missingInt = 1;
            // SQLite has no boolean type; is_missing is stored as 0 or 1, matching the Query
            // filter and the is_missing = 0 check.
            cmd.Parameters["$is_missing"].Value = missingInt;
            // Substitute empty string for null on NOT NULL columns.
            cmd.Parameters["$partition_key"].Value = reference.PartitionKey ?? string.Empty;
            cmd.Parameters["$file_name"].Value = reference.FileName ?? string.Empty;
            cmd.Parameters["$caller_code_unit"].Value = reference.CallerCodeUnit ?? string.Empty;
            cmd.Parameters["$caller_code_unit_db"].Value = reference.CallerCodeUnitDatabase ?? string.Empty;
            cmd.Parameters["$caller_code_unit_sch"].Value = reference.CallerCodeUnitSchema ?? string.Empty;
            cmd.Parameters["$caller_code_unit_nm"].Value = reference.CallerCodeUnitName ?? string.Empty;
            cmd.Parameters["$caller_code_unit_full_name"].Value = reference.CallerCodeUnitFullName ?? string.Empty;
            cmd.Parameters["$referenced_element_type"].Value = reference.ReferencedElementType ?? string.Empty;
            cmd.Parameters["$referenced_element_db"].Value = reference.ReferencedElementDatabase ?? string.Empty;
            cmd.Parameters["$referenced_element_sch"].Value = reference.ReferencedElementSchema ?? string.Empty;
            cmd.Parameters["$referenced_element_nm"].Value = reference.ReferencedElementName ?? string.Empty;
            cmd.Parameters["$referenced_element_full_name"].Value = reference.ReferencedElementFullName ?? string.Empty;
            cmd.Parameters["$line"].Value = reference.Line ?? string.Empty;
            cmd.Parameters["$relation_type"].Value = reference.RelationType ?? string.Empty;
            // cell_id is the one column where null is kept; DBNull stores it as NULL.
            cmd.Parameters["$cell_id"].Value = reference.CellId ?? (object)DBNull.Value;
        }

    }
}
