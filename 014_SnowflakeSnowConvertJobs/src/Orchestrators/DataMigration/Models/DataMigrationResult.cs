using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Models;

/// <summary>
/// Result of a data migration job, extending the common JobExecutionResultBase.
/// </summary>
public class DataMigrationResult : JobExecutionResultBase
{
    /// <summary>
    /// Total number of rows successfully migrated across all tables.
    /// </summary>
    [JsonProperty(PropertyName = "totalRowsMigrated")]
    public long TotalRowsMigrated { get; set; } = 0;

    /// <summary>
    /// Total data size in bytes transferred.
    /// </summary>
    [JsonProperty(PropertyName = "totalDataSizeBytes")]
    public long TotalDataSizeBytes { get; set; } = 0;

    /// <summary>
    /// Per-table migration results.
    /// </summary>
    [JsonProperty(PropertyName = "tableResults")]
    public List<TableMigrationResult> TableResults { get; set; } = [];

    /// <summary>
    /// Any warnings encountered during migration (e.g., schema mismatches, data truncation).
    /// </summary>
    [JsonProperty(PropertyName = "warnings")]
    public List<string> Warnings { get; set; } = [];
}

/// <summary>
/// Represents the result of migrating a single table.
/// </summary>
public class TableMigrationResult
{
    /// <summary>
    /// Row count in the source table before migration.
    /// </summary>
    [JsonProperty(PropertyName = "sourceTableRows", Required = Required.Always)]
    public long SourceTableRows { get; set; }

    /// <summary>
    /// Row count in the migrated table after migration.
    /// </summary>
    [JsonProperty(PropertyName = "migratedTableRows", Required = Required.Always)]
    public long MigratedTableRows { get; set; }

    /// <summary>
    /// Whether the object's schema was migrated successfully or not.
    /// </summary>
    [JsonProperty(PropertyName = "migrated", Required = Required.Always)]
    public required bool Migrated { get; set; }

    /// <summary>
    /// Represents the number of rows migrated by the engine.
    /// </summary>
    [JsonProperty(PropertyName = "rowsMigrated", Required = Required.Always)]
    public long RowsMigrated { get; set; } = 0;

    /// <summary>
    /// Represents the size of the data migrated in bytes by the engine.
    /// </summary>
    [JsonProperty(PropertyName = "dataSizeBytes", Required = Required.Always)]
    public long DataSizeBytes { get; set; } = 0;

    /// <summary>
    /// Error message if migration failed for this specific table.
    /// Defaults to null and omitted from serialization when unset.
    /// </summary>
    [JsonProperty(PropertyName = "errorMessage", NullValueHandling = NullValueHandling.Ignore)]
    public string? ErrorMessage { get; set; }

    /// <summary>
    /// Name of the object used for the migration.
    /// </summary>
    [JsonProperty(PropertyName = "objectName", Required = Required.Always)]
    public string ObjectName { get; set; } = string.Empty;

    /// <summary>
    /// Name of the source database where the table is located.
    /// </summary>
    [JsonProperty(PropertyName = "sourceDatabase", Required = Required.Always)]
    public string SourceDatabase { get; set; } = string.Empty;

    /// <summary>
    /// Name of the target database where the table will be migrated.
    /// </summary>
    [JsonProperty(PropertyName = "targetDatabase", Required = Required.Always)]
    public string TargetDatabase { get; set; } = string.Empty;

    /// <summary>
    /// Name of the source schema where the table is located.
    /// </summary>
    [JsonProperty(PropertyName = "sourceSchemaName", Required = Required.Always)]
    public string SourceSchemaName { get; set; } = string.Empty;

    /// <summary>
    /// Name of the target schema where the table will be migrated.
    /// </summary>
    [JsonProperty(PropertyName = "targetSchemaName", Required = Required.Always)]
    public string TargetSchemaName { get; set; } = string.Empty;

    /// <summary>
    /// Name of the source table being migrated.
    /// </summary>
    [JsonProperty(PropertyName = "sourceTableName", Required = Required.Always)]
    public string SourceTableName { get; set; } = string.Empty;

    /// <summary>
    /// Name of the target table that will be created in the destination database.
    /// </summary>
    [JsonProperty(PropertyName = "targetTableName", Required = Required.Always)]
    public string TargetTableName { get; set; } = string.Empty;
}
