using System.Linq;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Simulates the state-construction pipeline once -- computed-column exclusion
/// and every table's branch plan -- and records every obligation it shapes for
/// an arm and every disposition it reaches.
///
/// It does NOT duplicate the plan math with a shaping path of its own: it runs
/// the same <see cref="BranchCoverageSource.ForTable"/> call shaping runs, and
/// reads the plan off the returned value.
/// </summary>
/// <remarks>
/// Both inputs travel in by argument: the like syntax and the state to
/// simulate.
/// </remarks>
internal sealed class ObligationLedgerBuilder(LikeSyntax likeSyntax)
{
    internal ObligationLedgerState Build(TestbedState state)
    {
        // Exclusion runs first so the plan is computed against the same edited state shaping sees,
        // not the raw input.
        var edited = new ComputedColumnExclusion().Apply(state).State;
        var planSource = new BranchCoverageSource(edited, likeSyntax);
        var pinSource = new ParameterPinSource(likeSyntax);
        var planned = new List<ObligationKey>();
        var drops = new List<ObligationDrop>(planSource.BranchDrops);
        var pinDrops = new List<ObligationDrop>();
        foreach (var table in edited.Tables)
        {
            // A negative row count is clamped to zero so the plan is asked for no rows rather than
            // a negative number.
            var rows = Math.Max(0, table.RowCount);
            var (plans, _, tableDrops) = planSource.ForTable(table, rows, table.Seed);
            // Plans without an obligation are skipped, so only arms actually shaped count as
            // planned.
            planned.AddRange(plans.Select(plan => plan.Obligation).OfType<ObligationKey>());
            drops.AddRange(tableDrops);
            pinDrops.AddRange(pinSource.ForTable(table, rows, table.Seed).PinDrops);
        }

        // Runs after the loop because it needs the full table list to find branch sources no table
        // matched.
        drops.AddRange(planSource.DropsForUnmatchedTables(edited.Tables));
        var listed = new List<ObligationKey>();
        var listDrops = new List<ObligationDrop>();
        foreach (var source in edited.GetObjects().OfType<ITestbedBranchSource>())
        {
            var (keys, sourceDrops) = source.ListingObligations();
            listed.AddRange(keys);
            listDrops.AddRange(sourceDrops);
        }

        // Each list is de-duplicated, so a key reached or dropped by several tables appears once.
        return new ObligationLedgerState
        {
            Planned = [.. planned.Distinct()],
            PlanDrops = [.. drops.Distinct()],
            Listed = [.. listed.Distinct()],
            ListDrops = [.. listDrops.Distinct()],
            ParameterPinDrops = [.. pinDrops.Distinct()]
        };
    }
}
