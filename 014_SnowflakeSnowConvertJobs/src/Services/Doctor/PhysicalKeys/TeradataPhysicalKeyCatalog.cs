namespace Snowflake.SnowConvert.Jobs.Services.Doctor.PhysicalKeys;

/// <summary>
/// Teradata distributes rows by the primary index and can skip row partitions by the partitioning
/// expression of a partitioned primary index.
/// </summary>
public sealed class TeradataPhysicalKeyCatalog : PhysicalKeyCatalog
{
    /// <summary>
    /// The prune column comes from the table's partitioning constraint text, the distribution column
    /// from the first column of its primary index (partitioned or not). Each is a scalar subquery, so
    /// a table without one of them yields NULL for it.
    /// </summary>
    private const string Query =
        "SELECT " +
        "(SELECT MAX(ConstraintText) FROM DBC.PartitioningConstraintsV WHERE DatabaseName = '{2}' AND TableName = '{3}') AS {0}, " +
        "(SELECT MAX(TRIM(ColumnName)) FROM DBC.IndicesV WHERE DatabaseName = '{2}' AND TableName = '{3}' " +
        "AND IndexType IN ('P', 'Q') AND ColumnPosition = 1) AS {1}";

    private TeradataPhysicalKeyCatalog()
    {
    }

    /// <summary>
    /// The database argument is ignored: in Teradata the schema is the database.
    /// </summary>
    public override string BuildQuery(string? database, string schema, string table) =>
        string.Format(Query, PruneColumnAlias, DistributionColumnAlias, Literal(schema), Literal(table));

    /// <summary>
    /// The constraint reads like "CHECK ((RANGE_N(sale_date BETWEEN DATE '2020-01-01' AND ...)))";
    /// the first identifier that is not part of the partitioning syntax is the column.
    /// </summary>
    public override string? ParsePruneColumn(string? value) =>
        string.IsNullOrWhiteSpace(value)
            ? null
            : FirstIdentifierToken(value, "CHECK", "RANGE_N", "CASE_N", "PARTITION", "BY", "BETWEEN", "AND", "DATE", "TIMESTAMP", "CAST", "AS", "EACH", "INTERVAL", "NO", "RANGE", "UNKNOWN", "OR");

    public override string? ParseDistributionColumn(string? value) =>
        string.IsNullOrWhiteSpace(value) ? null : value.Trim();

    /// <summary>
    /// Singleton instance.
    /// </summary>
    public static TeradataPhysicalKeyCatalog Instance { get; } = new();
}
