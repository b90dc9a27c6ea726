/*
 * Persists assessment conversion results in PostgreSQL and reads them back, as flat conversion
 * entries and as detailed entries with per-result character and line buckets, each tied to scope
 * ids through link tables. Every write method inserts the parent row first, takes the generated id
 * from RETURNING, then adds child and scope rows under that id in one transaction. Read methods
 * are lazy iterators that keep a connection open until enumeration ends, and the detailed read
 * preloads all child tables into dictionaries keyed by parent id. RollbackScope marks everything
 * linked to a scope as failed and folds non-failed bucket totals into the failed bucket.
 */
namespace Miberia.Snow.Assessment.Db;

using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Storage;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Npgsql;

/// <summary>
/// PostgreSQL-backed implementation of <see cref="IAssessmentModeRepository"/>. Connections are obtained through
/// <see cref="PostgresRunDatabase"/>. The schema is created when the repository is constructed.
/// </summary>
public sealed class PostgresAssessmentModeRepository : IAssessmentModeRepository
{
    /// <summary>
    /// Schema run by the constructor. Every statement uses IF NOT EXISTS, so building the
    /// repository against an existing database keeps its data. Child and scope tables hold the
    /// parent id without foreign keys, so the code alone keeps them consistent. The (entry,
    /// conversion_result) primary keys allow one bucket per result, and the ON CONFLICT upsert in
    /// rollback depends on that. The scope_id indexes serve the lookups by scope in RollbackScope.
    /// </summary>
    private const string Ddl = """
CREATE TABLE IF NOT EXISTS conversion_entries (
  id                            integer GENERATED ALWAYS AS IDENTITY PRIMARY KEY,
  node_type                     text    NOT NULL DEFAULT '',
  conversion_result             integer NOT NULL DEFAULT 0,
  accumulated_conversion_result integer NOT NULL DEFAULT 0,
  char_count                    integer NOT NULL DEFAULT 0,
  occurrences                   integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS conversion_entry_scopes (
  conversion_entry_id integer NOT NULL,
  scope_id            text    NOT NULL,
  PRIMARY KEY (conversion_entry_id, scope_id)
);
CREATE INDEX IF NOT EXISTS idx_conv_scope ON conversion_entry_scopes(scope_id);

CREATE TABLE IF NOT EXISTS detailed_entries (
  id                       integer GENERATED ALWAYS AS IDENTITY PRIMARY KEY,
  node_type                text    NOT NULL DEFAULT '',
  self_conversion_result   integer NOT NULL DEFAULT 0,
  conversion_result        integer NOT NULL DEFAULT 0,
  self_size_char_counts    integer NOT NULL DEFAULT 0,
  total_char_count         integer NOT NULL DEFAULT 0,
  total_line_count         integer NOT NULL DEFAULT 0,
  occurrences              integer NOT NULL DEFAULT 0,
  is_embedded              integer NOT NULL DEFAULT 0,
  parsing_errors           integer NOT NULL DEFAULT 0,
  warnings                 integer NOT NULL DEFAULT 0,
  conversion_errors        integer NOT NULL DEFAULT 0,
  additional_details_json  text,
  file_name                text    NOT NULL DEFAULT '',
  code_unit_category       text    NOT NULL DEFAULT '',
  grammar_element          text    NOT NULL DEFAULT ''
);
CREATE TABLE IF NOT EXISTS detailed_entry_scopes (
  detailed_entry_id integer NOT NULL,
  scope_id          text    NOT NULL,
  PRIMARY KEY (detailed_entry_id, scope_id)
);
CREATE INDEX IF NOT EXISTS idx_detail_scope ON detailed_entry_scopes(scope_id);
CREATE TABLE IF NOT EXISTS detailed_entry_categorized_chars (
  detailed_entry_id integer NOT NULL,
  conversion_result integer NOT NULL,
  total_char_count  integer NOT NULL DEFAULT 0,
  occurrences       integer NOT NULL DEFAULT 0,
  PRIMARY KEY (detailed_entry_id, conversion_result)
);
CREATE TABLE IF NOT EXISTS detailed_entry_categorized_lines (
  detailed_entry_id integer NOT NULL,
  conversion_result integer NOT NULL,
  total_line_chars  integer NOT NULL DEFAULT 0,
  total_line_count  integer NOT NULL DEFAULT 0,
  PRIMARY KEY (detailed_entry_id, conversion_result)
);
""";

