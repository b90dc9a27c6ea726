namespace Snowflake.DataMigrator.Core.Infrastructure;

/// <summary>
/// Represents the metadata of a table
/// </summary>
public class TableMetadataRedshift : TableMetadata
{
    /// <summary>
    /// These flags are settable and are carried across by the copy constructor.
    /// </summary>
    public bool RequiresLoadTransformation { get; set; }
    public bool RequiresUnloadTransformation { get; set; }
    public bool IsSnowflakeCompatible { get; set; }

    /// <summary>
    /// Initializes a new TableMetadataRedshift
    /// </summary>
    /// <param name="schema">The name of the schema that the table is located within</param>
    /// <param name="name">The name of the table</param>
    /// <param name="totalRows">The total number of rows contained within the table</param>
    /// <param name="averageRowSizeInBytes">The average row size of the table</param>
    /// <param name="totalTableSizeInMb">The total size of the table</param>
    /// <param name="sourceDatabase">The name of the database that the table is located within</param>
    /// <param name="targetDatabase">The name of the target database</param>
    /// <param name="targetSchema">The name of the target schema</param>
    /// <param name="targetName">The name of the target table</param>
    public TableMetadataRedshift(
        string sourceDatabase,
        string schema,
        string name,
        long totalRows,
        decimal averageRowSizeInBytes,
        decimal totalTableSizeInMb,
        string? targetDatabase = null,
        string? targetSchema = null,
        string? targetName = null)
        : base(sourceDatabase, schema, name, totalRows, averageRowSizeInBytes, totalTableSizeInMb, targetDatabase, targetSchema, targetName)
    {
    }

    /// <summary>
    /// Unlike the base copy constructor, targetDatabase is optional here; when it is null it falls
    /// back to the source database, not to the existing target database.
    /// </summary>
    public TableMetadataRedshift(
        TableMetadataRedshift existingTableMetadata,
        string targetSchema,
        string targetName,
        string? targetDatabase = null)
    : base(
        existingTableMetadata.SourceDatabase,
        existingTableMetadata.Schema,
        existingTableMetadata.Name,
        existingTableMetadata.TotalRows,
        existingTableMetadata.AverageRowSizeInBytes,
        existingTableMetadata.TotalTableSizeInMb,
        targetDatabase,
        targetSchema,
        targetName)
    {
        // These checks run after the base constructor, so a null target is already replaced by the
        // source value before it is checked; only empty or whitespace names throw.
        ArgumentException.ThrowIfNullOrWhiteSpace(targetSchema);
        ArgumentException.ThrowIfNullOrWhiteSpace(targetName);

        RequiresUnloadTransformation = existingTableMetadata.RequiresUnloadTransformation;
        RequiresLoadTransformation = existingTableMetadata.RequiresLoadTransformation;
        IsSnowflakeCompatible = existingTableMetadata.IsSnowflakeCompatible;
        // Columns must be added here because the base constructor called does not copy them.
        AddColumnsRange(existingTableMetadata.Columns);
    }
}
