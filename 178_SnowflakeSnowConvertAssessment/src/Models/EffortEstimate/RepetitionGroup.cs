using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
/// Serialized per-group detail of the occurrences artifact.
/// </summary>
public sealed record RepetitionGroup
{
    /// <summary>
    /// Group key (the EWI code). Always serialized, even when null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string Code { get; init; }

    /// <summary>Coarse complexity band of the group.</summary>
    public required ComplexityBand Band { get; init; }

    /// <summary>Sampled occurrence count for the group.</summary>
    public required int Count { get; init; }

    /// <summary>True when the group is inside the never-discounted prefix; false once inside the discounted tail.</summary>
    public required bool FullPrice { get; init; }

    /// <summary>Total hours priced for the group.</summary>
    public required double Hours { get; init; }
}
