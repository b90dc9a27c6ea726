/*
 * Holds MessagePack-serializable unique-key column names plus one column/value filter restricting
 * them; every property defaults to empty rather than null.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>Unique-key columns plus the column/value filter that restricts them.</summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record FilteredUniqueState()
{
    /// <summary>
    /// The integer keys fix each field's serialized position, so renumbering them breaks reading
    /// data written earlier.
    /// </summary>
    [Key(0)]
    public IReadOnlyList<string> Columns { get; init; } = Array.Empty<string>();

    [Key(1)]
    public string WhereColumn { get; init; } = string.Empty;

    [Key(2)]
    public string WhereValue { get; init; } = string.Empty;
}
