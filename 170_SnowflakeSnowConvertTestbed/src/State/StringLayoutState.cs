namespace Snowflake.SnowConvert.Testbed.State;

using MessagePack;

/// <summary>
/// Serializable literal and arithmetic length layout for a projection field.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record StringLayoutState
{
    /// <summary>
    /// Gets the exact fixed length when known.
    /// </summary>
    [Key(0)]
    public int? MinLength { get; init; }

    /// <summary>
    /// Gets literal string prefixes.
    /// </summary>
    [Key(1)]
    public IReadOnlyList<string> Prefixes { get; init; }

    /// <summary>
    /// Gets literal string suffixes.
    /// </summary>
    [Key(2)]
    public IReadOnlyList<string> Suffixes { get; init; }

    /// <summary>
    /// Gets exact literal fragments with minimum output progress before them.
    /// </summary>
    [Key(3)]
    public IReadOnlyList<RequiredLiteralState> RequiredLiterals { get; init; }

    /// <summary>
    /// Gets expression segments in encoder order.
    /// </summary>
    [Key(4)]
    public IReadOnlyList<StringSegmentState> Segments { get; init; }

    /// <summary>
    /// Gets non-literal values placed at fixed output positions.
    /// </summary>
    [Key(5)]
    public IReadOnlyList<MiddleValueState> MiddleValues { get; init; }
}
