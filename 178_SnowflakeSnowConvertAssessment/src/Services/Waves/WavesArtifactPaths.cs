using System;
using System.IO;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Canonical artifact filenames for the waves pipeline, all located under
/// <c>{projectRoot}/artifacts/assessment/waves/</c>.
/// </summary>
public static class WavesArtifactPaths
{
    /// <summary>Directory name for all waves artifacts under <c>artifacts/assessment/</c>.</summary>
    public const string DirectoryName = "waves";

    /// <summary>Filename of the candidates artifact.</summary>
    public const string CandidatesFileName = "candidates.json";

    /// <summary>Filename of the business/use-case artifact.</summary>
    public const string BusinessUseCasesFileName = "business-use-cases.json";

    /// <summary>Filename of the use-case artifact.</summary>
    public const string UseCasesFileName = "use-cases.json";

    /// <summary>Filename of the wave-plan artifact.</summary>
    public const string PlanFileName = "wave-plan.json";

    /// <summary>Filename of the use-case effort-estimation artifact.</summary>
    public const string UseCaseEffortFileName = "use-case-effort.json";

    /// <summary>Filename of the graph-enrichment artifact.</summary>
    public const string GraphEnrichmentFileName = "graph-enrichment.json";

    /// <summary>Filename of the graph-coverage artifact.</summary>
    public const string CoverageFileName = "coverage.json";

    /// <summary>Filename of the clusters artifact.</summary>
    public const string ClustersFileName = "clusters.json";

    /// <summary>Filename of the anchors artifact.</summary>
    public const string AnchorsFileName = "anchors.json";

    /// <summary>Filename of the catalog-draft artifact.</summary>
    public const string CatalogDraftFileName = "catalog-draft.json";

    /// <summary>Filename of the use-case catalog artifact.</summary>
    public const string CatalogFileName = "use-case-catalog.json";

    /// <summary>
    /// Resolves the waves artifacts directory beneath a project root.
    /// </summary>
    /// <param name="projectRoot">Project root path. Must not be null or empty.</param>
    public static string Root(string projectRoot)
    {
        // Rejects null, empty and whitespace roots, so every path helper below fails fast on the
        // same inputs.
        ArgumentException.ThrowIfNullOrWhiteSpace(projectRoot);

        // The waves directory sits under artifacts/assessment, unlike the timestamped plan JSON,
        // which the analysis service writes to assessment directly under the project root.
        return Path.Combine(projectRoot, "artifacts", "assessment", DirectoryName);
    }

    /// <summary>Canonical candidates artifact path (<c>waves/candidates.json</c>).</summary>
    public static string Candidates(string projectRoot) => Path.Combine(Root(projectRoot), CandidatesFileName);

    /// <summary>Canonical business/use-case artifact path (<c>waves/business-use-cases.json</c>).</summary>
    public static string BusinessUseCases(string projectRoot) => Path.Combine(Root(projectRoot), BusinessUseCasesFileName);

    /// <summary>Canonical use-cases artifact path (<c>waves/use-cases.json</c>).</summary>
    public static string UseCases(string projectRoot) => Path.Combine(Root(projectRoot), UseCasesFileName);

    /// <summary>Canonical wave-plan path (<c>waves/wave-plan.json</c>).</summary>
    public static string Plan(string projectRoot) => Path.Combine(Root(projectRoot), PlanFileName);

    /// <summary>Canonical effort-estimation path (<c>waves/use-case-effort.json</c>).</summary>
    public static string UseCaseEffort(string projectRoot) => Path.Combine(Root(projectRoot), UseCaseEffortFileName);

    /// <summary>Canonical enriched-graph artifact path (<c>waves/graph-enrichment.json</c>).</summary>
    public static string GraphEnrichment(string projectRoot) => Path.Combine(Root(projectRoot), GraphEnrichmentFileName);

    /// <summary>Canonical coverage artifact path (<c>waves/coverage.json</c>).</summary>
    public static string Coverage(string projectRoot) => Path.Combine(Root(projectRoot), CoverageFileName);

    /// <summary>Canonical clusters artifact path (<c>waves/clusters.json</c>).</summary>
    public static string Clusters(string projectRoot) => Path.Combine(Root(projectRoot), ClustersFileName);

    /// <summary>Canonical anchors artifact path (<c>waves/anchors.json</c>).</summary>
    public static string Anchors(string projectRoot) => Path.Combine(Root(projectRoot), AnchorsFileName);

    /// <summary>Canonical catalog-draft artifact path (<c>waves/catalog-draft.json</c>).</summary>
    public static string CatalogDraft(string projectRoot) => Path.Combine(Root(projectRoot), CatalogDraftFileName);

    /// <summary>Canonical use-case catalog artifact path (<c>waves/use-case-catalog.json</c>).</summary>
    public static string Catalog(string projectRoot) => Path.Combine(Root(projectRoot), CatalogFileName);
}
