/*
 * Carries one table's migration progress with value equality, so two snapshots can be compared for
 * changes. The constructor validates source names and row counts, and Equals and GetHashCode use
 * the same fields and the same case rules.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure.Dtos;

public class TableDataMigrationProgressDto
{
    public TableDataMigrationProgressDto(
        string sourceDatabase,
        string sourceTableName,
        string sourceSchemaName,
        string targetDatabase = "",
        string targetTableName = "",
        string targetSchemaName = "",
        long migratedTableRows = 0,
        bool isTableMigrated = false,
        string? errorMessage = null,
        long sourceTableRows = 0,
        decimal tableSizeInMb = 0)
    {
        // Each source name must be non-null and not whitespace, or an ArgumentException is thrown;
        // target names are not checked.
        ArgumentException.ThrowIfNullOrWhiteSpace(sourceTableName);
        ArgumentException.ThrowIfNullOrWhiteSpace(sourceSchemaName);
        ArgumentException.ThrowIfNullOrWhiteSpace(sourceDatabase);

        SourceDatabase = sourceDatabase;
        SourceTableName = sourceTableName;
        SourceSchemaName = sourceSchemaName;
        // The fallback applies only when null is passed explicitly; the default empty string is
        // kept as is.
        TargetDatabase = targetDatabase ?? sourceDatabase;
        TargetTableName = targetTableName;
        TargetSchemaName = targetSchemaName;

        // Negative row counts throw ArgumentOutOfRangeException; zero is allowed.
        ArgumentOutOfRangeException.ThrowIfLessThan(sourceTableRows, 0L);
        SourceTableRows = sourceTableRows;

        ArgumentOutOfRangeException.ThrowIfLessThan(migratedTableRows, 0L);
        MigratedTableRows = migratedTableRows;

        ErrorMessage = errorMessage;
        IsTableMigrated = isTableMigrated;
        TableSizeInMb = tableSizeInMb;
    }

    public string SourceDatabase { get; }
    public string SourceTableName { get; }
    public string SourceSchemaName { get; }
    public string TargetDatabase { get; }
    public string TargetTableName { get; }
    public string TargetSchemaName { get; }
    public long SourceTableRows { get; }
    public long MigratedTableRows { get; }
    public string? ErrorMessage { get; }
    public bool IsTableMigrated { get; }
    public decimal TableSizeInMb { get; }

    public override bool Equals(object? obj)
    {
        // A null or non-DTO argument gives false; otherwise the private typed overload does the
        // field comparison.
        return obj is TableDataMigrationProgressDto other && Equals(other);
    }

    public override int GetHashCode()
    {
        // Hashes the same fields that Equals compares, hashing ErrorMessage case-insensitively
        // with null treated as empty, so equal objects hash alike.
        return HashCode.Combine(
            SourceTableName, 
            SourceSchemaName, 
            TargetTableName, 
            TargetSchemaName,
            MigratedTableRows, 
            SourceTableRows, 
            IsTableMigrated, 
            StringComparer.OrdinalIgnoreCase.GetHashCode(ErrorMessage ?? string.Empty));
    }

    /// <summary>
    /// Names compare ordinally and case-sensitively, while ErrorMessage ignores case and treats
    /// null as empty, so null equals "" and "Timeout" equals "TIMEOUT". SourceDatabase,
    /// TargetDatabase and TableSizeInMb are not compared.
    /// </summary>
    private bool Equals(TableDataMigrationProgressDto other)
    {
        return SourceSchemaName.Equals(other.SourceSchemaName) &&
               SourceTableName.Equals(other.SourceTableName) &&
               TargetSchemaName.Equals(other.TargetSchemaName) &&
               TargetTableName.Equals(other.TargetTableName) &&
               (ErrorMessage ?? string.Empty).Equals(other.ErrorMessage ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
               SourceTableRows == other.SourceTableRows &&
               MigratedTableRows == other.MigratedTableRows &&
               IsTableMigrated == other.IsTableMigrated;
    }
}
