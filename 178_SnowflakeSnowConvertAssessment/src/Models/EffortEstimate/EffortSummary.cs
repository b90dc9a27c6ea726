/*
 * Holds the finished effort estimate as an immutable record: hour totals and their split,
 * automation savings, priced fixed budget items, and workload sizing and DDL figures kept for
 * reporting. Every property is required and init-only, so the creator must set all of them in one
 * object initializer or the code won't compile.
 */
#nullable enable

using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
/// Aggregate output of the effort estimate.
/// </summary>
public sealed record EffortSummary
{
    public required double TotalEstimatedHours { get; init; }

    public required double CodeEstimatedHours { get; init; }

    public required double ConversionEstimatedHours { get; init; }

    public required double TestingEstimatedHours { get; init; }

    public required double FixedBudgetHours { get; init; }

    public required double ManualRewriteHours { get; init; }

    public required double HoursSavedByAutomation { get; init; }

    public required double AutomationSavingsPct { get; init; }

    /// <summary>
    /// Per-template prices behind FixedBudgetHours. A null value marks an item without a price.
    /// </summary>
    public required IReadOnlyDictionary<string, double?> FixedBudgetItems { get; init; }

    // Reporting context.
    public required string WorkloadSizeTier { get; init; }
    public required int WorkloadObjectCount { get; init; }
    /// <summary>
    /// Kept beside WorkloadSizeTier and WorkloadObjectCount so a report can show the object count
    /// with the limits it was compared against.
    /// </summary>
    public required int WorkloadSmallMax { get; init; }
    public required int WorkloadMediumMax { get; init; }
    public required int DdlObjects { get; init; }
    public required int PendingCount { get; init; }
    public required double DdlAutoPct { get; init; }
    public required BandCounts Bands { get; init; }
    /// <summary>
    /// Exposed as a read-only dictionary, so readers can't add or remove entries through this
    /// record.
    /// </summary>
    public required IReadOnlyDictionary<string, DdlTypeStats> DdlSummary { get; init; }
}
