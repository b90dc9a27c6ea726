using Snowflake.SnowConvert.Databases.Abstractions;

using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGen.Models;

/// <summary>
/// Options for the test-seed job.
/// </summary>
public class TestSeedJobOptions
{
    /// <summary>
    /// Source database type the seed scripts and execution log come from
    /// (e.g. SqlServer).
    /// </summary>
    [JsonProperty(PropertyName = "databaseType", Required = Required.Always)]
    public required DbType DatabaseType { get; set; }
    /// <summary>
    /// Optional validation database.
    /// </summary>
    [JsonProperty(PropertyName = "validationDatabase")]
    public string? ValidationDatabase { get; set; }

    /// <summary>
    /// Path to the execution log used for seeding.
    /// </summary>
    [JsonProperty(PropertyName = "executionLogFilePath")]
    public string? ExecutionLogFilePath { get; set; }

    /// <summary>
    /// When true preserves prior seed-file state and only adds new cases.
    /// </summary>
    [JsonProperty(PropertyName = "append")]
    public bool Append { get; set; }

    /// <summary>
    /// Name of the log column used for filtering.
    /// </summary>
    [JsonProperty(PropertyName = "logColumnName")]
    public string? LogColumnName { get; set; }

    /// <summary>
    /// Optional filter predicate.
    /// </summary>
    [JsonProperty(PropertyName = "where")]
    public string? Where { get; set; }

    /// <summary>
    /// Path to the database bindings source.
    /// </summary>
    [JsonProperty(PropertyName = "databaseBindingsPath")]
    public string? DatabaseBindingsPath { get; set; }

    /// <summary>
    /// Identifies the source connection.
    /// </summary>
    [JsonProperty(PropertyName = "sourceConnectionId")]
    public string? SourceConnectionId { get; set; }

    /// <summary>
    /// ETL target.
    /// </summary>
    [JsonProperty(PropertyName = "etlTarget")]
    public string? EtlTarget { get; set; }

    /// <summary>
    /// Per-body cap on emitted cases. Default is 10.
    /// </summary>
    [JsonProperty(PropertyName = "maxCases")]
    public int MaxCases { get; set; } = 10;

    /// <summary>
    /// Pre-resolved binding sources, in configured order.
    /// </summary>
    [JsonProperty(PropertyName = "bindingsSources")]
    public string[] BindingsSources { get; set; } = Array.Empty<string>();

    /// <summary>
    /// Extra binding arguments.
    /// </summary>
    [JsonProperty(PropertyName = "bindingsArgs")]
    public string[] BindingsArgs { get; set; } = Array.Empty<string>();

    /// <summary>
    /// Raw binding-wrapper strings.
    /// </summary>
    [JsonProperty(PropertyName = "sourceBindingWrappers")]
    public string[] SourceBindingWrappers { get; set; } = Array.Empty<string>();
}
