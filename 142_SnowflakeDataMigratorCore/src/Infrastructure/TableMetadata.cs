using System.ComponentModel.DataAnnotations;

namespace Snowflake.DataMigrator.Core.Infrastructure;

/// <summary>
/// Represents the metadata of a table
/// </summary>
public class TableMetadata
{
    /// <summary>
    /// Columns are keyed by name with the dictionary's default, case-sensitive, comparer, so "Id"
    /// and "id" are separate entries.
    /// </summary>
    private readonly Dictionary<string, ColumnMetadata> _columnLookup = new();

    public string Schema { get; }

    public string Name { get; }

    public string SourceDatabase { get; }

    public string TargetSchema { get; }

    public string TargetName { get; }

    public long TotalRows { get; }

    public string TargetDatabase { get; }

    public decimal AverageRowSizeInBytes { get; }

    public decimal TotalTableSizeInMb { get; }

    /// <summary>
    /// Column order follows the dictionary's enumeration, which is not guaranteed to match
    /// insertion order.
    /// </summary>
    public IReadOnlyCollection<ColumnMetadata> Columns => _columnLookup.Values;

    /// <summary>
    /// Initializes a new <see cref="TableMetadata"/>
    /// </summary>
    /// <param name="sourceDatabase">The name of the database that the table is located within</param>
    /// <param name="schema">The name of the schema that the table is located within</param>
    /// <param name="name">The name of the table</param>
    /// <param name="totalRows">The total number of rows contained within the table</param>
    /// <param name="averageRowSizeInBytes">The average row size of the table</param>
    /// <param name="totalTableSizeInMb">The total size of the table</param>
    /// <param name="targetDatabase">The name of the target database</param>
    /// <param name="targetSchema">The name of the target schema</param>
    /// <param name="targetName">The name of the target table</param>
    public TableMetadata(
        string sourceDatabase,
        string schema,
        string name,
        long totalRows,
        decimal averageRowSizeInBytes,
        decimal totalTableSizeInMb,
        string? targetDatabase = null,
        string? targetSchema = null,
        string? targetName = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(sourceDatabase);
        ArgumentException.ThrowIfNullOrWhiteSpace(schema);
        ArgumentException.ThrowIfNullOrWhiteSpace(name);

        SourceDatabase = sourceDatabase;
        Schema = schema;
        Name = name;
        // Each target field that is null falls back to its source value, so by default the table
        // maps to the same database, schema and name.
        TargetDatabase = targetDatabase ?? sourceDatabase;
        TargetSchema = targetSchema ?? Schema;
        TargetName = targetName ?? Name;
        TotalRows = totalRows;
        AverageRowSizeInBytes = averageRowSizeInBytes;
        TotalTableSizeInMb = totalTableSizeInMb;
    }

    public TableMetadata(
        TableMetadata existingTableMetadata,
        string targetSchema,
        string targetName,
        string targetDatabase)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(targetSchema);
        ArgumentException.ThrowIfNullOrWhiteSpace(targetDatabase);
        ArgumentException.ThrowIfNullOrWhiteSpace(targetName);

        // Only the target names change; source identity, row count and sizes are taken from the
        // existing metadata.
        Schema = existingTableMetadata.Schema;
        Name = existingTableMetadata.Name;
        SourceDatabase = existingTableMetadata.SourceDatabase;
        TargetSchema = targetSchema;
        TargetName = targetName;
        TargetDatabase = targetDatabase;
        TotalRows = existingTableMetadata.TotalRows;
        AverageRowSizeInBytes = existingTableMetadata.AverageRowSizeInBytes;
        TotalTableSizeInMb = existingTableMetadata.TotalTableSizeInMb;
        // Column objects are shared with the existing instance rather than copied.
        AddColumnsRange(existingTableMetadata.Columns);
    }

    /// <summary>
    /// Adds a new column to the list of columns
    /// </summary>
    /// <param name="columnMetadata">The column that is being added</param>
    public void AddColumn(ColumnMetadata columnMetadata)
    {
        // TryAdd keeps the first column with a given name; a later duplicate is ignored, and the
        // assignment inside only rewrites the same value.
        if (_columnLookup.TryAdd(columnMetadata.Name, columnMetadata))
        {
            _columnLookup[columnMetadata.Name] = columnMetadata;
        }
    }

    /// <summary>
    /// Add range of columns to the <see cref="TableMetadata"/>
    /// </summary>
    /// <param name="columns">The columns that are being added</param>
    public void AddColumnsRange(IEnumerable<ColumnMetadata> columns)
    {
        foreach (var column in columns)
        {
            AddColumn(column);
        }
    }

    /// <summary>
    /// Gets a column's (converted) type given its name
    /// </summary>
    /// <param name="columnName">The column's name</param>
    /// <returns>The column found if there's one, otherwise null</returns>
    public ColumnMetadata? GetColumn(string columnName)
    {
        // Returns null rather than throwing when the name is not found.
        return _columnLookup.TryGetValue(columnName, out var value) ? value : null;
    }

    public override string ToString()
    {
        return Schema + "." + Name;
    }
}
