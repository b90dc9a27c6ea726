namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

/// <summary>
/// A single structural event produced by <see cref="DsxBlockScanner"/> in one pass over a
/// DSX file. Byte offsets are absolute within the scanned stream.
/// </summary>
public sealed class DsxScanEvent
{
    public required DsxScanEventKind Kind { get; init; }

    /// <summary>Block/list word for open/close events; property type for property events.</summary>
    public string Type { get; init; } = string.Empty;

    /// <summary>Property key for property events. Empty for other kinds.</summary>
    public string Key { get; init; } = string.Empty;

    /// <summary>Raw value bytes for property events (encoding preserved).</summary>
    public byte[] Value { get; init; } = [];

    /// <summary>Whether a property value was an unquoted multi-line raw literal.</summary>
    public bool IsRawLiteral { get; init; }

    /// <summary>
    /// Start offset (inclusive) of the event's source range, absolute within the scanned stream.
    /// </summary>
    public required long StartOffset { get; init; }

    /// <summary>End offset (exclusive) of the event's source range.</summary>
    public required long EndOffset { get; init; }
}
