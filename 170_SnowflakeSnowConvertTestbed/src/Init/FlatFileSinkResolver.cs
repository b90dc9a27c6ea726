using System.Globalization;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Gives a flat-file layout back to the columns that will wear it.
/// </summary>
/// <remarks>
/// <para>
/// A layout is declared three steps away from the table it shapes: a client declares the layout, a
/// package runs it, and a table takes its width and type from where the package writes. Generation
/// therefore builds the layouts before the packages run, the packages report what they wrote, and
/// this pass joins the two and rebuilds a layout only when the join changes something.
/// </para>
/// <para>
/// Three things move, and none of them is declared: a column's width collapses to the narrowest
/// width any of its sinks implies; a column any of whose sinks requires a value is not nullable; and
/// a column whose sinks all demand one type — and whose layout field can print it — is drawn with
/// that type instead of as <c>VARCHAR</c>.
/// </para>
/// <para>
/// A table with no flat-file layout is left alone.
/// </para>
/// </remarks>
internal sealed class FlatFileSinkResolver
{
    /// <summary>A column is set to the file's width because that is what lands in it.</summary>
    internal const string ClipPhrase = "clipped to its destination";

    /// <summary>
    /// A column no sink resolves keeps its declared width, so nothing is clipped on the strength of
    /// a destination that was never written.
    /// </summary>
    internal const string UnresolvedPhrase = "sink did not resolve";

    /// <summary>
    /// How many trailing name segments identify which table a sink targets.
    /// </summary>
    /// <remarks>
    /// <c>schema.table</c> is the longest reference a sink can carry — a sink never crosses a
    /// database — and the smaller numbers are kept as a fallback, because a source can be filed flat
    /// and reference its destination qualified by the database.
    /// </remarks>
    private const int ComparedSegments = 2;

    private readonly FlatFileSinkTypeAdopter _typeAdopter = new();

