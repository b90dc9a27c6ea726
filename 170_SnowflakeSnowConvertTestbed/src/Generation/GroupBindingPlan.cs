using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The state of one key group's resolution: its identifier, its seed, the sample tuples, the
/// anchor table, and the per-table bindings.
/// </summary>
/// <param name="GroupId">The key group identifier this plan resolves.</param>
/// <param name="GroupSeed">The deterministic seed for this group's draws.</param>
/// <param name="SampleTuples">The sample tuples of the group.</param>
/// <param name="AnchorTable">The table holding the group's anchor run.</param>
/// <param name="Tables">The per-table bindings of the group.</param>
internal sealed record GroupBindingPlan(
    string GroupId,
    int GroupSeed,
    IReadOnlyList<IReadOnlyList<string>> SampleTuples,
    string AnchorTable,
    IReadOnlyList<TableBinding> Tables)
{
    /// <summary>Gets whether any table of the plan carries a foreign key pin.</summary>
    public bool HasForeignKeyPins => Tables.Any(table => table.Pins.Any(pin => pin.IsForeignKey));

    /// <summary>Gets whether any table of the plan has a closing edge.</summary>
    public bool HasClosingEdges => Tables.Any(table => table.ClosingEdges.Count > 0);
}
