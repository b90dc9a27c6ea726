/*
 * Keeps assessment results in SQLite. There are plain conversion entries and detailed entries, and
 * each has link rows that tie it to scope ids. Detailed entries also have per-result character and
 * line buckets. Add calls copy each entry into an immutable pending record in one of two in-memory
 * lists under one lock. A flush swaps both lists out and inserts them in one write transaction,
 * and each read path flushes first. RollbackScope flushes and then rewrites every stored row
 * linked to a scope to the value named failedValue. For detailed rows, it moves the other bucket
 * totals into the failed bucket.
 */
using System.Runtime.ExceptionServices;
using System.Text.Json;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Storage;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Microsoft.Data.Sqlite;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// SQLite-backed implementation of
/// <see cref="Miberia.Assessment.AssessmentMode.Model.IAssessmentModeRepository"/>.
/// Pure persistence.
///
/// Added entries are buffered in memory and written in batches of
/// <see cref="FlushThreshold"/>; every read flushes the buffer first. Read paths
/// return an <see cref="IEnumerable{T}"/> backed by a still-open
/// <see cref="SqliteDataReader"/> in the caller's loop body.
///
/// The schema is ensured once, when the repository is constructed.
/// </summary>
public sealed class SqliteAssessmentModeRepository : IAssessmentModeRepository
{
    /// <summary>
    /// Pending-list size that triggers a flush. Each list is checked on its own, but a flush writes
    /// both lists. For example, if 2047 detailed entries are waiting and the conversion list
    /// reaches 2048, all 4095 rows go to the database together.
    /// </summary>
    internal const int FlushThreshold = 2048;

    /// <summary>
    /// Schema run by the constructor. Every statement uses IF NOT EXISTS, so running it against a
    /// database that already has these tables keeps their rows. Each scope link table has a
    /// composite primary key, so one entry is linked to a given scope id at most once. The partial
    /// index covers only detailed rows whose additional_details_json is not NULL.
    /// </summary>
    private const string Ddl = """
        CREATE TABLE IF NOT EXISTS conversion_entries (
          id                            INTEGER PRIMARY KEY,
          node_type                     TEXT    NOT NULL DEFAULT '',
          conversion_result             INTEGER NOT NULL DEFAULT 0,
          accumulated_conversion_result INTEGER NOT NULL DEFAULT 0,
          char_count                    INTEGER NOT NULL DEFAULT 0,
          occurrences                   INTEGER NOT NULL DEFAULT 0
        );
        CREATE TABLE IF NOT EXISTS conversion_entry_scopes (
          conversion_entry_id INTEGER NOT NULL,
          scope_id            TEXT    NOT NULL,
          PRIMARY KEY (conversion_entry_id, scope_id)
        );
        CREATE INDEX IF NOT EXISTS idx_conv_scope ON conversion_entry_scopes(scope_id);

        CREATE TABLE IF NOT EXISTS detailed_entries (
          id                       INTEGER PRIMARY KEY,
          node_type                TEXT    NOT NULL DEFAULT '',
          self_conversion_result   INTEGER NOT NULL DEFAULT 0,
          conversion_result        INTEGER NOT NULL DEFAULT 0,
          self_size_char_counts    INTEGER NOT NULL DEFAULT 0,
          total_char_count         INTEGER NOT NULL DEFAULT 0,
          total_line_count         INTEGER NOT NULL DEFAULT 0,
          occurrences              INTEGER NOT NULL DEFAULT 0,
          is_embedded              INTEGER NOT NULL DEFAULT 0,
          parsing_errors           INTEGER NOT NULL DEFAULT 0,
          warnings                 INTEGER NOT NULL DEFAULT 0,
          conversion_errors        INTEGER NOT NULL DEFAULT 0,
          additional_details_json  TEXT,
          file_name                TEXT    NOT NULL DEFAULT '',
          code_unit_category       TEXT    NOT NULL DEFAULT '',
          grammar_element          TEXT    NOT NULL DEFAULT ''
        );
        CREATE INDEX IF NOT EXISTS idx_detail_with_details ON detailed_entries(id) WHERE additional_details_json IS NOT NULL;
        CREATE TABLE IF NOT EXISTS detailed_entry_scopes (
          detailed_entry_id INTEGER NOT NULL,
          scope_id          TEXT    NOT NULL,
          PRIMARY KEY (detailed_entry_id, scope_id)
        );
        CREATE INDEX IF NOT EXISTS idx_detail_scope ON detailed_entry_scopes(scope_id);
        CREATE TABLE IF NOT EXISTS detailed_entry_categorized_chars (
          detailed_entry_id INTEGER NOT NULL,
          conversion_result INTEGER NOT NULL,
          total_char_count  INTEGER NOT NULL DEFAULT 0,
          occurrences       INTEGER NOT NULL DEFAULT 0,
          PRIMARY KEY (detailed_entry_id, conversion_result)
        );
        CREATE TABLE IF NOT EXISTS detailed_entry_categorized_lines (
          detailed_entry_id INTEGER NOT NULL,
          conversion_result INTEGER NOT NULL,
          total_line_chars  INTEGER NOT NULL DEFAULT 0,
          total_line_count  INTEGER NOT NULL DEFAULT 0,
          PRIMARY KEY (detailed_entry_id, conversion_result)
        );
        """;

