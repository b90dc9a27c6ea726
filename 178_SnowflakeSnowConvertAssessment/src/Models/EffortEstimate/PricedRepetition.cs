namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
/// Priced result of the repetition fold and its per-group detail.
/// </summary>
internal readonly record struct PricedRepetition(
    double Hours,
    IReadOnlyList<RepetitionGroup> Groups);
