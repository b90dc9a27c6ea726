namespace Snowflake.SnowConvert.Assessment.Models.Waves.Planning;

/// <summary>The artifact plus its two on-disk paths.</summary>
public sealed record WavePlanOutcome
{
    /// <summary>Path to the written wave plan.</summary>
    public required string OutputPath { get; init; }

    /// <summary>The wave-plan artifact.</summary>
    public required WavePlanArtifact Artifact { get; init; }

    /// <summary>Path to the effort companion.</summary>
    public required string EffortPath { get; init; }

    /// <summary>The effort companion.</summary>
    public required UseCaseEffortArtifact Effort { get; init; }
}