    /// <summary>
    /// Inserts one conversion row and then selects last_insert_rowid(), so ExecuteScalar on this
    /// command returns the new row's id. That id is then used for the scope link rows.
    /// </summary>
    private const string InsertConversionEntrySql = """
        INSERT INTO conversion_entries
          (node_type, conversion_result, accumulated_conversion_result, char_count, occurrences)
        VALUES ($node_type, $conversion_result, $accumulated_conversion_result, $char_count, $occurrences);
        SELECT last_insert_rowid();
        """;

    /// <summary>
    /// INSERT OR IGNORE together with the (entry, scope) primary key means a scope id repeated in
    /// one entry's list produces a single link row and no error.
    /// </summary>
    private const string InsertConversionEntryScopeSql = """
        INSERT OR IGNORE INTO conversion_entry_scopes (conversion_entry_id, scope_id)
        VALUES ($entry_id, $scope_id)
        """;

    /// <summary>
    /// Same pattern as the conversion insert: after the insert, last_insert_rowid() returns the id
    /// that the bucket rows and scope rows of this entry are keyed on.
    /// </summary>
    private const string InsertDetailedEntrySql = """
        INSERT INTO detailed_entries
          (node_type, self_conversion_result, conversion_result, self_size_char_counts, total_char_count, total_line_count,
           occurrences, is_embedded, parsing_errors, warnings, conversion_errors, additional_details_json,
           file_name, code_unit_category, grammar_element)
        VALUES ($nt, $scr, $cr, $ssc, $tcc, $tlc, $occ, $emb, $pe, $w, $ce, $adj,
                $fn, $cuc, $ge);
        SELECT last_insert_rowid();
        """;

    /// <summary>
    /// One character bucket row. $a and $b take PendingBucket.First and Second. There is no OR
    /// IGNORE here, so two buckets with the same conversion_result for one entry would break the
    /// primary key.
    /// </summary>
    private const string InsertCategorizedCharsSql = """
        INSERT INTO detailed_entry_categorized_chars
          (detailed_entry_id, conversion_result, total_char_count, occurrences)
        VALUES ($id, $cr, $a, $b)
        """;

    /// <summary>
    /// One line bucket row, with the same parameter layout as the character insert, so both can
    /// share CreateBucketCommand.
    /// </summary>
    private const string InsertCategorizedLinesSql = """
        INSERT INTO detailed_entry_categorized_lines
          (detailed_entry_id, conversion_result, total_line_chars, total_line_count)
        VALUES ($id, $cr, $a, $b)
        """;

    /// <summary>
    /// Same duplicate-scope rule as the conversion scope insert: a repeated (entry, scope) pair is
    /// silently ignored.
    /// </summary>
    private const string InsertDetailedEntryScopeSql = """
        INSERT OR IGNORE INTO detailed_entry_scopes (detailed_entry_id, scope_id)
        VALUES ($id, $sid)
        """;

    /// <summary>
    /// Database access that this class only calls through EnsureSchema, OpenRead and ExecuteWrite.
    /// </summary>
    private readonly IAssessmentDb db;
    /// <summary>
    /// Guards both pending lists and their replacement. Flushes run while holding it, so an add
    /// that arrives during a flush waits until the write ends.
    /// </summary>
    private readonly object pendingLock = new();
    /// <summary>
    /// Buffered conversion entries. This field is replaced rather than cleared, so the list handed
    /// to a write is never touched by later adds.
    /// </summary>
    private List<PendingConversionEntry> pendingConversionEntries = [];
    /// <summary>
    /// Buffered detailed entries, swapped out in the same way as the conversion list.
    /// </summary>
    private List<PendingDetailedEntry> pendingDetailedEntries = [];

    public SqliteAssessmentModeRepository(IAssessmentDb db)
    {
        // The schema is applied at once, so every method can assume the tables and indexes exist.
        this.db = db;
        this.db.EnsureSchema(Ddl);
    }

    public void Clear()
    {
        // Holding the lock here keeps a concurrent add or flush from writing buffered rows back
        // after the tables have been emptied.
        lock (pendingLock)
        {
            // Unwritten entries are dropped rather than flushed, because the tables are about to
            // be emptied anyway.
            pendingConversionEntries = [];
            pendingDetailedEntries = [];

            // All six tables are emptied by one command inside the transaction that ExecuteWrite
            // passes in. Auto-assigned ids are not reset by these deletes.
            db.ExecuteWrite(tx =>
            {
                using var cmd = tx.Connection!.CreateCommand();
                cmd.Transaction = tx;
                cmd.CommandText = """
                    DELETE FROM detailed_entry_categorized_chars;
                    DELETE FROM detailed_entry_categorized_lines;
                    DELETE FROM detailed_entry_scopes;
                    DELETE FROM detailed_entries;
                    DELETE FROM conversion_entry_scopes;
                    DELETE FROM conversion_entries;
                    """;
                cmd.ExecuteNonQuery();
            });
        }
    }

