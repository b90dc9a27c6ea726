/*
 * Builds readable warnings for view joins that the lookup key miner skips, either because the
 * join's key columns do not pair or because an endpoint names no known table. Tables are indexed
 * by object name. Every join of every VIEW source goes to LookupKeyCorrelationMiner.SkipReasonOf.
 * Only the two reasons Describe handles produce a message, so joins that are not skipped,
 * anti-joins and self-joins are dropped. An optional scope keeps only joins that touch a scoped
 * table. Messages go into a set sorted by view name and then by message, so duplicates collapse
 * and the output order does not depend on source order.
 */
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>One warning for every view join whose two sides are drawn independently.</summary>
internal static class UncorrelatedViewJoinDiagnostics
{
    /// <summary>
    /// Returns an empty list when no view join qualifies, including when sources has no views.
    /// </summary>
    internal static System.Collections.Generic.IReadOnlyList<string> Warnings(
            System.Collections.Generic.IReadOnlyList<TestbedTableState> tables,
            System.Collections.Generic.IReadOnlyList<ITestbedConstraintSource> sources,
            System.Collections.Generic.IReadOnlySet<string> scope = null)
    {
        var byName = TableIdentityIndex.ByObjectName(tables);
        var seen = new System.Collections.Generic.SortedSet<(string View, string Message)>();
        foreach (var view in sources.Where(IsView))
        {
            foreach (var join in view.Joins)
            {
                var reason = LookupKeyCorrelationMiner.SkipReasonOf(join, byName);
                // A null skip reason means the miner accepted the join, so it needs no warning.
                if (reason is not { } failure)
                {
                    continue;
                }

                var cause = Describe(failure, join, byName);
                // Describe returns null for AntiJoin and SelfJoin, which are treated as intended
                // and not reported.
                if (cause is null)
                {
                    continue;
                }

                // A join is kept when either side is in scope; a null scope keeps every join.
                if (scope is not null &&
                    !scope.Contains(join.LeftTable) &&
                    !scope.Contains(join.RightTable))
                {
                    continue;
                }

                seen.Add((view.Object,
                    $"View '{view.Object}' join {join.Describe(join.LeftTable, join.RightTable)} " +
                    $"is not correlated: {cause}; each side draws its keys independently, so the view may join no rows."));
            }
        }

        return [.. seen.Select(w => w.Message)];
    }

    /// <summary>
    /// The comparison ignores case, so "view" and "View" both count as views.
    /// </summary>
    private static bool IsView(ITestbedConstraintSource source)
        => string.Equals(source.ObjectType, "VIEW", System.StringComparison.OrdinalIgnoreCase);

    private static string Describe(
            LookupJoinSkip reason,
            ProcedureJoinState join,
            System.Collections.Generic.IReadOnlyDictionary<string, TestbedTableState> byName)
        => reason switch
        {
            LookupJoinSkip.UnpairedColumns =>
                $"its key columns do not pair ({join.LeftColumns.Count} left, {join.RightColumns.Count} right)",
            LookupJoinSkip.UnresolvedEndpoint => UnresolvedEndpoints(join, byName),
            _ => null
        };

    private static string UnresolvedEndpoints(
            ProcedureJoinState join,
            System.Collections.Generic.IReadOnlyDictionary<string, TestbedTableState> byName)
    {
        // Example: LeftTable 'A' is found and RightTable is empty, giving "endpoint (unnamed)
        // resolves to no generated table"; if both sides fail, the two are joined with "and".
        var unresolved = new[] { join.LeftTable, join.RightTable }
            .Where(name => string.IsNullOrEmpty(name) || !byName.ContainsKey(name))
            .Select(name => string.IsNullOrEmpty(name) ? "(unnamed)" : $"'{name}'");
        return "endpoint " + string.Join(" and ", unresolved) + " resolves to no generated table";
    }
}
