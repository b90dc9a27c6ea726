/*
 * Options for a metadata extraction job: the inherited connection and filter settings plus a
 * database filter criteria string. FromCodeExtraction builds them from code-extraction options by
 * copying only the base fields. Selectors, output path and other code-specific fields are dropped,
 * and DatabaseFilterCriteria stays null.
 */
using Newtonsoft.Json;
using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;

/// <summary>
/// Options for metadata extraction job.
/// </summary>
public class MetadataExtractionOptions : BaseExtractionOptions
{
    [JsonProperty(PropertyName = "databaseFilterCriteria")]
    public string? DatabaseFilterCriteria { get; set; }

    /// <summary>
    /// Creates a MetadataExtractionOptions from CodeExtractionOptions,
    /// copying only the connection-related fields.
    /// </summary>
    public static MetadataExtractionOptions FromCodeExtraction(CodeExtractionOptions codeOptions)
    {
        // The filter lists and the type array are assigned, not copied, so both option objects
        // refer to the same collections.
        return new MetadataExtractionOptions
        {
            CredentialsId = codeOptions.CredentialsId,
            DatabaseType = codeOptions.DatabaseType,
            TimeoutMs = codeOptions.TimeoutMs,
            RetryAttempts = codeOptions.RetryAttempts,
            DatabaseFilters = codeOptions.DatabaseFilters,
            SchemaFilters = codeOptions.SchemaFilters,
            ObjectTypes = codeOptions.ObjectTypes,
            DatabaseOverride = codeOptions.DatabaseOverride,
        };
    }
}
