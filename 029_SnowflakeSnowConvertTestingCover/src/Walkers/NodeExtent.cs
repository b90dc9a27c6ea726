using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Testing.Coverage.Walkers;

/// <summary>
/// The extent of a node in its source: its own location, or, for a node the parser placed no location
/// on (a compound is read from its tokens), the span from its first token to its last.
/// </summary>
internal static class NodeExtent
{
    public static bool Of(ICompound node, AstLocatorToken locator, ref FullLocation location)
    {
        if (node.GetLocation(locator, ref location))
        {
            return true;
        }

        var found = false;
        foreach (var atom in node.DescendentAtoms())
        {
            if (!atom.GetLocation(locator, out FullLocation token))
            {
                continue;
            }

            // The first token found gives the start, the one ending last the end.
            if (!found || token.Offset1 < location.Offset1)
            {
                (location.Offset1, location.Line, location.Column) = (token.Offset1, token.Line, token.Column);
            }

            if (!found || token.Offset2 > location.Offset2)
            {
                (location.Offset2, location.Line2, location.Column2) = (token.Offset2, token.Line2, token.Column2);
            }

            found = true;
        }

        return found;
    }

    /// <summary>The node's first and last source lines; 0 for a node with no extent.</summary>
    public static (int Start, int End) Lines(ICompound node, AstLocatorToken locator)
    {
        FullLocation location = default;
        return Of(node, locator, ref location) ? (location.Line, location.Line2) : (0, 0);
    }
}
