/*
 * Holds one DDL type's rolled-up counts, issue tallies, band counts, line count, estimated hours
 * and automation percentage as an init-only record; every member except Notes must be set at
 * construction, and Notes falls back to an empty string.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
/// Per-DDL-type statistics rolled up from the conversion status file, used to
/// populate the ROI sheet of the workbook copy.
/// </summary>
public sealed record DdlTypeStats
{
    public required int Total { get; init; }
    public required int PendingCount { get; init; }
    public required int Success { get; init; }
    public required int FullyConverted { get; init; }
    public required int Partial { get; init; }
    public required int Unsupported { get; init; }
    public required int LinesOfCode { get; init; }
    public required BandCounts Bands { get; init; }
    public required int IssuesNoneInfo { get; init; }
    public required int IssuesLow { get; init; }
    public required int IssuesMedium { get; init; }
    public required int IssuesHigh { get; init; }
    public required int IssuesCritical { get; init; }
    /// <summary>
    /// The Never condition keeps EstimatedHours in serialized JSON even when it is null, overriding
    /// any serializer-wide setting that drops null values.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public required double? EstimatedHours { get; init; }
    public required double PctAuto { get; init; }
    public string Notes { get; init; } = string.Empty;
}
