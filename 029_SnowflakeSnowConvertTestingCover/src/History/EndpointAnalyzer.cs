/*
 * Builds the coverage analysis for one unit. It parses the final endpoint and, when a baseline
 * exists, parses that as well. Relationships are resolved from the engine mapping over the
 * baseline operations and then advanced onto the current endpoint when both sides parsed. After
 * advancing, any detected gap downgrades every relationship to unknown. Added and removed
 * operations are then found by comparing identities across the two sides, and unclaimed operations
 * are final operations that no relationship targets.
 */
using MappingFile = Snowflake.SnowConvert.Testing.Coverage.Models.MappingFile;

namespace Snowflake.SnowConvert.Testing.Coverage.History;

internal static class EndpointAnalyzer
{
    internal static CoverageAnalysis Analyze(
        string inputRevision,
        string parserVersion,
        string unitId,
        CoverageBaseline? baseline,
        string? baselineTarget,
        string? mapping,
        CoverageFinal final,
        string finalTarget)
    {
        // A failed parse yields null, which leaves FinalOperations empty rather than failing the
        // analysis.
        var current = EndpointParser.TryParse(finalTarget, final.Revision);
        var report = new CoverageAnalysis
        {
            InputRevision = inputRevision,
            UnitId = unitId,
            BaselineRevision = baseline?.Revision,
            FinalRevision = final.Revision,
            ParserVersion = parserVersion,
            FinalOperations = current?.Operations ?? [],
        };

        if (baseline is null || baselineTarget is null)
        {
            // No baseline of this unit on the target: every operation is `unclaimed`
            // and no relationship from this unit is counted.
            return report with
            {
                ProcessingStatus = "baseline_unavailable",
                Gap = "baseline_unavailable",
                UnclaimedTargets = report.FinalOperations.Select(operation => operation.Id).ToList(),
            };
        }

        var previous = EndpointParser.TryParseBaseline(baselineTarget, baseline.Revision);
        // A null mapping, or a null parse result, later produces the invalid_engine_mapping gap.
        var engineMapping = mapping is null ? null : MappingFile.Parse(mapping);
        var relationships = previous is null
            ? new List<CoverageRelationship>()
            : EngineMappingResolver.Resolve(engineMapping, previous.Operations);

        // The first matching condition wins: mapping problems outrank SQL parse failures, which
        // outrank a source checksum change.
        var gap = engineMapping is null ? "invalid_engine_mapping"
            : previous is null || current is null ? "invalid_sql"
            : final.SourceChecksum != baseline.SourceChecksum ? "source_changed_since_baseline"
            : null;

        if (previous is not null && current is not null)
        {
            relationships = EndpointAdvancer.Advance(relationships, previous, current);
        }

        if (gap is not null)
        {
            // When the current endpoint failed to parse, its targets are dropped and counted as
            // missing; for example, 2 targets and 1 missing become 0 targets and 3 missing.
            relationships = relationships.Select(relationship => current is null
                ? relationship with { Status = "unknown", Targets = [], MissingTargets = relationship.MissingTargets + relationship.Targets.Count, Rule = null }
                : relationship with { Status = "unknown" }).ToList();
        }

        var baselineOperations = previous?.Operations ?? [];
        var finalOperations = report.FinalOperations;
        // Added and removed operations are compared by identity, not id, so repeated identities
        // collapse into one set entry.
        var onBothSides = baselineOperations.Select(EndpointAdvancer.Identity).Intersect(finalOperations.Select(EndpointAdvancer.Identity), StringComparer.Ordinal)
            .ToHashSet(StringComparer.Ordinal);
        // Any targeted id counts as claimed, including targets of relationships whose status is
        // unknown.
        var claimedTargets = relationships.SelectMany(relationship => relationship.Targets).ToHashSet(StringComparer.Ordinal);
        return report with
        {
            Gap = gap,
            BaselineOperations = baselineOperations,
            Relationships = relationships,
            AddedTargets = finalOperations.Where(operation => !onBothSides.Contains(EndpointAdvancer.Identity(operation))).Select(operation => operation.Id).ToList(),
            UnclaimedTargets = finalOperations.Where(operation => !claimedTargets.Contains(operation.Id)).Select(operation => operation.Id).ToList(),
            RemovedTargets = baselineOperations.Where(operation => !onBothSides.Contains(EndpointAdvancer.Identity(operation))).Select(operation => operation.Id).ToList(),
        };
    }
}
