/*
 * Recomputes branch coverage once rows are frozen. For each frozen table, in ordinal name order,
 * it asks the coverage source for the table's branch plans. It drops branches that the previous
 * manifest already records on rows or that the caller marks uncredited, and evaluates the rest
 * against the frozen cells. Satisfying arms found there become that table's credits. Branches
 * neither satisfied nor listed as unplaced in the manifest are reported as uncovered, grouped by
 * branch id.
 */
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Decides, against the freshly frozen rows, which branches were covered and which remained uncovered.
///
/// Planning runs before the child table exists, so its credits are provisional; branches not yet
/// credited are re-checked here against the frozen rows.
/// </summary>
internal sealed class FrozenBranchCoverageGate
{
    /// <summary>
    /// Both maps are keyed by the frozen table's full object name; each uncovered list holds one
    /// group per branch id, sorted ordinally.
    /// </summary>
    internal sealed record Verdict(IReadOnlyDictionary<string, IReadOnlyList<RowBranchProvenance>> Credits, IReadOnlyDictionary<string, IReadOnlyList<IGrouping<string, BranchColumnPlan>>> Uncovered);

    public Verdict Check(
        TestbedState state,
        IReadOnlyList<FrozenTableData> frozenTables,
        GenerationManifest previousManifest,
        int seed,
        LikeSyntax likeSyntax,
        IReadOnlyDictionary<string, HashSet<string>>? uncreditedBranchIds = null)
    {
        Dictionary<string, IReadOnlyList<RowBranchProvenance>> credits = new(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, IReadOnlyList<IGrouping<string, BranchColumnPlan>>> uncovered = new(StringComparer.OrdinalIgnoreCase);
        // With no frozen tables nothing is evaluated, and both maps come back empty.
        if (frozenTables.Count == 0)
        {
            return new Verdict(credits, uncovered);
        }

        // Manifest entries sharing an object name are merged, so their branch ids are unioned
        // rather than overwritten.
        IReadOnlyDictionary<string, HashSet<string>> recordedBranchIds = BranchIdsByObject(previousManifest, entry => entry.BranchRows.SelectMany(row => row.BranchIds));
        IReadOnlyDictionary<string, HashSet<string>> unplacedBranchIds = BranchIdsByObject(previousManifest, entry => entry.UnplacedBranchIds ?? []);
        BranchCoverageSource coverageSource = new(state, likeSyntax);
        BranchPredicateIndex predicates = new(state);

        foreach (FrozenTableData frozen in frozenTables.OrderBy(f => f.Table.Object, StringComparer.Ordinal))
        {
            IReadOnlyList<BranchColumnPlan> plans = coverageSource.ForTable(frozen.Table, frozen.RowCount, seed).Item1;
            // Manifest lookups use the stripped name, while the caller's uncredited map and the
            // result maps use the full object name.
            string tableKey = IdentifierNormalizer.StripQualifiedName(frozen.Table.Object);
            HashSet<string> recorded = recordedBranchIds.GetValueOrDefault(tableKey) ?? [];
            HashSet<string> uncredited = (uncreditedBranchIds?.GetValueOrDefault(frozen.Table.Object)) ?? [];
            // A branch is re-checked only if neither the manifest's branch rows nor the caller's
            // uncredited set names it; a table with nothing left to check gets no entry in either
            // result map.
            IReadOnlyList<BranchColumnPlan> notYetCredited = [.. plans.Where(plan => !recorded.Contains(plan.BranchId) && !uncredited.Contains(plan.BranchId))];
            if (notYetCredited.Count == 0)
            {
                continue;
            }

            HashSet<string> unplaced = unplacedBranchIds.GetValueOrDefault(tableKey) ?? [];
            IReadOnlyList<RowBranchProvenance> recovered = WitnessOnFrozenRows(frozen, notYetCredited, predicates, likeSyntax);
            HashSet<string> satisfied = SatisfiedBranchIds(recovered);
            // A branch can have several plans, one per column, so grouping by id reports each
            // missing branch once; branches the manifest lists as unplaced are left out, since
            // they were never placed.
            List<IGrouping<string, BranchColumnPlan>> missing = [.. notYetCredited
                .Where(plan => !satisfied.Contains(plan.BranchId) && !unplaced.Contains(plan.BranchId))
                .GroupBy(plan => plan.BranchId, StringComparer.Ordinal)
                .OrderBy(group => group.Key, StringComparer.Ordinal)];

            if (missing.Count > 0)
            {
                uncovered[frozen.Table.Object] = missing;
            }

            // Credits are stored even when nothing was recovered, so every table that was
            // re-checked gets an entry.
            credits[frozen.Table.Object] = recovered;
        }

        return new Verdict(credits, uncovered);
    }

    private static IReadOnlyList<RowBranchProvenance> WitnessOnFrozenRows(FrozenTableData frozen, IReadOnlyList<BranchColumnPlan> plans, BranchPredicateIndex predicates, LikeSyntax likeSyntax)
    {
        IReadOnlyList<ColumnState> columns = frozen.Table.Columns;
        Dictionary<string, int> columnIndexes = frozen.Table.ColumnIndexByName();
        RowPredicateEvaluator evaluator = new(columns, columnIndexes, likeSyntax);

        WholePredicateCheck wholePredicates = new(predicates, frozen.Table, evaluator, frozen.ColumnCells());

        // Credits the plans' arms that the frozen rows satisfy.
        return wholePredicates.CreditUncreditedArms(plans, [], frozen.RowCount);
    }

    /// <summary>
    /// Only arms whose text parses as the satisfying arm count, so a branch credited only on other
    /// arms is still treated as unsatisfied.
    /// </summary>
    private static HashSet<string> SatisfiedBranchIds(IReadOnlyList<RowBranchProvenance> credits) =>
        [.. credits
            .SelectMany(entry => entry.BranchArms ?? [])
            .Where(arm => BranchArmText.TryParse(arm.Arm) == BranchArm.Satisfying)
            .Select(arm => arm.BranchId)];

    /// <summary>
    /// A null manifest yields an empty map; object names match case-insensitively, branch ids
    /// ordinally.
    /// </summary>
    private static IReadOnlyDictionary<string, HashSet<string>> BranchIdsByObject(GenerationManifest? previousManifest, Func<ManifestEntry, IEnumerable<string>> branchIdsOf)
    {
        Dictionary<string, HashSet<string>> branchIdsByObject = new(StringComparer.OrdinalIgnoreCase);
        foreach (ManifestEntry entry in previousManifest?.Tables ?? [])
        {
            if (!branchIdsByObject.TryGetValue(entry.Object, out HashSet<string>? ids))
            {
                ids = new(StringComparer.Ordinal);
                branchIdsByObject[entry.Object] = ids;
            }
            ids.UnionWith(branchIdsOf(entry));
        }
        return branchIdsByObject;
    }
}
