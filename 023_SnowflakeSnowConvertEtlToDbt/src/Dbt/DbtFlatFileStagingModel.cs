using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// DBT staging model for flat file sources.
/// </summary>
public class DbtFlatFileStagingModel(string originalName, string contents) : DbtStagingModel(originalName, contents: contents), ITranslationResult
{
    /// <summary>
    /// Formats the model name for flat file staging models.
    /// </summary>
    /// <param name="originalName">Original flat file name</param>
    /// <returns>Formatted model name (e.g., "stg_flat_file__department")</returns>
    public static string FormatModelName(string originalName)
    {
        // The double underscore separates the fixed prefix from the file name; "department" gives
        // "stg_flat_file__department". The name is not sanitized.
        return $"stg_flat_file__{originalName}";
    }

    /// <summary>
    /// The model name is always derived from OriginalName, so two flat files with the same name
    /// produce the same model name.
    /// </summary>
    protected override string GetModelName()
    {
        return FormatModelName(OriginalName);
    }

    /// <summary>
    /// ITranslationResult implementation for DBT generation.
    /// </summary>
    public string TransformationName => OriginalName;

    /// <summary>
    /// DBT models don't have Transformation, return null.
    /// </summary>
    public Transformation Transformation => null;

    /// <summary>
    /// DBT models don't have metadata, return default.
    /// </summary>
    public DbtArtifactMetadata Metadata => new DbtArtifactMetadata();

    /// <summary>
    /// DBT models don't use XML output, return null.
    /// </summary>
    public string SourceElementOutput => null;
}
