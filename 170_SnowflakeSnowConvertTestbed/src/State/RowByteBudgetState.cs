using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
///     The largest row size in bytes a generated row is sized to.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record RowByteBudgetState
{
    /// <summary>
    /// Upper bound on bytes per generated row; zero when unset.
    /// </summary>
    [Key(0)]
    public int MaxRowBytes { get; init; }
}
