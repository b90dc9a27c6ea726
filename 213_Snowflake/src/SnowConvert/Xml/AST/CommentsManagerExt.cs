/*
 * Gives the XML tree types extension-method access to the comment operations of CommentsManager.
 * Every method forwards its arguments unchanged to the CommentsManager method of the same name and
 * returns that method's result, typed as the node it was called on. The methods differ in the
 * constraint they place on the receiver: ICompound classes, Compound, or Atom.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Xml.AST;

/// <summary>
/// Class that holds all extension methods for the CommentManager
/// </summary>
[ExcludeFromCodeCoverage]
public static class CommentsManagerExt
{
    /// <summary>
    /// Copies comments found on searchedNode, located through locator, onto receivingNode; when no
    /// options are given, the Above and Right positions are requested.
    /// </summary>
    public static T SetComments<T>(
        this T receivingNode,
        Compound searchedNode,
        AstLocatorToken locator,
        ExtractOptions options = ExtractOptions.Above
            | ExtractOptions.Right,
        ICopyTrackerTokenSource copyTracker = null
    )
        where T : class, ICompound
    {
        return CommentsManager.SetComments(receivingNode, searchedNode, locator, options, copyTracker);
    }

    /// <summary>
    /// Sets the above and below comments directly from the supplied lists rather than taking them
    /// from another node.
    /// </summary>
    public static T SetComments<T>(
        this T node,
        AstLocatorToken locator,
        List<IComment> aboveComments,
        List<IComment> belowComments,
        ICopyTrackerTokenSource copyTracker
    )
        where T : class, ICompound
    {
        return CommentsManager.SetComments(node, locator, aboveComments, belowComments, copyTracker);
    }

    /// <summary>
    /// Each optional action edits the comment builder for one position; the forced-comment options
    /// default to None and the copy tracker to null.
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
        where T : class, ICompound
    {
        return CommentsManager.ApplyToComments(
            node,
            above,
            left,
            right,
            below,
            forcedCommentOptions,
            copyTracker
        );
    }

    /// <summary>
    /// Walks the tree with the given traversal and calls the action with the owning compound, the
    /// atom, the builder and the comment's position.
    /// </summary>
    public static T ApplyToComments<T>(
        this T node,
        Action<Compound, Atom, Sequence.Builder<IComment>, CommentPos> action,
        Traversal traversal,
        ICopyTrackerTokenSource copyTracker = null
    )
        where T : Compound
    {
        return CommentsManager.ApplyToComments<T>(node, action, traversal, copyTracker);
    }

    /// <summary>
    /// The condition receives each comment with its compound, atom and position; it defaults to
    /// null.
    /// </summary>
    public static T PruneComments<T>(
        this T node,
        Func<Compound, Atom, IComment, CommentPos, bool> condition = null,
        ICopyTrackerTokenSource copyTracker = null
    )
        where T : Compound
    {
        return CommentsManager.PruneComments(node, condition, copyTracker);
    }

    /// <summary>
    /// Attaches the list of comments to an atom; isLast and traversal are passed through unchanged.
    /// </summary>
    public static T BindComments<T>(
        this T atom,
        List<IComment> lst,
        Traversal traversal,
        bool isLast,
        AstLocatorToken locator
    )
        where T : Atom
    {
        return CommentsManager.BindComments(atom, lst, traversal, isLast, locator);
    }

    /// <summary>
    /// Atom overload that sets all four comment positions at once from sequences.
    /// </summary>
    public static T SetComments<T>(
        this T atom,
        Sequence<IComment> aboveComments,
        Sequence<IComment> leftComments,
        Sequence<IComment> rightComments,
        Sequence<IComment> belowComments
    )
        where T : Atom
    {
        return CommentsManager.SetComments(
            atom,
            aboveComments,
            leftComments,
            rightComments,
            belowComments
        );
    }
}
