/*
 * Turns the detailed_entries table and its three child tables into DetailedConversionEntryRow
 * objects, one window of parents at a time. Enumerate drives the loop: CreateParentCommand and
 * CreateChildCommand prepare commands that are reused across windows, and ReadParents fetches up
 * to windowSize parents. ReadSummaries and ReadScopes then group that window's child rows by
 * parent id, NoteWindow updates the peak counters, and ToRow joins each parent with its children.
 * Each following window starts strictly below the smallest id just read.
 */
using System.Runtime.CompilerServices;
using Microsoft.Data.Sqlite;
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Assessment.AssessmentMode.Storage;

/// <summary>
/// Streams detailed-entry rows window by window, each child query matched to its parent
/// window by an id range predicate.
/// </summary>
/// <remarks>
/// <para>
/// Parents are keyset-paged in descending id order, so only one window of parents and its
/// children is held in memory at a time.
/// </para>
/// <list type="bullet">
/// <item><description>
/// Each child query is <c>WHERE detailed_entry_id BETWEEN $min AND $max</c>, where the bounds are
/// the smallest and largest parent id of the current window.
/// </description></item>
/// <item><description>
/// When only entries with additional details are requested, the child queries join the parent
/// table and apply the same filter as the parent query.
/// </description></item>
/// </list>
/// <para>
/// <see cref="PeakParentsBuffered"/> evidences bounded memory: it never exceeds one window.
/// </para>
/// </remarks>
public sealed class DetailedEntryWindowReader
{
    /// <summary>
    /// Number of rows per window when the caller gives no size; it is also the LIMIT on each parent
    /// query.
    /// </summary>
    public const int DefaultWindowSize = 256;

    private readonly IAssessmentDb db;
    private readonly int windowSize;
    /// <summary>
    /// When true, both the parent and the child queries skip entries whose additional_details_json
    /// is NULL.
    /// </summary>
    private readonly bool onlyWithAdditionalDetails;

    public DetailedEntryWindowReader(IAssessmentDb db, int windowSize = DefaultWindowSize, bool onlyWithAdditionalDetails = false)
    {
        // A size below one is rejected, because LIMIT 0 would return no parents and the loop would
        // stop before yielding anything.
        if (windowSize < 1)
            throw new ArgumentOutOfRangeException(nameof(windowSize));

        this.db = db;
        this.windowSize = windowSize;
        this.onlyWithAdditionalDetails = onlyWithAdditionalDetails;
    }

    /// <summary>Largest number of parent rows held in memory at once across a run of <see cref="Enumerate"/>.</summary>
    public int PeakParentsBuffered { get; private set; }

    /// <summary>
    /// Largest number of child rows (categorized chars + categorized lines + scopes) held at once
    /// while a window was being attached. Reset-free across runs.
    /// </summary>
    public int PeakChildRowsRetained { get; private set; }

