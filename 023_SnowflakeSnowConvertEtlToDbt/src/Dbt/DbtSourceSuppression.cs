using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Instructs the dbt package's <c>sources.yml</c> generation not to emit a <c>source()</c>
/// declaration for a given table, while leaving the model's generated SQL untouched. References
/// to other models already resolve through <c>ref()</c>, so such a table needs no source declaration.
/// </summary>
public record DbtSourceSuppression(string Name) : IDbtArtifact, ITranslationResult
{
    /// <summary>
    /// Record equality means two suppressions with the same name are equal.
    /// </summary>
    public string TransformationName => this.Name;
    public Transformation? Transformation => null;
    public DbtArtifactMetadata Metadata => new();

    public string? SourceElementOutput => null;
}
