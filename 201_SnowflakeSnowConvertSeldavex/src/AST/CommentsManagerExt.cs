/*
 * Extension-method forms of CommentsManager's static comment operations, so that calls can be
 * chained on a node. Each method passes its arguments through unchanged and returns whatever
 * CommentsManager returns, typed as the caller's node type T. The generic constraints decide which
 * overloads apply to a node. Overloads taking any ICompound class, or any Compound, work on whole
 * nodes. Overloads constrained to Atom work on single tokens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Seldavex.AST;
[ExcludeFromCodeCoverage]
public static class CommentsManagerExt
{
    /// <summary>
    /// This overload takes comments from searchedNode by way of locator. options and copyTracker
    /// default to ExtractOptions.Default and null.
    /// </summary>
    public static T SetComments<T>(this T receivingNode, Compound searchedNode, AstLocatorToken locator, ExtractOptions options = ExtractOptions.Default, ICopyTrackerTokenSource copyTracker = null)
    where T : class, ICompound
    {
        return CommentsManager.SetComments(receivingNode, searchedNode, locator, options, copyTracker);
    }
    /// <summary>
    /// This overload receives the above and below comment lists directly, rather than reading them
    /// from a searched node.
    /// </summary>
    public static T SetComments<T>(this T node, AstLocatorToken locator, List<IComment> aboveComments, List<IComment> belowComments, ICopyTrackerTokenSource copyTracker)
    where T : class, ICompound
    {
        return CommentsManager.SetComments(node, locator, aboveComments, belowComments, copyTracker);
    }
    /// <summary>
    /// Each of the four optional actions receives a Sequence.Builder for one comment position:
    /// above, left, right or below. forcedCommentOptions defaults to Keep.
    /// </summary>
    public static T ApplyToComments<T>(this T node, Action<Sequence.Builder<IComment>> above = null, Action<Sequence.Builder<IComment>> left = null, Action<Sequence.Builder<IComment>> right = null, Action<Sequence.Builder<IComment>> below = null, ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.Keep, ICopyTrackerTokenSource copyTracker = null)
    where T : class, ICompound
    {
        return CommentsManager.ApplyToComments(node, above, left, right, below, forcedCommentOptions, copyTracker);
    }
    /// <summary>
    /// Unlike the four-builder overload, a single action here is called with the compound, the
    /// atom, the builder and the CommentPos. The traversal argument is forwarded to control the
    /// walk.
    /// </summary>
    public static T ApplyToComments<T>(this T node, Action<Compound, Atom, Sequence.Builder<IComment>, CommentPos> action, Traversal traversal, ICopyTrackerTokenSource copyTracker = null)
    where T : Compound
    {
        return CommentsManager.ApplyToComments(node, action, traversal, copyTracker);
    }
    /// <summary>
    /// condition receives the compound, atom, comment and position. The null default is passed on
    /// to CommentsManager as it is.
    /// </summary>
    public static T PruneComments<T>(this T node, Func<Compound, Atom, IComment, CommentPos, bool> condition = null, ICopyTrackerTokenSource copyTracker = null)
    where T : Compound
    {
        return CommentsManager.PruneComments(node, condition, copyTracker);
    }
    public static T BindComments<T>(this T atom, List<IComment> lst, Traversal traversal, bool isLast, AstLocatorToken locator)
    where T : Atom
    {
        return CommentsManager.BindComments(atom, lst, traversal, isLast, locator);
    }
    /// <summary>
    /// All four positions are supplied as ready Sequence values, with no builder actions.
    /// </summary>
    public static T SetComments<T>(this T atom, Sequence<IComment> aboveComments, Sequence<IComment> leftComments, Sequence<IComment> rightComments, Sequence<IComment> belowComments)
    where T : Atom
    {
        return CommentsManager.SetComments(atom, aboveComments, leftComments, rightComments, belowComments);
    }
}