    /// <summary>
    /// Rebuilds the flat-file layouts so each column is as wide as what is written into it, is not
    /// nullable when any sink requires a value, and takes the value type its destinations agree on.
    /// </summary>
    internal IReadOnlyList<TestbedTableState> Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<CodeUnit> codeUnits,
        IReadOnlyDictionary<string, EtlUnitReferences> unitReferences,
        ICollection<string> diagnostics)
    {
        // When no layout column has any sink there is nothing to join, so the input list comes
        // back as is and no lookup tables are built.
        if (!tables.Any(static table => table.FlatFile?.Columns.Any(static column =>
                column.Sinks().Any()) == true))
        {
            return tables;
        }

        // package artifacts path → codeUnitId, and codeUnitId → table
        var unitIdByArtifactsPath = UnitIdsByArtifactsPath(codeUnits);
        var tablesById = new Dictionary<string, TestbedTableState>(StringComparer.Ordinal);
        foreach (var table in tables)
        {
            string? id = table.CodeUnitId;
            if (id is { Length: > 0 })
            {
                // TryAdd keeps the first table listed under a duplicate id and drops later ones
                // rather than throwing.
                tablesById.TryAdd(id, table);
            }
        }

        bool changed = false;
        var resolved = new List<TestbedTableState>(tables.Count);
        foreach (var table in tables)
        {
            var layout = table.FlatFile;
            var next = layout is null ? table : Clamp(table, layout,
                    WrittenTables(table, unitIdByArtifactsPath, unitReferences, tablesById),
                    diagnostics);
            changed |= !ReferenceEquals(next, table);
            resolved.Add(next);
        }

        // The original list is returned when no table changed, so callers can tell by reference
        // that nothing was rebuilt.
        return changed ? resolved : tables;
    }

    /// <summary>
    /// The output tables of the packages that maintain <paramref name="table"/> — the tables a
    /// sector fills it from.
    /// </summary>
    /// <remarks>
    /// Ordered by table id, so the result does not shift from run to run.
    /// </remarks>
    private static IReadOnlyList<TestbedTableState> WrittenTables(
        TestbedTableState table,
        IReadOnlyDictionary<string, string> unitIdByArtifactsPath,
        IReadOnlyDictionary<string, EtlUnitReferences> unitReferences,
        IReadOnlyDictionary<string, TestbedTableState> tablesById)
    {
        // Owner paths are normalized the same way as the keys built in UnitIdsByArtifactsPath;
        // otherwise lookups would miss on formatting alone.
        return
        [
            ..(table.EtlOwnerArtifactsPaths ?? [])
                .Select(TestbedTableState.NormalizeOwnerArtifactsPath)
                .Select(path => unitIdByArtifactsPath.GetValueOrDefault(path))
                .OfType<string>()
                .SelectMany(unitId => unitReferences.TryGetValue(unitId, out var references)
                    ? references.Written
                    : [])
                .Distinct(StringComparer.Ordinal)
                .Order(StringComparer.Ordinal)
                .Select(tableId => tablesById.GetValueOrDefault(tableId))
                .OfType<TestbedTableState>()
        ];
    }

    /// <summary>
    /// Clamps the columns of <paramref name="table"/>'s layout to what the packages writing the
    /// table put in them — to the narrowest width any column's sinks imply, and to NOT NULL when
    /// any of a column's sinks requires a value — and gives a column its destinations agree on that
    /// column's value type, while keeping the contract's table-column order.
    /// </summary>
    private TestbedTableState Clamp(
        TestbedTableState table,
        FlatFileLayoutState layout,
        IReadOnlyList<TestbedTableState> written,
        ICollection<string> diagnostics)
    {
        // the layout's columns, clipped where a sink allows
        var clamped = new List<FlatFileColumnState>(layout.Columns.Count);
        // <table-column-key>
        var notNull = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // <table-column-key, new-ColumnState>
        var retypes = new Dictionary<string, (ColumnState Column, int? FileWidth)>(StringComparer.OrdinalIgnoreCase);
        // <table-column-key, table-column-precision> for every string-typed table column
        var widths = TextColumnWidths(table);

        bool changed = false;
        foreach (var column in layout.Columns)
        {
            var sinks = ResolveSinks(table, column, written, diagnostics);
            var (narrowestString, typed, anyNotNull) = sinks;
            var next = Clip(table, column, narrowestString, diagnostics);
            if (anyNotNull)
            {
                notNull.Add(column.TableColumn);
            }

            // The column's string precision still controls how long it prints where a value is
            // drawn as text; the file's width is what it holds, regardless.
            int? fileWidth = Narrowest(next.EffectiveWidth,
                widths.GetValueOrDefault(column.TableColumn));
            // Only string-typed table columns are retyped; a column the table already gives
            // another type keeps it.
            if (widths.ContainsKey(column.TableColumn))
            {
                if (Retype($"Flat file '{table.Object}' column '{column.Name}'",
                        fileWidth,typed, diagnostics) is { } retyped)
                {
                    retypes.TryAdd(column.TableColumn, (retyped, fileWidth));
                }
            }

            changed |= !ReferenceEquals(next, column);
            clamped.Add(next);
        }

        // With no clip, no NOT NULL and no retype, the original instance comes back, so the
        // caller's ReferenceEquals check sees no change.
        if (!changed && notNull.Count == 0 && retypes.Count == 0)
        {
            return table;
        }

        var resolvedLayout = layout with { Columns = clamped };
        return table with
        {
            FlatFile = resolvedLayout,
            Columns = resolvedLayout.ClampTableColumns(table.Columns)
                .Select(column => notNull.Contains(column.Name) && column.Nullable
                    ? column with
                    {
                        Nullable = false,
                        NullFraction = SpecDefaults.InitialNullFraction(false, column.HasDefault)
                    }
                    : column)
                .Select(column =>
                {
                    if (retypes.TryGetValue(column.Name, out var retype))
                    {
                        // The adopter may still decline, and then the column keeps the form the
                        // earlier steps gave it.
                        return _typeAdopter.Adopt(column, retype.Column, retype.FileWidth) ?? column;
                    }

                    return column;
                })
                .ToList()
        };
    }

    /// <summary>
    /// The resolved sinks of one layout column.
    /// </summary>
    /// <remarks>
    /// A sink that names no single table the package writes is left out, and the diagnostic names it.
    /// </remarks>
    private ColumnSinks ResolveSinks(
        TestbedTableState table,
        FlatFileColumnState column,
        IReadOnlyList<TestbedTableState> written,
        ICollection<string> diagnostics)
    {
        (ResolvedSink Sink, int Width)? narrowestString = null;
        var typed = new List<FlatFileSinkTypeAdopter.TypedSink>();
        bool anyNotNull = false;
        foreach (var sink in column.Sinks())
        {
            if (ResolveSink(sink.Table, sink.Column, written) is not { } resolved)
            {
                // An unresolved sink is skipped but still logged, and it never narrows, retypes or
                // tightens the column.
                diagnostics.Add($"Flat file '{table.Object}' column '{column.Name}': its {UnresolvedPhrase} — " +
                                $"'{sink.Table}.{sink.Column}' matched no single table its package writes, so the column keeps " +
                                "the width the package declares.");
                continue;
            }

            // Only string sinks with a declared precision take part in the width; ties keep the
            // first sink seen, so the diagnostic names a stable destination.
            if (resolved.Column is { IsString: true, Precision: { } precision } &&
                (narrowestString is not { } current || precision < current.Width))
            {
                narrowestString = (resolved, precision);
            }

            if (_typeAdopter.HoldsTypedValues(resolved.Column))
            {
                typed.Add(new FlatFileSinkTypeAdopter.TypedSink(
                    resolved.Table.Object + '.' + resolved.Column.Name, resolved.Column));
            }

            // One destination that requires a value is enough to make the layout column NOT NULL.
            anyNotNull |= !resolved.Column.Nullable;
        }

        return new ColumnSinks(narrowestString, typed, anyNotNull);
    }

    /// <summary>
    /// Sets a column to the width its narrowest destination allows, unless it is already no wider.
    /// </summary>
    private static FlatFileColumnState Clip(
        TestbedTableState table,
        FlatFileColumnState column,
        (ResolvedSink Sink, int Width)? narrowest,
        ICollection<string> diagnostics)
    {
        // An unbounded layout column (null width) is always clipped when a sink has a precision; a
        // bounded one is only clipped downward, so a wider destination never widens the file.
        if (narrowest is not { } proven || column.EffectiveWidth is { } current && current <= proven.Width)
        {
            return column;
        }

        string before = column.EffectiveWidth?.ToString(CultureInfo.InvariantCulture) ?? "unbounded";

        diagnostics.Add($"Flat file '{table.Object}' column '{column.Name}' is {ClipPhrase} " +
                        $"'{proven.Sink.Table.Object}.{proven.Sink.Column.Name}': {before} → {proven.Width} characters.");
        return column with { EffectiveWidth = proven.Width };
    }

    /// <summary>
    /// The string precision of every text column <paramref name="table"/> declares, keyed by its name.
    /// </summary>
    /// <remarks>
    /// This is what lets the clamp tell a column the DDL prints at a declared width from one it drew
    /// an unbounded <c>VARCHAR</c> for: only the precision the contract actually declared is worth
    /// tightening, so a string that never had one is left to the inference that gave it none.
    /// </remarks>
    private static Dictionary<string, int?> TextColumnWidths(TestbedTableState table)
    {
        var widths = new Dictionary<string, int?>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in table.Columns.Where(static c => c.IsString))
        {
            // TryAdd keeps the first of two columns whose names differ only in case, matching the
            // case-insensitive lookups in Clamp.
            widths.TryAdd(column.Name, column.Precision);
        }

        return widths;
    }

    /// <summary>
    /// The narrower of two candidate widths, ignoring an unbounded one.
    /// </summary>
    private static int? Narrowest(int? first, int? second)
    {
        // Null, zero and negative widths drop out, and Min over nothing is null; so Narrowest(40,
        // null) is 40, Narrowest(40, 25) is 25, and Narrowest(null, 0) is null.
        return new[] { first, second }
            .Where(width => width is > 0)
            .Min();
    }

    /// <summary>
    /// The column rebuilt as the value type its destinations agree on, or null when
    /// there is nothing sound to adopt and the column keeps the type its table gave it.
    /// </summary>
    /// <remarks>
    /// When the sinks disagree, or agree on a type that would not print at the file's width, the
    /// column is drawn as text and the diagnostic says why; otherwise it takes the agreed type.
    /// </remarks>
    private ColumnState? Retype(string subject, int? fileWidth, IReadOnlyList<FlatFileSinkTypeAdopter.TypedSink> typed, ICollection<string> diagnostics)
    {
        if (_typeAdopter.AgreedSink(typed) is not { } agreed)
        {
            // With no typed sinks there is nothing to report; the diagnostic only appears when
            // typed sinks are present but no single type is agreed.
            if (typed.Count > 0)
            {
                diagnostics.Add(
                    subject + ": its destinations disagree on its type (" +
                    string.Join(", ", typed.Select(static t => $"'{t.Name}' is {t.Column.Type}")) +
                    "), so it is drawn as text.");
            }

            return null;
        }

        // The agreed type is adopted only if a value of it fits in the file's width, so the
        // narrowed width can still force a column back to text.
        if (!_typeAdopter.Prints(agreed.Column, fileWidth))
        {
            diagnostics.Add($"{subject} is too narrow to print its destination's type " +
                            $"('{agreed.Name}' is {agreed.Column.Type}), so it is drawn as text.");
            return null;
        }

        diagnostics.Add($"{subject} takes its destination's type " +
                        $"'{agreed.Name}': it is drawn as {agreed.Column.Type} rather than as text.");
        return agreed.Column;
    }

    /// <summary>
    /// The written table a sink refers to, and the column it resolved to.
    /// </summary>
    /// <remarks>
    /// Only the trailing name segments are compared, because a sink may name its table with or
    /// without a schema; the match must be a single table. The column comes back as the table
    /// declares it, matched without regard to quoting or case.
    /// </remarks>
    private static ResolvedSink? ResolveSink(
        string sinkTable,
        string sinkColumn,
        IReadOnlyList<TestbedTableState> written)
    {
        var sinkParts = IdentifierNormalizer.SplitQualifiedName(sinkTable);

        // Tables that match this sink's unique name
        var matched = written
            .Where(t => TrailingSegmentsMatch(sinkParts, SourceIdentityParts(t)))
            .ToList();
        // Zero matches, or several tables sharing the trailing segments (say "a.orders" and
        // "b.orders" against a bare "orders"), both count as unresolved rather than picking one.
        if (matched.Count != 1)
        {
            return default;
        }

        // declared column of existing table
        string bareSinkColumn = IdentifierNormalizer.StripPart(sinkColumn);
        var column = matched[0].Columns.FirstOrDefault(c =>
            string.Equals(IdentifierNormalizer.StripPart(c.Name), bareSinkColumn, StringComparison.OrdinalIgnoreCase));
        // A table that matches but has no such column is also unresolved, so the caller reports it
        // and keeps the declared width.
        return column is null ? null : new ResolvedSink(matched[0], column);
    }

    /// <summary>
    /// The name a sink resolves <paramref name="table"/> by: the source schema and name the
    /// package's SQL writes, or the table's object name when it has no
    /// <see cref="TestbedTableState.SourceName"/>.
    /// </summary>
    private static IReadOnlyList<string> SourceIdentityParts(TestbedTableState table)
    {
        // The source name is preferred over the object name, since sinks name tables as the
        // package's SQL writes them.
        string? sourceName = IdentifierNormalizer.StripPartOrNull(table.SourceName);
        if (sourceName is null)
        {
            return IdentifierNormalizer.SplitQualifiedName(table.Object);
        }

        string? sourceSchema = IdentifierNormalizer.StripPartOrNull(table.SourceSchema);
        // A missing schema gives a one-segment identity, which TrailingSegmentsMatch then compares
        // on the name alone.
        return sourceSchema is null ? [sourceName] : [sourceSchema, sourceName];
    }

    /// <summary>
    /// Whether the two identities agree on their trailing name segments — the last one and, where
    /// both have it, the one before. A database qualifier is never part of the comparison.
    /// </summary>
    private static bool TrailingSegmentsMatch(IReadOnlyList<string> left, IReadOnlyList<string> right)
    {
        // Compares at most the last two segments, and no more than the shorter side has, so a flat
        // "orders" matches "sales.orders", while "db.sales.orders" against "sales.orders" compares
        // only "orders" and "sales".
        int compared = Math.Min(ComparedSegments, Math.Min(left.Count, right.Count));
        for (int offset = 1; offset <= compared; offset++)
        {
            if (!string.Equals(left[^offset], right[^offset], StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        // Two empty identities compare nothing; returning false here stops an empty name from
        // matching every table.
        return compared > 0;
    }

    /// <summary>
    /// Package artifacts path → code unit id, to find the package that owns a table's artifacts path.
    /// </summary>
    private static Dictionary<string, string> UnitIdsByArtifactsPath(IReadOnlyList<CodeUnit> codeUnits)
    {
        var unitIdsByArtifactsPath = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var unit in codeUnits)
        {
            string? id = unit.Id;
            // Units without an id cannot be the target of a reference lookup, so their paths are
            // never indexed.
            if (id is not { Length: > 0 })
            {
                continue;
            }

            string? artifactsPath = unit.Files?.Artifacts?.Path;
            if (artifactsPath is { Length: > 0 })
            {
                // When two units share a normalized path, the first listed unit owns it.
                unitIdsByArtifactsPath.TryAdd(
                    TestbedTableState.NormalizeOwnerArtifactsPath(artifactsPath), id);
            }
        }

        return unitIdsByArtifactsPath;
    }

    /// <summary>
    /// A written sink: the table it resolved to and the column within it.
    /// </summary>
    private readonly record struct ResolvedSink(TestbedTableState Table, ColumnState Column);

    /// <summary>
    /// One layout column's sinks, resolved against the tables its package writes.
    /// </summary>
    private sealed record ColumnSinks(
        (ResolvedSink Sink, int Width)? NarrowestString,
        IReadOnlyList<FlatFileSinkTypeAdopter.TypedSink> Typed,
        bool AnyNotNull);
}
