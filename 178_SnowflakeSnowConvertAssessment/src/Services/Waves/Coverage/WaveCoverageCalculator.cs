using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Services.Waves.UseCases;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Coverage;

/// <summary>
/// Sizes the workload and measures how much of it a wave draft plans: the objects the draft's
/// use cases reach, against every object, with the reason each object left out is pending.
/// </summary>
internal static class WaveCoverageCalculator
{
    /// <summary>How many uncovered roots the coverage artifact lists.</summary>
    private const int TopUncoveredLimit = 20;

    /// <summary>How many unknown ids and contract problems the coverage artifact lists.</summary>
    private const int ListedLimit = 50;

    /// <summary><paramref name="part"/> over <paramref name="whole"/> in the 0–1 scale, four decimals; zero when the whole is empty.</summary>
    public static double Ratio(int part, int whole) =>
        whole <= 0 ? 0 : Math.Round((double)part / whole, 4, MidpointRounding.AwayFromZero);

    public static WaveWorkloadSize Size(WaveWorkload workload)
    {
        ArgumentNullException.ThrowIfNull(workload);
        var graph = workload.Graph;
        var units = graph.Units.Values.ToList();
        var slots = BusinessUseCaseContract.MaxUseCases * BusinessUseCaseContract.MaxSeeds;

        return new WaveWorkloadSize
        {
            Objects = workload.Objects.Count,
            Containers = units.Count(WaveUnitFacts.IsContainer),
            Reports = units.Count(WaveUnitFacts.IsBi),
            Missing = units.Count(WaveUnitFacts.IsMissing),
            Roots = workload.Roots.Count,
            FlowEnds = workload.Roots.Count(root => !root.IsIsolated),
            IsolatedRoots = workload.Roots.Count(root => root.IsIsolated),
            PlumbingRoots = workload.Roots.Count(root => workload.Plumbing.ContainsKey(root.Id)),
            PlumbingRootsByReason = workload.Roots
                .Where(root => workload.Plumbing.ContainsKey(root.Id))
                .GroupBy(root => workload.Plumbing[root.Id], StringComparer.Ordinal)
                .OrderBy(group => group.Key, StringComparer.Ordinal)
                .ToDictionary(group => group.Key, group => group.Count(), StringComparer.Ordinal),
            MeaningfulRoots = workload.MeaningfulRoots.Count,
            RootsByRole = WaveRootRoleNames.All.ToDictionary(
                role => role,
                role => workload.MeaningfulRoots.Count(root => workload.Roles[root.Id].Role == role),
                StringComparer.Ordinal),
            BusinessRoots = workload.BusinessRoots.Count,
            DataOnlyRoots = workload.MeaningfulRoots.Count - workload.BusinessRoots.Count,
            ReachableObjects = workload.Reachable.Count,
            BusinessReachableObjects = workload.BusinessReachable.Count,
            ResolvedReferences = graph.ResolvedReferences,
            Ceiling = new WaveSlotCeiling
            {
                MaxUseCases = BusinessUseCaseContract.MaxUseCases,
                MaxSeeds = BusinessUseCaseContract.MaxSeeds,
                MaxMembers = BusinessUseCaseContract.MaxMembers,
                Slots = slots,
                Feasible = workload.BusinessRoots.Count <= slots,
            },
            Mode = workload.Roots.Count >= WaveCoverageTargets.LargeRoots || workload.Objects.Count >= WaveCoverageTargets.LargeObjects
                ? WaveWorkloadModes.Large
                : WaveWorkloadModes.Standard,
        };
    }

    public static WaveDraftCoverage Measure(WaveWorkload workload, WaveDraft draft)
    {
        ArgumentNullException.ThrowIfNull(workload);
        ArgumentNullException.ThrowIfNull(draft);
        var graph = workload.Graph;

        var known = draft.Ids.Where(graph.Units.ContainsKey).ToList();
        var unknown = draft.Ids.Where(id => !graph.Units.ContainsKey(id)).ToList();
        var problems = BusinessUseCaseContract.Validate(
            draft.File,
            new HashSet<string>(graph.Units.Keys, StringComparer.Ordinal));

        var planned = WaveWorkload.Covered(graph, known);
        var pendingByReason = WavePendingReasonsInOrder.ToDictionary(reason => reason, _ => 0, StringComparer.Ordinal);
        foreach (var id in workload.Objects.Where(id => !planned.Contains(id)))
        {
            pendingByReason[PendingReason(workload, id)]++;
        }

        var pending = pendingByReason.Values.Sum();
        var pct = Ratio(planned.Count, workload.Objects.Count);
        var uncoveredRoots = workload.MeaningfulRoots
            .Where(root => !planned.Contains(root.Id))
            .Select(root => graph.Units[root.Id])
            .OrderBy(WaveUnitFacts.DisplayName, StringComparer.OrdinalIgnoreCase)
            .ThenBy(unit => unit.Id, StringComparer.Ordinal)
            .Select(WaveUnitFacts.Summarize)
            .ToList();

        return new WaveDraftCoverage
        {
            Path = draft.Path,
            UseCases = draft.UseCases.Count,
            UnknownIds = WaveBoundedList<string>.From(unknown, ListedLimit),
            ContractProblems = WaveBoundedList<string>.From(problems, ListedLimit),
            Planned = planned.Count,
            Pct = pct,
            Pending = pending,
            PendingByReason = pendingByReason,
            PendingPlumbingShare = Ratio(pendingByReason[WavePendingReasons.PlumbingOnly], pending),
            UncoveredMeaningfulRoots = uncoveredRoots.Count,
            MeetsTarget = pct >= WaveCoverageTargets.Coverage,
            TopUncoveredRoots = WaveBoundedList<WaveObjectSummary>.From(uncoveredRoots, TopUncoveredLimit),
        };
    }

    private static readonly IReadOnlyList<string> WavePendingReasonsInOrder =
    [
        WavePendingReasons.PlumbingOnly,
        WavePendingReasons.Isolated,
        WavePendingReasons.UncoveredFlow,
        WavePendingReasons.DataOnly,
    ];

    /// <summary>
    /// Precedence plumbingOnly → isolated → uncoveredFlow → dataOnly: plumbing first; then an
    /// object no meaningful root reaches; then one a business root reaches; else one only data-only
    /// roots reach.
    /// </summary>
    private static string PendingReason(WaveWorkload workload, string id)
    {
        if (workload.Plumbing.ContainsKey(id))
        {
            return WavePendingReasons.PlumbingOnly;
        }

        if (!workload.Reachable.Contains(id))
        {
            return WavePendingReasons.Isolated;
        }

        return workload.BusinessReachable.Contains(id)
            ? WavePendingReasons.UncoveredFlow
            : WavePendingReasons.DataOnly;
    }
}
