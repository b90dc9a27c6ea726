/*
 * Extension methods let JSON AST nodes read, set, bind and prune their comments through call
 * syntax on the node itself. Each method forwards its arguments unchanged to the CommentsManager
 * overload of the same name and returns that call's result, typed as the caller's T. The generic
 * constraints differ between overloads, so which ones a node can call depends on whether it is an
 * ICompound, a Compound or an Atom.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Json.AST;

[ExcludeFromCodeCoverage]
public static class CommentsManagerExt
{
    /// <summary>
    /// Options default to the combined Above and Below flags, and the copy tracker defaults to
    /// null; both are passed through as given.
    /// </summary>
    public static T SetComments<T>(
        this T receivingNode,
        Compound searchedNode,
        AstLocatorToken locator,
        ExtractOptions options = ExtractOptions.Above | ExtractOptions.Below,
        ICopyTrackerTokenSource copyTracker = null
    )
      where T : class, ICompound =>
        CommentsManager.SetComments(receivingNode, searchedNode, locator, options, copyTracker);

    /// <summary>
    /// Unlike the overload above, it takes ready-made above and below comment lists instead of a
    /// node to search, and the copy tracker has no default.
    /// </summary>
    public static T SetComments<T>(
        this T node,
        AstLocatorToken locator,
        List<IComment> aboveComments,
        List<IComment> belowComments,
        ICopyTrackerTokenSource copyTracker
    )
        where T : class, ICompound =>
        CommentsManager.SetComments(node, locator, aboveComments, belowComments, copyTracker);

    /// <summary>
    /// Each of the four builder callbacks is optional and defaults to null, and forced-comment
    /// options default to None.
    /// </summary>
    public static T ApplyToComments<T>(
        this T node,
        Action<Sequence.Builder<IComment>> above = null,
        Action<Sequence.Builder<IComment>> left = null,
        Action<Sequence.Builder<IComment>> right = null,
        Action<Sequence.Builder<IComment>> below = null,
        ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.None,
        ICopyTrackerTokenSource copyTracker = null
    )
        where T : class, ICompound =>
        CommentsManager.ApplyToComments(
            node,
            above,
            left,
            right,
            below,
            forcedCommentOptions,
            copyTracker
        );

    /// <summary>
    /// The callback gets the compound, the atom, a comment builder and the position, and the
    /// traversal argument goes to CommentsManager unchanged.
    /// </summary>
    public static T ApplyToComments<T>(
        this T node,
        Action<Compound, Atom, Sequence.Builder<IComment>, CommentPos> action,
        Traversal traversal,
        ICopyTrackerTokenSource copyTracker = null
    )
        where T : Compound => CommentsManager.ApplyToComments(node, action, traversal, copyTracker);

    /// <summary>
    /// A null condition is the default and is passed through as null.
    /// </summary>
    public static T PruneComments<T>(
        this T node,
        Func<Compound, Atom, IComment, CommentPos, bool> condition = null,
        ICopyTrackerTokenSource copyTracker = null
    )
        where T : Compound => CommentsManager.PruneComments(node, condition, copyTracker);

    public static T BindComments<T>(this T atom, List<IComment> lst, Traversal traversal, bool isLast, AstLocatorToken locator)
            where T : Atom => CommentsManager.BindComments(atom, lst, traversal, isLast, locator);

    /// <summary>
    /// This overload takes four explicit sequences and requires an Atom, not a compound.
    /// </summary>
    public static T SetComments<T>(this T atom, Sequence<IComment> aboveComments, Sequence<IComment> leftComments, Sequence<IComment> rightComments, Sequence<IComment> belowComments)
        where T : Atom => CommentsManager.SetComments(atom, aboveComments, leftComments, rightComments, belowComments);
}
