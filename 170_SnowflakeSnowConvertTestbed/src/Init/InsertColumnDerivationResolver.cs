using System.Collections.Immutable;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Recovers the rules that loads state for their columns. An INSERT that fills a column from another column of the
/// same table gives that column a derivation.
///
/// Where a table is loaded, a derivation is adopted when its loaders agree on it. Where no procedure loads a table,
/// a copy that loaders make between two columns is carried onto it, provided the table has columns of the same names
/// and type families. Disagreements, and derivations that cannot be evaluated row by row, are reported as diagnostics
/// and the column keeps its draw.
/// </summary>
internal sealed class InsertColumnDerivationResolver
{
    /// <summary>
    /// This reason stands in wherever a derivation has no expression and no reason of its own.
    /// </summary>
    private const string NoExpression = "no expression was mined";

    internal IReadOnlyList<TestbedTableState> Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        ICollection<string> diagnostics)
    {
        var attribution = new EtlColumnAttribution(tables);

        IReadOnlyList<MinedDerivation> mined = Collect(tables, procedures, attribution);

        var derived = new Dictionary<(int Table, int Column), ColumnDerivationState>();

        // WithDerivations still runs when nothing was mined, so earlier non-proposed derivations
        // are cleared even then.
        if (mined.Count > 0)
        {
            ApplyToLoadedTables(mined, tables, derived, diagnostics);
            CarryToTablesWithoutALoader(mined, tables, LoadedTables(procedures, attribution), derived, diagnostics);
        }

        return WithDerivations(tables, derived);
    }

    /// <summary>
    /// Every mined derivation, tagged with the index of the table it fills. Procedures are taken in ordinal order of
    /// their names, and each procedure's INSERT targets in ordinal order of the tables they name.
    /// </summary>
    private static IReadOnlyList<MinedDerivation> Collect(IReadOnlyList<TestbedTableState> tables, IReadOnlyList<TestbedConstraintSourceState> procedures, EtlColumnAttribution attribution)
    {
        var mined = new List<MinedDerivation>();
        // Ordinal ordering keeps the output repeatable. Distinct keeps the first derivation of
        // each kind, so MinedIn names the loader whose procedure name sorts first.
        foreach ((string loader, InsertTargetState target) in procedures
                     .OrderBy(procedure => procedure.Object, StringComparer.Ordinal)
                     .SelectMany(procedure => (procedure.InsertTargets ?? Array.Empty<InsertTargetState>())
                         .OrderBy(target => target.TargetTable, StringComparer.Ordinal)
                         .Select(target => (procedure.Object, target))))
        {
            mined.AddRange(Mined(tables, attribution, loader, target));
        }

        return mined;
    }

    /// <summary>
    /// The derivations one INSERT mines, for the single table its target names.
    /// <para>
    /// There are none when the target names no table or several tables. A derivation is also skipped when either of
    /// its columns is missing from that table, or when it fills a column from that same column.
    /// </para>
    /// </summary>
    private static IEnumerable<MinedDerivation> Mined(IReadOnlyList<TestbedTableState> tables, EtlColumnAttribution attribution, string loader, InsertTargetState target)
    {
        if (target.Derivations is not { Count: > 0 } derivations)
        {
            yield break;
        }

        IReadOnlyList<int> named = attribution.TablesNamed(target.TargetTable);
        // A name that matches no table or several tables cannot be tied to one table, so its
        // derivations are dropped.
        if (named is not { Count: 1 })
        {
            yield break;
        }

        int table = named[0];

        foreach (InsertTargetDerivationState derivation in derivations)
        {
            (InsertTargetDerivationState Derivation, int Column, int FromColumn) found = (
                derivation,
                IndexOf(tables[table], derivation.TargetColumn),
                IndexOf(tables[table], derivation.FromColumn));
            // Filling a column from itself is not a derivation between two columns, so it is
            // skipped.
            if (found.Column < 0 || found.FromColumn < 0 || found.Column == found.FromColumn)
            {
                continue;
            }

            yield return new MinedDerivation(loader, table, found.Column, found.FromColumn, found.Derivation.Expression, Unevaluable(found.Derivation));
        }
    }

    /// <summary>
    /// <see cref="InsertTargetDerivationState.Unevaluable"/>. When that is absent and the derivation has no
    /// expression, the reason given is that no expression was mined.
    /// </summary>
    private static string? Unevaluable(InsertTargetDerivationState derivation) =>
        derivation.Unevaluable ?? (derivation.Expression is null ? NoExpression : null);

    /// <summary>
    /// The indices of the tables that some procedure's INSERT targets name.
    /// </summary>
    private static HashSet<int> LoadedTables(IReadOnlyList<TestbedConstraintSourceState> procedures, EtlColumnAttribution attribution)
    {
        var loaded = new HashSet<int>();
        // Every table a target names counts as loaded, even when the target mines nothing or its
        // name matches several tables. Such tables therefore never receive a carried copy.
        foreach (int table in procedures.SelectMany(procedure => procedure.InsertTargets ?? Array.Empty<InsertTargetState>())
                     .SelectMany(target => attribution.TablesNamed(target.TargetTable)))
        {
            loaded.Add(table);
        }

        return loaded;
    }

    /// <summary>
    /// Where a table is loaded, a derivation is adopted only when its loaders agree on it. A disagreement stays a
    /// diagnostic. A derivation that cannot be evaluated row by row also stays a diagnostic, with the reason.
    /// </summary>
    private static void ApplyToLoadedTables(IReadOnlyList<MinedDerivation> mined, IReadOnlyList<TestbedTableState> tables, Dictionary<(int Table, int Column), ColumnDerivationState> derived, ICollection<string> diagnostics)
    {
        foreach (IGrouping<(int Table, int Column), MinedDerivation> group in mined.GroupBy(d => (d.Table, d.Column)))
        {
            ApplyToLoadedColumn(tables, group.Key, Distinct(group), derived, diagnostics);
        }
    }

    private static void ApplyToLoadedColumn(IReadOnlyList<TestbedTableState> tables, (int Table, int Column) target, List<MinedDerivation> distinct, Dictionary<(int Table, int Column), ColumnDerivationState> derived, ICollection<string> diagnostics)
    {
        TestbedTableState table = tables[target.Table];
        string column = table.Columns[target.Column].Name;
        // Several distinct kinds for one column means the loaders disagree. The conflict message
        // names the source column of the first kind only.
        if (distinct.Count > 1)
        {
            diagnostics.Add(Conflict(table.Object, column, table.Columns[distinct[0].FromColumn].Name, distinct));
        }
        else if (distinct[0] is { Unevaluable: null, Expression: { } expression } derivation)
        {
            derived[target] = new ColumnDerivationState
            {
                FromColumn = table.Columns[derivation.FromColumn].Name,
                Expression = expression,
                MinedIn = derivation.Loader,
                Source = "loader",
            };
        }
        else
        {
            diagnostics.Add($"{table.Object}.{column}: {distinct[0].Loader} computes it from {table.Columns[distinct[0].FromColumn].Name}, " +
                            $"but not row by row ({distinct[0].Unevaluable ?? NoExpression}), so it keeps its draw.");
        }
    }

    /// <summary>
    /// Handles tables that no procedure loads. A copy that loaders make between two columns is carried onto every such
    /// table that has columns of the same names and type families.
    /// </summary>
    private static void CarryToTablesWithoutALoader(IReadOnlyList<MinedDerivation> mined, IReadOnlyList<TestbedTableState> tables, HashSet<int> loaded, Dictionary<(int Table, int Column), ColumnDerivationState> derived, ICollection<string> diagnostics)
    {
        foreach (((int Table, int Column) target, List<CarryCandidate> found) in CarryCandidates(mined, tables, loaded))
        {
            CarryToColumn(tables, target, found, derived, diagnostics);
        }
    }

    /// <summary>
    /// The carry candidates for each receiving column, ordered by table and column. Copies between the same pair of
    /// column names are grouped, and equivalent ones within a group collapse to one.
    /// </summary>
    private static SortedDictionary<(int Table, int Column), List<CarryCandidate>> CarryCandidates(IReadOnlyList<MinedDerivation> mined, IReadOnlyList<TestbedTableState> tables, HashSet<int> loaded)
    {
        // The map is sorted by table index, then column index, so diagnostics come out in a stable
        // order.
        var pairs = new SortedDictionary<(int Table, int Column), List<CarryCandidate>>();

        // Copies are pooled by the normalized names of their two columns, across every loaded
        // table. Copies of a pair that one table makes differently from another then show up as a
        // conflict for each receiver.
        foreach ((int, int, CarryCandidate) receiver in mined
                     .GroupBy(d => NamePair(tables, d))
                     .SelectMany(pair => Receivers(tables, loaded, Distinct(pair))))
        {
            if (!pairs.TryGetValue((receiver.Item1, receiver.Item2), out List<CarryCandidate>? bag))
            {
                bag = new List<CarryCandidate>();
                pairs[(receiver.Item1, receiver.Item2)] = bag;
            }

            bag.Add(receiver.Item3);
        }

        return pairs;
    }

    private static (string, string) NamePair(IReadOnlyList<TestbedTableState> tables, MinedDerivation derivation) =>
        (IdentifierNormalizer.NormalizeForComparison(tables[derivation.Table].Columns[derivation.FromColumn].Name),
         IdentifierNormalizer.NormalizeForComparison(tables[derivation.Table].Columns[derivation.Column].Name));

    /// <summary>
    /// The unloaded tables that a group of copies is carried onto. Each result gives the table, its receiving column,
    /// and a candidate that holds the column it is copied from.
    /// </summary>
    private static IEnumerable<(int, int, CarryCandidate)> Receivers(IReadOnlyList<TestbedTableState> tables, HashSet<int> loaded, List<MinedDerivation> distinct)
    {
        for (int tableIndex = 0; tableIndex < tables.Count; tableIndex++)
        {
            // Types are checked against the first copy of the group only. The group shares column
            // names, but it may come from tables whose types differ.
            if (loaded.Contains(tableIndex) || !IsTable(tables[tableIndex]) || Compatible(tables, distinct[0], tables[tableIndex]) is not var (receiver, from))
            {
                continue;
            }

            // The candidate keeps the whole group, so CarryToColumn can still see disagreement
            // within it.
            yield return (tableIndex, receiver, new CarryCandidate(distinct, from));
        }
    }

    /// <summary>
    /// Carries a copy onto one column. Several copies reaching the column stay a diagnostic. So do several loaders'
    /// differing derivations of the column. A derivation that cannot be evaluated row by row is not carried.
    /// </summary>
    private static void CarryToColumn(IReadOnlyList<TestbedTableState> tables, (int Table, int Column) target, List<CarryCandidate> found, Dictionary<(int Table, int Column), ColumnDerivationState> derived, ICollection<string> diagnostics)
    {
        TestbedTableState table = tables[target.Table];
        string column = table.Columns[target.Column].Name;
        // Several entries here means copies from different source columns reach the same receiving
        // column. Choosing one would be arbitrary, so none is applied.
        if (found.Count > 1)
        {
            diagnostics.Add($"{table.Object}.{column}: loaders compute it from " +
                            $"{string.Join(" and ", found.Select(candidate => table.Columns[candidate.From].Name))}; none is carried, so it keeps its draw.");
            return;
        }

        (List<MinedDerivation> Distinct, int From) = found[0];
        if (Distinct.Count > 1)
        {
            diagnostics.Add(Conflict(table.Object, column, table.Columns[From].Name, Distinct));
            return;
        }

        // A copy that cannot be evaluated row by row is dropped here without a diagnostic. Its own
        // loaded table already reported it.
        if (Distinct[0] is not ({ Unevaluable: null, Expression: { } expression } source))
        {
            return;
        }

        string carriedFrom = tables[source.Table].Object;
        derived[target] = new ColumnDerivationState
        {
            FromColumn = table.Columns[From].Name,
            Expression = expression,
            MinedIn = source.Loader,
            CarriedFrom = carriedFrom,
            Source = "loader",
        };
        // Carried derivations are also reported, because nothing loads the receiving table to
        // confirm them.
        diagnostics.Add($"{table.Object}.{column}: derived from {table.Columns[From].Name} as in {source.Loader}, " +
                        $"which computes it for {carriedFrom}.");
    }

    /// <summary>
    /// The receiving column and the copied column of <paramref name="candidate"/>. Both must match the columns of
    /// <paramref name="derivation"/> by name and by type family. The result is null when either is missing or differs.
    /// </summary>
    private static (int Target, int From)? Compatible(IReadOnlyList<TestbedTableState> tables, MinedDerivation derivation, TestbedTableState candidate)
    {
        TestbedTableState table = tables[derivation.Table];
        int target = IndexOf(candidate, table.Columns[derivation.Column].Name);
        int from = IndexOf(candidate, table.Columns[derivation.FromColumn].Name);

        return target >= 0
            && from >= 0
            && SameFamily(candidate.Columns[target], table.Columns[derivation.Column])
            && SameFamily(candidate.Columns[from], table.Columns[derivation.FromColumn])
                ? (target, from)
                : null;
    }

    /// <summary>
    /// Every type flag must match, so a column that is both integer and number only pairs with
    /// another that is also both.
    /// </summary>
    private static bool SameFamily(ColumnState left, ColumnState right) =>
        left.IsInteger == right.IsInteger && left.IsNumber == right.IsNumber && left.IsString == right.IsString
        && left.IsDate == right.IsDate && left.IsDatetime == right.IsDatetime && left.IsBoolean == right.IsBoolean && left.IsBinary == right.IsBinary;

    /// <summary>
    /// Views and other object types never receive carried copies.
    /// </summary>
    private static bool IsTable(TestbedTableState table) => string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// One derivation of each kind, where two derivations with the same <see cref="MinedDerivation.Key"/> are one
    /// kind. The first derivation of each kind is kept.
    /// </summary>
    private static List<MinedDerivation> Distinct(IEnumerable<MinedDerivation> derivations) =>
        derivations.GroupBy(d => d.Key, StringComparer.Ordinal).Select(group => group.First()).ToList();

    private static string Conflict(string table, string column, string from, IReadOnlyList<MinedDerivation> distinct) =>
        $"{table}.{column}: {distinct.Count} loaders compute it from {from} differently " +
        $"({string.Join(", ", distinct.Select(d => d.Loader).Distinct(StringComparer.Ordinal))}); none is carried, so it keeps its draw.";

    private static IReadOnlyList<TestbedTableState> WithDerivations(IReadOnlyList<TestbedTableState> tables, Dictionary<(int Table, int Column), ColumnDerivationState> derived) =>
        [.. tables.Select((table, tableIndex) => WithDerivations(table, tableIndex, derived))];

    private static TestbedTableState WithDerivations(TestbedTableState table, int tableIndex, Dictionary<(int Table, int Column), ColumnDerivationState> derived)
    {
        // Tables with nothing derived in this run and no adopted derivation are returned as they
        // are. Any other table is rebuilt, so a non-proposed derivation that this run no longer
        // finds is cleared rather than kept.
        if (!derived.Keys.Any(key => key.Table == tableIndex) && table.Columns.All(column => column.Derivation is null or { IsProposed: true }))
        {
            return table;
        }

        // The record is copied before Columns is assigned, so the input table is left as it was.
        TestbedTableState updated = table with { Columns =
        [
            .. table.Columns.Select((column, columnIndex) => column with
            {
                Derivation = derived.GetValueOrDefault((tableIndex, columnIndex)) ?? Proposed(column),
            }),
        ] };
        return updated;

    }

    /// <summary>A column's proposed derivation, or null when it has none.</summary>
    private static ColumnDerivationState? Proposed(ColumnState column) => column.Derivation is { IsProposed: true } proposed ? proposed : null;

    private static int IndexOf(TestbedTableState table, string column)
    {
        string wanted = IdentifierNormalizer.NormalizeForComparison(column);
        for (int i = 0; i < table.Columns.Count; i++)
        {
            // Columns are matched on normalized names, so differences that normalization removes
            // do not prevent a match. The first matching column wins.
            if (IdentifierNormalizer.NormalizeForComparison(table.Columns[i].Name) == wanted)
            {
                return i;
            }
        }

        return -1;
    }

    private sealed record MinedDerivation(string Loader, int Table, int Column, int FromColumn, ExprState? Expression, string? Unevaluable)
    {
        /// <summary>
        /// Two derivations are the same kind only when both their expression keys and their
        /// unevaluable reasons match. Two derivations with the same expression but different
        /// reasons therefore conflict.
        /// </summary>
        public string Key { get; } = new DerivationExpressionKey().Of(Expression) + "|" + Unevaluable;
    }

    private sealed record CarryCandidate(List<MinedDerivation> Distinct, int From);
}
