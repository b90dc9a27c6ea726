using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// One stage's tally.
/// </summary>
/// <remarks>
/// Carries the count, the per-reason breakdown and the two offending arm lists
/// for one stage, and nothing else.
/// </remarks>
internal sealed record ObligationStageTally(
    int Total,
    int Reached,
    IReadOnlyDictionary<ObligationDropReason, int> ByReason,
    IReadOnlyList<ObligationKey> Unaccounted,
    IReadOnlyList<ObligationKey> Unknown)
{
    /// <summary>
    /// The invariant this tally enforces: every arm is reached or carries a
    /// reason and no arm is unaccounted or unknown.
    /// </summary>
    internal bool BucketsSumMatchesTotal
        => Reached + ByReason.Values.Sum() == Total && Unaccounted.Count == 0 && Unknown.Count == 0;
}

/// <summary>
/// The enforced totality property for one run, built by
/// <see cref="ObligationTotalityCheck.Evaluate"/>.
/// </summary>
/// <param name="Plan">What shaping planned against, versus what the matrix kept.</param>
/// <param name="List">What the disposition listing wrote, versus what the matrix kept.</param>
/// <param name="ParameterPinDrops">
/// Arms whose parameter pin was dropped, counted by reason. These are only
/// ever reported, never counted in either tally.
/// </param>
internal sealed record ObligationTotalityReport(
    ObligationStageTally Plan,
    ObligationStageTally List,
    IReadOnlyDictionary<ObligationDropReason, int> ParameterPinDrops)
{
    /// <summary>
    /// Pin drops take no part here, so dropped pins never make the property fail.
    /// </summary>
    internal bool Holds => Plan.BucketsSumMatchesTotal && List.BucketsSumMatchesTotal;

    /// <summary>
    /// Every arm the enforced totality property has no disposition for: arms
    /// nothing accounted for plus arms a stage recorded that the mined set
    /// does not hold.
    /// </summary>
    internal int UnaccountedArms
        => Plan.Unaccounted.Count + Plan.Unknown.Count + List.Unaccounted.Count + List.Unknown.Count;

    /// <summary>
    /// Yields text like "plan: 5 arm(s) = planned 3 + &lt;reason&gt; 2; list: ...", with pins shown
    /// as "none" when no pin drop has a count above zero.
    /// </summary>
    internal string Describe()
        => $"plan: {DescribeStage(Plan, "planned")}; list: {DescribeStage(List, "listed")}; " +
        $"parameter pins dropped: {DescribeReasons(ParameterPinDrops, "none")}";

    private static string DescribeStage(ObligationStageTally stage, string reachedLabel)
    {
        var parts = new List<string> { $"{reachedLabel} {stage.Reached}" };
        parts.AddRange(ReasonParts(stage.ByReason));
        if (stage.Unaccounted.Count > 0)
        {
            parts.Add($"unaccounted {stage.Unaccounted.Count}");
        }

        if (stage.Unknown.Count > 0)
        {
            parts.Add($"unknown {stage.Unknown.Count}");
        }

        return $"{stage.Total} arm(s) = {string.Join(" + ", parts)}";
    }

    private static string DescribeReasons(
        IReadOnlyDictionary<ObligationDropReason, int> counts,
        string whenEmpty)
    {
        var parts = ReasonParts(counts);
        return parts.Count > 0 ? string.Join(" + ", parts) : whenEmpty;
    }

    /// <summary>
    /// Sorted by enum value so the text is stable across runs regardless of dictionary order.
    /// </summary>
    private static List<string> ReasonParts(IReadOnlyDictionary<ObligationDropReason, int> counts)
        => counts
            .Where(pair => pair.Value > 0)
            .OrderBy(pair => pair.Key)
            .Select(pair => $"{ObligationDropReasonText.ToToken(pair.Key)} {pair.Value}")
            .ToList();
}

/// <summary>
/// Evaluates the enforced totality property from the obligation ledger the
/// build phase captured; one source of truth for hold and breakdown alike.
/// </summary>
internal static class ObligationTotalityCheck
{
    /// <summary>
    /// Distinct union of every materialised row's obligations across the
    /// state's branch sources.
    /// </summary>
    internal static IReadOnlyList<ObligationKey> MinedObligations(TestbedState state)
        => [.. state.GetObjects()
            .OfType<ITestbedBranchSource>()
            .SelectMany(source => source.Obligations)
            .Distinct()];

    internal static ObligationTotalityReport Evaluate(
        IReadOnlyList<ObligationKey> minedObligations,
        ObligationLedgerState ledger)
    {
        // Duplicates in the caller's list are removed here so the total counts each arm once.
        IReadOnlyList<ObligationKey> mined = [.. minedObligations.Distinct()];
        return new ObligationTotalityReport(
            Tally(mined, ledger.Planned, ledger.PlanDrops),
            Tally(mined, ledger.Listed, ledger.ListDrops),
            CountByReason(ledger.ParameterPinDrops.Select(drop => drop.Reason)));
    }

    private static ObligationStageTally Tally(
        IReadOnlyList<ObligationKey> mined,
        IReadOnlyList<ObligationKey> reached,
        IReadOnlyList<ObligationDrop> drops)
    {
        // A key that carries several drops counts under its greatest reason.
        var minedSet = new HashSet<ObligationKey>(mined);
        var reachedSet = new HashSet<ObligationKey>(reached);
        // Taking the maximum relies on the enum order of the reasons; for example, drops with
        // reasons 1 and 3 on one key count once, under 3.
        var byKey = drops
            .GroupBy(drop => drop.Key)
            .ToDictionary(group => group.Key, group => group.Max(drop => drop.Reason));
        var byReason = new List<ObligationDropReason>();
        var unknown = new List<ObligationKey>();
        var reachedCount = 0;
        // Each mined arm lands in exactly one bucket, with reached taking precedence over any
        // drop, so reached plus the reason counts plus unaccounted always equals the mined total.
        foreach (var key in mined)
        {
            if (reachedSet.Contains(key))
            {
                reachedCount++;
            }
            else if (byKey.TryGetValue(key, out var reason))
            {
                byReason.Add(reason);
            }
            else
            {
                // Mined arms with neither a reach nor a drop are reported as unaccounted, which
                // makes the stage fail.
                unknown.Add(key);
            }
        }

        // An arm a stage records that the mined set withheld is evidence the
        // build phase saw a different model than the coverage metric.
        var surplus = reached
            .Concat(drops.Select(drop => drop.Key))
            .Where(key => !minedSet.Contains(key))
            .Distinct()
            .ToArray();
        // The unaccounted arms fill the Unaccounted slot and the surplus keys fill Unknown.
        return new ObligationStageTally(
            mined.Count,
            reachedCount,
            CountByReason(byReason),
            unknown,
            surplus);
    }

    private static IReadOnlyDictionary<ObligationDropReason, int> CountByReason(
        IEnumerable<ObligationDropReason> reasons)
    {
        // Materialised once because the per-reason count below walks it once for every enum value.
        var all = reasons.ToArray();
        // Every reason gets an entry, including zeros, so callers can index any reason; the text
        // output filters zeros out.
        return Enum.GetValues<ObligationDropReason>()
            .ToDictionary(reason => reason, reason => all.Count(r => r == reason));
    }
}