    /// <summary>Yields the repository's detailed entries in descending id order.</summary>
    public IEnumerable<DetailedConversionEntryRow> Enumerate()
    {
        using SqliteConnection conn = db.OpenRead();

        using SqliteCommand parentFirst = CreateParentCommand(conn, bounded: false);
        using SqliteCommand parent = CreateParentCommand(conn, bounded: true);
        using SqliteCommand charCmd = CreateChildCommand(conn, ChildQuery("detailed_entry_categorized_chars", "conversion_result, total_char_count, occurrences", "conversion_result"));
        using SqliteCommand lineCmd = CreateChildCommand(conn, ChildQuery("detailed_entry_categorized_lines", "conversion_result, total_line_chars, total_line_count", "conversion_result"));
        using SqliteCommand scopeCmd = CreateChildCommand(conn, ChildQuery("detailed_entry_scopes", "scope_id", "scope_id"));

        // Enumerate is an iterator, so the connection is opened only on the first MoveNext. The
        // connection and all five commands are disposed when iteration ends or the enumerator is
        // disposed. Null here marks the first window, which uses the unbounded parent command;
        // after that, this holds the previous window's smallest id.
        int? exclusiveUpperBound = null;

        while (true)
        {
            List<ParentSlice> parents;
            if (exclusiveUpperBound is null)
            {
                parents = ReadParents(parentFirst);
            }
            else
            {
                // Only the $before value changes between windows; the command text and $window
                // stay as prepared.
                parent.Parameters["$before"].Value = exclusiveUpperBound.Value;
                parents = ReadParents(parent);
            }

            // An empty window means no entries remain, which also covers an empty table on the
            // first pass.
            if (parents.Count == 0)
                break;

            // Parents arrive in descending id order, so the first holds the largest id and the
            // last the smallest.
            int maxId = parents[0].Id;
            int minId = parents[parents.Count - 1].Id;

            // The window holds consecutive ids in the parent ordering, so every parent id between
            // minId and maxId that passes the filter belongs to this window, and the BETWEEN range
            // fetches exactly its children. In the filtered variant, the join keeps out children
            // of parents that the filter dropped from that range.
            Dictionary<int, List<CategorizedSummaryRow>> charsByEntry = ReadSummaries(charCmd, minId, maxId, readLineCount: false);
            Dictionary<int, List<CategorizedSummaryRow>> linesByEntry = ReadSummaries(lineCmd, minId, maxId, readLineCount: true);
            Dictionary<int, List<string>> scopesByEntry = ReadScopes(scopeCmd, minId, maxId);

            NoteWindow(parents.Count, charsByEntry, linesByEntry, scopesByEntry);

            // All three child readers finish before the first row is yielded, so no reader is open
            // on the connection while the consumer handles rows.
            foreach (ParentSlice p in parents)
                yield return ToRow(p, charsByEntry, linesByEntry, scopesByEntry);

            // Example with windowSize 3 and ids 10, 9, 7, 4, 2: the first window is 10, 9, 7, with
            // children fetched for 7..10. The bound then becomes 7, the next query returns 4 and
            // 2, and the short count ends the loop.
            exclusiveUpperBound = minId;
            // A short window is the last one, which saves a final empty query. When the remaining
            // count is an exact multiple of windowSize, one more query returns nothing and the
            // empty check stops the loop.
            if (parents.Count < windowSize)
                break;
        }
    }

    private void NoteWindow(
        int parentCount,
        Dictionary<int, List<CategorizedSummaryRow>> charsByEntry,
        Dictionary<int, List<CategorizedSummaryRow>> linesByEntry,
        Dictionary<int, List<string>> scopesByEntry)
    {
        // PeakParentsBuffered is not reset between enumerations either, and LIMIT keeps it at or
        // below windowSize.
        if (parentCount > PeakParentsBuffered)
            PeakParentsBuffered = parentCount;

        // Sums the list lengths across all three lookups; for example, 4 char rows, 3 line rows
        // and 2 scopes give 9.
        int childRows = CountRows(charsByEntry) + CountRows(linesByEntry) + CountRows(scopesByEntry);
        if (childRows > PeakChildRowsRetained)
            PeakChildRowsRetained = childRows;
    }

    /// <summary>
    /// Builds a child-table query whose first column is the parent's id, restricted to the
    /// parent id range of one window.
    /// </summary>
    private string ChildQuery(string table, string columns, string orderColumn)
    {
        // Both variants order by parent id and then by the order column, so each parent's list
        // comes out sorted by conversion_result or scope_id. Table and column names are
        // interpolated into the text, while the id bounds stay as the $min and $max parameters.
        if (!onlyWithAdditionalDetails)
            return $"SELECT detailed_entry_id, {columns} FROM {table} WHERE detailed_entry_id BETWEEN $min AND $max ORDER BY detailed_entry_id, {orderColumn}";
        // Child columns are qualified because detailed_entries also has a conversion_result
        // column, which would make the unqualified name ambiguous in the join.
        return $"SELECT c.detailed_entry_id, {QualifyChild(columns)} FROM detailed_entries d JOIN {table} c ON c.detailed_entry_id = d.id " +
               $"WHERE d.id BETWEEN $min AND $max AND d.additional_details_json IS NOT NULL ORDER BY c.detailed_entry_id, c.{orderColumn}";
    }

    private static string QualifyChild(string columns)
    {
        // Prefixes the first column and each column after a comma-space; for example,
        // "conversion_result, total_char_count" becomes "c.conversion_result, c.total_char_count".
        return "c." + columns.Replace(", ", ", c.", StringComparison.Ordinal);
    }

