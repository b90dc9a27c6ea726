using Newtonsoft.Json;
using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Models;

/// <summary>
/// Configuration options for starting a data migration job.
/// </summary>
public class DataMigrationOptions
{
    /// <summary>
    /// Migration settings containing source, target, and filter configurations.
    /// </summary>
    [JsonProperty(PropertyName = "migrationSettings", Required = Required.Always)]
    [JsonConverter(typeof(MigrationSettingsConverter))]
    public required MigrationSettings MigrationSettings { get; set; }

    /// <summary>
    /// Timeout in milliseconds for each migration operation.
    /// </summary>
    [JsonProperty(PropertyName = "timeoutMs")]
    public int? TimeoutMs { get; set; }

    /// <summary>
    /// Number of retry attempts for transient failures.
    /// </summary>
    [JsonProperty(PropertyName = "retryAttempts")]
    public int? RetryAttempts { get; set; }

    /// <summary>
    /// Number of rows to process per batch during data transfer.
    /// </summary>
    [JsonProperty(PropertyName = "batchSize")]
    public int? BatchSize { get; set; }

    /// <summary>
    /// Whether to continue migrating other tables if one table fails.
    /// </summary>
    [JsonProperty(PropertyName = "continueOnError")]
    public bool ContinueOnError { get; set; } = false;

    /// <summary>
    /// Simulates the migration without actually transferring data.
    /// Useful for validating permissions and connectivity.
    /// </summary>
    [JsonProperty(PropertyName = "dryRun")]
    public bool DryRun { get; set; } = false;

    /// <summary>
    /// Target database name to use for data type mappings and schema queries.
    /// </summary>
    [JsonProperty(PropertyName = "targetDatabase")]
    public string? TargetDatabase { get; set; }
}
