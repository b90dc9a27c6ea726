namespace Snowflake.SnowConvert.Testbed.Generation;

using System.Collections.Generic;
using System.Linq;
using State;

/// <summary>
/// Parent coordinates a fill could be pinned to.
///
/// <para>
/// Owns the pinnable-binding choice. Parent values are exposed as generator VALUES, not validated SQL
/// fragments.
/// </para>
/// </summary>
internal sealed class ParentKeyLookup
{
    private readonly TestbedTableState _table;
    private readonly IReadOnlyList<FkBinding> _bindings;
    private readonly ForeignKeyPlan _fkPlan;

    public ParentKeyLookup(
        TestbedTableState table,
        IReadOnlyList<FkBinding> bindings,
        ForeignKeyPlan fkPlan)
    {
        _table = table;
        _bindings = bindings;
        _fkPlan = fkPlan;
    }

    /// <summary>
    /// The single-column exact (MatchFraction 0) binding a fill on <paramref name="column" /> may
    /// be pinned to, or <c>null</c>.
    /// </summary>
    public FkBinding? PinnableBinding(ColumnState column)
    {
        // The table may refuse a pin on this column, and then no binding is offered.
        if (!_table.CanPinForeignKeyValue(column))
        {
            return null;
        }

        // Only the first matching binding is returned, so the order of the bindings decides ties.
        // It must be an exact binding on a single child column that implies no other keys.
        return _bindings.FirstOrDefault(binding =>
            binding.MatchFraction == 0
            && binding.ChildColumns.Count == 1
            && binding.ImpliedKeys.Count == 0
            && string.Equals(binding.ChildColumns[0], column.Name, System.StringComparison.OrdinalIgnoreCase));
    }

    public bool TryParentValue(FkBinding binding, string rendered, out object value)
    {
        // Callers must ignore this placeholder whenever the method returns false.
        value = string.Empty;
        // The parent is looked up by the rendered child value. A parent row whose first value is
        // null counts as a miss.
        if (_fkPlan.TryParentKey(binding, [rendered], out IReadOnlyList<object?> parentRow)
            && parentRow[0] is { } parentValue)
        {
            value = parentValue;
            return true;
        }

        return false;
    }
}
