namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
/// Serialized mirror of <see cref="PricedRepetition"/> (per-group detail)
/// plus the parameters that were in effect for that pricing.
/// </summary>
public sealed record RepetitionRow
{
    /// <summary>Repetition discount factor the fold applied to this run's discounted tail.</summary>
    public required double DiscountFactor { get; init; }

    /// <summary>First-full-price run size — the leading occurrences the fold priced at full price per group.</summary>
    public required int FirstFullPriceCount { get; init; }

    /// <summary>One entry per group with sampled counts and priced hours.</summary>
    public required IReadOnlyList<RepetitionGroup> Groups { get; init; }

    /// <summary>Codes the fold priced without discounting.</summary>
    public IReadOnlyList<string> NonRepetitiveCodes { get; init; } = [];
}