    private SqliteCommand CreateParentCommand(SqliteConnection conn, bool bounded)
    {
        SqliteCommand cmd = conn.CreateCommand();

        var clauses = new List<string>();
        // Builds zero, one or two WHERE clauses: the additional-details filter and, for the
        // bounded command, a strict id < $before that excludes the previous window's smallest id.
        if (onlyWithAdditionalDetails)
            clauses.Add("additional_details_json IS NOT NULL");
        if (bounded)
        {
            clauses.Add("id < $before");
            // Enumerate assigns the $before value before each execution.
            cmd.Parameters.Add("$before", SqliteType.Integer);
        }

        string where = clauses.Count > 0 ? "WHERE " + string.Join(" AND ", clauses) : string.Empty;

        // The column order here fixes the ordinals that ReadParents reads, from 0 for id through
        // 15 for grammar_element.
        cmd.CommandText =
            "SELECT id, node_type, self_conversion_result, conversion_result, self_size_char_counts, total_char_count,\n" +
            "       total_line_count, occurrences, is_embedded, parsing_errors, warnings, conversion_errors,\n" +
            "       additional_details_json, file_name, code_unit_category, grammar_element\n" +
            "FROM detailed_entries\n" +
            $"{where}\n" +
            "ORDER BY id DESC\n" +
            "LIMIT $window";
        cmd.Parameters.Add("$window", SqliteType.Integer).Value = windowSize;
        return cmd;
    }

    private SqliteCommand CreateChildCommand(SqliteConnection conn, string sql)
    {
        SqliteCommand cmd = conn.CreateCommand();
        cmd.CommandText = sql;
        // ReadSummaries or ReadScopes sets $min and $max right before each execution.
        cmd.Parameters.Add("$min", SqliteType.Integer);
        cmd.Parameters.Add("$max", SqliteType.Integer);
        return cmd;
    }

    private static List<ParentSlice> ReadParents(SqliteCommand cmd)
    {
        var slices = new List<ParentSlice>();
        using SqliteDataReader reader = cmd.ExecuteReader();
        while (reader.Read())
        {
            string? additionalDetailsJson = reader.IsDBNull(12) ? null : reader.GetString(12);
            // Integer columns are cast straight to ConversionResult with no range check, and
            // is_embedded counts as true for any nonzero value.
            slices.Add(new ParentSlice
            {
                Id = reader.GetInt32(0),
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
                AdditionalDetailsJson = additionalDetailsJson,
                FileName = reader.GetString(13),
                CodeUnitCategory = reader.GetString(14),
                GrammarElement = reader.GetString(15),
            });
        }
        return slices;
    }

    private static Dictionary<int, List<CategorizedSummaryRow>> ReadSummaries(SqliteCommand cmd, int minId, int maxId, bool readLineCount)
    {
        cmd.Parameters["$min"].Value = minId;
        cmd.Parameters["$max"].Value = maxId;

        var result = new Dictionary<int, List<CategorizedSummaryRow>>();
        using SqliteDataReader reader = cmd.ExecuteReader();
        while (reader.Read())
        {
            // Rows are grouped through the dictionary by parent id, and a parent with no child
            // rows gets no key.
            int parentId = reader.GetInt32(0);
            if (!result.TryGetValue(parentId, out List<CategorizedSummaryRow>? rows))
            {
                rows = new List<CategorizedSummaryRow>();
                result[parentId] = rows;
            }

            // Column 3 holds occurrences in the chars table and total_line_count in the lines
            // table, so readLineCount must match the command passed in; the field that isn't read
            // stays 0.
            int occurrences = 0;
            int totalLineCount = 0;
            if (readLineCount)
                totalLineCount = reader.GetInt32(3);
            else
                occurrences = reader.GetInt32(3);

            // Column 2 is total_char_count for chars and total_line_chars for lines, and both end
            // up in TotalCharCount.
            rows.Add(new CategorizedSummaryRow
            {
                ConversionResult = (ConversionResult)reader.GetInt32(1),
                TotalCharCount = reader.GetInt32(2),
                Occurrences = occurrences,
                TotalLineCount = totalLineCount,
            });
        }
        return result;
    }

