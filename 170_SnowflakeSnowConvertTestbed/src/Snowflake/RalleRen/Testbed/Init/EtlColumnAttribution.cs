using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Where the consumed outputs of a script are declared, indexed once for the
/// paths that ask it again and again.
/// </summary>
/// <remarks>
/// <para>
/// Attribution asks two questions of the same tables for every output it
/// marks: which tables declare a column by this name, and which are named by
/// this qualified name. Both are indexed here keyed by the comparison the
/// lookups would have used, so a miss costs a dictionary probe instead of a
/// scan of every column in every table, hashed fresh each time.
/// </para>
/// <para>
/// The column index carries no declaration order. Each declaring table
/// appears once under its name, however many outputs resolve to it, and a
/// consumer that needs more than the names keeps scanning them per output.
/// </para>
/// </remarks>
internal sealed class EtlColumnAttribution
{
    /// <summary>
    /// Read-only views of lists built once in the constructor; callers get the same instance on
    /// every lookup.
    /// </summary>
    private readonly Dictionary<string, IReadOnlyList<int>> _declaringByColumn;
    /// <summary>
    /// One set per table, in table order, holding the declared column names under the
    /// delimiter-insensitive comparer.
    /// </summary>
    private readonly HashSet<string>[] _columnsByTable;

    /// <summary>
    /// Tables bucketed by the last segment of their qualified name, case-insensitively, so a lookup
    /// only checks candidates that could end the same way.
    /// </summary>
    private readonly Dictionary<string, List<(int Index, IReadOnlyList<string> Parts)>>
        _tablesByLastSegment = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Caches TablesDeclaring results per table name and stripped column; the key is the table text
    /// as given, so spellings differing only in delimiters are cached apart.
    /// </summary>
    private readonly Dictionary<(string Table, string Column), IReadOnlyList<int>>
        _declaringNamed = new();

    // The declared names, compared the way the source folds unquoted
    // identifiers and the way a derived script writes them. A column declared
    // as `col` and read back as `[col]` is one column.
    internal static readonly IEqualityComparer<string> ColumnNames = new DelimiterInsensitiveComparer();

    internal EtlColumnAttribution(IReadOnlyList<TestbedTableState> tables)
    {
        Tables = tables;

        var declaringByColumn = new Dictionary<string, List<int>>(ColumnNames);
        _columnsByTable = new HashSet<string>[tables.Count];

        for (var index = 0; index < tables.Count; index++)
        {
            // The set collapses names that differ only in case or delimiters, so a table is
            // indexed once under such a name and never twice under one key.
            _columnsByTable[index] = new HashSet<string>(
                tables[index].Columns.Select(column => column.Name),
                ColumnNames
            );

            foreach (var column in _columnsByTable[index])
            {
                IndexUnder(declaringByColumn, column, index);
            }

            // The last segment is the bucket key; the full parts stay with it for the suffix test
            // in TablesNamed.
            var parts = IdentifierNormalizer.SplitQualifiedName(tables[index].Object);
            IndexUnder(
                _tablesByLastSegment,
                parts[^1],
                (index, parts)
            );
        }

        // Rebuilt with the same comparer so lookups by a bracketed or differently cased name still
        // hit.
        _declaringByColumn = declaringByColumn.ToDictionary(
            entry => entry.Key,
            entry => (IReadOnlyList<int>)entry.Value.AsReadOnly(),
            ColumnNames
        );
    }

    internal IReadOnlyList<TestbedTableState> Tables { get; }

    /// <summary>
    /// Every table that declares a column by the given name, bare or
    /// schema qualified, in table order.
    /// </summary>
    internal IReadOnlyList<int> DeclaringTableIndexes(string column) =>
        _declaringByColumn.TryGetValue(column, out var indexes)
            ? indexes
            : Array.Empty<int>();

