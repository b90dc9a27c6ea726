namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Per-artifact schema-version literals. Consumers fail loud on mismatch (validation).
/// </summary>
public static class WavesSchemaVersions
{
    /// <summary>Schema version literal embedded in every <c>candidates.json</c> artifact.</summary>
    public const int Candidates = 1;

    /// <summary>Schema version literal embedded in every <c>candidates.businessgroups.json</c>
    /// artifact (TECH-DP-USECASES-BUSINESSGOUPS D8).</summary>
    public const int BusinessUseCases = 1;

    /// <summary>Schema version literal embedded in every <c>usecases.ratings.json</c> artifact
    /// (DP-01.39 / TECH-DP-USECASES-RATING-MIGRATION D8).</summary>
    public const int UseCases = 1;

    /// <summary>Schema version literal embedded in every <c>waves.plan.json</c> artifact.</summary>
    public const int Plan = 1;

    /// <summary>Schema version literal embedded in every <c>graph-enrichment.json</c> artifact.</summary>
    public const int GraphEnrichment = 1;

    /// <summary>Schema version literal embedded in every <c>wave._all.usecase-effort.json</c> artifact.</summary>
    public const int UseCaseEffort = 1;

    /// <summary>Schema version literal embedded in every wave-coverage machine module
    /// (<c>coverage.items.json</c>, DP-01.36).</summary>
    public const int Coverage = 1;

    /// <summary>Schema version literal embedded in every item-grouping module
    /// (<c>coverage.item_groups.json</c>, TECH-DP-WAVE-COVERAGE-ITEM-GROUP-CLUSTER-SPLIT D3).</summary>
    public const int Clusters = 1;

    /// <summary>Schema version literal embedded in every use-case-anchors artifact
    /// (<c>use-case-anchors.schema.json</c> / <c>anchors.json</c>).</summary>
    public const int Anchors = 1;

    /// <summary>Schema version of the emitted <c>catalog.json</c> (use-case-discovery-contract
    /// §8, TECH-DP-AD-HOC-ANALYTICS-D0 §2.3).</summary>
    public const int CatalogDraft = 1;

    /// <summary>Schema version literal embedded in every application-use-case catalog artifact
    /// (pipeline-design §A.2 `catalog.schema.json`, DP-01.46 — the A.2 schemas folder is free now).</summary>
    public const int Catalog = 1;
}
