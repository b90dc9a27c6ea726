using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Config;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models;

/// <summary>
/// Options of a local data validation job: the two connections, the tables to compare and where
/// the results go. Without <see cref="ConfigFilePath"/> the validation configuration file is written
/// from these options.
/// </summary>
public class DataValidationOptions
{
    /// <summary>
    /// Time the job waits for the next message of the validation run before it gives up.
    /// </summary>
    public static readonly TimeSpan DefaultStepTimeout = TimeSpan.FromHours(1);

    [JsonProperty("sourceCredentialsId", Required = Required.Always)]
    public required QualifiedCredentialsId SourceCredentialsId { get; set; }

    [JsonProperty("targetCredentialsId", Required = Required.Always)]
    public required QualifiedCredentialsId TargetCredentialsId { get; set; }

    /// <summary>The Snowflake database to validate against; empty keeps the connection's own.</summary>
    [JsonProperty("targetDatabase")]
    public string? TargetDatabase { get; set; }

    [JsonProperty("outputPath", Required = Required.Always)]
    public required string OutputPath { get; set; }

    /// <summary>A validation configuration file to use as it is.</summary>
    [JsonProperty("configFilePath")]
    public string? ConfigFilePath { get; set; }

    /// <summary>The source platform named in the written configuration (for example "sqlserver").</summary>
    [JsonProperty("sourcePlatform")]
    public string SourcePlatform { get; set; } = string.Empty;

    [JsonProperty("tables")]
    public List<TableConfigItem> Tables { get; set; } = new();

    [JsonProperty("databaseMappings")]
    public Dictionary<string, string> DatabaseMappings { get; set; } = new();

    [JsonProperty("schemaMappings")]
    public Dictionary<string, string> SchemaMappings { get; set; } = new();

    [JsonProperty("maxThreads")]
    public int MaxThreads { get; set; } = 1;

    [JsonProperty("validationConfiguration")]
    public ValidationConfigurationSection ValidationConfiguration { get; set; } = new();

    [JsonProperty("comparisonConfiguration")]
    public ComparisonConfigurationSection ComparisonConfiguration { get; set; } = new();

    private int tableCount;

    /// <summary>
    /// How many tables the run validates (the job's units when the run does not say); without a
    /// count of its own, the number of tables listed.
    /// </summary>
    [JsonProperty("tableCount")]
    public int TableCount
    {
        get => tableCount > 0 ? tableCount : Tables.Count;
        set => tableCount = value;
    }

    /// <summary>Zero or less takes <see cref="DefaultStepTimeout"/>.</summary>
    [JsonProperty("stepTimeout")]
    public TimeSpan StepTimeout { get; set; } = DefaultStepTimeout;
}
