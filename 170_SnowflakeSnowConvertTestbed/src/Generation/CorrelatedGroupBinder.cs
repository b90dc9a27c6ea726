using System.Collections.Concurrent;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Binds the correlated-row groups (<c>correlated-group-coherence</c>): each group's sample tuples are written into
/// the first rows of every member table, and the member tables' foreign keys are re-pointed so that row
/// <c>r</c> of a child references row <c>r</c> of its parent on the group's chain (and of each parent it closes on).
/// Row <c>r</c> carries tuple <c>r mod tuples</c>, over <c>tuples × Repeat</c> rows, so the tuple values a procedure
/// joins across the group's tables line up in one joined row.
/// </summary>
/// <remarks>
/// A table records the group's key values of its bound rows when it is bound (or hydrated from its frozen CSV), and
/// its children read them when they are bound; tables are generated parents first. Cells a branch pins, and
/// columns a key universe owns, keep their values. Groups that do not resolve are reported in
/// <see cref="Diagnostics"/> and bind nothing.
/// </remarks>
internal sealed class CorrelatedGroupBinder
{
    private readonly List<GroupBindingPlan> _plans = [];
    private readonly IReadOnlyDictionary<string, TestbedTableState> _tablesByName;
    private readonly ConcurrentQueue<string> _diagnostics = new();
    private readonly Dictionary<string, int> _repeats = new(StringComparer.Ordinal);

    // Per group and table, the values of the recorded key columns of each bound row.
    private readonly ConcurrentDictionary<(string Group, string Table), IReadOnlyList<IReadOnlyDictionary<string, object?>>> _keys = new();

    // Per group and table, whether the recorded rows came from a frozen CSV, and their pin check.
    private readonly ConcurrentDictionary<(string Group, string Table), string?> _hydratedMismatch = new();

    public CorrelatedGroupBinder(
        IReadOnlyList<CorrelatedGroupState> groups,
        IReadOnlyDictionary<string, TestbedTableState> tablesByName,
        int runSeed,
        ForeignKeyPlan fkPlan,
        IReadOnlyList<string> order)
    {
        _tablesByName = tablesByName;
        var position = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (var index = 0; index < order.Count; index++)
        {
            position.TryAdd(order[index], index);
        }

        foreach (var group in groups)
        {
            var resolution = CorrelatedGroupPathResolver.Resolve(group, tablesByName, runSeed);
            if (resolution.Plan is not { } plan)
            {
                if (resolution.Diagnostic is { } diagnostic)
                {
                    _diagnostics.Enqueue(diagnostic);
                }

                continue;
            }

            if (plan.SampleTuples.Count == 0)
            {
                _diagnostics.Enqueue($"correlated_groups: group '{plan.GroupId}' has no sample tuples; nothing is bound.");
                continue;
            }

            // A parent that the load order places after its child cannot hand the child its keys; the
            // group is reported and left unbound rather than bound half-way.
            var late = plan.Tables.FirstOrDefault(binding => binding.ParentOnChain is { } parent
                && position.TryGetValue(parent, out var parentAt)
                && position.TryGetValue(binding.Table, out var childAt)
                && parentAt > childAt);
            if (late is not null)
            {
                _diagnostics.Enqueue(
                    $"correlated_groups: group '{plan.GroupId}' table '{late.Table}' is generated before its parent "
                    + $"'{late.ParentOnChain}' (a foreign-key cycle was broken there); dropped.");
                continue;
            }

            _plans.Add(plan);
            _repeats[plan.GroupId] = group.Repeat;
        }
    }

    /// <summary>The groups' resolution and binding diagnostics, in the order they arose.</summary>
    public IReadOnlyList<string> Diagnostics => [.. _diagnostics];

    /// <summary>Every column the groups write on <paramref name="table"/>: tuple pins, chain and closing keys.</summary>
    public IEnumerable<string> PinnedColumns(string table)
    {
        foreach (var binding in BindingsOf(table))
        {
            foreach (var pin in binding.Binding.Pins)
            {
                yield return pin.Column;
            }

            foreach (var column in binding.Binding.FkChildColumns)
            {
                yield return column;
            }

            foreach (var column in binding.Binding.ClosingEdges.SelectMany(edge => edge.ChildColumns))
            {
                yield return column;
            }
        }
    }

