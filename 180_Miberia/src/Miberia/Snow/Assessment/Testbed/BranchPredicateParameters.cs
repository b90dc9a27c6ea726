using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Read-side projection of the <see cref="PredicateNode.Parameter"/> field
/// — the distinct source-language parameter names a predicate references, first-occurrence
/// order. This helper recomputes the set from an existing predicate tree so the
/// pipeline can keep its runtime “parameter-reference” heuristic without redundantly
/// persisting the same information the JSON tree already encodes.
/// </summary>
public static class BranchPredicateParameters
{
    /// <summary>
    /// Distinct parameter names referenced anywhere in the predicate tree rooted at
    /// <paramref name="predicate"/>, preserving first-occurrence order descending the
    /// subtree. <c>null</c> when the tree carries no parameter references.
    /// </summary>
    public static IReadOnlyList<string>? Collect(PredicateNode? predicate)
    {
        if (predicate is null)
        {
            return null;
        }

        var ordered = new List<string>();
        // Names are deduplicated case-insensitively, so the first spelling encountered is the one
        // kept; e.g. "@Id" then "@ID" yields ["@Id"].
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        Walk(predicate, ordered, seen);

        // An empty list is mapped to null so callers test only for null, matching the "no
        // parameter references" contract.
        return ordered.Count == 0 ? null : ordered;
    }

    private static void Walk(PredicateNode? node, List<string> names, HashSet<string> seen)
    {
        if (node is null)
        {
            return;
        }

        // Empty names are skipped rather than recorded as a distinct parameter.
        if (!string.IsNullOrEmpty(node.Parameter) && seen.Add(node.Parameter!))
        {
            names.Add(node.Parameter!);
        }

        if (node.Children is not null)
        {
            foreach (var child in node.Children)
            {
                Walk(child, names, seen);
            }
        }

        // Filter is walked after Children, so its parameters rank after every child's in
        // first-occurrence order.
        Walk(node.Filter, names, seen);
    }
}
