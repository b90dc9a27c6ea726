// Replaces the location query on comments of the maker's framework (Zenletia.Common.AST, not in the first
// commit) that the parsers' comment filters use when they rescan from an offset
// (comments[i].GetLocation(locatorToken, out var location) && location.Offset1 < offset). Declared with the
// parser runtime, in the framework's namespace, because only comment filters call it on comments.
namespace Zenletia.Common.AST;

public static class CommentLocationExtensions
{
    /// <summary>
    /// The extent of <paramref name="comment"/> in the source named by <paramref name="locator"/>; false
    /// when the comment has no position (one made by code, not read from a source).
    /// </summary>
    public static bool GetLocation(this IComment comment, AstLocatorToken locator, out FullLocation location)
    {
        if (comment == null)
        {
            location = default;
            return false;
        }
        var info = comment.Location;
        location = new FullLocation(in info);
        return location.IsValid;
    }

    /// <summary>
    /// The start of <paramref name="comment"/> into <paramref name="location"/> (made when null); false when
    /// the comment has no position (the form of 005's comment filter: <c>GetLocation(locator, ref position)</c>).
    /// </summary>
    public static bool GetLocation(this IComment comment, AstLocatorToken locator, ref Location location)
    {
        location ??= new Location();
        if (!comment.GetLocation(locator, out FullLocation full))
            return false;
        location.Line = full.Line;
        location.Column = full.Column;
        location.Offset1 = full.Offset1;
        return true;
    }
}
