using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// A custom translation result that represents a file format creation script.
/// This is used for flat file destinations that need Snowflake file formats created via CALL statements.
/// </summary>
public class FileFormatScriptResult : ITranslationResult
{
    /// <summary>
    /// No validation is done here; a null or empty name passes straight through to Name and
    /// TransformationName.
    /// </summary>
    public FileFormatScriptResult(string formatName, string scriptContent)
    {
        FormatName = formatName;
        ScriptContent = scriptContent;
    }

    /// <summary>
    /// Name, FormatName and TransformationName all return the same value, so anything keyed on one
    /// of them sees the format name.
    /// </summary>
    public string Name => FormatName;
    public string FormatName { get; }
    public string ScriptContent { get; }
    public string TransformationName => FormatName;
    public Transformation? Transformation => null; // Not related to a specific transformation
    /// <summary>
    /// A fresh empty metadata object is created on each read, so changes made to it are not kept.
    /// </summary>
    public DbtArtifactMetadata Metadata => new(); // Empty metadata
    public string? SourceElementOutput => null; // Simple script, no inline Source element comment
}
