using System.IO.Abstractions;
namespace Snowflake.SnowConvert.Testbed.Generation;

using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

/// <summary>One baseline branch that no row of the frozen table - nor any added row - can satisfy.</summary>
/// <param name="Table">The physical table the branch protects.</param>
/// <param name="BranchId">The branch id from runs.data.json.</param>
/// <param name="Predicate">The guard the branch protects, for the warning.</param>
/// <param name="NeededValues">The per-column values no valid row could take, for the warning.</param>
/// <param name="Reason">Why a row cannot be added (NOT NULL, domain, FK) or placed (locked).</param>
internal sealed record UnplacedFrozenBranch(
    string Table,
    string BranchId,
    string Predicate,
    string NeededValues,
    string Reason)
{
    /// <summary>The warning reported when the branch is left uncovered.</summary>
    public string Warning()
    {
        // The message names the branch and the reason it can't be added, and states that
        // generation continues without it.
        return $"Frozen table '{Table}' cannot satisfy branch {BranchId} ({Predicate}): it holds no row with {NeededValues} " +
               $"and no row can be added ({Reason}). The branch is left uncovered; the other tables are " +
               "generated as if it were not required.";
    }
}

/// <summary>A frozen table grown toward its baseline branches, and what could not be satisfied.</summary>
/// <param name="Table">The table as the frozen CSV provides it.</param>
/// <param name="Unplaced">Baseline branches no frozen row nor added row could satisfy, in request order.</param>
internal sealed record FrozenAppendOutcome(
    FrozenTableData Table,
    IReadOnlyList<UnplacedFrozenBranch> Unplaced);
