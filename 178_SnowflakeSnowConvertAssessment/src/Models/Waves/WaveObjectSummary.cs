/*
 * Holds the record for one object shown in the graph panel, and a generic list wrapper that caps
 * how many items it keeps while recording the full count and whether any were cut.
 */
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

/// <summary>
/// One catalog node projected for the Wave Detail graph panel.
/// </summary>
public sealed record WaveObjectSummary
{
    public required string Id { get; init; }
    public required string Name { get; init; }
    public required string Type { get; init; }
    public required string Category { get; init; }
    public string? Platform { get; init; }
    public string? Database { get; init; }
    public string? Schema { get; init; }
    public bool IsMissing { get; init; }
    public string? ConversionStatus { get; init; }
    public string? SourcePath { get; init; }
}

/// <summary>Bounded list carrying the truncation signal the graph panel surfaces.</summary>
public sealed record WaveBoundedList<T>
{
    public required IReadOnlyList<T> Items { get; init; }
    public required int Total { get; init; }
    public required bool Truncated { get; init; }

    public static WaveBoundedList<T> From(IReadOnlyList<T> all, int limit)
    {
        // A negative limit becomes zero, so any non-empty input keeps no items and reports
        // Truncated; e.g. 5 items with limit 3 give 3 Items, Total 5 and Truncated true.
        var capped = System.Math.Max(0, limit);
        return new WaveBoundedList<T>
        {
            Items = all.Count > capped ? all.Take(capped).ToList() : all,
            Total = all.Count,
            Truncated = all.Count > capped,
        };
    }
}
