/*
 * Immutable records that describe the outcome of a Power BI enrichment run. A top-level result
 * holds the status, artifact paths and a count summary, plus lists of reports, missing objects and
 * errors; each report carries its own dependency list.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.PowerBi;

public sealed record PowerBiEnrichmentResult
{
    /// <summary>
    /// Defaults to 1 when not set, so every result built without an explicit version still reports
    /// one.
    /// </summary>
    public int SchemaVersion { get; init; } = 1;
    public DateTime GeneratedAtUtc { get; init; }
    public required PowerBiEnrichmentStatus Status { get; init; }
    public string? ManifestPath { get; init; }
    public string? ExtractionArtifactPath { get; init; }
    /// <summary>
    /// The summary and the lists start as empty instances. A result created with only Status set
    /// has zero counts and empty lists rather than null ones.
    /// </summary>
    public PowerBiEnrichmentSummary Summary { get; init; } = new();
    public IReadOnlyList<PowerBiEnrichedReport> Reports { get; init; } = Array.Empty<PowerBiEnrichedReport>();
    public IReadOnlyList<PowerBiEnrichedMissingObject> MissingObjects { get; init; } = Array.Empty<PowerBiEnrichedMissingObject>();
    public IReadOnlyList<PowerBiEnrichmentError> Errors { get; init; } = Array.Empty<PowerBiEnrichmentError>();
}

public sealed record PowerBiEnrichmentSummary
{
    public int ReportUnitsCreated { get; init; }
    public int ReportUnitsUpdated { get; init; }
    public int MissingUnitsCreated { get; init; }
    public int MissingUnitsUpdated { get; init; }
    /// <summary>
    /// Total kept beside the present and missing split; nothing here checks that the two parts add
    /// up to it.
    /// </summary>
    public int Dependencies { get; init; }
    public int DependenciesOnPresentObjects { get; init; }
    public int DependenciesOnMissingObjects { get; init; }
}

public sealed record PowerBiEnrichedReport
{
    public required string CodeUnitId { get; init; }
    public required string ReportKey { get; init; }
    public required string Name { get; init; }
    public required string SourcePath { get; init; }
    public required PowerBiUnitAction Action { get; init; }
    public IReadOnlyList<PowerBiEnrichedDependency> Dependencies { get; init; } = Array.Empty<PowerBiEnrichedDependency>();
}
