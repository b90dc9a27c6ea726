/*
 * Two immutable records that MessagePack writes as arrays ordered by their integer Key indexes.
 * Every property is required, so each one must be set in an object initializer.
 */
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

[MessagePackObject(AllowPrivate = true)]
internal sealed record StringSegmentState
{
    [Key(0)] public required int OffsetFromEnd { get; init; }
    [Key(1)] public required int Width { get; init; }

    /// <summary>
    /// Although nullable, the property is still required, so callers must assign null explicitly.
    /// </summary>
    [Key(2)] public required string? ValueDomain { get; init; }
}

[MessagePackObject(AllowPrivate = true)]
internal sealed record TemporalAlignmentState
{
    [Key(0)] public required string ColumnDeb { get; init; } = string.Empty;

    [Key(1)] public required string ColumnFin { get; init; } = string.Empty;

    [Key(2)] public required string MustSpan { get; init; }
}
