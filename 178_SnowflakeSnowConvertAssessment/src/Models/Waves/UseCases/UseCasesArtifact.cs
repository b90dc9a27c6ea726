namespace Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

/// <summary>
/// Request passed to the Python <c>RateUseCases</c> entry point. The AI
/// authors an <c>AIBusinessUseCases.json</c>; the Python side cross-references
/// every advertised file:line against the
/// <see cref="ReferencedSourceManifest"/> the walker has already built on the
/// C# side. Capability-Not-Ready checks against the wave DAG.
/// </summary>
public sealed record UseCasesRatingRequest
{
    /// <summary>Absolute path to the SnowConvert project root.</summary>
    public required string ProjectRoot { get; init; }

    /// <summary>
    /// UTC timestamp at which the C# walker finished assembling the manifest.
    /// Stamped on every <see cref="RatedUseCase.EvidenceVerification"/> so the
    /// AI knows which source snapshot the rating reflects.
    /// </summary>
    public required DateTime GeneratedAtUtc { get; init; }
}

/// <summary>
/// Top-level <c>UseCases.json</c> the Python service writes after rating a
/// set of <see cref="BusinessUseCaseDraft"/> entries against the wave
/// artifact. The agent NEVER writes this file — the Python side does.
/// </summary>
public sealed record UseCasesArtifact
{
    /// <summary>
    /// Unlike the draft file, this schema version defaults to 1 when the rating side leaves it out.
    /// </summary>
    public int SchemaVersion { get; init; } = 1;

    /// <summary>
    /// Stored as a string rather than a DateTime, so its format is whatever the writer produced.
    /// </summary>
    public required string GeneratedAt { get; init; }

    /// <summary>Always <c>"ok"</c> when the artifact is present.</summary>
    public required string Status { get; init; }

    public required UseCasesSummary Summary { get; init; }

    /// <summary>
    /// Holds every rated use case, including the ones that are also listed under undeployable.
    /// </summary>
    public required IReadOnlyList<RatedUseCase> UseCases { get; init; }

    /// <summary>
    /// Required but may be empty; an empty list means no use case was rated undeployable.
    /// </summary>
    public required IReadOnlyList<UndeployableUseCase> Undeployable { get; init; }
}