    private static Dictionary<int, List<string>> ReadScopes(SqliteCommand cmd, int minId, int maxId)
    {
        cmd.Parameters["$min"].Value = minId;
        cmd.Parameters["$max"].Value = maxId;

        var result = new Dictionary<int, List<string>>();
        using SqliteDataReader reader = cmd.ExecuteReader();
        while (reader.Read())
        {
            int parentId = reader.GetInt32(0);
            if (!result.TryGetValue(parentId, out List<string>? scopes))
            {
                scopes = new List<string>();
                result[parentId] = scopes;
            }
            scopes.Add(reader.GetString(1));
        }
        return result;
    }

    private static int CountRows<T>(Dictionary<int, List<T>> lookup)
    {
        int count = 0;
        foreach (List<T> rows in lookup.Values)
            count += rows.Count;
        return count;
    }

    /// <summary>
    /// These shared empty lists stand in for parents without child rows, so every row gets a
    /// non-null collection without a new allocation.
    /// </summary>
    private static readonly IReadOnlyList<CategorizedSummaryRow> EmptySummaries = Array.Empty<CategorizedSummaryRow>();
    private static readonly IReadOnlyList<string> EmptyScopes = Array.Empty<string>();

    private static DetailedConversionEntryRow ToRow(
        ParentSlice parent,
        Dictionary<int, List<CategorizedSummaryRow>> charsByEntry,
        Dictionary<int, List<CategorizedSummaryRow>> linesByEntry,
        Dictionary<int, List<string>> scopesByEntry)
    {
        // Lists from the window's lookups are handed to the row directly.
        IReadOnlyList<CategorizedSummaryRow> chars = charsByEntry.TryGetValue(parent.Id, out List<CategorizedSummaryRow>? c) ? c : EmptySummaries;
        IReadOnlyList<CategorizedSummaryRow> lines = linesByEntry.TryGetValue(parent.Id, out List<CategorizedSummaryRow>? l) ? l : EmptySummaries;
        IReadOnlyList<string> scopes = scopesByEntry.TryGetValue(parent.Id, out List<string>? s) ? s : EmptyScopes;

        return new DetailedConversionEntryRow
        {
            Id = parent.Id,
            NodeType = parent.NodeType,
            SelfConversionResult = parent.SelfConversionResult,
            ConversionResult = parent.ConversionResult,
            SelfSizeCharCounts = parent.SelfSizeCharCounts,
            TotalCharCount = parent.TotalCharCount,
            TotalLineCount = parent.TotalLineCount,
            Occurrences = parent.Occurrences,
            IsEmbedded = parent.IsEmbedded,
            ParsingErrors = parent.ParsingErrors,
            Warnings = parent.Warnings,
            ConversionErrors = parent.ConversionErrors,
            AdditionalDetailsJson = parent.AdditionalDetailsJson,
            FileName = parent.FileName,
            CodeUnitCategory = parent.CodeUnitCategory,
            GrammarElement = parent.GrammarElement,
            CategorizedChars = chars,
            CategorizedLines = lines,
            ScopeIds = scopes,
        };
    }

    /// <summary>
    /// Holds one parent row's columns between ReadParents and ToRow, which copies every field into
    /// the public row type and adds the child lists.
    /// </summary>
    private sealed class ParentSlice
    {
        public int Id { get; init; }
        public string NodeType { get; init; } = string.Empty;
        public ConversionResult SelfConversionResult { get; init; }
        public ConversionResult ConversionResult { get; init; }
        public int SelfSizeCharCounts { get; init; }
        public int TotalCharCount { get; init; }
        public int TotalLineCount { get; init; }
        public int Occurrences { get; init; }
        public bool IsEmbedded { get; init; }
        public int ParsingErrors { get; init; }
        public int Warnings { get; init; }
        public int ConversionErrors { get; init; }
        public string? AdditionalDetailsJson { get; init; }
        public string FileName { get; init; } = string.Empty;
        public string CodeUnitCategory { get; init; } = string.Empty;
        public string GrammarElement { get; init; } = string.Empty;
    }
}
