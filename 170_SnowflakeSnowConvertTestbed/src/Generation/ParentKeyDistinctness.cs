namespace Snowflake.SnowConvert.Testbed.Generation;

using System;
using System.Collections.Generic;
using System.Linq;
using State;

/// <summary>
/// Whether a child column is a distinct PARENT key the rows draw from — and whether it then
/// stops being a free fact column.
///
/// <para>
/// The DEMAND side of the gate is <see cref="ColumnDemandBuilder.RequiresDistinct" />, the DRAW
/// side is this class.
/// </para>
/// </summary>
internal static class ParentKeyDistinctness
{
    /// <summary>
    /// Whether <paramref name="column" /> is a distinct parent key the rows CURSOR through: drawn from
    /// its parent and able to be made distinct, or the eligible input of a distinct computed key.
    /// </summary>
    internal static bool IsCandidate(
        TestbedTableState table,
        ColumnState column,
        ForeignKeyPlan fkPlan,
        KeyUniverseIndex keyUniverses)
    {
        // && binds tighter than ||, so a computed-key input qualifies even when it is not drawn
        // from its own parent.
        return IsDrawnFrom(table, column, fkPlan, keyUniverses)
               && CanBeMadeDistinct(table, column, fkPlan)
               || IsDistinctComputedKeyInput(table, column, fkPlan, keyUniverses);
    }

    /// <summary>Evaluability of computed columns.</summary>
    private static readonly ComputedColumnValues ComputedValues = new();

    /// <summary>
    /// Distinct here means the column can carry its own sequence. A fixed domain is too small for
    /// that, and a bound child column takes its values from its parent.
    /// </summary>
    private static bool CanBeMadeDistinct(
        TestbedTableState table, ColumnState column, ForeignKeyPlan fkPlan)
    {
        // A fixed domain or a bound child column cannot carry its own distinct sequence.
        return !HasFixedDomain(column)
               && !fkPlan.IsBoundChildColumn(table.Object, column.Name);
    }

    /// <summary>
    /// Whether <paramref name="column" /> is the first eligible input of an evaluable computed parent key
    /// none of whose inputs requires distinctness of its own.
    /// </summary>
    private static bool IsDistinctComputedKeyInput(
        TestbedTableState table,
        ColumnState column,
        ForeignKeyPlan fkPlan,
        KeyUniverseIndex keyUniverses)
    {
        // Only the first eligible input of each qualifying computed key counts, so at most one
        // column per computed key cursors. The match is by reference identity, not by name.
        return table.ComputedColumns
            // SEMANTICS §3 closure (fix B): the parent-mapped gate additionally
            // requires enumeration-evaluability.
            .Where(computed => fkPlan.IsSingleColumnParentKey(table.Object, computed.Name)
                && ComputedValues.IsEvaluable(table, computed))
            .Select(computed => (IReadOnlyList<ColumnState>)
                [.. ComputedColumnValues.InputsOf(computed)
                    .Select(table.FindColumnIgnoringQuotes)
                    .OfType<ColumnState>()])
            .Where(inputs => !inputs.Any(input => ColumnDemandBuilder.RequiresDistinct(table, input)))
            .Select(inputs => inputs.FirstOrDefault(input => CanBeMadeDistinct(table, input, fkPlan)
                && !IsCompositeKeyMember(table, input)
                && !keyUniverses.AnyBound(table.Object, [input.Name])))
            .Any(input => ReferenceEquals(input, column));
    }

    /// <summary>
    /// Whether the rows draw this parent key from its bound PARENT's value set.
    /// </summary>
    internal static bool IsBoundCandidate(
        TestbedTableState table,
        ColumnState column,
        ForeignKeyPlan fkPlan,
        KeyUniverseIndex keyUniverses)
    {
        // This is the bound counterpart of IsCandidate: the same drawing gate, but the column must
        // be bound, and a fixed domain still disqualifies it.
        return IsDrawnFrom(table, column, fkPlan, keyUniverses)
               && !HasFixedDomain(column)
               && fkPlan.IsBoundChildColumn(table.Object, column.Name);
    }

    /// <summary>
    /// The size of an unbound drawn parent key's fixed domain (boolean or declared enum), or <c>null</c>
    /// when the key is not drawn, is bound, or has no fixed domain.
    /// </summary>
    internal static int? FixedDomainSize(
        TestbedTableState table,
        ColumnState column,
        ForeignKeyPlan fkPlan,
        KeyUniverseIndex keyUniverses)
    {
        // A bound key takes its size from the parent's value set, so only unbound drawn keys
        // report a fixed domain size.
        if (!IsDrawnFrom(table, column, fkPlan, keyUniverses) || fkPlan.IsBoundChildColumn(table.Object, column.Name))
        {
            return null;
        }

        if (column.IsBoolean)
        {
            // A boolean contributes exactly two values to the domain size.
            return 2;
        }

        IReadOnlyList<string>? domain = ColumnDemandBuilder.EnumDomainOf(column);
        // An empty declared enum is reported as null rather than 0, so callers never receive a
        // zero-sized domain.
        return domain is { Count: > 0 } ? domain.Count : null;
    }

    /// <summary>Booleans and declared enums are COMPLETE finite domains — never domain donors.</summary>
    private static bool HasFixedDomain(ColumnState column) =>
        column.IsBoolean || ColumnDemandBuilder.HasEnumDomain(column);

    /// <summary>
    /// The eligibility every parent-key draw site shares — one definition, so the demand side
    /// and the draw side cannot drift apart.
    /// </summary>
    /// <remarks>
    /// The column must be a single-column parent key with no partition period and no range, must not
    /// require distinctness of its own, must not be a composite key member, must not be a repeatable
    /// key and must not be bound in any key universe.
    /// </remarks>
    private static bool IsDrawnFrom(
        TestbedTableState table, ColumnState column, ForeignKeyPlan fkPlan,
        KeyUniverseIndex keyUniverses)
    {
        return fkPlan.IsSingleColumnParentKey(table.Object, column.Name)
               && column.PartitionPeriod is null
               && column.Range is null
               && !ColumnDemandBuilder.RequiresDistinct(table, column)
               && !IsCompositeKeyMember(table, column)
               && !fkPlan.IsRepeatableKey(table.Object, column.Name)
               && !keyUniverses.AnyBound(table.Object, [column.Name]);
    }

    /// <summary>
    /// Whether the table's multi-column PRIMARY KEY or a multi-column UNIQUE constraint runs
    /// through <paramref name="column" />.
    /// </summary>
    private static bool IsCompositeKeyMember(TestbedTableState table, ColumnState column)
    {
        // && binds before ||: the primary key counts only when it has more than one column, while
        // composite-unique membership counts on its own.
        return table.PrimaryKey.Count > 1
               && table.PrimaryKey.Contains(column.Name, StringComparer.OrdinalIgnoreCase)
               || TableAssembler.CompositeUniqueMembers(table).Contains(column.Name);
    }
}
