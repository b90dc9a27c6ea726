namespace Snowflake.SnowConvert.Testbed.Spec;

using Snowflake.SnowConvert.Testbed;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Resolves an authored object name — such as <c>dbo.Employees</c> — to the <see cref="TestbedTableState" /> it names.
/// </summary>
/// <remarks>
/// <para>
/// Authored artifacts name tables by their authored two-part form (<c>[dbo].[Employees]</c>), but a table's state and
/// emitted table are keyed by its SQLCE-side <see cref="TestbedTableState.Object" />, which is three-part
/// (<c>defaultdb.dbo.Employees</c>) because every authored table is synthesized into the placeholder catalog. This lookup
/// bridges the two.
/// </para>
/// <para>
/// Resolution is staged and non-fuzzy: exact <see cref="TestbedTableState.Object" /> match first; on a miss, match by
/// the normalized name; on a further miss, match by name suffix. A suffix that names exactly one table resolves; one
/// that names several is reported as ambiguous rather than guessed.
/// </para>
/// <para>
/// This is object resolution, not <c>dbo.x</c>→<c>y</c> rewriting (which is out of scope): it returns the matched table
/// and lets the caller decide how to render it.
/// </para>
/// </remarks>
internal sealed class TableNameResolver
{
    /// <summary>The placeholder catalog synthesized three-part names live under — never a real database.</summary>
    internal const string PlaceholderDatabase = "defaultdb";

    /// <summary>
    /// Keyed case-insensitively, so an exact lookup ignores case; a later table with the same
    /// object name overwrites an earlier one here, though both stay in the other indexes.
    /// </summary>
    private readonly Dictionary<string, TestbedTableState> _byObject = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, List<TestbedTableState>> _byNormalized = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Each table's split name, kept in input order, so suffix and last-part scans return
    /// candidates in the order the tables were given.
    /// </summary>
    private readonly List<(TestbedTableState Table, IReadOnlyList<string> Parts)> _parts = [];

    /// <summary>Initializes a new instance from the run's table states.</summary>
    /// <param name="tables">Every table state in the run, regardless of origin.</param>
    public TableNameResolver(IEnumerable<TestbedTableState> tables)
    {
        foreach (TestbedTableState table in tables)
        {
            // Indexer assignment rather than Add, so a duplicate object name never throws; the
            // last table wins for exact lookups.
            _byObject[table.Object] = table;

            // Index the table under its stripped name as well, so a differently qualified authored name still lands on it.
            var normalized = IdentifierNormalizer.StripQualifiedName(table.Object);
            if (!_byNormalized.TryGetValue(normalized, out var bucket))
            {
                // A bucket collects every table whose stripped name collides; two or more make a
                // stripped-name lookup ambiguous rather than arbitrary.
                _byNormalized[normalized] = bucket = [];
            }

            bucket.Add(table);
            _parts.Add((table, IdentifierNormalizer.SplitQualifiedName(table.Object)));
        }
    }

    /// <summary>
    /// Resolves an authored name to the table it names, if any.
    /// </summary>
    /// <param name="name">A relation name, exactly as authored (e.g. <c>dbo.Employees</c>).</param>
    /// <returns>
    /// The resolution outcome. <see cref="TableNameMatchKind.Bound" /> names exactly one table.
    /// <see cref="TableNameMatchKind.Ambiguous" /> means the normalized name indexes several tables.
    /// <see cref="TableNameMatchKind.AmbiguousSuffix" /> means several tables match the name by suffix.
    /// <see cref="TableNameMatchKind.Unknown" /> means nothing matched.
    /// </returns>
    public TableNameMatch Resolve(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return new TableNameMatch(TableNameMatchKind.Unknown, []);
        }

        // Exact object match comes first so a full three-part name binds even when its stripped
        // form would collide with other tables.
        if (_byObject.TryGetValue(name, out var byObject))
        {
            return new TableNameMatch(TableNameMatchKind.Bound, [byObject]);
        }

        if (_byNormalized.TryGetValue(IdentifierNormalizer.StripQualifiedName(name), out var byLeaf))
        {
            // The bucket itself is returned as the candidates, so the caller sees every colliding
            // table; a bucket of one binds.
            return new TableNameMatch(byLeaf.Count > 1 ? TableNameMatchKind.AmbiguousSuffix : TableNameMatchKind.Bound, byLeaf);
        }

