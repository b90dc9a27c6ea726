using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Shared shape of a translator result; Name is the node in the dbt DAG.
/// </summary>
public interface ITranslationResult
{
    /// <summary>
    /// The name of this artifact inside the dbt DAG
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Name of the IR transformation this result came from.
    /// </summary>
    public string TransformationName { get; }

    public Transformation Transformation { get; }

    public DbtArtifactMetadata Metadata { get; }

    public string SourceElementOutput { get; }
}
