using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment;

/// <summary>
/// 1:1 alignment of source leaves ↔ converted leaves by (Kind, TargetTable).
/// Runs after both source and target walkers finish. Unique keys → direct assignment,
/// duplicate keys → positional fallback (declaration order). Unmatched leaves keep null TranspiledPattern.
/// </summary>
internal static class TranspiledPatternAligner
{
    /// <summary>
    /// Aligns <paramref name="sourceNodes"/> with leaves from <paramref name="convertedLeaves"/> by
    /// <c>(Kind, TargetTable)</c>. Unique keys get direct assignment; duplicate keys are matched
    /// positionally (declaration order). Assignment results are written back into the mutable list.
    /// </summary>
    public static void Align(
        List<CoverableNode> sourceNodes,
        List<ConvertedLeaf> convertedLeaves
    )
    {
        // Build a grouping from (Kind, TargetTable) → sorted unassigned leaves
        var convertedByKey = convertedLeaves
            .GroupBy(c => (c.Kind, c.TargetTable))
            .ToDictionary(
                g => g.Key,
                g => new Queue<ConvertedLeaf>(g.OrderBy(c => c.OrderIndex))
            );

        // Counts are taken before any dequeue, so a key with two leaves reports OrderedKey even
        // for the second match, after its queue has dropped to one.
        var keyCount = convertedByKey.ToDictionary(kv => kv.Key, kv => kv.Value.Count);

        // Indexing by position lets each aligned node be replaced in place, since the records are
        // immutable and are rebuilt with the with expression.
        for (int i = 0; i < sourceNodes.Count; i++)
        {
            var src = sourceNodes[i];
            // Branch nodes have no converted counterpart; they keep their original confidence and
            // are never marked Unmapped.
            if (NodeType.IsBranch(src.NodeType))
            {
                continue;
            }

            // Only the first target table takes part in the key. A node with no target table
            // matches leaves whose TargetTable is null.
            var targetTable = src.TargetTables.Count > 0 ? src.TargetTables[0] : null;
            var key = (src.NodeType, targetTable);

            // A key whose queue has already been used up falls through to Unmapped. For example,
            // three source nodes against two leaves with the same key leave the third node
            // unmapped.
            if (convertedByKey.TryGetValue(key, out var queue) && queue.Count > 0)
            {
                var matched = queue.Dequeue();
                var confidence = keyCount[key] == 1 ? "UniqueKey" : "OrderedKey";
                sourceNodes[i] = src with
                {
                    TranspiledPattern = matched.NormalizedText,
                    AlignmentConfidence = confidence,
                    MatchingMethod = keyCount[key] == 1 ? "heuristic_unique" : "heuristic_order",
                    MatchKey = matched.MatchKey,
                };
            }
            else
            {
                // Leaves not dequeued are simply not assigned; nothing records converted leaves
                // that have no source node.
                sourceNodes[i] = src with { AlignmentConfidence = "Unmapped" };
            }
        }
    }
}
