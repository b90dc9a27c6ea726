using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Aggregates the exclusion-constraint sources routed to one coarse coordination cluster into per-column exclusion
/// buckets. Two predicates over one column share a bucket exactly when they use the same operator and the same
/// comparison-value set. Predicates without a column or operator, or over a table outside the cluster, are ignored.
/// A column earning more than one bucket becomes a constraint group; single-bucket columns are not returned.
/// </summary>
internal sealed class ExclusionConstraintCoordinator
{
    /// <summary>Builds the per-column exclusion groups, ordered by column, for one coordination cluster.</summary>
    public IReadOnlyList<ExclusionConstraintGroup> Coordinate(
        IReadOnlyList<ITestbedConstraintSource> clusterConstraintSources,
        IReadOnlyList<TestbedTableState> clusterTables)
    {
        // Table names match case-insensitively, and the cluster's own spelling of the table name
        // is used in the column key.
        var clusterTableObjects = new HashSet<string>(clusterTables.Select(t => t.Object), StringComparer.OrdinalIgnoreCase);
        // Sorted dictionaries make both the group order and the bucket order within a column
        // deterministic.
        var bucketsByColumn = new SortedDictionary<string, SortedDictionary<string, ExclusionBucket>>(StringComparer.OrdinalIgnoreCase);
        foreach (ProcedurePredicateState predicate in clusterConstraintSources.SelectMany(source => source.Predicates))
        {
            if (predicate.Column.Length == 0 || predicate.Operator.Length == 0)
            {
                continue;
            }

            if (string.IsNullOrEmpty(predicate.Table) || !clusterTableObjects.TryGetValue(predicate.Table, out string? table))
            {
                continue;
            }

            string columnKey = $"{table}.{predicate.Column}";
            if (!bucketsByColumn.TryGetValue(columnKey, out SortedDictionary<string, ExclusionBucket>? buckets))
            {
                buckets = new SortedDictionary<string, ExclusionBucket>(StringComparer.Ordinal);
                bucketsByColumn[columnKey] = buckets;
            }

            // TryAdd keeps the first predicate for each signature; later duplicates add nothing.
            buckets.TryAdd(BucketSignature(predicate), new ExclusionBucket
            {
                Operator = predicate.Operator,
                Values = [.. predicate.Values],
            });
        }

        var groups = new List<ExclusionConstraintGroup>();
        groups.AddRange(bucketsByColumn
            .Where(entry => entry.Value.Count > 1)
            .Select(entry => new ExclusionConstraintGroup
            {
                Column = entry.Key,
                Buckets = entry.Value.Values.ToArray(),
            }));
        return groups;
    }

    /// <summary>
    /// The bucketing signature: operator plus the sorted comparison-value set. Predicates agreeing on operator and
    /// values share the bucket; disagreement in either splits it.
    /// </summary>
    private static string BucketSignature(ProcedurePredicateState predicate) =>
        LengthPrefixed(predicate.Operator) + string.Concat(predicate.Values.OrderBy(v => v, StringComparer.Ordinal).Select(LengthPrefixed));

    /// <summary>
    /// The length prefix keeps concatenation unambiguous, so operator "a" with value "bc" differs
    /// from "ab" with "c" ("1:a2:bc" versus "2:ab1:c").
    /// </summary>
    private static string LengthPrefixed(string value) => $"{value.Length}:{value}";
}
