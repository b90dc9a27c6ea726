namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
/// Parameters of the repetition fold: the discount factor and the
/// first-full-price run size, plus the codes the fold priced without
/// discounting.
/// </summary>
public sealed record RepetitionParametersArtifact
{
    /// <summary>Repetition discount factor in effect for the fold.</summary>
    public required double DiscountFactor { get; init; }

    /// <summary>First-full-price run size in effect for the fold.</summary>
    public required int FirstFullPriceCount { get; init; }

    /// <summary>Codes the fold priced without discounting.</summary>
    public required IReadOnlyList<string> NonRepetitiveCodes { get; init; }
}
