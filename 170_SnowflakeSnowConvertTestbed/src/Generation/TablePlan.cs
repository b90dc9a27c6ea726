using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The per-table generation plan: the declared table-state, the (possibly FK-propagated) row count, and the
/// per-branch block schedule — <c>RowCount / 2·N</c> rows for each branch’s TRUE and FALSE half, interleaved so the
/// TRUE and FALSE statements of a branch stay contiguous (the branch_predicate generator’s N_b row blocks).
/// <para>
/// <b><c>DemandOffset</c></b> is this table’s accumulated exact-split offset: the TRUE/FALSE rows its referencing
/// child FK-pinned/minted. Folded here, ONCE at arithmetic time — after the plan’s constituent sets are fixed and
/// <i>before</i> the synthesis-strategy block is emitted (so the block’s <c>N = RowCount</c> reflects the folded
/// total), and before the schedule and every block stamp/fill that read <c>RowCount</c> below — it makes the
/// declared total <c>RowCount = scale0 + DemandOffset</c> ≥ scale0, so the SELF-exact pair <c>N = RowCount / 2</c>
/// is reproduced EXACTLY while no TRUE/FALSE count is ever decremented. The synth block stays verbatim; the driver
/// emits the rows and the constraint-respecting INSERT. Every per-row movement this table derives is keyed to this
/// FINAL count and the demanded PREFIX of its committed shape, never a separate post-hoc pin move.
/// </para>
/// </summary>
internal sealed record TablePlan(
    TestbedTableState Table,
    int RowCount,
    int DemandOffset,
    IReadOnlyList<BranchColumnPlan> BranchPlans,
    int BoundaryRows,
    int FractionOffset,
    IReadOnlyList<string> PlanWarnings,
    IndexKeyBudget IndexBudget,
    RowByteBudget RowBudget,
    IReadOnlyList<PlacedFill> PlacedFills,
    IReadOnlyList<BranchColumnPlan> RedirectedPlans,
    IReadOnlyList<BranchColumnPlan> ForeignKeyPins,
    // The raw templates whose branch ids THIS table's predicate-mining engine rules: its analyzer constituents
    // PLUS the disjunction interleaved in at the injection seam. REQUIRED so the two agree by construction — the
    // read-once observed instance script, the witness matcher and the distinct-spelling expectation counting all
    // key off exactly this set, and one spelling short of it read back as "corpus drift" when it was a dropped
    // straddle. Null only for pass-built plans.
    IReadOnlyList<string>? MinedBranchIds = null,
    // The join-connected row-scoped constituents (parent-join-filter-coherence)
    // the planner pins together with their parent in ONE row cell — patterns 2'' (EXISTS) / 3 (NOT EXISTS).
    IReadOnlyList<RowScopedJoinGroup>? RowScopedJoins = null);
