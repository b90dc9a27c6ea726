using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Runtime;

/// <summary>
/// Pure boolean status propagation over a procedure's flat node list (spec §5.4). Uses only the
/// observed key SET — counts are deliberately ignored, which is what makes the single-owner
/// split safe (a duplicate key is <c>ambiguous</c>, §5.1).
/// </summary>
internal sealed class NodeStatusClassifier
{
    private readonly IReadOnlyList<CoverableNode> nodes;

    public NodeStatusClassifier(IReadOnlyList<CoverableNode> nodes)
    {
        this.nodes = nodes;
        // Owners are built once from the whole node list, so a key shared by two nodes makes both
        // ambiguous whenever it is observed.
        KeyOwners = BuildKeyOwners(nodes);
    }

    /// <summary>The procedure nodes that claim each key (more than one ⇒ ambiguous).</summary>
    public IReadOnlyDictionary<string, List<CoverableNode>> KeyOwners { get; }

    /// <summary>
    /// Classifies every keyed node against the procedure's observed keys, then propagates bottom-up.
    /// </summary>
    public Dictionary<string, string> Classify(IReadOnlySet<string> observedKeys)
    {
        var status = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var node in nodes)
        {
            // Dynamic SQL is unresolved even when it carries match keys, because this check runs
            // before the keyed check.
            if (node.NodeType == "DYNAMIC_SQL")
            {
                status[node.Id] = "unresolved";
            }
            else if (node.AllMatchKeys.Count > 0)
            {
                status[node.Id] = ClassifyKeyed(node, observedKeys);
            }
            else if (!NodeType.IsBranch(node.NodeType))
            {
                status[node.Id] = ClassifyUnmatched(node);
            }
        }

        var childrenByParent = nodes
            .Where(node => node.ParentId is not null)
            .GroupBy(node => node.ParentId!, StringComparer.Ordinal)
            .ToDictionary(group => group.Key, group => group.ToList(), StringComparer.Ordinal);
        // Deepest branches go first, so a nested branch has its status before its parent reads it
        // as a child state.
        foreach (var branch in nodes.Where(node => NodeType.IsBranch(node.NodeType)).OrderByDescending(node => node.Depth))
        {
            // A branch with no children reads no states and comes out as not_measurable.
            var childStates = childrenByParent.TryGetValue(branch.Id, out var children)
                ? children.Select(child => status[child.Id])
                : Array.Empty<string>();
            status[branch.Id] = PropagateBranch(childStates);
        }

        return status;
    }

    private string ClassifyKeyed(CoverableNode node, IReadOnlySet<string> observedKeys)
    {
        var keys = node.AllMatchKeys;
        var observed = 0;
        // Duplicate-key ambiguity (spec §5.1): the node must be the only claimant of every key it
        // owns AND cover its whole aligned set. A batched request credits one statement with N keys
        // (one per target); crediting it as N hits would over-count beyond its N aligned
        // occurrences, so it is ambiguous rather than partial — and it never propagates upward.
        var ambiguous = node.TargetOccurrences > keys.Count; // opaque per-target expansion
        foreach (var key in keys)
        {
            if (observedKeys.Contains(key))
            {
                observed++;
                // Ownership is checked only for keys actually observed; a shared key that was
                // never seen does not make the node ambiguous.
                ambiguous |= KeyOwners[key].Count > 1; // key claimed by more than one node
            }
        }

        // The uncovered check comes before the ambiguity check, so a node with opaque expansion
        // but no observed key still reads as uncovered.
        if (observed == 0)
        {
            return "uncovered";
        }

        if (ambiguous)
        {
            return "ambiguous";
        }

        // Unaligned targets still count as required, so such a node can at most be partial.
        var requiredKeys = keys.Count + (node.UnalignedTargets ?? 0);
        return observed == requiredKeys ? "hit" : "partial";
    }

    /// <summary>
    /// A node with no match keys. Only an <c>Unresolved</c>/<c>Absorbed</c> alignment is "waiting on
    /// an observation" (spec §5.4); a structural loss is reported as removed. Any other alignment
    /// stays <c>NOT_MEASURABLE</c> (spec §4).
    /// </summary>
    private static string ClassifyUnmatched(CoverableNode node) => node.AlignmentConfidence switch
    {
        "Absorbed" or "Unresolved" => "unresolved",
        "Removed" => "removed",
        _ => "not_measurable"
    };

    private static string PropagateBranch(IEnumerable<string> childStates)
    {
        var anyMeasurable = false;
        var anyAmbiguous = false;
        foreach (var childState in childStates)
        {
            // One hit or partial child makes the branch hit at once, even when a sibling is
            // ambiguous.
            if (childState is "hit" or "partial")
            {
                return "hit";
            }

            anyAmbiguous |= childState == "ambiguous";

            // Removed, unresolved and not_measurable children leave the branch not_measurable
            // unless a sibling is measurable.
            if (childState is "ambiguous" or "uncovered")
            {
                anyMeasurable = true;
            }
        }

        // An ambiguous child still taints its ancestors, but is never credited as covered.
        if (anyAmbiguous)
        {
            return "ambiguous";
        }

        return anyMeasurable
            ? "uncovered"
            : "not_measurable";
    }

    private static Dictionary<string, List<CoverableNode>> BuildKeyOwners(IReadOnlyList<CoverableNode> nodes)
    {
        var owners = new Dictionary<string, List<CoverableNode>>(StringComparer.Ordinal);
        foreach (var node in nodes)
        {
            foreach (var key in node.AllMatchKeys)
            {
                if (!owners.TryGetValue(key, out var claimants))
                {
                    owners[key] = claimants = new List<CoverableNode>();
                }

                claimants.Add(node);
            }
        }

        return owners;
    }
}
