/*
 * Exposes the static comment operations of CommentsManager as extension methods, so they can be
 * chained on a node. Every method passes its arguments through in the same order and returns what
 * CommentsManager returns, typed as the caller's node type. No state is kept here, so call order
 * matters only as CommentsManager requires. The generic constraints decide which nodes each
 * overload accepts: classes implementing ICompound, Compound subclasses, or Atom subclasses.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST;

/// <summary>
/// Coverage tools skip this class because of the attribute; its methods hold only forwarding calls.
/// </summary>
[ExcludeFromCodeCoverage]
public static class CommentsManagerExt
{
    /// <summary>
    /// Copies comments found on searchedNode onto receivingNode. ExtractOptions.All and a null copy
    /// tracker are the defaults when callers omit them.
    /// </summary>
    public static T SetComments<T>(
        this T receivingNode,
        Compound searchedNode,
        AstLocatorToken locator,
        ExtractOptions options = ExtractOptions.All,
        ICopyTrackerTokenSource? copyTracker = null) where T : class, ICompound
        => CommentsManager.SetComments(receivingNode, searchedNode, locator, options, copyTracker);

    /// <summary>
    /// Differs from the overload above by taking explicit above and below lists instead of a node
    /// to search.
    /// </summary>
    public static T SetComments<T>(this T node,
                                    AstLocatorToken locator,
                                    List<IComment> aboveComments,
                                    List<IComment> belowComments,
                                    ICopyTrackerTokenSource? copyTracker) where T : class, ICompound
        => CommentsManager.SetComments(node, locator, aboveComments, belowComments, copyTracker);

    /// <summary>
    /// Each position gets its own optional builder callback, all null by default, so a caller
    /// supplies only the positions it wants to change.
    /// </summary>
    public static T ApplyToComments<T>(this T node,
                                       Action<Sequence.Builder<IComment>>? above = null,
                                       Action<Sequence.Builder<IComment>>? left = null,
                                       Action<Sequence.Builder<IComment>>? right = null,
                                       Action<Sequence.Builder<IComment>>? below = null,
                                       ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.None,
                                       ICopyTrackerTokenSource? copyTracker = null) where T : class, ICompound
        => CommentsManager.ApplyToComments(node, above, left, right, below, forcedCommentOptions, copyTracker);

    /// <summary>
    /// Requires a Compound rather than an ICompound. The single callback receives the compound, the
    /// atom and the comment position for each visit chosen by the traversal.
    /// </summary>
    public static T ApplyToComments<T>(
        this T node,
        Action<Compound, Atom, Sequence.Builder<IComment>, CommentPos> action,
        Traversal traversal,
        ICopyTrackerTokenSource? copyTracker = null) where T : Compound
        => CommentsManager.ApplyToComments(node, action, traversal, copyTracker);


    /// <summary>
    /// With no condition, the call still goes through with null, and CommentsManager decides what
    /// that means.
    /// </summary>
    public static T PruneComments<T>(this T node,
                                    Func<Compound, Atom, IComment, CommentPos, bool>? condition = null,
                                    ICopyTrackerTokenSource? copyTracker = null) where T : Compound
        => CommentsManager.PruneComments(node, condition, copyTracker);

    /// <summary>
    /// Works on atoms, not compounds; isLast and the traversal are passed through unchanged.
    /// </summary>
    public static T BindComments<T>(this T atom,
                            List<IComment> lst,
                            Traversal traversal,
                            bool isLast,
                            AstLocatorToken locator) where T : Atom
        => CommentsManager.BindComments(atom, lst, traversal, isLast, locator);

    /// <summary>
    /// Takes all four positions as Sequence values rather than lists, and it applies only to atoms.
    /// </summary>
    public static T SetComments<T>(
        this T atom,
        Sequence<IComment> aboveComments,
        Sequence<IComment> leftComments,
        Sequence<IComment> rightComments,
        Sequence<IComment> belowComments) where T : Atom
        => CommentsManager.SetComments(atom, aboveComments, leftComments, rightComments, belowComments);
}