    /// <summary>
    /// The tables a name identifies: the ones whose schema-qualified name ends
    /// with exactly these segments. A bare name identifies only an unqualified
    /// table, so two synthesized tables sharing a name in different schemas are
    /// distinguishable instead of colliding. Names arriving from different
    /// layers can differ in delimiter syntax and joined names carry a
    /// different path depth, so the comparison works on the split segments
    /// and goes through the shared normalizer instead of raw string matching.
    /// </summary>
    internal IReadOnlyList<int> TablesNamed(string qualifiedName)
    {
        // Split the same way as the indexed names, so both sides are compared segment by segment.
        var nameParts = IdentifierNormalizer.SplitQualifiedName(qualifiedName);

        if (
            !_tablesByLastSegment.TryGetValue(
                nameParts[^1],
                out var candidates
            )
        )
        {
            return Array.Empty<int>();
        }

        // A bucket hit only shares the last segment; each candidate must still end with every
        // requested segment, so 'b.t' does not match 'a.t'.
        return
        [
            .. candidates
                .Where(table => IdentifierNormalizer.EndsWithSegments(table.Parts, nameParts))
                .Select(table => table.Index),
        ];
    }

    /// <summary>
    /// The tables a consumed output can resolve to, in table order, cached per name.
    /// </summary>
    /// <remarks>
    /// The qualifier is looked up, never guessed: a name with no table under it
    /// declares nothing, so no column is marked rather than the same-named one
    /// being marked under some other table. A name that touches none of the
    /// tables is attributed to none of them.
    /// </remarks>
    internal IReadOnlyList<int> TablesDeclaring(string table, string column)
    {
        // An empty column name declares nothing.
        if (column.Length == 0)
        {
            return Array.Empty<int>();
        }

        // With no qualifier every table declaring the column counts, which may be more than one.
        if (string.IsNullOrEmpty(table))
        {
            return DeclaringTableIndexes(column);
        }

        var strippedColumn = IdentifierNormalizer.StripPart(column);

        if (
            !_declaringNamed.TryGetValue(
                (table, strippedColumn),
                out var indexes
            )
        )
        {
            // Contains goes through the set's delimiter-insensitive comparer, so a bracketed
            // column still matches the bare declaration.
            indexes = TablesNamed(table)
                .Where(index => _columnsByTable[index].Contains(column))
                .ToList()
                .AsReadOnly();

            // An empty result is cached too, so a repeated miss also costs one probe.
            _declaringNamed[(table, strippedColumn)] = indexes;
        }

        return indexes;
    }

    /// <summary>
    /// The declared column as the table carries it, by delimiter- and case-insensitive name.
    /// </summary>
    internal ColumnState? DeclaredColumn(int tableIndex, string column) =>
        Tables[tableIndex].Columns.FirstOrDefault(c => ColumnNames.Equals(c.Name, column));

    /// <summary>
    /// The attributed column as the table carries it. Attribution only uses
    /// tables that declare the name, so a missing column here is a broken
    /// invariant rather than a bad input.
    /// </summary>
    internal ColumnState AttributedColumn(int tableIndex, string column) =>
        DeclaredColumn(tableIndex, column)
        ?? throw new InvalidOperationException(
            $"Table '{Tables[tableIndex].Object}' was attributed column '{column}' but does not declare it."
        );

    private static void IndexUnder<T>(
        Dictionary<string, List<T>> index,
        string key,
        T value
    )
    {
        // Creates the bucket on first use; values append in call order, which keeps table order.
        if (!index.TryGetValue(key, out var bucket))
        {
            bucket = new List<T>();
            index[key] = bucket;
        }

        bucket.Add(value);
    }

    /// <summary>
    /// Compares names by their bare form, folding case the way the source folds
    /// unquoted identifiers and ignoring delimiter syntax a derived script adds
    /// when it writes a column back out.
    /// </summary>
    private sealed class DelimiterInsensitiveComparer : IEqualityComparer<string>
    {
        public bool Equals(string? x, string? y)
        {
            // Two nulls are equal and a null never equals a name.
            if (x is null || y is null)
            {
                return x is null && y is null;
            }

            return string.Equals(
                IdentifierNormalizer.StripPart(x),
                IdentifierNormalizer.StripPart(y),
                StringComparison.OrdinalIgnoreCase
            );
        }

        /// <summary>
        /// Hashes the stripped name case-insensitively, matching Equals so equal names land in the
        /// same bucket.
        /// </summary>
        public int GetHashCode(string obj) =>
            StringComparer.OrdinalIgnoreCase.GetHashCode(IdentifierNormalizer.StripPart(obj));
    }
}