    /// <summary>
    /// Converts the entry to a pending record outside the lock, so only the list append and the
    /// threshold check are serialized.
    /// </summary>
    public void AddConversionEntry(NodeConversionEntry entry, IReadOnlyList<string> scopeIds)
    {
        var rateEntry = entry.ConversionRateEntry;
        // A missing accumulated result falls back to the entry's own result. For example, a null
        // AccumulatedConversionResult with ConversionResult 2 is stored as 2 in both columns.
        var accumulated = rateEntry.AccumulatedConversionResult ?? rateEntry.ConversionResult;

        // A null node type becomes an empty string, because the column is NOT NULL. Scope ids are
        // copied, so later changes to the caller's list don't reach the buffered entry.
        var pendingEntry = new PendingConversionEntry(
            NodeType: entry.NodeType ?? string.Empty,
            ConversionResult: (int)rateEntry.ConversionResult,
            AccumulatedConversionResult: (int)accumulated,
            CharCount: rateEntry.CharCount,
            Occurrences: rateEntry.Occurrences,
            CopyScopeIds(scopeIds));

        lock (pendingLock)
        {
            pendingConversionEntries.Add(pendingEntry);
            // Reaching the threshold flushes while the lock is still held. An exception from that
            // flush reaches this caller, but the entry has already left the buffer.
            if (pendingConversionEntries.Count >= FlushThreshold)
            {
                FlushPendingLocked();
            }
        }
    }

    /// <summary>
    /// This is an iterator, so the flush, connection and reader are only created when enumeration
    /// starts. They are disposed when the loop finishes or the enumerator is disposed.
    /// </summary>
    public IEnumerable<NodeConversionEntry> EnumerateConversionEntries()
    {
        Flush();
        using var conn = db.OpenRead();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = """
            SELECT node_type, conversion_result, accumulated_conversion_result, char_count, occurrences
            FROM conversion_entries
            ORDER BY id DESC
            """;
        using var reader = cmd.ExecuteReader();
        while (reader.Read())
        {
            // The node type is read once and set both on the rate entry and on the wrapping
            // NodeConversionEntry.
            var nodeType = reader.GetString(0);
            var rate = new Miberia.Common.Contracts.AssessmentModel.Models.AstConversionRateEntry(
                nodeType: nodeType,
                result: (ConversionResult)reader.GetInt32(1),
                occurrences: reader.GetInt32(4),
                charCount: reader.GetInt32(3))
                {
                    AccumulatedConversionResult = (ConversionResult)reader.GetInt32(2),
                };

            yield return new NodeConversionEntry
            {
                NodeType = nodeType,
                ConversionRateEntry = rate,
            };
        }
    }

    /// <summary>Flatten a Dictionary&lt;ConversionResult, TBucket&gt; into rows in the
    /// dictionary's enumeration order, projecting each bucket to its two numeric sub-columns via the
    /// caller-supplied accessors.</summary>
    private static IReadOnlyList<PendingBucket> SnapshotBuckets<TBucket>(
        Dictionary<ConversionResult, TBucket>? details,
        Func<TBucket, long> firstValue,
        Func<TBucket, long> secondValue)
    {
        // Null and empty dictionaries both produce the shared empty array, so WriteBuckets then
        // writes no rows.
        if (details is null || details.Count == 0)
        {
            return Array.Empty<PendingBucket>();
        }
        // Values are read by the accessors now, so later changes to the entry's dictionaries don't
        // change what is written at flush time.
        var rows = new List<PendingBucket>(details.Count);
        foreach (var (cr, bucket) in details)
        {
            rows.Add(new PendingBucket(
                ConversionResult: (int)cr,
                First: firstValue(bucket),
                Second: secondValue(bucket)));
        }
        return rows;
    }

    /// <summary>
    /// Builds the full pending record (summary columns, serialized additional details, bucket
    /// snapshots and scope copy) before taking the lock.
    /// </summary>
    public void AddDetailedConversionEntry(IDetailedConversionEntry entry, IReadOnlyList<string> scopeIds)
    {
        var summary = entry.NodeConversionSummary;

        // Snapshot the categorized details into flat bucket lists at the time the entry is added.
        var categorizedCharsBuckets = SnapshotBuckets(
            entry.CategorizedCharacterDetails,
            bucket => bucket.TotalCharCount,
            bucket => bucket.Occurrences);
        // Line buckets put TotalLineCharacters in First and TotalLineCount in Second. Those are
        // the same positions that InsertCategorizedLinesSql maps to total_line_chars and
        // total_line_count.
        var categorizedLinesBuckets = SnapshotBuckets(
            entry.CategorizedLineDetails,
            bucket => bucket.TotalLineCharacters,
            bucket => bucket.TotalLineCount);

        var pendingEntry = new PendingDetailedEntry(
            NodeType: entry.NodeType ?? string.Empty,
            SelfConversionResult: (int)summary.SelfConversionResult,
            ConversionResult: (int)summary.ConversionResult,
            SelfSizeCharCounts: summary.SelfSizeCharCounts,
            TotalCharCount: summary.TotalCharCount,
            TotalLineCount: summary.TotalLineCount,
            Occurrences: summary.Occurrences,
            IsEmbedded: entry.IsEmbedded,
            ParsingErrors: entry.ParsingErrors,
            Warnings: entry.Warnings,
            ConversionErrors: entry.ConversionErrors,
            AdditionalDetailsJson: SerializeDetails(entry.AdditionalDetails),
            FileName: entry.FileName ?? string.Empty,
            CodeUnitCategory: entry.CodeUnitCategory ?? string.Empty,
            GrammarElement: entry.GrammarElement ?? string.Empty,
            categorizedCharsBuckets,
            categorizedLinesBuckets,
            CopyScopeIds(scopeIds));

        // Same buffer-and-threshold rule as AddConversionEntry, applied to the detailed list.
        lock (pendingLock)
        {
            pendingDetailedEntries.Add(pendingEntry);
            if (pendingDetailedEntries.Count >= FlushThreshold)
            {
                FlushPendingLocked();
            }
        }
    }

