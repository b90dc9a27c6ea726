using System.Runtime.InteropServices;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// Finds a cycle in the foreign-key digraph: a set of tables where every table's
/// key, traced through its parents, must already exist in another table of the
/// same set.
///
/// <para>
/// World generation promises every foreign-key value it writes already exists in
/// the parent it points at. A cycle makes that promise false on its face:
/// A.x̄ must identify a row of B, B.ȳ must identify a row of C and C.z̄ a row of A,
/// so one of them always orphans its reference, whatever the rows contain.
/// Self-references are not treated as edges.
/// </para>
/// </summary>
internal static class FkCycleDetector
{
    // White → every node starts white; gray → on the current recursion stack;
    // black → fully explored and known not to lead back on itself. Keeping both
    // gray and black is what keeps this linear: a node is expanded once.
    private const int White = 0;
    private const int Gray = 1;
    private const int Black = 2;

    /// <summary>
    /// Returns one foreign-key cycle among the declared tables, as a closed walk:
    /// the first object is repeated at the end (A → B → A). Null when the declared
    /// FKs cannot loop.
    /// </summary>
    internal static IReadOnlyList<string>? FindCycle(IReadOnlyList<TestbedTableState> tables)
    {
        // Keys compare case-insensitively so "dbo.A" and "DBO.A" are one node; a cycle that
        // differs only in case is still found.
        var adjacency = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        foreach (var table in tables)
        {
            foreach (var fk in table.ForeignKeys)
            {
                AddEdge(table.Object, fk.ParentTable, adjacency);
            }

            // Grouped keys count as edges too, so a loop closed through a composite key is found
            // alongside single-column ones.
            foreach (var group in table.ForeignKeyGroups)
            {
                AddEdge(table.Object, group.ParentTable, adjacency);
            }
        }

        var color = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var stack = new List<string>();
        // Only tables with at least one outgoing edge are roots; a table that is never a child
        // cannot start a cycle.
        foreach (var root in adjacency.Keys)
        {
            // A missing entry reads as 0, which is White, so unvisited nodes need no seeding.
            color.TryGetValue(root, out var currentColor);
            if (currentColor != White)
            {
                continue;
            }

            // The stack and colors persist across roots: nodes blackened under an earlier root are
            // skipped, keeping the whole search linear.
            var cycle = Visit(root, adjacency, color, stack);
            if (cycle is not null)
            {
                return cycle;
            }
        }

        return null;
    }

    private static void AddEdge(string from, string to, Dictionary<string, List<string>> adjacency)
    {
        // An empty parent is a CommonForeignKey whose auto-picker has not yet
        // resolved the table; omitting it only weakens the check, never fakes a
        // cycle.
        if (to.Length == 0 || string.Equals(from, to, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        if (!adjacency.TryGetValue(from, out var targets))
        {
            // Duplicate edges are kept; a second edge to a node already Black or Gray is harmless.
            targets = [];
            adjacency[from] = targets;
        }

        targets.Add(to);
    }

    private static IReadOnlyList<string>? Visit(
        string node,
        Dictionary<string, List<string>> adjacency,
        Dictionary<string, int> color,
        List<string> stack)
    {
        color[node] = Gray;
        stack.Add(node);
        if (adjacency.TryGetValue(node, out var targets))
        {
            foreach (var next in targets)
            {
                // A child that never had outgoing edges has no color entry and reads as White.
                color.TryGetValue(next, out var nextColor);
                if (nextColor == Gray)
                {
                    // Back edge: the walk from `next` down to here is the cycle.
                    var start = stack.FindIndex(n => string.Equals(n, next, StringComparison.OrdinalIgnoreCase));
                    // Example: stack [A, B, C] with back edge C → A gives [A, B, C, A]; the
                    // closing node repeats the start.
                    return [.. CollectionsMarshal.AsSpan(stack.GetRange(start, stack.Count - start)), next];
                }

                if (nextColor == White)
                {
                    var cycle = Visit(next, adjacency, color, stack);
                    if (cycle is not null)
                    {
                        return cycle;
                    }
                }
            }
        }

        // Popping before blackening keeps the stack equal to the Gray path; a cycle returned
        // earlier leaves the stack unpopped, which is fine because the search stops.
        stack.RemoveAt(stack.Count - 1);
        color[node] = Black;
        return null;
    }
}
