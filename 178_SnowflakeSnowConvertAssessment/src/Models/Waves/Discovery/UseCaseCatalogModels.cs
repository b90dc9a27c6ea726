
namespace Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;

/// <summary>
/// Aggregate client-facing counts and flags for the business use case catalog.
/// </summary>
public sealed record UseCaseCatalogSummary
{
    public required int UseCases { get; init; }
    public required int Evidenced { get; init; }
    public required int Proposals { get; init; }
    public required int AiAnalysis { get; init; }
    public required int DeployableObjects { get; init; }
    public required int CoveredObjects { get; init; }
    public required int SharedObjects { get; init; }
    public required int UnplacedGroups { get; init; }
    /// <summary>
    /// Required like every member here, so an object initializer must set it even when no names
    /// apply.
    /// </summary>
    public required IReadOnlyList<string> Oversized { get; init; }
    public required int OversizedAbove { get; init; }
}

/// <summary>
/// Business capability catalog.
/// </summary>
public sealed record UseCaseCatalogArtifact
{
    /// <summary>
    /// Defaults to 1 when not set, so readers of a stored catalog can check which shape they are
    /// reading.
    /// </summary>
    public int SchemaVersion { get; init; } = 1;

    /// <summary>
    /// Held as text, unlike the DateTime on the request, so the artifact keeps the timestamp
    /// exactly as the producer formatted it.
    /// </summary>
    public required string GeneratedAt { get; init; }

    public required UseCaseCatalogSummary Summary { get; init; }

    public required IReadOnlyList<CatalogUseCase> UseCases { get; init; }

    public required IReadOnlyList<TechnicalGroupDraft> TechnicalGroups { get; init; }

    public required UseCaseEstate Estate { get; init; }
}

/// <summary>
/// Inputs for catalog generation.
/// </summary>
public sealed record UseCaseCatalogRequest
{
    public required string ProjectRoot { get; init; }

    /// <summary>
    /// The name asks for a UTC value, but DateTime does not enforce its Kind, so callers must pass
    /// one already in UTC.
    /// </summary>
    public required DateTime GeneratedAtUtc { get; init; }
}

/// <summary>
/// Result paths and values for catalog generation.
/// </summary>
public sealed record UseCaseCatalogOutcome
{
    public required string CatalogPath { get; init; }

    public required string BusinessUseCasesPath { get; init; }

    public required UseCaseCatalogArtifact Artifact { get; init; }
}
