using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Coverage.Alignment;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Runtime;

/// <summary>
/// Collects the two coverage views of one run into the report: the converted
/// procedure and its source-equivalent form. Both views are joined against the same
/// payload observations; a node is credited when its normalized match key is
/// present among the statements the procedure itself executed, while "partial"
/// exposes the distinction when only some of a node's occurrences ran.
/// </summary>
public sealed class CoverageCollector
{
    private IScaiLogger log;
    private readonly CallTreeAttribution attribution;

    public CoverageCollector(IScaiLogger logger)
    {
        log = logger;
        attribution = new(log);
    }

    public CollectResult Collect(CoveragePayload payload,
        IReadOnlyDictionary<string, ProcedureInventory> inventoriesById,
        DateTimeOffset generatedAt, bool includeQueryText = false)
    {
        var procedures = new List<ProcedureReport>();
        var convertedBranches = new List<UncoveredBranch>();
        var sourceBranches = new List<UncoveredBranch>();
        var debugRows = new List<CoverageDebugRow>();

        foreach (var proc in payload.Procedures)
        {
            if (!inventoriesById.TryGetValue(proc.ProcedureId, out var inventory))
            {
                log.Warning($"No inventory for tagged procedure {proc.Procedure} (code_unit_id {proc.ProcedureId}); skipping in report.");
                continue;
            }

            procedures.Add(BuildProcedureReport(proc, inventory, convertedBranches, sourceBranches, debugRows, includeQueryText, payload.Complete));
        }

        var report = new RunReport
        {
            RunId = payload.RunId,
            GeneratedAt = generatedAt.UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture),
        // The run is complete only when the payload says so and every tagged procedure had an
        // inventory. A skipped procedure also appends "missing_inventory" to the payload's
        // reasons.
        Complete = payload.Complete && procedures.Count == payload.Procedures.Count,
        IncompleteReasons = procedures.Count == payload.Procedures.Count
            ? payload.IncompleteReasons
            : [.. payload.IncompleteReasons, "missing_inventory"],
        // The tagged count is passed separately because skipped procedures are still reported in
        // TotalProcedures, while CountedProcedures covers only those that were reported.
        Summary = Aggregate(procedures, payload.Procedures.Count),
        Procedures = procedures,
        ConvertedUncoveredBranches = convertedBranches,
        SourceUncoveredBranches = sourceBranches,
        };
        return new CollectResult { Report = report, DebugRows = debugRows };
    }

    private ProcedureReport BuildProcedureReport(CoverageProcedure proc, ProcedureInventory inventory,
        List<UncoveredBranch> convertedBranches, List<UncoveredBranch> sourceBranches,
        List<CoverageDebugRow> debugRows, bool includeQueryText, bool complete)
    {
        // Both the procedure's own name and its target name, when one exists, identify its
        // statements. This lets the split tell them apart from a callee's statements under either
        // naming.
        var attributed = attribution.Split(proc, NamesOf(inventory));
        var observations = Observe(attributed);
        var convertedClassifier = new NodeStatusClassifier(inventory.ConvertedNodes);
        var sourceClassifier = new NodeStatusClassifier(inventory.Nodes);
        var observationGap = NestedCallObservationGap(inventory, attributed);
        var convertedView = Measure(inventory.ConvertedNodes, convertedClassifier, observations.OwnKeys,
            observations.TextByKey, includeQueryText, convertedClassifier, false, complete, observationGap);
        var sourceView = Measure(inventory.Nodes, sourceClassifier, observations.OwnKeys,
            observations.TextByKey, includeQueryText, convertedClassifier, true, complete, observationGap);

        CollectUncoveredBranches(inventory.ProcedureFqn, convertedView.Nodes, convertedBranches);
        CollectUncoveredBranches(inventory.ProcedureFqn, sourceView.Nodes, sourceBranches);
        AppendDebugRows(proc.Procedure, observations, sourceClassifier.KeyOwners, convertedClassifier.KeyOwners, debugRows);

        return new ProcedureReport
        {
            ProcedureId = inventory.ProcedureId,
            ProcedureFqn = inventory.ProcedureFqn,
            SourceFilePath = inventory.SourceFilePath,
            SourceChecksum = inventory.SourceChecksum,
            ConvertedFilePath = inventory.ConvertedFilePath,
            NestedCallTargets = inventory.NestedCallTargets,
            CoverageCaveats = NestedCallNote(inventory.NestedCallTargets),
            Converted = convertedView,
            Source = sourceView
        };
    }

    private static string[] NamesOf(ProcedureInventory inventory) =>
        string.IsNullOrEmpty(inventory.TargetFqn)
            ? [inventory.ProcedureFqn]
            : [inventory.ProcedureFqn, inventory.TargetFqn];

    /// <summary>
    /// Flags a procedure that calls others while some of its statements could not be
    /// placed in the call tree: their ownership is unverified, so the report says so
    /// rather than crediting them wrongly.
    /// </summary>
    private static string? NestedCallObservationGap(ProcedureInventory inventory, AttributedStatements attributed)
    {
        // The gap applies only when the procedure has nested call targets and at least one
        // statement could not be placed in the call tree. In every other case it is null, and no
        // view is downgraded.
        return inventory.NestedCallTargets.Count > 0 && attributed.Unplaced > 0
            ? "nested_call_ownership_unverified"
            : null;
    }

    /// <summary>
    /// One observation stream split by attribution. Own fingerprints credit this
    /// procedure's nodes; callee fingerprints cannot — they are surfaced for the
    /// debug export, never as a proportion or hit status. Both sides go through the
    /// same signature function the alignment used.
    /// </summary>
    private Observations Observe(AttributedStatements attributed)
    {
        var observations = new Observations();
        foreach (var statement in attributed.Own)
        {
            // One logged statement can yield several fingerprints, because the scanner may find
            // several candidate statements in its text.
            foreach (var fingerprint in FingerprintsOf(statement.Text))
            {
                observations.AddOwn(fingerprint);
            }
        }
        foreach (var ownership in attributed.Excluded)
        {
            foreach (var fingerprint in FingerprintsOf(ownership.Statement.Text))
            {
                observations.AddCallee(fingerprint, ownership.Callee);
            }
        }
        return observations;
    }

    private IEnumerable<Fingerprint> FingerprintsOf(string statementText)
    {
        foreach (var candidate in SnowflakeSqlScanner.Scan(statementText, log))
        {
            var signature = CanonicalSignature.Compute(candidate.Node);
            yield return new(
                StatementFingerprint.KeyFromSignature(candidate.Kind, signature),
                candidate.Text,
                signature);
        }
    }

    private readonly record struct Fingerprint(string MatchKey, string Text, string Signature);

    /// <summary>
    /// Per-procedure observation record. For every distinct evidence key:
    /// <list type="bullet">
    /// <item><see cref="OwnKeys"/> — the procedure executed it itself;</item>
    /// <item><see cref="CalleeKeys"/> — a procedure it called executed it, each with
    /// the callee it was attributed to.</item>
    /// </list>
    /// <c>TextByKey</c> / <c>SignatureByKey</c> describe every observed key, keeping
    /// the first text and signature seen, because the matched statement and the debug
    /// export explain callee observations too.
    /// </summary>
    private sealed class Observations
    {
        public HashSet<string> OwnKeys { get; } = new(StringComparer.Ordinal);
        /// <summary>
        /// Keys are stored with their callee, so the same key executed by two callees produces two
        /// debug rows.
        /// </summary>
        public HashSet<(string MatchKey, string Callee)> CalleeKeys { get; } = [];
        public Dictionary<string, string> TextByKey { get; } = new(StringComparer.Ordinal);
        public Dictionary<string, string> SignatureByKey { get; } = new(StringComparer.Ordinal);

        public void AddOwn(Fingerprint fingerprint)
        {
            OwnKeys.Add(fingerprint.MatchKey);
            Describe(fingerprint);
        }

        public void AddCallee(Fingerprint fingerprint, string callee)
        {
            CalleeKeys.Add((fingerprint.MatchKey, callee));
            Describe(fingerprint);
        }

        private void Describe(Fingerprint fingerprint)
        {
            // The first text and signature seen for a key are kept, and later ones are ignored.
            // Own statements are added before callee statements, so a key seen both ways is
            // described by its own occurrence.
            TextByKey.TryAdd(fingerprint.MatchKey, fingerprint.Text);
            SignatureByKey.TryAdd(fingerprint.MatchKey, fingerprint.Signature);
        }
    }

    /// <summary>
    /// A procedure that calls others carries a coverage caveat naming its callees.
    /// Absent when the procedure is call-free.
    /// </summary>
    private static IReadOnlyList<string> NestedCallNote(IReadOnlyList<string> targets)
    {
        return targets.Count == 0
            ? Array.Empty<string>()
            : [$"Calls {string.Join(", ", targets)}. Statements the called procedures executed are identified from the procedure call tree and do not credit this procedure; each called procedure is credited only by its own test case."];
    }

    /// <summary>
    /// Joins one view's nodes against the procedure's own observed keys. A node with a
    /// match key, or one whose status is unresolved, counts toward the measurable
    /// denominator; the others are counted as excluded or removed by their status.
    /// Each joined node also carries its assessment gap and the evidence status
    /// derived from it.
    /// </summary>
    private static CoverageView Measure(IReadOnlyList<CoverableNode> nodes, NodeStatusClassifier classifier,
        IReadOnlySet<string> observedKeys, IReadOnlyDictionary<string, string> matchedByKey, bool includeQueryText,
        NodeStatusClassifier convertedClassifier, bool source, bool complete, string? observationGap)
    {
        var statusByNode = classifier.Classify(observedKeys);
        var innermostFailures = InnermostParseFailures(nodes);

        var joined = new List<JoinedNode>(nodes.Count);
        var measurableNodes = 0; var covered = 0; var partial = 0; var unresolved = 0; var excluded = 0; var removedNodes = 0;
        foreach (var node in nodes)
        {
            var state = statusByNode[node.Id];
            var assessment = CoverageAssessment.Gap(node, classifier, convertedClassifier,
                source, complete, false, observationGap, innermostFailures.Contains(node.Id));
            joined.Add(Join(node, state, observedKeys, matchedByKey, includeQueryText) with
            {
                MatchingMethod = source ? node.MatchingMethod : "direct_inventory",
                AssessmentGap = assessment,
                EvidenceStatus = assessment is null ? state
                    : assessment == "structural"
                        ? complete && !source && observationGap is null ? state : "unknown"
                    : node.AllMatchKeys.Any(observedKeys.Contains) ? "observed_unattributed"
                    : "unknown"
            });
            // A node counts toward the measurable denominator only if it has a match key or is
            // unresolved. A keyless node is tallied as excluded or removed only by its own status,
            // so a keyless node with any other status is counted nowhere.
            var hasComparableKeys = node.MatchKey is not null;
            var unplaced = state == "unresolved";
            if (unplaced) unresolved++;
            if (hasComparableKeys || unplaced)
            {
                measurableNodes++;
                // Partial nodes go into the denominator but never into covered, so they lower
                // CoveragePct the same way an uncovered node does.
                if (state == "hit") covered++;
                else if (state == "partial") partial++;
            }
            else if (state == "not_measurable") excluded++;
            else if (state == "removed") removedNodes++;
        }

        return new()
        {
            MeasurableProcedures = measurableNodes > 0 ? 1 : 0,
            Scope = new()
            {
                ExecutableNodes = nodes.Count(node => !NodeType.IsBranch(node.NodeType)),
                StructuralNodes = nodes.Count(node => NodeType.IsBranch(node.NodeType)),
                AssessableNodes = joined.Count(node => node.AssessmentGap is null),
                CoveredNodes = joined.Count(node => node.AssessmentGap is null && node.EvidenceStatus == "hit"),
                GapCounts = joined.Where(node => node.AssessmentGap is not null and not "structural")
                    .GroupBy(node => node.AssessmentGap!).ToDictionary(group => group.Key, group => group.Count())
            },
            MeasurableNodes = measurableNodes,
            CoveredNodes = covered,
            PartialNodes = partial,
            UnresolvedNodes = unresolved,
            ExcludedNodes = excluded,
            RemovedNodes = removedNodes,
            CoveragePct = measurableNodes > 0 ? (double)covered / measurableNodes : 0,
            Nodes = joined
        };
    }

    /// <summary>
    /// Nodes whose parsing failed, minus every ancestor of one: a failure also marks
    /// the enclosing nodes, so naming each would pad the list above the real cause.
    /// </summary>
    private static HashSet<string> InnermostParseFailures(IReadOnlyList<CoverableNode> nodes)
    {
        var failed = nodes.Where(node => node.ParseFailed == true).Select(node => node.Id)
            .ToHashSet(StringComparer.Ordinal);
        if (failed.Count == 0)
        {
            return failed;
        }

        // Duplicate node ids keep the parent of their first occurrence, so the dictionary build
        // cannot throw on a repeated id.
        var parentById = nodes.GroupBy(node => node.Id, StringComparer.Ordinal).ToDictionary(group => group.Key, group => group.First().ParentId, StringComparer.Ordinal);
        var failedAncestors = new HashSet<string>(StringComparer.Ordinal);
        foreach (var id in failed)
        {
            string? ancestor = parentById.GetValueOrDefault(id);
            // The loop stops when an ancestor is already in the set. A chain that a previous
            // failure has already walked is not walked again, and a parent cycle cannot loop
            // forever.
            for (; ancestor is not null && failedAncestors.Add(ancestor); ancestor = parentById.GetValueOrDefault(ancestor));
        }
        // Example: if nodes A, B and C (C inside B, B inside A) all failed, only C remains. A
        // failed node that is not an ancestor of another failed node stays in the set.
        failed.ExceptWith(failedAncestors);
        return failed;
    }

    private static JoinedNode Join(CoverableNode node, string state, IReadOnlySet<string> observedKeys,
        IReadOnlyDictionary<string, string> matchedByKey, bool includeQueryText)
    {
        var keys = node.AllMatchKeys;
        // TargetOccurrences, when set, overrides the key count as the number of target slots;
        // unaligned targets are added on top. Example: 2 slots plus 1 unaligned gives a total of
        // 3, so the node reports observed/total counts.
        var slotCount = node.TargetOccurrences ?? keys.Count;
        var totalTargets = slotCount + (node.UnalignedTargets ?? 0);
        var hasMultipleTargets = totalTargets > 1;
        // Observed and total target counts are only reported when a node has more than one target;
        // with a single target both stay null, and the status alone carries the result.
        var observedTargets = hasMultipleTargets ? keys.Count(observedKeys.Contains) : (int?)null;
        // The matched text is looked up only when query text is requested and the node ran in some
        // form. The first observed key in AllMatchKeys order picks the text, which is the first
        // text seen for that key.
        var observedKey = includeQueryText && state is "hit" or "ambiguous" or "partial"
            ? keys.FirstOrDefault(observedKeys.Contains) : null;
        var matchedBy = observedKey is null ? null : matchedByKey.GetValueOrDefault(observedKey);
        return new()
        {
            NodeId = node.Id,
            NodeType = node.NodeType,
            Status = state,
            Predicate = node.Predicate,
            MatchedBy = matchedBy,
            TargetsObserved = observedTargets,
            TargetsTotal = hasMultipleTargets ? totalTargets : null,
            ParentId = node.ParentId,
            Depth = node.Depth,
            LineStart = node.StartLine,
            LineEnd = node.EndLine
        };
    }

    private static void CollectUncoveredBranches(string procedureFqn, IReadOnlyList<JoinedNode> nodes,
        List<UncoveredBranch> into)
    {
        foreach (var node in nodes)
        {
            // Only uncovered branches are findings; the procedure node itself is not.
            if ((node.EvidenceStatus ?? node.Status) == "uncovered" &&
                NodeType.IsBranch(node.NodeType) && node.NodeType != "DDL_PROCEDURE")
            {
                into.Add(new()
                {
                    ProcedureFqn = procedureFqn,
                    NodeId = node.NodeId,
                    NodeType = node.NodeType,
                    Predicate = node.Predicate,
                    LineStart = node.LineStart
                });
            }
        }
    }

    /// <summary>
    /// Debug rows: one per distinct own key, then one per distinct callee key and
    /// callee, carrying the source and converted node ids that own the key and the
    /// attribution it was observed under.
    /// </summary>
    private static void AppendDebugRows(string procedure, Observations observations,
        IReadOnlyDictionary<string, List<CoverableNode>> sourceOwners,
        IReadOnlyDictionary<string, List<CoverableNode>> convertedOwners,
        List<CoverageDebugRow> debugRows)
    {
        // Ordinal sorting makes the debug export deterministic no matter the order of hash-set
        // iteration.
        foreach (var key in observations.OwnKeys.OrderBy(key => key, StringComparer.Ordinal))
        {
            debugRows.Add(DebugRow(key, "own", null));
        }
        foreach (var (matchKey, callee) in observations.CalleeKeys
            .OrderBy(entry => entry.MatchKey, StringComparer.Ordinal)
            .ThenBy(entry => entry.Callee, StringComparer.Ordinal))
        {
            debugRows.Add(DebugRow(matchKey, "callee", callee));
        }

        CoverageDebugRow DebugRow(string matchKey, string attribution, string? attributedTo) => new()
        {
            Procedure = procedure,
            QueryText = observations.TextByKey.GetValueOrDefault(matchKey, string.Empty),
            MatchKey = matchKey,
            CanonicalSignature = observations.SignatureByKey.GetValueOrDefault(matchKey),
            MatchedNodeIds = OwnerIds(sourceOwners, matchKey),
            ConvertedNodeIds = OwnerIds(convertedOwners, matchKey),
            Attribution = attribution,
            AttributedTo = attributedTo
        };
    }

    private static List<string> OwnerIds(IReadOnlyDictionary<string, List<CoverableNode>> keyOwners, string matchKey) =>
        keyOwners.TryGetValue(matchKey, out var owners) ? owners.Select(owner => owner.Id).ToList() : [];

    /// <summary>
    /// Run totals are sums of per-procedure views. The reconciliation block compares,
    /// per procedure, how many more nodes the converted view credited than the source
    /// view and vice versa.
    /// </summary>
    private static RunSummary Aggregate(IReadOnlyList<ProcedureReport> procedures, int taggedProcedures)
    {
        var converted = Total(procedures.Select(procedureReport => procedureReport.Converted));
        var source = Total(procedures.Select(procedureReport => procedureReport.Source));
        var convertedOnlyCredited = 0; var sourceOnlyCredited = 0;
        foreach (var proc in procedures)
        {
            // Each procedure contributes to only one side. A positive difference adds to the
            // converted-only count and a negative one to the source-only count, so the totals are
            // net per procedure and not per node.
            var delta = proc.Converted.CoveredNodes - proc.Source.CoveredNodes;
            if (delta > 0)
            {
                convertedOnlyCredited += delta;
            }
            else
            {
                // The delta is zero or negative here, so subtracting it adds its magnitude. A zero
                // delta adds nothing.
                sourceOnlyCredited -= delta;
            }
        }

        return new()
        {
            TotalProcedures = taggedProcedures,
            CountedProcedures = procedures.Count,
            Converted = converted,
            Source = source,
            Reconciliation = new()
            {
                ConvertedHit = converted.CoveredNodes,
                SourceCredited = source.CoveredNodes,
                ConvertedOnlyCredited = convertedOnlyCredited,
                SourceOnlyCredited = sourceOnlyCredited
            }
        };
    }

    private static CoverageView Total(IEnumerable<CoverageView> views)
    {
        var all = views.ToList();
        var measurableProcedures = all.Sum(view => view.MeasurableProcedures);
        var measurableNodes = all.Sum(view => view.MeasurableNodes);
        var covered = all.Sum(view => view.CoveredNodes);
        var partial = all.Sum(view => view.PartialNodes);
        var unresolved = all.Sum(view => view.UnresolvedNodes);
        var excluded = all.Sum(view => view.ExcludedNodes);
        var removed = all.Sum(view => view.RemovedNodes);
        return new()
        {
            MeasurableProcedures = measurableProcedures,
            Scope = CoverageScope.Total(all.Where(view => view.Scope is not null).Select(view => view.Scope!)),
            MeasurableNodes = measurableNodes,
            CoveredNodes = covered,
            PartialNodes = partial,
            UnresolvedNodes = unresolved,
            ExcludedNodes = excluded,
            RemovedNodes = removed,
            CoveragePct = measurableNodes > 0 ? (double)covered / measurableNodes : 0
        };
    }
}
