using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

// Row allotment: how many rows the boundary pins take, which rows each
// fraction draw claims, and which plans end up with no rows at all.
internal sealed partial class BranchCoverageApplier
{
    /// <summary>
    /// Rows the boundary pins need. This is the largest number of boundary
    /// values that any one column holds across its plans, capped at the
    /// table's row count.
    /// </summary>
    public int ComputeBoundaryRows(IReadOnlyList<BranchColumnPlan> plans, int rowCount)
    {
        var perColumn = new Dictionary<int, int>();
        foreach (var plan in plans)
        {
            if (plan.BoundaryValues.Count > 0)
                perColumn[plan.ColumnIndex] = perColumn.GetValueOrDefault(plan.ColumnIndex) + plan.BoundaryValues.Count;
        }

        // With three values on column 0 and two on column 1, five rows are needed for column 0
        // alone only if they share it; across columns it is the max, here 3.
        return perColumn.Count == 0 ? 0 : Math.Min(rowCount, perColumn.Values.Max());
    }

    /// <summary>
    /// The rows each plan's fraction is drawn onto, as a count and a start row.
    /// Draws start below the boundary rows and stay disjoint. A plan that shares
    /// its conjunction's slice rides the rows of the plan that opened it.
    /// </summary>
    public IEnumerable<(BranchColumnPlan Plan, ValueDemand Fraction, int Count, int Start)> FractionDraws(
        IReadOnlyList<BranchColumnPlan> plans,
        int boundaryRows,
        int rowCount)
    {
        var sharedSlices = SharedSlices(plans);

        // Only plans that open their own slice claim rows; sharers ride them.
        var claiming = plans
            .Where((_, i) => sharedSlices[i] is null)
            .ToArray();
        // Summed as long so that large demands cannot overflow int.
        var totalSplit = claiming.Sum(plan => (long)(plan.FractionDemand?.Count ?? 0));
        var available = Math.Max(0, rowCount - boundaryRows);
        // When the demands fit in the rows left, each share is drawn as asked.
        // Otherwise every positive share keeps one row and the spare rows are
        // split in proportion to what each asked beyond that.
        var shareable = claiming.Count(plan => plan.FractionDemand is { Count: > 0 });
        // Each positive share keeps one row first, so the spare is what remains to split beyond
        // those single rows.
        var spare = Math.Max(0, available - shareable);
        // Scaling is triggered by the total ask, not by the count of shares.
        var scaleShares = totalSplit > available;

        var start = boundaryRows;
        var sliceStart = new Dictionary<string, (int Count, int Start)>(StringComparer.Ordinal);
        for (var i = 0; i < plans.Count; i++)
        {
            var plan = plans[i];
            if (plan.FractionDemand is not { } fraction)
                continue;

            // A sharer takes the slice already allotted to its conjunction.
            if (sharedSlices[i] is { } sliced)
            {
                // A sharer whose opener got no rows, because the table was already full, gets no
                // draw at all.
                if (!sliceStart.TryGetValue(sliced, out var shared))
                    continue;

                yield return (plan, fraction, shared.Count, shared.Start);
                continue;
            }

            if (start >= rowCount)
                continue;

            // For example, asks 5 and 3 with 4 rows available give shareable 2 and spare 2: 1 +
            // 4*2/6 = 2 and 1 + 2*2/6 = 1.
            var need = scaleShares ? ScaledShare(fraction.Count, spare, totalSplit - shareable) : fraction.Count;
            // Integer rounding and the cap keep draws inside the table, though rows may be left
            // unused.
            var count = Math.Min(need, rowCount - start);
            if (plan.ConjunctionId is { } conjunctionId)
                sliceStart.TryAdd(conjunctionId, (count, start));
            yield return (plan, fraction, count, start);
            start += count;
        }
    }

    /// <summary>
    /// The plans that get no rows from either the boundary pins or the
    /// <see cref="FractionDraws"/>.
    /// </summary>
    public IReadOnlyList<BranchColumnPlan> PlansWithoutRows(
        IReadOnlyList<BranchColumnPlan> plans,
        int boundaryRows,
        int rowCount)
    {
        // Reference identity, not structural: two sibling columns' plans can be
        // record-equal (same expression, same arm), and a value-keyed set would
        // treat the second as already claimed and starve it.
        var withRows = new HashSet<BranchColumnPlan>(ReferenceEqualityComparer.Instance);

        // A plan's boundary values start where the earlier plans on the same
        // column end. The plan has rows if that start lies within the
        // boundary rows.
        var boundaryRowFor = new Dictionary<int, int>();
        foreach (var plan in plans)
        {
            var boundaryEnd = boundaryRowFor.GetValueOrDefault(plan.ColumnIndex);
            // A plan whose boundary values start below the cap gets rows even if only some of its
            // values fit.
            if (plan.BoundaryValues.Count > 0 && boundaryEnd < boundaryRows)
                withRows.Add(plan);
            boundaryRowFor[plan.ColumnIndex] = boundaryEnd + plan.BoundaryValues.Count;
        }

        foreach (var (plan, _, count, _) in FractionDraws(plans, boundaryRows, rowCount))
        {
            if (count > 0)
                withRows.Add(plan);
        }

        return [.. plans.Where(plan => !withRows.Contains(plan))];
    }

    /// <summary>
    /// A share scaled down to the spare rows. Any positive ask keeps one row
    /// and gets its part of the spare rows for what it asked beyond that.
    /// Without spare rows it is one row.
    /// </summary>
    static int ScaledShare(int asked, long spare, long askedBeyondOne)
    {
        if (asked > 0)
        {
            if (spare != 0)
                return 1 + (int)((asked - 1L) * spare / askedBeyondOne);
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// For each plan, the id of the conjunction whose slice it rides. The id is
    /// set when an earlier plan on another column already opened a slice with
    /// the same id. Only plans on both arms with a positive fraction demand
    /// take part. Null when the plan opens its slice or does not share.
    /// </summary>
    static string?[] SharedSlices(IReadOnlyList<BranchColumnPlan> plans)
    {
        var shared = new string?[plans.Count];
        // The columns seen so far under each conjunction id.
        var sharers = new Dictionary<string, HashSet<int>>(StringComparer.Ordinal);

        for (var i = 0; i < plans.Count; i++)
        {
            var plan = plans[i];
            if (plan is not { ConjunctionId: { } id, Arm: BranchArm.Satisfying })
                continue;
            if (plan.FractionDemand is not { Count: > 0 })
                continue;

            if (!sharers.TryGetValue(id, out var columns))
            {
                // The first plan under an id opens the slice and stays null, so it claims rows
                // itself.
                sharers[id] = [plan.ColumnIndex];
                continue;
            }

            // A second plan on a column already seen under this id is not a sharer and claims its
            // own rows.
            if (columns.Add(plan.ColumnIndex))
                shared[i] = id;
        }

        return shared;
    }
}
