/*
 * Finds the node in the current builder's origin tree that matches a given node by type and
 * starting offset. The context overload takes the builder and locator from the current item and
 * file, then delegates. It returns null when there is no origin tree or the node has no location.
 * When the origin root is the builder's own root, the node itself is returned.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Helpers to locate the counterpart of a node in the origin tree.
/// </summary>
public static class OriginNodeLocator
{
    public static ICompound? FindOriginCounterpart(ICompound node, ToSnowContext ctx)
    {
        return FindOriginCounterpart(node, ctx.CurrentItem.SourceBuilder, ctx.CurrentFileLocator);
    }

    public static ICompound? FindOriginCounterpart(
        ICompound node, AstSourceBuilder builder, AstLocatorToken locator
    )
    {
        var originRoot = builder?.Origin?.Root;
        if (originRoot is null)
        {
            return null;
        }

        if (ReferenceEquals(originRoot, builder!.Root))
        {
            return node;
        }

        Location nodeLoc = default;
        if (!node.GetLocation(locator, out nodeLoc))
        {
            return null;
        }

        Location candidateLoc = default;
        foreach (var candidate in originRoot.DescendentCompounds(includeSelf: false))
        {
            if (candidate.TypeId != node.TypeId || ReferenceEquals(candidate, node))
            {
                continue;
            }

            if (!candidate.GetLocation(locator, out candidateLoc))
            {
                continue;
            }

            // The first candidate of the same type whose start offset equals the node's is
            // returned, and any later match is ignored.
            if (candidateLoc.Offset1 == nodeLoc.Offset1)
            {
                return candidate;
            }
        }

        return null;
    }
}
