namespace Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

/// <summary>
/// Explanation for why a use-case candidate was inferred.
/// </summary>
public sealed record UseCaseCandidateSignal
{
    /// <summary>
    /// Free-form string; no fixed set of kinds is enforced here.
    /// </summary>
    public required string Kind { get; init; }

    public required string Detail { get; init; }

    public required int Weight { get; init; }
}
