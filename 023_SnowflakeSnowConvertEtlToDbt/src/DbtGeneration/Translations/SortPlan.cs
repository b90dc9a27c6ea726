using Snowflake.SnowConvert.EtlToDbt.Models.Order;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Immutable plan extracted for a sort transformation.
/// </summary>
/// <param name="ProjectedColumns">
/// Columns exposed by the operator.</param>
/// <param name="SortKeys">
/// Columns used as the sort specification, in their configured order.</param>
/// <param name="EliminateDuplicates">
/// Whether rows with duplicate sort key values are eliminated.</param>
/// <param name="RequiresComparisonFlagsReview">
/// Whether the comparison flags of the sort keys must be reviewed.</param>
/// <param name="IsResultShapePreserving">
/// Whether the operator leaves the column shape of its input intact.</param>
public record SortPlan(
    IReadOnlyList<SortProjectedColumn> ProjectedColumns,
    IReadOnlyList<OrderSpecifier> SortKeys,
    bool EliminateDuplicates,
    bool RequiresComparisonFlagsReview,
    bool IsResultShapePreserving)
{
    /// <summary>
    /// <c>true</c> when duplicates are eliminated and at least one sort key
    /// is configured.
    /// </summary>
    public bool DeduplicatesRows => EliminateDuplicates && SortKeys.Count > 0;

    /// <summary>
    /// <c>true</c> when rows are deduplicated and a projected column is not
    /// part of the sort keys, so the surviving row of each group must be
    /// reviewed.
    /// </summary>
    public bool RequiresDedupSurvivorReview
    {
        get
        {
            // Without sort keys there is nothing to group on, so no survivor has to be reviewed
            // even when EliminateDuplicates is set.
            if (!DeduplicatesRows) return false;
            // Names are compared ignoring case, so a key "Id" covers a projected "ID".
            var sortKeyColumns = SortKeys
                .Select(key => key.ColumnName)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            // Columns are matched by SourceName, so a renamed projection of a sort key still
            // counts as covered; with keys A and B and projected A, B, C, C triggers the review.
            return ProjectedColumns
                .Any(column => !sortKeyColumns.Contains(column.SourceName));
        }
    }
}
