using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;

/// <summary>
/// Minimal base class containing only connection-related fields used by all orchestrators.
/// This is designed to be shared across all orchestrators instead of traditional inheritance.
/// </summary>
[ExcludeFromCodeCoverage]
public class BaseExtractionOptions
{
    /// <summary>
    /// The Stored Credentials ID to use for the connection
    /// </summary>
    [JsonProperty(Required = Required.Always, PropertyName = "credentialsId")]
    public required string CredentialsId { get; set; }
    
    /// <summary>
    /// The Database type of the connection
    /// </summary>
    [JsonProperty(Required = Required.Always, PropertyName = "databaseType")]
    public required DbType DatabaseType { get; set; }
    
    /// <summary>
    /// Connection tuning values; null leaves the choice to the database operations layer.
    /// </summary>
    [JsonProperty(PropertyName = "timeoutMs")]
    public int? TimeoutMs { get; set; }
    
    [JsonProperty(PropertyName = "retryAttempts")]
    public int? RetryAttempts { get; set; }
    
    /// <summary>
    /// The serialized name is "types", not "objectTypes".
    /// </summary>
    [JsonProperty(PropertyName = "types")]
    public TopLevelObjectType[]? ObjectTypes { get; set; }
    
    [JsonProperty("databaseFilters")]
    public List<string>? DatabaseFilters { get; set; }
    
    [JsonProperty("schemaFilters")]
    public List<string>? SchemaFilters { get; set; }

    /// <summary>
    /// When set, it replaces the database in the stored connection string before connecting; empty
    /// is treated as not set.
    /// </summary>
    [JsonProperty("databaseOverride")]
    public string? DatabaseOverride { get; set; }
}

/// <summary>
/// Comprehensive options for code extraction job, containing all properties.
/// </summary>
[ExcludeFromCodeCoverage]
public class CodeExtractionOptions : BaseExtractionOptions
{
    /// <summary>
    /// These listing filters are not read by the code extraction orchestrator itself.
    /// </summary>
    [JsonProperty(PropertyName = "objectNamePattern")]
    public string? ObjectNamePattern { get; set; }
    
    [JsonProperty(PropertyName = "search")]
    public string? Search { get; set; }
    
    [JsonProperty(PropertyName = "limit")]
    public int? Limit { get; set; }
    
    [JsonProperty(PropertyName = "offset")]
    public int? Offset { get; set; }
    
    [JsonProperty(PropertyName = "includeSystemObjects")]
    public bool? IncludeSystemObjects { get; set; }

    /// <summary>
    /// Specify the output path of the job. It should be a folder in which to output all extractions.
    /// </summary>
    [JsonProperty(PropertyName = "outputPath")]
    public string? OutputPath { get; set; }

    /// <summary>
    /// Specify the id of the source being extracted
    /// </summary>
    [JsonProperty(PropertyName = "sourceId")]
    public string? SourceId { get; set; }

    /// <summary>
    /// When false, an object whose expected output file already exists is skipped without querying
    /// the database. Defaults to false, so existing files are kept.
    /// </summary>
    [JsonProperty(PropertyName = "overwrite")]
    public bool Overwrite { get; set; }

    
    /// <summary>
    /// List of object selectors containing fully-qualified database object names and optionally their SQL definitions.
    /// Can be used for both selecting objects for definition retrieval and providing pre-loaded definitions.
    /// </summary>
    [JsonProperty(PropertyName = "objectDefinitionSelectors")]
    public ObjectSelector[] ObjectDefinitionSelectors { get; set; } = [];

    /// <summary>
    /// Whether to continue processing if individual object extractions fail.
    /// </summary>
    [JsonProperty(PropertyName = "continueOnError")]
    public bool ContinueOnError { get; set; } = true;

    /// <summary>
    /// Whether to include USE DATABASE statements in the output files.
    /// </summary>
    [JsonProperty(PropertyName = "includeUseDatabasePrefix")]
    public bool IncludeUseDatabasePrefix { get; set; } = true;

    /// <summary>
    /// When true, falls back to the legacy PathFormatter path format (.snowconvert/input/subfolder/schema.name.ext).
    /// When false, uses source-first paths: extraction/dbType/subfolder/schema.name.ext.
    /// </summary>
    [JsonIgnore]
    public bool UseLegacyPathFormat { get; set; } = true;
}