        // Reached only when neither the exact nor the stripped name is indexed.
        var suffixMatches = SuffixMatches(name);
        return suffixMatches.Count switch
        {
            0 => new TableNameMatch(TableNameMatchKind.Unknown, []),
            1 => new TableNameMatch(TableNameMatchKind.Bound, suffixMatches),
            _ => new TableNameMatch(TableNameMatchKind.AmbiguousSuffix, suffixMatches),
        };
    }

    /// <summary>
    /// Resolves a bare object word in a dependent expression.
    /// </summary>
    /// <param name="name">A word the dependent named as an object — a relation or a callable.</param>
    /// <returns>
    /// The resolution outcome, with the same cases as <see cref="Resolve(string)" /> plus
    /// <see cref="TableNameMatchKind.Unknown" /> when no table carries the name at all.
    /// </returns>
    /// <remarks>
    /// Only a single-part name is resolved; it binds to every table whose last name part equals it, case-insensitively.
    /// </remarks>
    public TableNameMatch ResolveUnqualified(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return new TableNameMatch(TableNameMatchKind.Unknown, []);
        }

        var parts = IdentifierNormalizer.SplitQualifiedName(name);
        // Any name that splits into more than one part, or into a single empty part, is not a bare
        // word and yields Unknown.
        if (parts is not [var leaf] || string.IsNullOrEmpty(leaf))
        {
            return new TableNameMatch(TableNameMatchKind.Unknown, []);
        }

        // The word is a table's full object name.
        if (_byObject.TryGetValue(name, out var byObject))
        {
            return new TableNameMatch(TableNameMatchKind.Bound, [byObject]);
        }

        // Otherwise bind to every table whose last name part is the word.
        var unqualified = _parts
            .Where(t => string.Equals(t.Parts[^1], leaf, StringComparison.OrdinalIgnoreCase))
            .Select(t => t.Table)
            .ToList();
        // Several tables sharing the last part, such as dbo.Orders and sales.Orders for "Orders",
        // report AmbiguousSuffix instead of picking one.
        return unqualified.Count switch
        {
            0 => new TableNameMatch(TableNameMatchKind.Unknown, []),
            1 => new TableNameMatch(TableNameMatchKind.Bound, unqualified),
            _ => new TableNameMatch(TableNameMatchKind.AmbiguousSuffix, unqualified),
        };
    }

    /// <summary>
    /// Tables whose trailing name parts are exactly the authored name's, or whose placeholder-catalog three-part name
    /// agrees with a three-part authored name on schema and table.
    /// </summary>
    private List<TestbedTableState> SuffixMatches(string name)
    {
        var authored = IdentifierNormalizer.SplitQualifiedName(name);
        // An empty part, as from a stray dot, would let the comparison match unintended tables, so
        // such a name matches nothing.
        if (authored.Any(string.IsNullOrEmpty))
        {
            return [];
        }

        return _parts
            .Where(t => Extends(t.Parts, authored) || MatchesExcludedCatalogName(t.Parts, authored))
            .Select(t => t.Table)
            .ToList();
    }

    /// <summary>Whether both names are three-part, the table's catalog is the placeholder, and schema and table agree.</summary>
    internal static bool MatchesExcludedCatalogName(IReadOnlyList<string> parts, IReadOnlyList<string> name) =>
        parts.Count == 3 && name.Count == 3 &&
        string.Equals(parts[0], PlaceholderDatabase, StringComparison.OrdinalIgnoreCase) &&
        SuffixMatches(parts, name, count: 2);

    /// <summary>Whether the authored name has strictly fewer parts than the table's and agrees on its tail.</summary>
    internal static bool Extends(IReadOnlyList<string> parts, IReadOnlyList<string> tail) =>
        tail.Count < parts.Count && SuffixMatches(parts, tail, tail.Count);

    /// <summary>Whether the last <paramref name="count" /> parts of both lists agree, case-insensitively.</summary>
    internal static bool SuffixMatches(IReadOnlyList<string> parts, IReadOnlyList<string> name, int count)
    {
        // Indexes from the end: i = 1 compares the last parts, i = 2 the second to last. Callers
        // keep count within both lists' lengths.
        for (var i = 1; i <= count; i++)
        {
            if (!string.Equals(parts[^i], name[^i], StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        return true;
    }
}
