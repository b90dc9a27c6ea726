/*
 * Builds one BigQuery INFORMATION_SCHEMA query that picks a single prune column for a table and
 * also reports whether its require_partition_filter option is true. The query ranks three
 * candidates: the partitioning column (1), the _PARTITIONTIME pseudo-column when the PARTITIONS
 * view lists a partition with an id (2), and the first clustering column (3). The lowest rank
 * wins. ParseRequirePartitionFilter then reads the flag from the result row.
 */
using System;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.PhysicalKeys;

/// <summary>
/// BigQuery uses partition and clustering columns as physical pruning keys.
/// </summary>
public sealed class BigQueryPhysicalKeyCatalog : PhysicalKeyCatalog
{
    public const string PartitionTimeColumn = "_PARTITIONTIME";

    /// <summary>
    /// Slots: {0} dataset prefix, {1} escaped table, {2} pseudo-column, {3} prune alias, {4} flag
    /// alias. With no candidate, no row comes back.
    /// </summary>
    private const string Query = """
        SELECT {3}, (SELECT COUNT(*) > 0 FROM {0}.INFORMATION_SCHEMA.TABLE_OPTIONS WHERE table_name = '{1}' AND option_name = '{4}' AND LOWER(option_value) = 'true') AS {4} FROM (SELECT column_name AS {3}, 1 AS priority FROM {0}.INFORMATION_SCHEMA.COLUMNS WHERE table_name = '{1}' AND is_partitioning_column = 'YES' UNION ALL SELECT '{2}', 2 FROM (SELECT 1 FROM {0}.INFORMATION_SCHEMA.PARTITIONS WHERE table_name = '{1}' AND partition_id IS NOT NULL LIMIT 1) UNION ALL SELECT column_name, 3 FROM {0}.INFORMATION_SCHEMA.COLUMNS WHERE table_name = '{1}' AND clustering_ordinal_position = 1) AS prune_candidates ORDER BY priority LIMIT 1
        """;

    private BigQueryPhysicalKeyCatalog()
    {
    }

    /// <summary>
    /// Backticks the dataset prefix, optionally qualified by its project.
    /// </summary>
    public override string BuildQuery(string? database, string schema, string table)
    {
        // Schema "sales" alone gives `sales`; with database "proj" it gives `proj.sales`, one
        // backtick pair around both parts.
        var datasetPrefix = string.IsNullOrWhiteSpace(database)
            ? $"`{schema}`"
            : $"`{database}.{schema}`";
        return string.Format(
            Query,
            datasetPrefix,
            Literal(table),
            PartitionTimeColumn,
            PruneColumnAlias,
            RequirePartitionFilterAlias);
    }

    public override bool ParseRequirePartitionFilter(object? value)
    {
        if (value is null)
        {
            return false;
        }

        // A driver may return the flag as a real boolean or as text, so both are handled.
        if (value is bool booleanValue)
        {
            return booleanValue;
        }

        var text = value.ToString()?.Trim() ?? string.Empty;
        // Text such as " TRUE " or "1" gives true; any other text gives false.
        return text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.Equals("1", StringComparison.Ordinal);
    }

    public static bool IsSafeIdentifier(string part) => Prerequisites.PrerequisiteSql.IsBigQueryIdentifier(part);

    /// <summary>
    /// Singleton instance.
    /// </summary>
    public static BigQueryPhysicalKeyCatalog Instance { get; } = new();
}
