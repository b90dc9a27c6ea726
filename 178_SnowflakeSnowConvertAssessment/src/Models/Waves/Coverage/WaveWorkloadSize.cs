/*
 * Immutable record of required workload counts, with two string-keyed count breakdowns, a nested
 * slot ceiling and a mode string. The required modifier makes every member mandatory in the object
 * initializer.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;

public sealed record WaveWorkloadSize
{
    public required int Objects { get; init; }

    public required int Containers { get; init; }

    public required int Reports { get; init; }

    public required int Missing { get; init; }

    public required int Roots { get; init; }

    public required int FlowEnds { get; init; }

    public required int IsolatedRoots { get; init; }

    public required int PlumbingRoots { get; init; }

    /// <summary>
    /// Counts keyed by reason string; nothing here checks that the values add up to PlumbingRoots.
    /// </summary>
    public required IReadOnlyDictionary<string, int> PlumbingRootsByReason { get; init; }

    public required int MeaningfulRoots { get; init; }

    /// <summary>
    /// Same shape as the reason breakdown, keyed by role string, with no check against the root
    /// counts.
    /// </summary>
    public required IReadOnlyDictionary<string, int> RootsByRole { get; init; }

    public required int BusinessRoots { get; init; }

    public required int DataOnlyRoots { get; init; }

    public required int ReachableObjects { get; init; }

    public required int BusinessReachableObjects { get; init; }

    public required int ResolvedReferences { get; init; }

    /// <summary>
    /// The compiler requires this nested ceiling to be assigned at construction.
    /// </summary>
    public required WaveSlotCeiling Ceiling { get; init; }

    /// <summary>
    /// Plain string; the record places no limit on its value.
    /// </summary>
    public required string Mode { get; init; }
}
