using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
///     An inclusive value range given by its low and high bound.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record RangeState
{
    /// <summary>
    /// Inclusive lower bound, kept as text so any column type fits.
    /// </summary>
    [Key(0)]
    public string Low { get; init; } = string.Empty;

    /// <summary>
    /// Inclusive upper bound, also text.
    /// </summary>
    [Key(1)]
    public string High { get; init; } = string.Empty;
}
