/*
 * Chooses one column binding for each input parameter of a procedure and arranges the bound tables
 * around a single anchor table. Build filters the candidate bindings, picks as anchor the table
 * that the most parameters can bind to, prefers each parameter's candidate on that anchor, and
 * then lets declared between pairs override those choices. Every other bound table is linked to
 * the anchor through a single-column foreign key in either direction. Tables with no such link are
 * reported as unjoined, and their parameters are dropped. The result also records which between
 * pairs still have both sides bound exactly as the pair declares.
 */
using Snowflake.SnowConvert.Testbed.State;
namespace Snowflake.SnowConvert.Testbed.Generation;
internal sealed record ProcedureBindingShape(
    string? AnchorTable,
    IReadOnlyDictionary<string, ProcedureColumnBindingState> PrimaryBindings,
    IReadOnlyDictionary<string, TableJoin> Joins)
{
    internal const string OutDirection = "out";
    internal const string ParameterExpressionKind = "parameter_expression";
    public IReadOnlyList<string> UnjoinedTables { get; init; } = Array.Empty<string>();
    public IReadOnlyList<BetweenPair> Pairs { get; init; } = Array.Empty<BetweenPair>();
    public IReadOnlyList<BetweenPair> PinnedPairs { get; init; } = Array.Empty<BetweenPair>();
    public IReadOnlyList<BetweenPair> DrawnPairs { get; init; } = Array.Empty<BetweenPair>();
    /// <summary>
    /// Direction is matched case-insensitively, so OUT and Out both count as output; any other
    /// value, null included, counts as input.
    /// </summary>
    public static bool IsOutput(ProcedureParameterState parameter)
        => string.Equals(parameter.Direction, OutDirection, StringComparison.OrdinalIgnoreCase);
    public static ProcedureBindingShape Build(TestbedConstraintSourceState procedure, IReadOnlyList<TestbedTableState> tables)
    {
        var usable = UsableBindings(procedure);
        var boundTables = usable.Values
            .SelectMany(candidates => candidates)
            .Select(b => b.Table)
            .Distinct(TableNameComparer.Instance)
            .Order(StringComparer.Ordinal)
            .ToArray();
        if (boundTables.Length == 0)
        {
            // No parameter has a usable binding, so the shape has no anchor and empty maps, and
            // the list properties keep their empty defaults.
            return new ProcedureBindingShape(null, new Dictionary<string, ProcedureColumnBindingState>(), new Dictionary<string, TableJoin>());
        }
        var anchor = ChooseAnchor(boundTables, usable.Values, tables);
        // For each parameter the first candidate on the anchor wins, otherwise its first
        // candidate; e.g. candidates [B.x, A.y] with anchor A give A.y.
        var primary = usable.ToDictionary(kv => kv.Key, kv => kv.Value.FirstOrDefault(b => TableNameComparer.Instance.Equals(b.Table, anchor)) ?? kv.Value[0], StringComparer.OrdinalIgnoreCase);
        var declared = BetweenPairWindow.Pairs(procedure);
        // PinPairs rewrites entries of primary in place, so the bound tables computed next reflect
        // pinned bindings, which may lie on tables other than the anchor.
        var pinned = PinPairs(primary, declared, anchor);
        var bound = primary.Values.Select(b => b.Table).Distinct(TableNameComparer.Instance).Order(StringComparer.Ordinal).ToArray();
        var joins = new Dictionary<string, TableJoin>(TableNameComparer.Instance);
        var unjoined = new List<string>();
        foreach (var other in bound.Where(t => !TableNameComparer.Instance.Equals(t, anchor)))
        {
            // anchor cannot be null here because the empty case returned early.
            var join = FindJoin(anchor!, other, tables);
            if (join is not null)
            {
                joins[other] = join;
            }
            else
            {
                unjoined.Add(other);
            }
        }
        // Parameters bound to a table that could not be joined are left out, so every remaining
        // binding is on the anchor or on a joined table.
        var coherent = primary
            .Where(kv => !unjoined.Contains(kv.Value.Table, TableNameComparer.Instance))
            .ToDictionary(kv => kv.Key, kv => kv.Value, StringComparer.OrdinalIgnoreCase);
        // A pair counts as drawn only if both of its bindings are the very objects chosen for its
        // parameters, compared by reference, so a pair overridden by an earlier pin or dropped
        // with an unjoined table is excluded.
        var drawn = declared
            .Where(pair => Draws(coherent, pair.Low, pair.LowBinding) && Draws(coherent, pair.High, pair.HighBinding))
            .ToArray();
        return new ProcedureBindingShape(anchor, coherent, joins)
        {
            UnjoinedTables = unjoined,
            Pairs = declared,
            PinnedPairs = pinned,
            DrawnPairs = drawn,
        };
    }
    private static List<BetweenPair> PinPairs(Dictionary<string, ProcedureColumnBindingState> usable, IReadOnlyList<BetweenPair> pairs, string? anchor)
    {
        var pinned = new List<BetweenPair>();
        var pinnedParameters = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Pairs on the anchor table are tried first; the sort is stable, so declared order holds
        // within each group.
        foreach (var pair in pairs.OrderByDescending(p => TableNameComparer.Instance.Equals(p.Table, anchor)))
        {
            var lowName = pair.Low.Name.Trim();
            var highName = pair.High.Name.Trim();
            // A parameter is claimed by at most one pair: a pair is skipped if either side has no
            // usable binding or was already pinned by an earlier pair.
            if (!usable.ContainsKey(lowName) || !usable.ContainsKey(highName)
                || pinnedParameters.Contains(lowName) || pinnedParameters.Contains(highName))
            {
                continue;
            }

            usable[lowName] = pair.LowBinding;
            usable[highName] = pair.HighBinding;
            pinnedParameters.Add(lowName);
            pinnedParameters.Add(highName);
            pinned.Add(pair);
        }
        return pinned;
    }
    private static bool Draws(IReadOnlyDictionary<string, ProcedureColumnBindingState> primary, ProcedureParameterState parameter, ProcedureColumnBindingState binding)
        => primary.TryGetValue(parameter.Name.Trim(), out var chosen) && ReferenceEquals(chosen, binding);
    /// <summary>
    /// A parameter is kept only when it is an input and has at least one usable candidate; if its
    /// name repeats, TryAdd keeps the first such list.
    /// </summary>
    private static Dictionary<string, IReadOnlyList<ProcedureColumnBindingState>> UsableBindings(TestbedConstraintSourceState procedure)
    {
        var inputParameters = new HashSet<string>(
            procedure.Parameters.Where(p => !IsOutput(p)).Select(p => p.Name.Trim()),
            StringComparer.OrdinalIgnoreCase);
        var usable = new Dictionary<string, IReadOnlyList<ProcedureColumnBindingState>>(StringComparer.OrdinalIgnoreCase);
        foreach (var choice in procedure.ParameterBindings)
        {
            var name = choice.Parameter?.Trim();
            var candidates = choice.Bindings.Where(IsUsable).ToArray();
            if (!string.IsNullOrEmpty(name) && inputParameters.Contains(name) && candidates.Length > 0)
            {
                usable.TryAdd(name, candidates);
            }
        }
        return usable;
    }
    /// <summary>
    /// A binding needs both a table and a column; one that goes through a variable is kept only
    /// when its value kind is a parameter expression.
    /// </summary>
    private static bool IsUsable(ProcedureColumnBindingState binding)
        => !string.IsNullOrEmpty(binding.Table)
            && !string.IsNullOrEmpty(binding.Column)
            && (binding.ViaVariable is null || string.Equals(binding.ValueKind, ParameterExpressionKind, StringComparison.OrdinalIgnoreCase));
    private static string ChooseAnchor(IReadOnlyList<string> boundTables, IEnumerable<IReadOnlyList<ProcedureColumnBindingState>> candidates, IReadOnlyList<TestbedTableState> tables)
    {
        // Counts for each table how many parameters have at least one candidate on it, counting a
        // parameter once per table; e.g. a→[T1,T2] and b→[T1] give T1=2 and T2=1.
        var countByTable = candidates
            .SelectMany(c => c.Select(b => b.Table).Distinct(TableNameComparer.Instance))
            .GroupBy(t => t, TableNameComparer.Instance)
            .ToDictionary(g => g.Key, g => g.Count(), TableNameComparer.Instance);

        // Ties on count go to a table holding a foreign key to another bound table, then to the
        // ordinally smallest name.
        return boundTables
            .OrderByDescending(t => countByTable[t])
            .ThenByDescending(t => boundTables.Any(other => !TableNameComparer.Instance.Equals(t, other) && ChildToParent(t, other, tables) is not null))
            .ThenBy(t => t, StringComparer.Ordinal)
            .First();
    }
    /// <summary>
    /// The join names the other table with the anchor-side column first: the forward case uses the
    /// anchor's own foreign key column, the reverse case the anchor column that the other table
    /// references.
    /// </summary>
    private static TableJoin? FindJoin(string anchor, string other, IReadOnlyList<TestbedTableState> tables)
    {
        var forward = ChildToParent(anchor, other, tables);
        if (forward is not null)
        {
            return new TableJoin(other, forward.Column, forward.ReferencedColumn!);
        }

        var reverse = ChildToParent(other, anchor, tables);
        return reverse is null ? null : new TableJoin(other, reverse.ReferencedColumn!, reverse.Column);
    }
    private static ForeignKeyState? ChildToParent(string child, string parent, IReadOnlyList<TestbedTableState> tables)
    {
        var childTable = tables.FirstOrDefault(t => TableNameComparer.Instance.Equals(t.Object, child));
        if (childTable is null)
        {
            return null;
        }
        // Columns in a multi-column foreign key group are excluded, so only single-column keys
        // with no confidence value and a referenced column qualify, and the first match wins.
        var compositeColumns = childTable.ForeignKeyGroups
            .Where(g => g.ChildColumns.Count > 1)
            .SelectMany(g => g.ChildColumns)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        return childTable.ForeignKeys.FirstOrDefault(fk =>
            fk.Confidence is null
            && !compositeColumns.Contains(fk.Column)
            && TableNameComparer.Instance.Equals(fk.ParentTable, parent)
            && !string.IsNullOrEmpty(fk.ReferencedColumn));
    }
}
