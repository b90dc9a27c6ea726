using Snowflake.SnowConvert.Assessment.Models.PowerBi;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.PowerBi;

/// <summary>
/// Everything an enrichment run will produce and mutate.
/// </summary>
internal sealed record PowerBiEnrichmentPlan
{
    /// <summary>
    /// Code units taken part in this run; defaults to empty, so a plan built without units reads as
    /// a run with nothing to enrich rather than null.
    /// </summary>
    internal IReadOnlyList<CodeUnit> Units { get; init; } = [];

    /// <summary>Enriched reports produced (or updated) by this run.</summary>
    internal IReadOnlyList<PowerBiEnrichedReport> Reports { get; init; } = [];

    /// <summary>Out-of-registry targets surfaced this run.</summary>
    internal IReadOnlyList<PowerBiEnrichedMissingObject> MissingObjects { get; init; } = [];

    /// <summary>Legacy report ids replaced this run.</summary>
    internal IReadOnlyList<string> LegacyIdsToDelete { get; init; } = [];

    internal PowerBiEnrichmentSummary Summary { get; init; } = new();
    /// <summary>
    /// Errors collected during the run; empty means none were recorded.
    /// </summary>
    internal IReadOnlyList<PowerBiEnrichmentError> Errors { get; init; } = [];
}