    /// <summary>
    /// Writes the groups' tuples and re-pointed keys into the first rows of <paramref name="table"/>, then records
    /// the key values its group children read.
    /// </summary>
    public void Bind(
        TestbedTableState table,
        object[][] cells,
        IReadOnlyDictionary<string, int> indexByName,
        int rowCount,
        bool[][] branchBound,
        KeyUniverseIndex keyUniverses,
        ParentJoinFilters joinFilters)
    {
        foreach (var (plan, binding) in BindingsOf(table.Object))
        {
            var rows = Math.Min(rowCount, BoundRows(plan));
            if (rows < BoundRows(plan))
            {
                _diagnostics.Enqueue(
                    $"correlated_groups: group '{plan.GroupId}' table '{table.Object}' has {rowCount} row(s), fewer than the "
                    + $"group's {BoundRows(plan)} tuple row(s); only {rows} are bound.");
            }

            bool Writable(int column, int row) =>
                !branchBound[column][row] && !keyUniverses.IsBound(table.Object, table.Columns[column].Name);

            // Tuple values first, so a key the group records can include a pinned column.
            foreach (var pin in binding.Pins)
            {
                if (!indexByName.TryGetValue(pin.Column, out var column))
                {
                    continue;
                }

                var kind = ColumnDemandBuilder.Classify(table.Columns[column]);
                for (var row = 0; row < rows; row++)
                {
                    var tuple = plan.SampleTuples[row % plan.SampleTuples.Count];
                    if (pin.TupleSlot >= tuple.Count || !Writable(column, row))
                    {
                        continue;
                    }

                    cells[column][row] = Raw(kind, tuple[pin.TupleSlot]);
                }
            }

            // The chain foreign key, then each closing foreign key, takes the referenced row's key.
            if (binding.ParentOnChain is { } chainParent)
            {
                RePoint(plan, table, chainParent, binding.FkChildColumns, binding.FkParentColumns, cells, indexByName, rows, Writable);
            }

            foreach (var closing in binding.ClosingEdges)
            {
                RePoint(plan, table, closing.Parent, closing.ChildColumns, closing.ParentColumns, cells, indexByName, rows, Writable);
            }

            Record(plan, binding, row => ReadRow(cells, indexByName, binding, row), rows);
        }
    }

    /// <summary>Records the group keys of a frozen table from its on-disk rows.</summary>
    public void Hydrate(TestbedTableState table, IReadOnlyDictionary<string, object?[]> rawColumns, int rowCount)
    {
        foreach (var (plan, binding) in BindingsOf(table.Object))
        {
            var rows = Math.Min(rowCount, BoundRows(plan));
            Record(plan, binding, row => KeyColumns(binding).ToDictionary(
                column => column,
                column => rawColumns.TryGetValue(column, out var values) && row < values.Length ? values[row] : null,
                StringComparer.OrdinalIgnoreCase), rows);

            // The frozen rows were bound by an earlier run when they carry this group's tuple values.
            string? mismatch = null;
            foreach (var pin in binding.Pins)
            {
                if (!rawColumns.TryGetValue(pin.Column, out var values))
                {
                    continue;
                }

                for (var row = 0; row < rows && mismatch is null; row++)
                {
                    var tuple = plan.SampleTuples[row % plan.SampleTuples.Count];
                    if (pin.TupleSlot < tuple.Count
                        && !string.Equals(ValueStringifier.Stringify(values[row]), tuple[pin.TupleSlot], StringComparison.Ordinal))
                    {
                        mismatch = $"row {row + 1} holds '{ValueStringifier.Stringify(values[row])}' in '{pin.Column}' "
                                   + $"where the group's tuple has '{tuple[pin.TupleSlot]}'";
                    }
                }
            }

            _hydratedMismatch[(plan.GroupId, binding.Table)] = mismatch;
        }
    }

