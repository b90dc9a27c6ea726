namespace Snowflake.SnowConvert.Jobs.Services.Doctor.PhysicalKeys;

/// <summary>
/// SQL Server (and Azure Synapse) stores rows in the order of the clustered index, so its first key
/// column is the column the source can skip rows on.
/// </summary>
public sealed class SqlServerPhysicalKeyCatalog : PhysicalKeyCatalog
{
    /// <summary>
    /// {1} is the catalog prefix ("[db]." or empty), {2} the schema, {3} the table. Only clustered
    /// indexes (type 1) count, and only their first key column.
    /// </summary>
    private const string Query =
        "SELECT TOP 1 c.name AS {0} FROM {1}sys.indexes i " +
        "INNER JOIN {1}sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id " +
        "INNER JOIN {1}sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id " +
        "INNER JOIN {1}sys.tables t ON t.object_id = i.object_id " +
        "INNER JOIN {1}sys.schemas s ON s.schema_id = t.schema_id " +
        "WHERE s.name = N'{2}' AND t.name = N'{3}' AND i.type = 1 AND ic.key_ordinal = 1";

    private SqlServerPhysicalKeyCatalog()
    {
    }

    public override string BuildQuery(string? database, string schema, string table) =>
        string.Format(Query, PruneColumnAlias, CatalogPrefix(database), Literal(schema), Literal(table));

    /// <summary>
    /// A database name is bracket-quoted (with "]" doubled) so the catalog views of that database
    /// are read; without one the connection's current database is used.
    /// </summary>
    private static string CatalogPrefix(string? database) =>
        string.IsNullOrWhiteSpace(database) ? string.Empty : $"[{database.Trim().Replace("]", "]]", StringComparison.Ordinal)}].";

    /// <summary>
    /// Singleton instance.
    /// </summary>
    public static SqlServerPhysicalKeyCatalog Instance { get; } = new();
}
