/*
 * Reports correlated groups whose table path cannot be resolved against the known tables. Each
 * group is passed to CorrelatedGroupPathResolver with a name index of the tables. A group is
 * reported only when no plan comes back and a diagnostic does, and that diagnostic becomes the
 * issue detail.
 */
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

internal static class CorrelatedGroupBindabilityChecker
{
    private const string IdPrefix = "unsatisfied";

    internal static IReadOnlyList<UnsatisfiedConstraintIssue> Check(
        IReadOnlyList<CorrelatedGroupState> groups,
        IReadOnlyList<TestbedTableState> tables)
    {
        if (groups.Count == 0)
        {
            return [];
        }

        var tablesByName = TableIndex.ByName(tables);
        List<UnsatisfiedConstraintIssue> issues = new();

        foreach (var group in groups)
        {
            var resolution = CorrelatedGroupPathResolver.Resolve(group, tablesByName, 0);
            // A group that returns neither a plan nor a diagnostic is also skipped, not reported.
            if (resolution.Plan is not null || resolution.Diagnostic is not { } diag)
            {
                continue;
            }

            var bucket = string.IsNullOrWhiteSpace(group.GroupId) ? "<missing group_id>" : group.GroupId;
            // A blank group id becomes a placeholder so the id still composes. The issue table is
            // the group's first non-empty table name, or an empty string when there is none.
            issues.Add(new UnsatisfiedConstraintIssue
            {
                Id = IssueId.Compose(IdPrefix, "correlated_group_unbindable", bucket),
                Object = bucket,
                Table = group.Tables.Select(t => t.Table).FirstOrDefault(t => !string.IsNullOrEmpty(t)) ?? string.Empty,
                Column = null,
                Kind = "correlated_group_unbindable",
                Detail = diag
            });
        }

        return issues;
    }
}