    /// <summary>
    /// Writes straight to the database without flushing, so it can only change rows that already
    /// have an id. A null details value clears the column to SQL NULL.
    /// </summary>
    public void UpdateAdditionalDetails(int entryId, AdditionalDetails additionalDetails)
    {
        // An id of 0 returns at once, without serializing or opening a write.
        if (entryId == 0)
        {
            return;
        }

        var json = SerializeDetails(additionalDetails);

        db.ExecuteWrite(tx =>
        {
            using var cmd = tx.Connection!.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = "UPDATE detailed_entries SET additional_details_json = $j WHERE id = $id";
            cmd.Parameters.AddWithValue("$j", (object?)json ?? DBNull.Value);
            cmd.Parameters.AddWithValue("$id", entryId);
            cmd.ExecuteNonQuery();
        });
    }

    /// <summary>
    /// Unlike the conversion reader, this method is not an iterator, so the flush runs at call
    /// time. The window reader only starts reading when its result is enumerated.
    /// </summary>
    public IEnumerable<DetailedConversionEntryRow> EnumerateDetailedEntries()
    {
        Flush();
        return new DetailedEntryWindowReader(
                db,
                256,
                false)
            .Enumerate();
    }

    /// <summary>
    /// Same as EnumerateDetailedEntries, except that the window reader is built with its flag set
    /// to true.
    /// </summary>
    public IEnumerable<DetailedConversionEntryRow> EnumerateDetailedEntriesWithAdditionalDetails()
    {
        Flush();
        return new DetailedEntryWindowReader(
                db,
                256,
                true)
            .Enumerate();
    }

    /// <summary>
    /// Yields one dictionary per stored JSON value, skipping embedded rows and rows without
    /// details. Like the conversion reader, it flushes only when enumeration starts.
    /// </summary>
    public IEnumerable<IReadOnlyDictionary<string, string>> EnumeratePersistedAdditionalDetails()
    {
        Flush();
        using var conn = db.OpenRead();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = """
            SELECT additional_details_json
            FROM detailed_entries
            WHERE additional_details_json IS NOT NULL
              AND is_embedded = 0
            """;
        using var reader = cmd.ExecuteReader();
        while (reader.Read())
        {
            var json = reader.GetString(0);
            // JSON that can't be parsed, or that parses to null, is skipped rather than ending the
            // enumeration.
            var dict = ReadDetails(json);
            if (dict is not null)
            {
                yield return dict;
            }
        }
    }

    /// <summary>
    /// The flush comes first, so entries still buffered for this scope are in the tables and get
    /// rolled back as well. Both steps run under the lock, so no new entry can be flushed between
    /// them.
    /// </summary>
    public void RollbackScope(string scopeId)
    {
        lock (pendingLock)
        {
            FlushPendingLocked();
            RollbackStoredScope(scopeId);
        }
    }

