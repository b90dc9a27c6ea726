using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Services.Waves.Candidates;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Discovery;

/// <summary>
/// The anchors one scan found, one per unit, and the tallies of the scan.
/// </summary>
internal sealed record AnchorScan(IReadOnlyList<UseCaseAnchor> Anchors, AnchorScanCounts Counts);

/// <summary>
/// Tells jobs from data and decides whether an end-of-chain unit is a use-case anchor.
/// </summary>
internal static class AnchorScanner
{
    /// <summary>
    /// Whether the unit is a job: a script, an ETL package or workflow, or a scheduled job or task.
    /// Stored procedures are not jobs.
    /// </summary>
    public static bool IsJob(CodeUnit unit)
    {
        ArgumentNullException.ThrowIfNull(unit);
        if (WaveUnitFacts.IsBi(unit) || WaveUnitFacts.IsMissing(unit))
        {
            return false;
        }

        return unit.Kind is CodeUnitKind.Script or CodeUnitKind.PowerShellScript or CodeUnitKind.Etl
                   or CodeUnitKind.Package or CodeUnitKind.Process or CodeUnitKind.Workflow
                   or CodeUnitKind.EtlWorkflow or CodeUnitKind.Orchestration
               || WaveUnitFacts.ObjectTypeOf(unit) is ObjectType.Job or ObjectType.Task or ObjectType.SequenceJob
                   or ObjectType.ParallelJob or ObjectType.SsisPackage or ObjectType.InformaticaWorkflow;
    }

    /// <summary>
    /// The anchor shape of a unit, or the reason it is skipped; both null when the unit is not an
    /// end of chain at all. <paramref name="detections"/> are the unit's exits.
    /// </summary>
    public static (string? Shape, string? SkipReason) Judge(CurGraph graph, string id, CodeUnit unit, IReadOnlyList<ExitDetection> detections)
    {
        var isRoot = !graph.ExternalDependents(id).Any(dependent => graph.TryGetUnit(dependent, out var dependentUnit) && WaveRoots.IsPlannable(dependentUnit!));
        string? shape = null;
        string? skip = null;

        if (WaveUnitFacts.IsBi(unit))
        {
            shape = AnchorShapes.Report;
        }
        else if (IsJob(unit))
        {
            if (!isRoot)
            {
                return (null, null);
            }
            if (detections.Count > 0)
            {
                shape = AnchorShapes.ExitJob;
            }
            else
            {
                skip = AnchorSkipReasons.JobWithoutExit;
            }
        }
        else if (IsWriteOnlyTarget(graph, id, unit))
        {
            shape = AnchorShapes.WriteOnlyTarget;
        }
        else if (isRoot)
        {
            var reads = graph.DependsOn(id)
                .Where(target => !(graph.TryGetUnit(target, out var targetUnit) && WaveUnitFacts.IsContainer(targetUnit!)))
                .ToList();
            if (reads.Count == 0)
            {
                // Nothing read, nothing reading it: estate the project neither loads nor uses.
                skip = graph.WritersOf(id).Count == 0 ? AnchorSkipReasons.DataOnly : null;
                if (skip is null)
                {
                    return (null, null);
                }
            }
            else if (reads.All(target => !graph.TryGetUnit(target, out var targetUnit) || WaveUnitFacts.IsMissing(targetUnit!)))
            {
                skip = AnchorSkipReasons.ReadsOnlyMissing;
            }
            else if (IsView(unit) && reads.Count == 1)
            {
                skip = AnchorSkipReasons.PassThroughView;
            }
            else
            {
                shape = AnchorShapes.ReaderSink;
            }
        }
        else
        {
            return (null, null);
        }

        // An assessed duplicate or older version never anchors, whatever shape it would have.
        if (TechnicalObjects.AssessedCopyKind(unit) is not null)
        {
            return (null, AnchorSkipReasons.AssessedCopy);
        }

        return (shape, skip);
    }

    /// <summary>A table some unit writes and no unit reads.</summary>
    private static bool IsWriteOnlyTarget(CurGraph graph, string id, CodeUnit unit)
    {
        if (WaveUnitFacts.Category(unit) != "sql" || !IsTable(unit) || graph.WritersOf(id).Count == 0)
        {
            return false;
        }

        return graph.RequiredBy(id).All(dependent => !graph.Relation(dependent, id).ReadsTable);
    }

    internal static bool IsView(CodeUnit unit) =>
        WaveUnitFacts.ObjectTypeOf(unit) is ObjectType.View or ObjectType.SecureView or ObjectType.SynapseView
            or ObjectType.MaterializedView or ObjectType.DynamicView;

    private static bool IsTable(CodeUnit unit) =>
        WaveUnitFacts.ObjectTypeOf(unit) is ObjectType.Table or ObjectType.TABLE or ObjectType.ExternalTable
            or ObjectType.TemporalTable or ObjectType.DynamicTable;
}

