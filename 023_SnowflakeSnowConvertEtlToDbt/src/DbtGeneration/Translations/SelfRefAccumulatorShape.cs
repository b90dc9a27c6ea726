namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Recognized shapes of a self-referencing accumulator expression.
/// </summary>
internal enum SelfRefAccumulatorShape
{
    /// <summary>
    /// The first two shapes differ only in which IIF branch carries the increment.
    /// </summary>
    IncrementOnFalseBranch,
    IncrementOnTrueBranch,
    StickyLookupCache,
    Unrecognized,
    /// <summary>
    /// This is kept apart from Unrecognized for expressions that contain no IIF at all.
    /// </summary>
    UnrecognizedWithoutIif,
    ResetOnKey,
    SeedThenIncrement,
    KeylessCounter,
    ResetToAmount,
    LookupSeededCounter,
    CarryForward,
}