    private void RollbackStoredScope(string scopeId)
    {
        // Both the conversion update and all detailed updates run in one ExecuteWrite transaction.
        db.ExecuteWrite(tx =>
        {
            // The result value written to every rolled-back row. RollbackDetailedEntries declares
            // the same constant for its own updates.
            const int failedValue = 3;

            using (var cmd = tx.Connection!.CreateCommand())
            {
                cmd.Transaction = tx;
                // Sets both the result and the accumulated result of every conversion entry linked
                // to the scope. Entries that don't match are left alone.
                cmd.CommandText = """
                    UPDATE conversion_entries
                    SET conversion_result = $r,
                        accumulated_conversion_result = $r
                    WHERE id IN (SELECT conversion_entry_id FROM conversion_entry_scopes WHERE scope_id = $sid)
                    """;
                cmd.Parameters.AddWithValue("$r", failedValue);
                // A null scope id is matched as an empty string. That is the same mapping the
                // write paths use when they store a null scope id.
                cmd.Parameters.AddWithValue("$sid", scopeId ?? string.Empty);
                cmd.ExecuteNonQuery();
            }

            // Detailed ids are collected into a list first, and the reader is closed before the
            // per-entry commands run on the same connection.
            var entryIds = new List<int>();
            using (var cmd = tx.Connection!.CreateCommand())
            {
                cmd.Transaction = tx;
                cmd.CommandText = "SELECT detailed_entry_id FROM detailed_entry_scopes WHERE scope_id = $sid";
                cmd.Parameters.AddWithValue("$sid", scopeId ?? string.Empty);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        entryIds.Add(reader.GetInt32(0));
                    }
                }
            }

            // A scope with no detailed links skips building the rollback commands.
            if (entryIds.Count > 0)
            {
                RollbackDetailedEntries(tx, entryIds);
            }
        });
    }

    /// <summary>
    /// For each entry, the totals of all non-failed buckets are moved into the failed bucket, and
    /// then the entry's summary is marked failed. Suppose the char buckets are keyed 0:(100,2),
    /// 1:(50,1) and 3:(10,1), with 3 as the failed value. The sums are (150,3), buckets 0 and 1
    /// become (0,0), and bucket 3 becomes (160,4). conversion_errors then grows by 3+1 = 4.
    /// </summary>
    private static void RollbackDetailedEntries(SqliteTransaction tx, IReadOnlyList<int> entryIds)
    {
        const int failedValue = 3;

        // Each of the six child commands is created once with typed parameters and reused for
        // every entry id, with only the parameter values changed.
        using var sumCharsCmd = CreateRollbackChildSumCommand(tx,
            table: "detailed_entry_categorized_chars",
            colA: "total_char_count",
            colB: "occurrences");
        using var zeroCharsCmd = CreateRollbackChildZeroCommand(tx,
            table: "detailed_entry_categorized_chars",
            colA: "total_char_count",
            colB: "occurrences");
        using var upsertCharsCmd = CreateRollbackChildUpsertCommand(tx,
            table: "detailed_entry_categorized_chars",
            colA: "total_char_count",
            colB: "occurrences");

        using var sumLinesCmd = CreateRollbackChildSumCommand(tx,
            table: "detailed_entry_categorized_lines",
            colA: "total_line_chars",
            colB: "total_line_count");
        using var zeroLinesCmd = CreateRollbackChildZeroCommand(tx,
            table: "detailed_entry_categorized_lines",
            colA: "total_line_chars",
            colB: "total_line_count");
        using var upsertLinesCmd = CreateRollbackChildUpsertCommand(tx,
            table: "detailed_entry_categorized_lines",
            colA: "total_line_chars",
            colB: "total_line_count");

        // Sets both result columns to failed and adds $delta to conversion_errors. The delta comes
        // from the character-bucket occurrence sum, not from the line buckets.
        using var zeroNonFailedSummaryCmd = tx.Connection!.CreateCommand();
        zeroNonFailedSummaryCmd.Transaction = tx;
        zeroNonFailedSummaryCmd.CommandText = """
            UPDATE detailed_entries
            SET self_conversion_result = $failed,
                conversion_result = $failed,
                conversion_errors = conversion_errors + $delta
            WHERE id = $id
            """;
        zeroNonFailedSummaryCmd.Parameters.Add("$failed", SqliteType.Integer).Value = failedValue;
        zeroNonFailedSummaryCmd.Parameters.Add("$delta", SqliteType.Integer);
        zeroNonFailedSummaryCmd.Parameters.Add("$id", SqliteType.Integer);

        foreach (var entryId in entryIds)
        {
            // The sums must be read before the zeroing step, because the zero command clears the
            // very rows being summed.
            var (totalCharCount, occurrences) = ReadChildSums(sumCharsCmd, entryId, failedValue);
            ZeroChildBuckets(zeroCharsCmd, entryId, failedValue);
            // Runs even when both sums are 0. If no failed bucket exists yet, this inserts a (0,0)
            // failed bucket.
            UpsertFailedChildBucket(upsertCharsCmd, entryId, failedValue, totalCharCount, occurrences);

            var (totalLineChars, totalLineCount) = ReadChildSums(sumLinesCmd, entryId, failedValue);
            ZeroChildBuckets(zeroLinesCmd, entryId, failedValue);
            UpsertFailedChildBucket(upsertLinesCmd, entryId, failedValue, totalLineChars, totalLineCount);

            // One more than the summed non-failed character occurrences. An entry with no such
            // buckets still gains 1 conversion error.
            zeroNonFailedSummaryCmd.Parameters["$delta"].Value = occurrences + 1L;
            zeroNonFailedSummaryCmd.Parameters["$id"].Value = entryId;
            zeroNonFailedSummaryCmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Table and column names are put into the SQL text, so they must be the fixed names passed by
    /// RollbackDetailedEntries. Only $id and $failed are bound per call.
    /// </summary>
    private static SqliteCommand CreateRollbackChildSumCommand(
        SqliteTransaction tx,
        string table,
        string colA,
        string colB)
    {
        var cmd = tx.Connection!.CreateCommand();
        cmd.Transaction = tx;
        cmd.CommandText = $"""
            SELECT COALESCE(SUM({colA}), 0), COALESCE(SUM({colB}), 0)
            FROM {table}
            WHERE detailed_entry_id = $id AND conversion_result != $failed
            """;
        cmd.Parameters.Add("$id", SqliteType.Integer);
        cmd.Parameters.Add("$failed", SqliteType.Integer);
        return cmd;
    }

    /// <summary>
    /// Builds the update that sets both value columns to 0 on every non-failed bucket of one entry.
    /// The rows are kept, not deleted.
    /// </summary>
    private static SqliteCommand CreateRollbackChildZeroCommand(
        SqliteTransaction tx,
        string table,
        string colA,
        string colB)
    {
        var cmd = tx.Connection!.CreateCommand();
        cmd.Transaction = tx;
        cmd.CommandText = $"""
            UPDATE {table}
            SET {colA} = 0, {colB} = 0
            WHERE detailed_entry_id = $id AND conversion_result != $failed
            """;
        cmd.Parameters.Add("$id", SqliteType.Integer);
        cmd.Parameters.Add("$failed", SqliteType.Integer);
        return cmd;
    }

    /// <summary>
    /// Upsert into the failed bucket. A new row takes the values as given. An existing failed row
    /// keeps its values and has the new ones added, through the excluded pseudo-table.
    /// </summary>
    private static SqliteCommand CreateRollbackChildUpsertCommand(
        SqliteTransaction tx,
        string table,
        string colA,
        string colB)
    {
        var cmd = tx.Connection!.CreateCommand();
        cmd.Transaction = tx;
        cmd.CommandText = $"""
            INSERT INTO {table}
              (detailed_entry_id, conversion_result, {colA}, {colB})
            VALUES ($id, $failed, $a, $b)
            ON CONFLICT(detailed_entry_id, conversion_result) DO UPDATE SET
              {colA} = {colA} + excluded.{colA},
              {colB} = {colB} + excluded.{colB}
            """;
        cmd.Parameters.Add("$id", SqliteType.Integer);
        cmd.Parameters.Add("$failed", SqliteType.Integer);
        cmd.Parameters.Add("$a", SqliteType.Integer);
        cmd.Parameters.Add("$b", SqliteType.Integer);
        return cmd;
    }

    /// <summary>
    /// Binds the entry and the failed value, then reads the one aggregate row as two longs.
    /// </summary>
    private static (long First, long Second) ReadChildSums(
        SqliteCommand sumCmd,
        int entryId,
        int failedValue)
    {
        sumCmd.Parameters["$id"].Value = entryId;
        sumCmd.Parameters["$failed"].Value = failedValue;

        using var reader = sumCmd.ExecuteReader();
        // If no row comes back, the result is (0,0), the same as an entry with no non-failed
        // buckets.
        if (!reader.Read())
        {
            return (0L, 0L);
        }

        return (reader.GetInt64(0), reader.GetInt64(1));
    }

    /// <summary>
    /// Binds the entry and the failed value, then runs the prepared zeroing update.
    /// </summary>
    private static void ZeroChildBuckets(SqliteCommand zeroCmd, int entryId, int failedValue)
    {
        zeroCmd.Parameters["$id"].Value = entryId;
        zeroCmd.Parameters["$failed"].Value = failedValue;
        zeroCmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Binds the entry, the failed key and both sums, then runs the prepared upsert.
    /// </summary>
    private static void UpsertFailedChildBucket(
        SqliteCommand upsertCmd,
        int entryId,
        int failedValue,
        long first,
        long second)
    {
        upsertCmd.Parameters["$id"].Value = entryId;
        upsertCmd.Parameters["$failed"].Value = failedValue;
        upsertCmd.Parameters["$a"].Value = first;
        upsertCmd.Parameters["$b"].Value = second;
        upsertCmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Writes conversion entries and their scope links through two prepared commands inside the
    /// caller's transaction. An empty list returns before any command is created.
    /// </summary>
    private static void WriteConversionEntries(SqliteTransaction tx, List<PendingConversionEntry> entries)
    {
        if (entries.Count == 0)
        {
            return;
        }

        using var insertCmd = CreatePreparedCommand(tx, InsertConversionEntrySql,
            ("$node_type", SqliteType.Text),
            ("$conversion_result", SqliteType.Integer),
            ("$accumulated_conversion_result", SqliteType.Integer),
            ("$char_count", SqliteType.Integer),
            ("$occurrences", SqliteType.Integer));
        using var scopeCmd = CreatePreparedCommand(tx, InsertConversionEntryScopeSql,
            ("$entry_id", SqliteType.Integer),
            ("$scope_id", SqliteType.Text));

        foreach (var entry in entries)
        {
            insertCmd.Parameters["$node_type"].Value = entry.NodeType;
            insertCmd.Parameters["$conversion_result"].Value = entry.ConversionResult;
            insertCmd.Parameters["$accumulated_conversion_result"].Value = entry.AccumulatedConversionResult;
            insertCmd.Parameters["$char_count"].Value = entry.CharCount;
            insertCmd.Parameters["$occurrences"].Value = entry.Occurrences;
            // The id comes back from the trailing SELECT in the insert text. Convert.ToInt64
            // accepts whatever numeric boxed type ExecuteScalar returns.
            var id = Convert.ToInt64(insertCmd.ExecuteScalar());

            foreach (var scopeId in entry.ScopeIds)
            {
                scopeCmd.Parameters["$entry_id"].Value = id;
                // A null scope id is stored as an empty string, because scope_id is NOT NULL.
                scopeCmd.Parameters["$scope_id"].Value = scopeId ?? string.Empty;
                scopeCmd.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// Writes each detailed row and then its character buckets, line buckets and scope links. The
    /// children need the id from the parent insert, so this order must be kept.
    /// </summary>
    private static void WriteDetailedEntries(SqliteTransaction tx, List<PendingDetailedEntry> entries)
    {
        if (entries.Count == 0)
        {
            return;
        }

        using var insertCmd = CreatePreparedCommand(tx, InsertDetailedEntrySql,
            ("$nt", SqliteType.Text),
            ("$scr", SqliteType.Integer),
            ("$cr", SqliteType.Integer),
            ("$ssc", SqliteType.Integer),
            ("$tcc", SqliteType.Integer),
            ("$tlc", SqliteType.Integer),
            ("$occ", SqliteType.Integer),
            ("$emb", SqliteType.Integer),
            ("$pe", SqliteType.Integer),
            ("$w", SqliteType.Integer),
            ("$ce", SqliteType.Integer),
            ("$adj", SqliteType.Text),
            ("$fn", SqliteType.Text),
            ("$cuc", SqliteType.Text),
            ("$ge", SqliteType.Text));
        using var charsCmd = CreateBucketCommand(tx, InsertCategorizedCharsSql);
        using var linesCmd = CreateBucketCommand(tx, InsertCategorizedLinesSql);
        using var scopeCmd = CreatePreparedCommand(tx, InsertDetailedEntryScopeSql,
            ("$id", SqliteType.Integer),
            ("$sid", SqliteType.Text));

        foreach (var entry in entries)
        {
            // The bool is stored as 0 or 1. EnumeratePersistedAdditionalDetails filters on
            // is_embedded = 0.
            var embedded = entry.IsEmbedded ? 1 : 0;
            insertCmd.Parameters["$nt"].Value = entry.NodeType;
            insertCmd.Parameters["$scr"].Value = entry.SelfConversionResult;
            insertCmd.Parameters["$cr"].Value = entry.ConversionResult;
            insertCmd.Parameters["$ssc"].Value = entry.SelfSizeCharCounts;
            insertCmd.Parameters["$tcc"].Value = entry.TotalCharCount;
            insertCmd.Parameters["$tlc"].Value = entry.TotalLineCount;
            insertCmd.Parameters["$occ"].Value = entry.Occurrences;
            insertCmd.Parameters["$emb"].Value = embedded;
            insertCmd.Parameters["$pe"].Value = entry.ParsingErrors;
            insertCmd.Parameters["$w"].Value = entry.Warnings;
            insertCmd.Parameters["$ce"].Value = entry.ConversionErrors;
            // A null JSON value must be bound as DBNull.Value to store SQL NULL.
            insertCmd.Parameters["$adj"].Value = (object?)entry.AdditionalDetailsJson ?? DBNull.Value;
            insertCmd.Parameters["$fn"].Value = entry.FileName;
            insertCmd.Parameters["$cuc"].Value = entry.CodeUnitCategory;
            insertCmd.Parameters["$ge"].Value = entry.GrammarElement;
            var id = Convert.ToInt64(insertCmd.ExecuteScalar());

            // Buckets are written in the order SnapshotBuckets captured them from the dictionary.
            WriteBuckets(charsCmd, id, entry.CategorizedChars);

            WriteBuckets(linesCmd, id, entry.CategorizedLines);

            foreach (var scopeId in entry.ScopeIds)
            {
                scopeCmd.Parameters["$id"].Value = id;
                scopeCmd.Parameters["$sid"].Value = scopeId ?? string.Empty;
                scopeCmd.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// Runs one insert per bucket, with the same entry id for all of them. An empty list writes
    /// nothing.
    /// </summary>
    private static void WriteBuckets(SqliteCommand bucketCmd, long entryId, IReadOnlyList<PendingBucket> buckets)
    {
        foreach (var bucket in buckets)
        {
            bucketCmd.Parameters["$id"].Value = entryId;
            bucketCmd.Parameters["$cr"].Value = bucket.ConversionResult;
            bucketCmd.Parameters["$a"].Value = bucket.First;
            bucketCmd.Parameters["$b"].Value = bucket.Second;
            bucketCmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Shared builder for the two bucket inserts, which use the same four parameter names.
    /// </summary>
    private static SqliteCommand CreateBucketCommand(SqliteTransaction tx, string sql)
        => CreatePreparedCommand(tx, sql,
            ("$id", SqliteType.Integer),
            ("$cr", SqliteType.Integer),
            ("$a", SqliteType.Integer),
            ("$b", SqliteType.Integer));

    /// <summary>
    /// Declares each parameter's name and SQLite type, then prepares the statement once. The loops
    /// that follow only set values and execute it for each row.
    /// </summary>
    private static SqliteCommand CreatePreparedCommand(
        SqliteTransaction tx,
        string sql,
        params (string Name, SqliteType Type)[] parameters)
    {
        var cmd = tx.Connection!.CreateCommand();
        cmd.Transaction = tx;
        cmd.CommandText = sql;
        foreach (var (name, type) in parameters)
        {
            cmd.Parameters.Add(name, type);
        }
        cmd.Prepare();
        return cmd;
    }

    /// <summary>
    /// Locking wrapper around FlushPendingLocked, used by the read paths.
    /// </summary>
    private void Flush()
    {
        lock (pendingLock)
        {
            FlushPendingLocked();
        }
    }

    /// <summary>
    /// Must be called while pendingLock is held. It writes everything buffered, conversion entries
    /// before detailed entries.
    /// </summary>
    private void FlushPendingLocked()
    {
        if (pendingConversionEntries.Count == 0 && pendingDetailedEntries.Count == 0)
        {
            return;
        }

        // The lists are swapped out before writing. Entries that fail in both the batch and the
        // per-entry retry are not put back into the buffer.
        var conversionEntries = pendingConversionEntries;
        var detailedEntries = pendingDetailedEntries;
        pendingConversionEntries = [];
        pendingDetailedEntries = [];

        try
        {
            // The lambda captures the local lists, so adds arriving after this flush go into the
            // fresh lists.
            db.ExecuteWrite(tx =>
            {
                WriteConversionEntries(tx, conversionEntries);
                WriteDetailedEntries(tx, detailedEntries);
            });
        }
        catch
        {
            // One bad row must not block the batch. Retry per entry in its own
            // transaction so an error in one entry only loses that entry; the
            // rest of the batch still persists. The first exception is rethrown
            // once every other entry has been written.
            var firstException = WriteEachEntry(conversionEntries, detailedEntries);
            if (firstException is not null)
            {
                // Rethrows the first per-entry failure with its original stack trace. If every
                // retry succeeds, the batch exception is swallowed and the flush counts as
                // successful.
                ExceptionDispatchInfo.Throw(firstException);
            }
        }
    }

    /// <summary>
    /// Retries every entry in its own transaction. All conversion entries go before any detailed
    /// entry, and the loop goes on after each failure.
    /// </summary>
    private Exception? WriteEachEntry(
        List<PendingConversionEntry> conversionEntries,
        List<PendingDetailedEntry> detailedEntries)
    {
        Exception? firstException = null;

        foreach (var entry in conversionEntries)
        {
            try
            {
                // The collection expression wraps one entry in a new list, so the batch writer
                // handles a single-row batch.
                db.ExecuteWrite(tx => WriteConversionEntries(tx, [entry]));
            }
            catch (Exception ex)
            {
                // Keeps only the earliest exception. Later ones are dropped, but their entries are
                // still attempted.
                firstException ??= ex;
            }
        }

        foreach (var entry in detailedEntries)
        {
            try
            {
                db.ExecuteWrite(tx => WriteDetailedEntries(tx, [entry]));
            }
            catch (Exception ex)
            {
                firstException ??= ex;
            }
        }

        return firstException;
    }

    /// <summary>
    /// Takes a copy of the scope list so the buffered entry doesn't depend on the caller's list. An
    /// empty input gives an empty collection.
    /// </summary>
    private static IReadOnlyList<string> CopyScopeIds(IReadOnlyList<string> scopeIds)
        => scopeIds.Count == 0
            ? []
            : [.. scopeIds];

    /// <summary>
    /// Expects a flat JSON object of string keys to string values. Only JsonException is caught and
    /// turned into null. Other exceptions reach the caller.
    /// </summary>
    private static Dictionary<string, string>? ReadDetails(string json)
    {
        try
        {
            return JsonSerializer.Deserialize<Dictionary<string, string>>(json);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    /// <summary>
    /// Casts the details to Dictionary&lt;string, string&gt; before serializing, so the stored JSON
    /// is a flat string-to-string object that ReadDetails can parse back.
    /// </summary>
    private static string? SerializeDetails(AdditionalDetails? additionalDetails)
        => additionalDetails is null ? null : JsonSerializer.Serialize<Dictionary<string, string>>((Dictionary<string, string>)additionalDetails);

    /// <summary>
    /// Immutable snapshot of one conversion entry, holding the enum values already cast to int,
    /// plus its copied scope ids.
    /// </summary>
    private sealed record PendingConversionEntry(
        string NodeType,
        int ConversionResult,
        int AccumulatedConversionResult,
        long CharCount,
        long Occurrences,
        IReadOnlyList<string> ScopeIds);

    /// <summary>
    /// Immutable snapshot of one detailed entry, in the column order of InsertDetailedEntrySql,
    /// plus its two bucket lists and its scope ids.
    /// </summary>
    private sealed record PendingDetailedEntry(
        string NodeType,
        int SelfConversionResult,
        int ConversionResult,
        long SelfSizeCharCounts,
        long TotalCharCount,
        long TotalLineCount,
        long Occurrences,
        bool IsEmbedded,
        long ParsingErrors,
        long Warnings,
        long ConversionErrors,
        string? AdditionalDetailsJson,
        string FileName,
        string CodeUnitCategory,
        string GrammarElement,
        IReadOnlyList<PendingBucket> CategorizedChars,
        IReadOnlyList<PendingBucket> CategorizedLines,
        IReadOnlyList<string> ScopeIds);

    /// <summary>One row of the per-Conversion_Result buckets stored on
    /// <see cref="PendingDetailedEntry.CategorizedChars"/> /
    /// <see cref="PendingDetailedEntry.CategorizedLines"/>. Field meanings match
    /// the two numeric members of
    /// <see cref="CharacterConversionSummaryEntry"/> and
    /// <see cref="LineConversionSummaryEntry"/>:
    /// <list type="bullet">
    /// <item><description><c>First</c> — Total_Char_Count for chars, Total_Line_Chars for lines.</description></item>
    /// <item><description><c>Second</c> — Occurrences for chars, Total_Line_Count for lines.</description></item>
    /// </list></summary>
    private readonly record struct PendingBucket(int ConversionResult, long First, long Second);
}