/// <summary>
/// The anchor scan: infers the warehouse's database type from the ETL targets, runs the exit
/// detectors over every job's source, judges every end-of-chain unit, keeps one anchor per unit,
/// and ranks the anchors by group, then by the size of the flow they close.
/// </summary>
internal static class AnchorPipeline
{
    public static (AnchorScan Scan, string? WarehouseTargetType) Run(CurGraph graph, SourceText source)
    {
        ArgumentNullException.ThrowIfNull(graph);
        ArgumentNullException.ThrowIfNull(source);

        var units = graph.Units.OrderBy(entry => entry.Key, StringComparer.Ordinal).ToList();
        var warehouseTargetType = WarehouseTargetType(units.Select(entry => entry.Value), source);
        var technical = new TechnicalObjects(graph.Units.Values);

        var foundByShape = AnchorShapes.All.ToDictionary(shape => shape, _ => 0, StringComparer.Ordinal);
        var skippedByReason = AnchorSkipReasons.All.ToDictionary(reason => reason, _ => 0, StringComparer.Ordinal);
        var detectionsByKind = ExitDetectorKinds.All.ToDictionary(kind => kind, _ => 0, StringComparer.Ordinal);
        var anchors = new List<UseCaseAnchor>();

        foreach (var (id, unit) in units)
        {
            // Reports are judged even when left out of conversion scope; nothing missing is.
            if (WaveUnitFacts.IsMissing(unit) || (!WaveRoots.IsPlannable(unit) && !WaveUnitFacts.IsBi(unit)))
            {
                continue;
            }

            IReadOnlyList<ExitDetection> detections = [];
            if (AnchorScanner.IsJob(unit) && source.Read(unit) is { } text)
            {
                detections = ExitDetectors.Detect(unit, SourceText.PathOf(unit) ?? id, text, warehouseTargetType);
            }

            var (shape, skip) = AnchorScanner.Judge(graph, id, unit, detections);
            if (skip is not null)
            {
                skippedByReason[skip]++;
                continue;
            }

            if (shape is null)
            {
                continue;
            }

            foundByShape[shape]++;
            foreach (var detection in detections)
            {
                detectionsByKind[detection.Kind] = detectionsByKind.GetValueOrDefault(detection.Kind) + 1;
            }

            anchors.Add(new UseCaseAnchor
            {
                Id = $"{shape}:{id}",
                Shape = shape,
                GroupKey = AnchorGroupKeys.For(graph, id, unit, shape),
                Object = WaveUnitFacts.Summarize(unit),
                Detections = detections,
                Hints = Hints(graph, id, unit, shape, technical),
                FlowSize = FlowRule.Walk(graph, [id]).Count,
            });
        }

        var ranked = anchors
            .OrderBy(anchor => anchor.GroupKey, StringComparer.Ordinal)
            .ThenByDescending(anchor => anchor.FlowSize)
            .ThenBy(anchor => anchor.Object.Name, StringComparer.OrdinalIgnoreCase)
            .ThenBy(anchor => anchor.Id, StringComparer.Ordinal)
            .ToList();

        var counts = new AnchorScanCounts
        {
            FoundByShape = foundByShape,
            SkippedByReason = skippedByReason,
            DetectionsByKind = detectionsByKind,
            Anchors = ranked.Count,
        };
        return (new AnchorScan(ranked, counts), warehouseTargetType);
    }

    /// <summary>
    /// The database type most Informatica targets load into, file targets aside: the warehouse the
    /// ETL feeds. Targets of another database type are exits. Null when no source names one.
    /// </summary>
    private static string? WarehouseTargetType(IEnumerable<CodeUnit> units, SourceText source) =>
        units
            .Where(unit => unit.Source?.Platform == SourcePlatform.INFORMATICA_POWERCENTER)
            .SelectMany(unit => source.Read(unit) is { } text ? ExitDetectors.InformaticaTargetTypes(text) : [])
            .Where(type => type.Length > 0 && !ExitDetectors.IsFileTargetType(type))
            .GroupBy(type => type, StringComparer.OrdinalIgnoreCase)
            .OrderByDescending(group => group.Count())
            .ThenBy(group => group.Key, StringComparer.OrdinalIgnoreCase)
            .Select(group => group.First())
            .FirstOrDefault();

    private static IReadOnlyList<AnchorHint> Hints(CurGraph graph, string id, CodeUnit unit, string shape, TechnicalObjects technical)
    {
        var hints = new List<AnchorHint>();
        if (technical.Reason(unit) is { } reason)
        {
            hints.Add(new AnchorHint { Kind = AnchorHintKinds.TechnicalName, Detail = reason });
        }

        if (shape == AnchorShapes.WriteOnlyTarget)
        {
            hints.Add(new AnchorHint
            {
                Kind = AnchorHintKinds.NeverReadTable,
                Detail = $"{WaveUnitFacts.DisplayName(unit)} is written by {graph.WritersOf(id).Count} unit(s) and read by none",
            });
        }

        if (FlowRule.IsSharedSink(graph, id))
        {
            hints.Add(new AnchorHint
            {
                Kind = AnchorHintKinds.SharedSink,
                Detail = $"{graph.WritersOf(id).Count} units write it",
            });
        }

        if (AnchorScanner.IsView(unit)
            && graph.RequiredBy(id).Any(dependent => graph.TryGetUnit(dependent, out var dependentUnit) && WaveUnitFacts.IsBi(dependentUnit!)))
        {
            hints.Add(new AnchorHint { Kind = AnchorHintKinds.PublishedView, Detail = "read by a BI report" });
        }

        return hints;
    }
}
