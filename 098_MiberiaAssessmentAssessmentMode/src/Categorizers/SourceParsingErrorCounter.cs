using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using System.Collections.Generic;

namespace Miberia.Assessment.AssessmentMode.Categorizers;

/// <summary>
/// Provides a subtree aggregation helper that counts unique syntax error sites in a categorization
/// scope independently from per-node error flags. Multiple parse errors can share the same node,
/// while some error nodes can exist outside the current scope. Counting only in-scope unique error
/// nodes avoids both undercounting shared nodes and bleeding errors from adjacent scopes.
/// </summary>
internal static class SourceParsingErrorCounter
{
    public static int CountInScope(ICompound scopeRoot, IAstSource source)
    {
        // Only concrete Compound nodes are walked; any other scope root counts as zero errors.
        if (scopeRoot is not Compound root)
        {
            return 0;
        }

        HashSet<ICompound> sourceErrorNodes = BuildSourceErrorNodeSet(source);
        // An error scope root counts as one site at most, and its subtree is not searched.
        if (root.IsError)
        {
            return sourceErrorNodes.Contains(root) ? 1 : 0;
        }

        int count = 0;
        CountInSubtree(root, sourceErrorNodes, ref count, isScopeRoot: true);

        return count;
    }

    private static HashSet<ICompound> BuildSourceErrorNodeSet(IAstSource source)
    {
        var errorNodes = new HashSet<ICompound>();
        foreach (ParseError parseError in source.Errors)
        {
            // Parse errors whose node is not a compound are ignored.
            if (parseError.Node is ICompound compound)
            {
                errorNodes.Add(compound);
            }
        }

        return errorNodes;
    }

    /// <summary>
    /// The scope root itself is excluded from counting. A node counts only when it is flagged as an
    /// error and is also listed in the source errors.
    /// </summary>
    private static void CountInSubtree(Compound node, HashSet<ICompound> sourceErrorNodes, ref int count, bool isScopeRoot)
    {
        if (!isScopeRoot && node.IsError && sourceErrorNodes.Contains(node))
        {
            count++;
        }

        // Every child is cast to Compound; a child of any other type makes the cast fail.
        foreach (Compound child in node.Children())
        {
            CountInSubtree(child, sourceErrorNodes, ref count, isScopeRoot: false);
        }
    }
}
