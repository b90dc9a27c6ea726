using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Runtime;

/// <summary>
/// Decides whether an executed node can be trusted, and if not, why, in <see cref="Gap"/>.
/// </summary>
internal static class CoverageAssessment
{
    /// What excludes a node from its parent's score, or null when nothing does.
    public static string? Gap(CoverableNode node, NodeStatusClassifier classifier,
        NodeStatusClassifier convertedClassifier, bool source, bool complete,
        bool invocationEvidence = false, string? observationGap = null,
        bool innermostParseFailure = false)
    {
        // Branch nodes are never scored on their own, except to carry a parse failure of the
        // innermost node.
        if (NodeType.IsBranch(node.NodeType)) return innermostParseFailure ? "parse_failure" : "structural";
        if (node.ParseFailed == true) return "parse_failure";
        if (node.NodeType == "DYNAMIC_SQL") return "dynamic_sql";
        // A collection that stopped part way leaves every node unobserved.
        if (!complete) return "incomplete_collection";
        // A gap in what was observed, passed in for every node of the run alike.
        if (observationGap is not null) return observationGap;
        // Case order sets which reason wins when several apply; each later case assumes every
        // earlier one did not match.
        switch (node)
        {
            // With no match keys, the alignment confidence decides the reason.
            case { AllMatchKeys.Count: 0 }:
                return node.AlignmentConfidence switch
                {
                    "Unsupported" => "unsupported",
                    "Absorbed" => "absorbed",
                    "Removed" => "removed_by_fix",
                    _ => node.UnalignedTargets > 0 ? "missing_target_obligations" : "missing_mapping_or_key",
                };
            case { UnalignedTargets: > 0 }: return "missing_target_obligations";
            // A null occurrence count is taken as equal to the key count, so it never counts as a
            // duplicate.
            case { TargetOccurrences: var occurrences } when (occurrences ?? node.AllMatchKeys.Count) >
                node.AllMatchKeys.Count:
                return "duplicate_target_occurrences";
            // Every key must be in classifier.KeyOwners, since the indexer throws otherwise; the
            // converted side is checked only where it holds the key.
            case { AllMatchKeys: var keys } when keys.Any(key =>
                classifier.KeyOwners[key].Count != 1 ||
                (convertedClassifier.KeyOwners.TryGetValue(key, out var converted) && converted.Count != 1)):
                return "ambiguous_ownership";
            // Example: a source node with two keys and no invocation evidence cannot tell which
            // key ran.
            case { AllMatchKeys.Count: > 1 } when source && !invocationEvidence:
                return "invocation_evidence_unavailable";
            // A source node carrying a merge key while not itself a merge needs evidence of which
            // merge action ran.
            case { AllMatchKeys: var keys } when source &&
                keys.Any(key => key.StartsWith("DML_MERGE:", StringComparison.Ordinal)) &&
                node.NodeType != "DML_MERGE":
                return "action_evidence_required";
            case { MatchingMethod: not "deterministic_history" } when source: return "heuristic_or_unverified_mapping";
            default: return null;
        }
    }
}
