using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Resolves the anti-join fraction a child table's known NOT IN / NOT EXISTS
/// probes impose on its generated FK columns, and binds those probes to the
/// parent's column positions.
/// </summary>
internal sealed class AntiJoinBindingResolver
{
    /// <summary>
    /// Example: childColumns [A, B], parent order [X, Y], and an anti-join on "b" with fraction 0.3
    /// gives (0.3, "Y"). The first anti-join that matches wins.
    /// </summary>
    public (double Fraction, string? ParentColumn) Resolve(
        TestbedTableState child,
        IReadOnlyList<string> childColumns,
        IReadOnlyList<string> parentColumnOrder)
    {
        foreach (var antiJoin in child.AntiJoins)
        {
            // A fraction of zero or below imposes nothing, so the probe is skipped.
            if (antiJoin.AntiJoinFraction <= 0.0)
                continue;

            // A case-insensitive match on the FK column recovers the child slot.
            for (var index = 0; index < childColumns.Count && index < parentColumnOrder.Count; index++)
                if (string.Equals(childColumns[index], antiJoin.FkColumn, StringComparison.OrdinalIgnoreCase))
                    return (antiJoin.AntiJoinFraction, parentColumnOrder[index]);
        }

        // Nothing matched, or the column lists were empty: no anti-join fraction applies.
        return (0.0, null);
    }
}