    /// <summary>
    /// The only state the repository keeps; nothing else is cached between calls.
    /// </summary>
    private readonly string connectionString;

    /// <summary>
    /// Runs the DDL once, synchronously. A database error here throws from the constructor.
    /// </summary>
    public PostgresAssessmentModeRepository(string connectionString)
    {
        this.connectionString = connectionString;
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = Ddl;
        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Removes all rows from all six tables, child and scope tables before their parents. Identity
    /// counters are not reset, so later ids continue from the old sequence.
    /// </summary>
    public void Clear()
        => Execute("""
DELETE FROM detailed_entry_categorized_chars;
DELETE FROM detailed_entry_categorized_lines;
DELETE FROM detailed_entry_scopes;
DELETE FROM detailed_entries;
DELETE FROM conversion_entry_scopes;
DELETE FROM conversion_entries;
""");

    /// <summary>
    /// Stores one conversion entry and links it to each scope id. If any insert throws, the
    /// transaction is disposed uncommitted and rolled back, so no parent row is left without its
    /// scopes.
    /// </summary>
    public void AddConversionEntry(NodeConversionEntry entry, IReadOnlyList<string> scopeIds)
    {
        using var conn = Open();
        using var tx = conn.BeginTransaction();
        long id;
        using (var cmd = conn.CreateCommand())
        {
            cmd.Transaction = tx;
            cmd.CommandText = """
INSERT INTO conversion_entries
  (node_type, conversion_result, accumulated_conversion_result, char_count, occurrences)
VALUES (@node_type, @conversion_result, @accumulated_conversion_result, @char_count, @occurrences)
RETURNING id
""";
            cmd.Parameters.AddWithValue("@node_type", entry.NodeType ?? string.Empty);
            cmd.Parameters.AddWithValue("@conversion_result", (int)entry.ConversionRateEntry.ConversionResult);
            // When no accumulated result is set, the entry's own result is stored in its place, so
            // reads always get a value. For example, result 2 with a null accumulated result
            // stores 2 in both columns.
            var accumulated = entry.ConversionRateEntry.AccumulatedConversionResult ?? entry.ConversionRateEntry.ConversionResult;
            cmd.Parameters.AddWithValue("@accumulated_conversion_result", (int)accumulated);
            cmd.Parameters.AddWithValue("@char_count", entry.ConversionRateEntry.CharCount);
            cmd.Parameters.AddWithValue("@occurrences", entry.ConversionRateEntry.Occurrences);
            id = System.Convert.ToInt64(cmd.ExecuteScalar());
        }
        // An empty scope list writes no link rows, so RollbackScope never reaches the entry.
        if (scopeIds.Count > 0)
        {
            using var cmd = conn.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = """
INSERT INTO conversion_entry_scopes (conversion_entry_id, scope_id)
VALUES (@entry_id, @scope_id)
ON CONFLICT (conversion_entry_id, scope_id) DO NOTHING
""";
            // Parameters are added once with placeholder values and then overwritten for each
            // scope, so one command serves the whole loop.
            cmd.Parameters.AddWithValue("@entry_id", id);
            cmd.Parameters.AddWithValue("@scope_id", string.Empty);
            // A scope id repeated in the list hits the primary key and is skipped by ON CONFLICT
            // DO NOTHING. A null scope id is stored as the empty string, which is also what
            // RollbackScope uses for a null argument.
            foreach (var scopeId in scopeIds)
            {
                cmd.Parameters["@entry_id"].Value = id;
                cmd.Parameters["@scope_id"].Value = scopeId ?? string.Empty;
                cmd.ExecuteNonQuery();
            }
        }
        tx.Commit();
    }

    /// <summary>
    /// Yields entries highest id first. Nothing runs until enumeration starts, and the connection
    /// and reader stay open until the caller finishes or disposes the enumerator.
    /// </summary>
    public IEnumerable<NodeConversionEntry> EnumerateConversionEntries()
    {
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = """
SELECT node_type, conversion_result, accumulated_conversion_result, char_count, occurrences
FROM conversion_entries
ORDER BY id DESC
""";
        using var reader = cmd.ExecuteReader();
        while (reader.Read())
        {
            var nodeType = reader.GetString(0);
            // The constructor receives occurrences (column 4) before char_count (column 3), the
            // reverse of the SELECT order; the last two arguments are null.
            var rate = new AstConversionRateEntry(
                nodeType,
                (ConversionResult)reader.GetInt32(1),
                reader.GetInt32(4),
                reader.GetInt32(3),
                null,
                null)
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

    /// <summary>
    /// Stores a detailed entry with its categorized buckets and scope links in one transaction.
    /// Details are serialized before the connection opens, so a serialization failure writes
    /// nothing.
    /// </summary>
    public void AddDetailedConversionEntry(IDetailedConversionEntry entry, IReadOnlyList<string> scopeIds)
    {
        var additionalDetailsJson = SerializeDetails(entry.AdditionalDetails);
        using var conn = Open();
        using var tx = conn.BeginTransaction();
        long id;
        using (var cmd = conn.CreateCommand())
        {
            cmd.Transaction = tx;
            cmd.CommandText = """
INSERT INTO detailed_entries
  (node_type, self_conversion_result, conversion_result, self_size_char_counts, total_char_count, total_line_count,
   occurrences, is_embedded, parsing_errors, warnings, conversion_errors, additional_details_json,
   file_name, code_unit_category, grammar_element)
VALUES (@nt, @scr, @cr, @ssc, @tcc, @tlc, @occ, @emb, @pe, @w, @ce, @adj,
        @fn, @cuc, @ge)
RETURNING id
""";
            cmd.Parameters.AddWithValue("@nt", entry.NodeType ?? string.Empty);
            cmd.Parameters.AddWithValue("@scr", (int)entry.NodeConversionSummary.SelfConversionResult);
            cmd.Parameters.AddWithValue("@cr", (int)entry.NodeConversionSummary.ConversionResult);
            cmd.Parameters.AddWithValue("@ssc", entry.NodeConversionSummary.SelfSizeCharCounts);
            cmd.Parameters.AddWithValue("@tcc", entry.NodeConversionSummary.TotalCharCount);
            cmd.Parameters.AddWithValue("@tlc", entry.NodeConversionSummary.TotalLineCount);
            cmd.Parameters.AddWithValue("@occ", entry.NodeConversionSummary.Occurrences);
            // is_embedded is an integer column, so the flag is stored as 1 or 0 and read back as
            // nonzero meaning true.
            var emb = 0;
            if (entry.IsEmbedded)
            {
                emb = 1;
            }

            cmd.Parameters.AddWithValue("@emb", emb);
            cmd.Parameters.AddWithValue("@pe", entry.ParsingErrors);
            cmd.Parameters.AddWithValue("@w", entry.Warnings);
            cmd.Parameters.AddWithValue("@ce", entry.ConversionErrors);
            // Null details become SQL NULL rather than JSON text, which is what the IS NOT NULL
            // filters in the read methods test.
            cmd.Parameters.AddWithValue("@adj", (object?)additionalDetailsJson ?? System.DBNull.Value);
            cmd.Parameters.AddWithValue("@fn", entry.FileName ?? string.Empty);
            cmd.Parameters.AddWithValue("@cuc", entry.CodeUnitCategory ?? string.Empty);
            cmd.Parameters.AddWithValue("@ge", entry.GrammarElement ?? string.Empty);
            id = System.Convert.ToInt64(cmd.ExecuteScalar());
        }
        // A null or empty bucket collection writes no rows. This insert has no ON CONFLICT, so a
        // repeated conversion result breaks the primary key and throws, and the whole uncommitted
        // entry is discarded.
        if (entry.CategorizedCharacterDetails is not null && entry.CategorizedCharacterDetails.Count > 0)
        {
            using var cmd = conn.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = """
INSERT INTO detailed_entry_categorized_chars
  (detailed_entry_id, conversion_result, total_char_count, occurrences)
VALUES (@id, @cr, @tcc, @occ)
""";
            cmd.Parameters.AddWithValue("@id", id);
            cmd.Parameters.AddWithValue("@cr", 0);
            cmd.Parameters.AddWithValue("@tcc", 0);
            cmd.Parameters.AddWithValue("@occ", 0);
            foreach (var (conversionResult, summary) in entry.CategorizedCharacterDetails)
            {
                cmd.Parameters["@id"].Value = id;
                cmd.Parameters["@cr"].Value = (int)conversionResult;
                cmd.Parameters["@tcc"].Value = summary.TotalCharCount;
                cmd.Parameters["@occ"].Value = summary.Occurrences;
                cmd.ExecuteNonQuery();
            }
        }

        if (entry.CategorizedLineDetails is not null && entry.CategorizedLineDetails.Count > 0)
        {
            using var cmd = conn.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = """
INSERT INTO detailed_entry_categorized_lines
  (detailed_entry_id, conversion_result, total_line_chars, total_line_count)
VALUES (@id, @cr, @tlc, @tln)
""";
            cmd.Parameters.AddWithValue("@id", id);
            cmd.Parameters.AddWithValue("@cr", 0);
            cmd.Parameters.AddWithValue("@tlc", 0);
            cmd.Parameters.AddWithValue("@tln", 0);
            // Line buckets store TotalLineCharacters in total_line_chars and TotalLineCount in
            // total_line_count, under the same unique-key rule as the character buckets.
            foreach (var (conversionResult, summary) in entry.CategorizedLineDetails)
            {
                cmd.Parameters["@id"].Value = id;
                cmd.Parameters["@cr"].Value = (int)conversionResult;
                cmd.Parameters["@tlc"].Value = summary.TotalLineCharacters;
                cmd.Parameters["@tln"].Value = summary.TotalLineCount;
                cmd.ExecuteNonQuery();
            }
        }

        // Same scope linking as AddConversionEntry: duplicates are skipped and null ids become the
        // empty string.
        if (scopeIds.Count > 0)
        {
            using var cmd = conn.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = """
INSERT INTO detailed_entry_scopes (detailed_entry_id, scope_id)
VALUES (@id, @sid)
ON CONFLICT (detailed_entry_id, scope_id) DO NOTHING
""";
            cmd.Parameters.AddWithValue("@id", id);
            cmd.Parameters.AddWithValue("@sid", string.Empty);
            foreach (var scopeId in scopeIds)
            {
                cmd.Parameters["@id"].Value = id;
                cmd.Parameters["@sid"].Value = scopeId ?? string.Empty;
                cmd.ExecuteNonQuery();
            }
        }
        tx.Commit();
    }

    /// <summary>
    /// Replaces the stored JSON of one detailed entry with a single statement outside any
    /// transaction. An id of 0 returns at once; identity ids start at 1, so no row could match. An
    /// unknown id updates nothing and raises no error, and null details set the column to NULL.
    /// </summary>
    public void UpdateAdditionalDetails(int entryId, AdditionalDetails additionalDetails)
    {
        if (entryId == 0)
        {
            return;
        }
        var json = SerializeDetails(additionalDetails);
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = """
UPDATE detailed_entries SET additional_details_json = @j WHERE id = @id
""";
        cmd.Parameters.AddWithValue("@j", (object?)json ?? System.DBNull.Value);
        cmd.Parameters.AddWithValue("@id", entryId);
        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Yields the parsed details of non-embedded entries that have JSON, in no set order since
    /// there is no ORDER BY. Text that is not valid JSON, or the literal null, parses to null, and
    /// that row is skipped instead of failing the enumeration.
    /// </summary>
    public IEnumerable<IReadOnlyDictionary<string, string>> EnumeratePersistedAdditionalDetails()
    {
        using var conn = Open();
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
            var dict = ReadDetails(json);
            if (dict is null)
            {
                continue;
            }

            yield return dict;
        }
    }

    /// <summary>
    /// Unlike EnumeratePersistedAdditionalDetails, this filter runs in memory after every row and
    /// its buckets are loaded, and embedded entries are kept.
    /// </summary>
    public IEnumerable<DetailedConversionEntryRow> EnumerateDetailedEntriesWithAdditionalDetails()
        => EnumerateDetailedEntries().Where(static row => row.AdditionalDetailsJson is not null);

    /// <summary>
    /// Builds full detailed rows. On the first MoveNext it reads all three child tables whole into
    /// dictionaries keyed by parent id and closes that connection. It then streams parent rows
    /// highest id first on a second connection and attaches the matching lists. Memory grows with
    /// the total number of child rows, not with how much the caller reads.
    /// </summary>
    public IEnumerable<DetailedConversionEntryRow> EnumerateDetailedEntries()
    {
        var charsByEntry = new Dictionary<int, List<CategorizedSummaryRow>>();
        var linesByEntry = new Dictionary<int, List<CategorizedSummaryRow>>();
        var scopesByEntry = new Dictionary<int, List<string>>();
        using (var lookupConn = Open())
        {
            using (var cmd = lookupConn.CreateCommand())
            {
                cmd.CommandText = "SELECT detailed_entry_id, conversion_result, total_char_count, occurrences FROM detailed_entry_categorized_chars";
                // Each reader is disposed at the end of its block before the next command runs,
                // because an Npgsql connection can have only one open reader.
                using var charsReader = cmd.ExecuteReader();
                while (charsReader.Read())
                {
                    var parentId = charsReader.GetInt32(0);
                    if (!charsByEntry.TryGetValue(parentId, out var list))
                    {
                        list = new List<CategorizedSummaryRow>();
                        charsByEntry[parentId] = list;
                    }
                    list.Add(new CategorizedSummaryRow
                    {
                        ConversionResult = (ConversionResult)charsReader.GetInt32(1),
                        TotalCharCount = charsReader.GetInt32(2),
                        Occurrences = charsReader.GetInt32(3),
                    });
                }
            }
            using (var cmd = lookupConn.CreateCommand())
            {
                cmd.CommandText = "SELECT detailed_entry_id, conversion_result, total_line_chars, total_line_count FROM detailed_entry_categorized_lines";
                using var linesReader = cmd.ExecuteReader();
                while (linesReader.Read())
                {
                    var parentId = linesReader.GetInt32(0);
                    if (!linesByEntry.TryGetValue(parentId, out var list))
                    {
                        list = new List<CategorizedSummaryRow>();
                        linesByEntry[parentId] = list;
                    }
                    // Line buckets reuse CategorizedSummaryRow: total_line_chars goes into
                    // TotalCharCount and Occurrences keeps its default.
                    list.Add(new CategorizedSummaryRow
                    {
                        ConversionResult = (ConversionResult)linesReader.GetInt32(1),
                        TotalCharCount = linesReader.GetInt32(2),
                        TotalLineCount = linesReader.GetInt32(3),
                    });
                }
            }
            using (var cmd = lookupConn.CreateCommand())
            {
                // Ordering by scope_id sorts each entry's scope list. The two bucket lookups have
                // no ORDER BY, so bucket order within an entry is unspecified.
                cmd.CommandText = "SELECT detailed_entry_id, scope_id FROM detailed_entry_scopes ORDER BY detailed_entry_id, scope_id";
                using var scopesReader = cmd.ExecuteReader();
                while (scopesReader.Read())
                {
                    var parentId = scopesReader.GetInt32(0);
                    if (!scopesByEntry.TryGetValue(parentId, out var list))
                    {
                        list = new List<string>();
                        scopesByEntry[parentId] = list;
                    }
                    list.Add(scopesReader.GetString(1));
                }
            }
        }

        using var conn = Open();
        using var parentCmd = conn.CreateCommand();
        parentCmd.CommandText = """
SELECT id, node_type, self_conversion_result, conversion_result, self_size_char_counts, total_char_count,
       total_line_count, occurrences, is_embedded, parsing_errors, warnings, conversion_errors,
       additional_details_json, file_name, code_unit_category, grammar_element
FROM detailed_entries
ORDER BY id DESC
""";
        using var reader = parentCmd.ExecuteReader();
        while (reader.Read())
        {
            var id = reader.GetInt32(0);
            string? detailsJson = null;
            // additional_details_json is the only nullable column; the text columns are NOT NULL
            // with defaults and need no check.
            if (!reader.IsDBNull(12))
            {
                detailsJson = reader.GetString(12);
            }

            // An entry with no child rows gets its own empty list, so consumers never see null
            // collections.
            IReadOnlyList<CategorizedSummaryRow> chars = new List<CategorizedSummaryRow>();
            if (charsByEntry.TryGetValue(id, out var charsList))
            {
                chars = charsList;
            }

            IReadOnlyList<CategorizedSummaryRow> lines = new List<CategorizedSummaryRow>();
            if (linesByEntry.TryGetValue(id, out var linesList))
            {
                lines = linesList;
            }

            IReadOnlyList<string> scopeIds = new List<string>();
            if (scopesByEntry.TryGetValue(id, out var scopesList))
            {
                scopeIds = scopesList;
            }

            yield return new DetailedConversionEntryRow
            {
                Id = id,
                NodeType = reader.GetString(1),
                SelfConversionResult = (ConversionResult)reader.GetInt32(2),
                ConversionResult = (ConversionResult)reader.GetInt32(3),
                SelfSizeCharCounts = reader.GetInt32(4),
                TotalCharCount = reader.GetInt32(5),
                TotalLineCount = reader.GetInt32(6),
                Occurrences = reader.GetInt32(7),
                IsEmbedded = reader.GetInt32(8) != 0,
                ParsingErrors = reader.GetInt32(9),
                Warnings = reader.GetInt32(10),
                ConversionErrors = reader.GetInt32(11),
                AdditionalDetailsJson = detailsJson,
                FileName = reader.GetString(13),
                CodeUnitCategory = reader.GetString(14),
                GrammarElement = reader.GetString(15),
                CategorizedChars = chars,
                CategorizedLines = lines,
                ScopeIds = scopeIds,
            };
        }
    }

    /// <summary>
    /// Marks everything linked to one scope as failed in a single transaction: first the conversion
    /// entries, then the detailed entries via RollbackDetailedEntries. If any step throws, nothing
    /// is committed. A null scope id matches rows stored for null ids, since both become the empty
    /// string.
    /// </summary>
    public void RollbackScope(string scopeId)
    {
        using var conn = Open();
        using var tx = conn.BeginTransaction();
        // The value written as the failed result in both tables. RollbackDetailedEntries keeps its
        // own copy of the same number, so the two must change together.
        const int failed = 3;
        using (var updParent = conn.CreateCommand())
        {
            updParent.Transaction = tx;
            // Both result columns are overwritten, discarding any separately stored accumulated
            // result; char_count and occurrences are kept.
            updParent.CommandText = """
UPDATE conversion_entries
SET conversion_result = @r,
    accumulated_conversion_result = @r
WHERE id IN (SELECT conversion_entry_id FROM conversion_entry_scopes WHERE scope_id = @sid)
""";
            updParent.Parameters.AddWithValue("@r", failed);
            updParent.Parameters.AddWithValue("@sid", scopeId ?? string.Empty);
            updParent.ExecuteNonQuery();
        }

        var entryIds = new List<int>();
        using (var sel = conn.CreateCommand())
        {
            sel.Transaction = tx;
            sel.CommandText = "SELECT detailed_entry_id FROM detailed_entry_scopes WHERE scope_id = @sid";
            sel.Parameters.AddWithValue("@sid", scopeId ?? string.Empty);
            // The ids are collected and the reader disposed before the rollback commands run,
            // because the connection cannot execute other commands while a reader is open.
            using var scr = sel.ExecuteReader();
            while (scr.Read())
            {
                entryIds.Add(scr.GetInt32(0));
            }
        }

        if (entryIds.Count > 0)
        {
            RollbackDetailedEntries(conn, tx, entryIds);
        }

        tx.Commit();
    }

    /// <summary>
    /// For each entry, moves all non-failed bucket totals into the failed bucket and raises the
    /// parent's error count. Commands are built once and reused per id with new parameter values.
    /// Example: char buckets {result 1: 100 chars, 4 occurrences; result 3: 20 chars, 2
    /// occurrences} give sums (100, 4). The result-1 bucket is zeroed, the failed bucket becomes
    /// (120, 6), and conversion_errors grows by 4 + 1 = 5.
    /// </summary>
    private static void RollbackDetailedEntries(NpgsqlConnection conn, NpgsqlTransaction tx, IReadOnlyList<int> entryIds)
    {
        const int failed = 3;
        using var charsSum = CreateRollbackChildSumCommand(conn, tx, "detailed_entry_categorized_chars", "total_char_count", "occurrences");
        using var charsZero = CreateRollbackChildZeroCommand(conn, tx, "detailed_entry_categorized_chars", "total_char_count", "occurrences");
        using var charsUpsert = CreateRollbackChildUpsertCommand(conn, tx, "detailed_entry_categorized_chars", "total_char_count", "occurrences");
        using var linesSum = CreateRollbackChildSumCommand(conn, tx, "detailed_entry_categorized_lines", "total_line_chars", "total_line_count");
        using var linesZero = CreateRollbackChildZeroCommand(conn, tx, "detailed_entry_categorized_lines", "total_line_chars", "total_line_count");
        using var linesUpsert = CreateRollbackChildUpsertCommand(conn, tx, "detailed_entry_categorized_lines", "total_line_chars", "total_line_count");

        using var updParent = conn.CreateCommand();
        updParent.Transaction = tx;
        updParent.CommandText = """
UPDATE detailed_entries
SET self_conversion_result = @failed,
    conversion_result = @failed,
    conversion_errors = conversion_errors + @delta
WHERE id = @id
""";
        updParent.Parameters.AddWithValue("@failed", failed);
        updParent.Parameters.AddWithValue("@delta", 0);
        updParent.Parameters.AddWithValue("@id", 0);

        // For each entry the sums must be read before the zeroing, or the totals to move would
        // already be 0. Zeroed buckets stay as rows holding zeros and are not deleted.
        foreach (var entryId in entryIds)
        {
            var (charsNonFailed, charsNonFailedOcc) = ReadChildSums(charsSum, entryId, failed);
            ZeroChildBuckets(charsZero, entryId, failed);
            // Runs even when the sums are 0, so after a rollback every entry has a failed bucket
            // row in both child tables, possibly all zeros.
            UpsertFailedChildBucket(charsUpsert, entryId, failed, charsNonFailed, charsNonFailedOcc);

            var (linesNonFailedChars, linesNonFailedLines) = ReadChildSums(linesSum, entryId, failed);
            ZeroChildBuckets(linesZero, entryId, failed);
            UpsertFailedChildBucket(linesUpsert, entryId, failed, linesNonFailedChars, linesNonFailedLines);

            // Only the moved character occurrences count toward the error delta, plus one for the
            // entry itself; line sums do not. Rolling back the same entry again finds nothing to
            // move and adds 1 more.
            updParent.Parameters["@delta"].Value = charsNonFailedOcc + 1;
            updParent.Parameters["@id"].Value = entryId;
            updParent.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Builds the reusable query that totals two columns over an entry's buckets other than the
    /// failed one. Table and column names are spliced into the text, while the id and the failed
    /// value go through parameters set on each call.
    /// </summary>
    private static NpgsqlCommand CreateRollbackChildSumCommand(
        NpgsqlConnection conn,
        NpgsqlTransaction tx,
        string table,
        string colA,
        string colB)
    {
        var cmd = conn.CreateCommand();
        cmd.Transaction = tx;
        // SUM over integer columns yields bigint in PostgreSQL, hence GetInt64 when reading. SUM
        // is NULL when no rows match, and COALESCE turns that into 0.
        cmd.CommandText = $"""
SELECT COALESCE(SUM({colA}), 0), COALESCE(SUM({colB}), 0)
FROM {table}
WHERE detailed_entry_id = @id AND conversion_result != @failed
""";
        cmd.Parameters.AddWithValue("@id", 0);
        cmd.Parameters.AddWithValue("@failed", 0);
        return cmd;
    }

    /// <summary>
    /// Builds the reusable update that sets both columns to 0 in every bucket of an entry except
    /// the failed one, leaving the failed bucket for the upsert to increase.
    /// </summary>
    private static NpgsqlCommand CreateRollbackChildZeroCommand(
        NpgsqlConnection conn,
        NpgsqlTransaction tx,
        string table,
        string colA,
        string colB)
    {
        var cmd = conn.CreateCommand();
        cmd.Transaction = tx;
        cmd.CommandText = $"""
UPDATE {table}
SET {colA} = 0, {colB} = 0
WHERE detailed_entry_id = @id AND conversion_result != @failed
""";
        cmd.Parameters.AddWithValue("@id", 0);
        cmd.Parameters.AddWithValue("@failed", 0);
        return cmd;
    }

    private static NpgsqlCommand CreateRollbackChildUpsertCommand(
        NpgsqlConnection conn,
        NpgsqlTransaction tx,
        string table,
        string colA,
        string colB)
    {
        var cmd = conn.CreateCommand();
        cmd.Transaction = tx;
        // Inserts the failed bucket if it is missing. If it exists, the primary-key conflict turns
        // the insert into an update that adds the moved values to the stored ones via excluded.
        // The bigint parameters go into integer columns, so totals past the integer range make the
        // statement fail.
        cmd.CommandText = $"""
INSERT INTO {table}
  (detailed_entry_id, conversion_result, {colA}, {colB})
VALUES (@id, @failed, @a, @b)
ON CONFLICT (detailed_entry_id, conversion_result) DO UPDATE SET
  {colA} = {table}.{colA} + excluded.{colA},
  {colB} = {table}.{colB} + excluded.{colB}
""";
        cmd.Parameters.AddWithValue("@id", 0);
        cmd.Parameters.AddWithValue("@failed", 0);
        cmd.Parameters.AddWithValue("@a", 0L);
        cmd.Parameters.AddWithValue("@b", 0L);
        return cmd;
    }

    /// <summary>
    /// Runs the sum query for one entry. The reader is disposed on return so the zero and upsert
    /// commands can use the connection next.
    /// </summary>
    private static (long NonFailedA, long NonFailedB) ReadChildSums(
        NpgsqlCommand sumCmd,
        int entryId,
        int failed)
    {
        sumCmd.Parameters["@id"].Value = entryId;
        sumCmd.Parameters["@failed"].Value = failed;
        using var r = sumCmd.ExecuteReader();
        if (!r.Read())
        {
            return (0L, 0L);
        }

        return (r.GetInt64(0), r.GetInt64(1));
    }

    private static void ZeroChildBuckets(NpgsqlCommand zeroCmd, int entryId, int failed)
    {
        zeroCmd.Parameters["@id"].Value = entryId;
        zeroCmd.Parameters["@failed"].Value = failed;
        zeroCmd.ExecuteNonQuery();
    }

    private static void UpsertFailedChildBucket(
        NpgsqlCommand upsertCmd,
        int entryId,
        int failed,
        long colA,
        long colB)
    {
        upsertCmd.Parameters["@id"].Value = entryId;
        upsertCmd.Parameters["@failed"].Value = failed;
        upsertCmd.Parameters["@a"].Value = colA;
        upsertCmd.Parameters["@b"].Value = colB;
        upsertCmd.ExecuteNonQuery();
    }

    private void Execute(string sql)
    {
        using var conn = Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Every public operation calls this for a separate connection and disposes it at the end, so
    /// no connection is shared between calls.
    /// </summary>
    private NpgsqlConnection Open()
        => PostgresRunDatabase.Open(this.connectionString);

    /// <summary>
    /// Parses a flat string-to-string JSON object. Only JsonException is caught, turning malformed
    /// text into null; the literal null also yields null.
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
    /// Null details map to null, stored as SQL NULL. Otherwise the value is converted to
    /// Dictionary&lt;string, string&gt; and serialized as a flat JSON object, the shape ReadDetails
    /// parses back.
    /// </summary>
    private static string? SerializeDetails(AdditionalDetails? additionalDetails)
    {
        if (additionalDetails is null)
        {
            return null;
        }

        return JsonSerializer.Serialize((Dictionary<string, string>)additionalDetails);
    }
}
