using System;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.ValueExpressions;

/// <summary>
/// The one tree walk that grafts column leaves into a value node.
/// </summary>
public sealed class ValueNodeColumnRewriter
{
    /// <summary>
    /// The deepest level, in edges from the root, an artifact tree may reach.
    /// </summary>
    public const int MaxArtifactTreeDepth = 29;

    /// <summary>
    /// Rebuilds the tree with each leaf grafted by <paramref name="column"/>; nodes of other
    /// kinds are shared, never copied.
    /// </summary>
    internal ValueNode? Rewrite(ValueNode? node, Func<ValueNode, ValueNode> column)
        => Rewrite(node, (leaf, _) => column(leaf));

    /// <summary>
    /// Rebuilds the tree with each leaf grafted by <paramref name="column"/>, measured in edges
    /// from the root.
    /// </summary>
    internal ValueNode? Rewrite(ValueNode? node, Func<ValueNode, int, ValueNode> column)
        => Rewrite(node, column, 0);

    /// <summary>
    /// Levels of <paramref name="node"/>, leaves included.
    /// </summary>
    internal int Depth(ValueNode node)
        => 1 + (node.Args?.Select(Depth).DefaultIfEmpty(0).Max() ?? 0);

    private ValueNode? Rewrite(ValueNode? node, Func<ValueNode, int, ValueNode> column, int depth)
    {
        // Only column leaves reach the callback; parameters, literals, type references and opaque
        // nodes are returned as the same instance.
        if (node is null)
            return null;
        switch (node.Kind)
        {
            case "column":
                return column(node, depth);
            case "fn":
            {
                // Children sit one edge below their parent, so a column directly under the root is
                // seen at depth 1.
                var args = node.Args?.Select(arg => Rewrite(arg, column, depth + 1)).ToList() ?? [];
                return ValueNode.Function(node.Fn, args);
            }
            case "operator":
            {
                // Operators are rebuilt the same way as functions; only the factory differs, so
                // the node kind survives the rewrite.
                var args = node.Args?.Select(arg => Rewrite(arg, column, depth + 1)).ToList() ?? [];
                return ValueNode.Operator(node.Fn, args);
            }
            default:
                return node;
        }
    }

    /// <summary>The tree's node count.</summary>
    internal int Count(ValueNode node)
        => 1 + (node.Args?.Sum(Count) ?? 0);
}
