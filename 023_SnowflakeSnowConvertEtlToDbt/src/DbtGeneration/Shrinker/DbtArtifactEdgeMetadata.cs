namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// Metadata for edges in a DbtArtifactDag.
/// </summary>
/// <param name="SourceGroup">The SOURCEGROUP label indicating which source port this edge connects from.
/// Null if not available.</param>
/// <param name="ColumnsReferenced">List of columns from the source that this edge's destination actually references.
/// Null if not yet computed. Used to populate ref(model).columns[].</param>
public sealed record DbtArtifactEdgeMetadata(
    string? SourceGroup = null,
    IReadOnlyList<string>? ColumnsReferenced = null);
