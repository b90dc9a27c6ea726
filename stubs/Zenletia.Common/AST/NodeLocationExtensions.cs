// Part of the replacement of Zenletia.Common.AST (maker's framework, not in the first commit): the extent
// of a node as a bool query, the form 193 JsonParser uses when it records each node's span
// (`node.GetLocation(locatorToken, out FullLocation location)`), as CommentLocationExtensions does for comments.
namespace Zenletia.Common.AST;

public static class NodeLocationExtensions
{
    /// <summary>
    /// The extent of <paramref name="node"/> in the source named by <paramref name="locator"/>; false when
    /// the node has no position (one made by code, not read from a source).
    /// </summary>
    public static bool GetLocation(this IAst node, AstLocatorToken locator, out FullLocation location)
    {
        location = node switch
        {
            Compound compound => compound.GetFullLocation(),
            Atom atom => atom.GetFullLocation(),
            _ => default,
        };
        return location.IsValid;
    }

    /// <summary>
    /// The same query in the form 029 (InventoryWalker, SnowflakeSqlScanner) calls it on a locatable node:
    /// <c>node.GetLocation(locator, ref fullLocation)</c>; false when the node has no position.
    /// </summary>
    public static bool GetLocation(this ILocatable node, AstLocatorToken locator, ref FullLocation location)
        => GetLocation(node as IAst, locator, out location);

    /// <summary>
    /// Where <paramref name="node"/> starts in the source named by <paramref name="locator"/> (line and column);
    /// false when the node has no position.
    /// </summary>
    public static bool GetLocation(this IAst node, AstLocatorToken locator, out Location location)
    {
        location = new Location();
        node?.GetLocation(locator, ref location);
        return location != null && location.Line > 0;
    }
}
