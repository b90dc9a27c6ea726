using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// A node in the DBT-artifact pipeline that represents a finished or mergeable DBT artifact.
/// Can be intermediate or terminal, with side effects declared in metadata.
/// </summary>
public sealed class DbtArtifactNode
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DbtArtifactNode"/> class.
    /// </summary>
    public DbtArtifactNode(
        string modelName,
        ReferencedModelKind kind,
        ITranslationResult query,
        Transformation sourceIr,
        string? sourceElementOutput,
        DbtArtifactMetadata metadata)
    {
        // Every value is stored as passed without null checks, so callers must supply a non-null
        // name, query, source and metadata.
        ModelName = modelName;
        Kind = kind;
        Query = query;
        SourceIr = sourceIr;
        SourceElementOutput = sourceElementOutput;
        Metadata = metadata;
    }

    /// <summary>
    /// Gets the unique model name within the DBT project.
    /// </summary>
    public string ModelName { get; init; }

    /// <summary>
    /// Gets the kind of artifact (with or without queryable model).
    /// </summary>
    public ReferencedModelKind Kind { get; init; }

    /// <summary>
    /// Gets the query artifact (SQL SELECT, DBT macro call, or static block).
    /// </summary>
    public ITranslationResult Query { get; init; }

    /// <summary>
    /// Gets the source IR transformation that produced this artifact.
    /// </summary>
    public Transformation SourceIr { get; init; }

    /// <summary>
    /// Gets the source element output name for this artifact.
    /// </summary>
    public string? SourceElementOutput { get; init; } = null;

    /// <summary>
    /// Gets the metadata for this artifact (DBT-specific).
    /// </summary>
    public DbtArtifactMetadata Metadata { get; init; }

    /// <summary>
    /// Gets a value indicating whether this artifact has side effects
    /// (hooks, non-DQL statements, DML operations) that may prevent elimination.
    /// </summary>
    public bool HasSideEffects =>
        !string.IsNullOrEmpty(this.Metadata.PreHook)
        || !string.IsNullOrEmpty(this.Metadata.PostHook)
        || !string.IsNullOrEmpty(this.Metadata.IncrementalStrategy);
}
