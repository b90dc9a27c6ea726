/*
 * Holds optional value hints: an allowed value list, low and high bounds kept as strings, and
 * flags forcing null or non-null.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Generation;

internal sealed record CheckHint
{
    /// <summary>
    /// Shared instance with every hint unset.
    /// </summary>
    public static CheckHint Empty { get; } = new();

    public IReadOnlyList<string>? InDomain { get; init; }

    public string? Low { get; init; }
    public string? High { get; init; }

    public bool ForceNull { get; init; }
    public bool ForceNotNull { get; init; }
}