    /// <summary>
    /// Reports each group a scoped run regenerates part of while its frozen members' rows no longer carry the
    /// group's tuples: too few rows, or rows written before the group's tuples were set.
    /// </summary>
    public void ReportStaleAnchors(IReadOnlySet<string> tableScope, IReadOnlyDictionary<string, int> frozenRowCounts)
    {
        foreach (var plan in _plans)
        {
            if (!plan.Tables.Any(binding => tableScope.Contains(binding.Table)))
            {
                continue;
            }

            foreach (var binding in plan.Tables.Where(binding => !tableScope.Contains(binding.Table)))
            {
                if (!frozenRowCounts.TryGetValue(binding.Table, out var frozenRows))
                {
                    continue;
                }

                var anchorWord = binding.IsAnchor ? "anchor" : "member";
                if (frozenRows < BoundRows(plan))
                {
                    _diagnostics.Enqueue(
                        $"correlated_groups: group '{plan.GroupId}' {anchorWord} '{binding.Table}' is kept from its CSV with "
                        + $"{frozenRows} row(s), fewer than the group's {BoundRows(plan)} tuple row(s); the regenerated "
                        + "members bind only to the rows it has. Regenerate it with them.");
                }

                if (_hydratedMismatch.TryGetValue((plan.GroupId, binding.Table), out var mismatch) && mismatch is not null)
                {
                    _diagnostics.Enqueue(
                        $"correlated_groups: group '{plan.GroupId}' {anchorWord} '{binding.Table}' is kept from a CSV written "
                        + $"before the group's tuples ({mismatch}); regenerate it with the other members.");
                }
            }
        }
    }

    private int BoundRows(GroupBindingPlan plan) =>
        plan.SampleTuples.Count * Math.Max(1, _repeats.GetValueOrDefault(plan.GroupId, 1));

    /// <summary>Writes the parent's recorded key of each row into the child's foreign key columns.</summary>
    private void RePoint(
        GroupBindingPlan plan,
        TestbedTableState table,
        string parent,
        IReadOnlyList<string> childColumns,
        IReadOnlyList<string> parentColumns,
        object[][] cells,
        IReadOnlyDictionary<string, int> indexByName,
        int rows,
        Func<int, int, bool> writable)
    {
        if (!_keys.TryGetValue((plan.GroupId, ResolveName(parent)), out var parentRows))
        {
            _diagnostics.Enqueue(
                $"correlated_groups: group '{plan.GroupId}' table '{table.Object}' references '{parent}', whose rows were "
                + "neither generated before it nor read from its CSV; its foreign key keeps its drawn values.");
            return;
        }

        var pairs = childColumns.Zip(parentColumns)
            .Select(pair => (Index: indexByName.TryGetValue(pair.First, out var index) ? index : -1, Parent: pair.Second))
            .ToList();
        var bound = Math.Min(rows, parentRows.Count);
        for (var row = 0; row < bound; row++)
        {
            foreach (var (index, parentColumn) in pairs)
            {
                if (index < 0 || !writable(index, row) || !parentRows[row].TryGetValue(parentColumn, out var value))
                {
                    continue;
                }

                cells[index][row] = value!;
            }
        }

        if (bound < rows)
        {
            _diagnostics.Enqueue(
                $"correlated_groups: group '{plan.GroupId}' parent '{parent}' has {parentRows.Count} bound row(s), so "
                + $"'{table.Object}' rows {bound + 1} to {rows} keep their drawn keys.");
        }
    }

    private void Record(
        GroupBindingPlan plan,
        TableBinding binding,
        Func<int, IReadOnlyDictionary<string, object?>> read,
        int rows)
    {
        var recorded = new List<IReadOnlyDictionary<string, object?>>(rows);
        for (var row = 0; row < rows; row++)
        {
            recorded.Add(read(row));
        }

        _keys[(plan.GroupId, binding.Table)] = recorded;
    }

    private static IReadOnlyDictionary<string, object?> ReadRow(
        object[][] cells,
        IReadOnlyDictionary<string, int> indexByName,
        TableBinding binding,
        int row)
        => KeyColumns(binding).ToDictionary(
            column => column,
            column => indexByName.TryGetValue(column, out var index) ? cells[index][row] : null,
            StringComparer.OrdinalIgnoreCase);

    /// <summary>The columns a table's group children read: its own key and each key closed on it.</summary>
    private static IEnumerable<string> KeyColumns(TableBinding binding) =>
        binding.OwnKeyColumns.Concat(binding.ClosingKeyColumns.SelectMany(key => key))
            .Distinct(StringComparer.OrdinalIgnoreCase);

    private string ResolveName(string table) =>
        _tablesByName.TryGetValue(table, out var resolved) ? resolved.Object : table;

    private IEnumerable<(GroupBindingPlan Plan, TableBinding Binding)> BindingsOf(string table) =>
        _plans.SelectMany(plan => plan.Tables
            .Where(binding => string.Equals(binding.Table, table, StringComparison.OrdinalIgnoreCase))
            .Select(binding => (plan, binding)));

    private static object? Raw(ValueKind kind, string value) =>
        kind.TryCoerce(value, out var parsed) ? parsed : value;
}
