/*
 * Reads a Snowflake table's CLUSTERING_KEY from INFORMATION_SCHEMA.TABLES and keeps its first
 * column name as the prune column.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Doctor.PhysicalKeys;

/// <summary>
/// Snowflake exposes the first clustering key column through <c>INFORMATION_SCHEMA.TABLES</c>.
/// </summary>
public sealed class SnowflakePhysicalKeyCatalog : PhysicalKeyCatalog
{
    private const string Query = "SELECT CLUSTERING_KEY AS {0} FROM {1} WHERE UPPER(TABLE_SCHEMA) = UPPER('{2}') AND UPPER(TABLE_NAME) = UPPER('{3}')";

    private SnowflakePhysicalKeyCatalog()
    {
    }

    public override string BuildQuery(string? database, string schema, string table)
    {
        // A null database leaves the view unqualified, which resolves it against the session's
        // current database.
        var source = database is null ? "INFORMATION_SCHEMA.TABLES" : $"{database}.INFORMATION_SCHEMA.TABLES";
        return string.Format(Query, PruneColumnAlias, source, Literal(schema), Literal(table));
    }

    /// <summary>
    /// LINEAR(order_date, region) gives "order_date", because the LINEAR token is skipped.
    /// </summary>
    public override string? ParsePruneColumn(string? value) =>
        string.IsNullOrWhiteSpace(value) ? null : FirstIdentifierToken(value, "LINEAR");

    /// <summary>
    /// Singleton instance.
    /// </summary>
    public static SnowflakePhysicalKeyCatalog Instance { get; } = new();
}
