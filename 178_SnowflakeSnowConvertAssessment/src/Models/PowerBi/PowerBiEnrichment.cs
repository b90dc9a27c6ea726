/*
 * Immutable records for a Power BI enrichment step. The input names a project root, a manifest
 * path and a UTC generation time, and the output pairs an output path with a result. The manifest
 * groups reports, and each report carries dependencies with relation types and evidence.
 */
namespace Snowflake.SnowConvert.Assessment.Models.PowerBi;

public sealed record PowerBiEnrichmentInput
{
    public required string ProjectRoot { get; init; }
    public required string ManifestPath { get; init; }
    public required DateTime GeneratedAtUtc { get; init; }
}

public sealed record PowerBiEnrichmentOutput
{
    public required string OutputPath { get; init; }
    public required PowerBiEnrichmentResult Result { get; init; }
}

public sealed record PowerBiEnrichmentManifest
{
    public int SchemaVersion { get; init; }

    /// <summary>
    /// Optional, and even when present both its artifact path and its schema version may be null.
    /// </summary>
    public PowerBiManifestExtractionReference? Extraction { get; init; }

    public IReadOnlyList<PowerBiManifestReport> Reports { get; init; }
}

public sealed record PowerBiManifestExtractionReference
{
    public string? ArtifactPath { get; init; }

    public int? SchemaVersion { get; init; }
}

public sealed record PowerBiManifestReport
{
    public string? ReportKey { get; init; }

    public string? SourcePath { get; init; }

    public string? ArchiveSha256 { get; init; }

    public string? Name { get; init; }

    public IReadOnlyList<PowerBiManifestDependency> Dependencies { get; init; }
}

public sealed record PowerBiManifestDependency
{
    public string? ExistingCodeUnitId { get; init; }

    /// <summary>
    /// Nullable like ExistingCodeUnitId, and nothing here makes exactly one of the two be set.
    /// </summary>
    public PowerBiManifestObjectIdentity? MissingObject { get; init; }

    public IReadOnlyList<string> RelationTypes { get; init; }

    public IReadOnlyList<PowerBiManifestEvidence> Evidence { get; init; }
}
