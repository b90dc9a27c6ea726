namespace Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;

/// <summary>
/// Inputs to the use-case-anchors artifact production. The caller owns the
/// invocation clock and passes the instant in.
/// </summary>
public sealed record UseCaseAnchorsRequest
{
    /// <summary>Project root.</summary>
    public required string ProjectRoot { get; init; }

    /// <summary>The invocation instant.</summary>
    public required DateTime GeneratedAtUtc { get; init; }
}

/// <summary>
/// The product's answer: where the artifact was written and what it contains.
/// </summary>
public sealed record UseCaseAnchorsOutcome
{
    /// <summary>The artifact file written.</summary>
    public required string OutputPath { get; init; }

    /// <summary>The artifact, for callers that want it in memory too.</summary>
    public required UseCaseAnchorsArtifact Artifact { get; init; }
}
