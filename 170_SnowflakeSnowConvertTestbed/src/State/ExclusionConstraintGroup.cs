using System;
using System.Collections.Generic;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// One operator's excluded values inside an exclusion constraint group.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ExclusionBucket
{
    /// <summary>
    /// Defaults to empty rather than null so a bucket missing this member still deserializes to a
    /// usable value.
    /// </summary>
    [Key(0)]
    public string Operator { get; init; } = string.Empty;

    [Key(1)]
    public IReadOnlyList<string> Values { get; init; } = Array.Empty<string>();
}

/// <summary>
/// The exclusion buckets that apply to one column.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ExclusionConstraintGroup
{
    [Key(0)]
    public string Column { get; init; } = string.Empty;

    /// <summary>
    /// An empty list, the default, means the column has no excluded values.
    /// </summary>
    [Key(1)]
    public IReadOnlyList<ExclusionBucket> Buckets { get; init; } = Array.Empty<ExclusionBucket>();
}
