/*
 * Static extension methods that let AST code call CommentsManager in fluent style, such as
 * node.SetComments(...), instead of naming the static class. Each method forwards its arguments
 * unchanged, in the same order, to the CommentsManager overload with the same name and returns
 * that call's result. The class keeps no state. The constraints on T follow the node kind: class
 * and ICompound, Compound, or Atom.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.PrettyPrinter;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Dsx.AST;

/// <summary>
/// ExcludeFromCodeCoverage leaves this class out of coverage results, since it holds only
/// pass-through calls.
/// </summary>
[ExcludeFromCodeCoverage]
public static class CommentsManagerExt
{
    /// <summary>
    /// Copies comments found through the locator in searchedNode onto receivingNode. The defaults,
    /// ExtractOptions.Default and a null copyTracker, are passed through as they are.
    /// </summary>
    public static T SetComments<T>(this T receivingNode, Compound searchedNode,
                           AstLocatorToken locator, ExtractOptions options = ExtractOptions.Default,
                           ICopyTrackerTokenSource copyTracker = null)
        where T : class, ICompound
    {
        return CommentsManager.SetComments<T>(
            receivingNode,
            searchedNode,
            locator,
            options,
            copyTracker
        );
    }

    /// <summary>
    /// Unlike the overload above, every argument here is required, and the comments are given
    /// directly as above and below lists.
    /// </summary>
    public static T SetComments<T>(this T node,
                                   AstLocatorToken locator,
                                   List<IComment> aboveComments,
                                   List<IComment> belowComments,
                                   ICopyTrackerTokenSource copyTracker)
        where T : class, ICompound
    {
        return CommentsManager.SetComments(
            node,
            locator,
            aboveComments,
            belowComments,
            copyTracker
        );
    }

    /// <summary>
    /// Each of the four builder actions is optional and is passed on unchanged even when null.
    /// ForcedCommentOptions.NoSpecial is the default.
    /// </summary>
    public static T ApplyToComments<T>(this T node,
                                       Action<Sequence.Builder<IComment>> above = null,
                                       Action<Sequence.Builder<IComment>> left = null,
                                       Action<Sequence.Builder<IComment>> right = null,
                                       Action<Sequence.Builder<IComment>> below = null,
                                       ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.NoSpecial,
                                       ICopyTrackerTokenSource copyTracker = null)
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
    /// This overload needs T to derive from Compound, not just implement ICompound. Its single
    /// action gets the compound, the atom, a builder and a CommentPos, and the traversal argument
    /// sets which nodes it visits.
    /// </summary>
    public static T ApplyToComments<T>(this T node,
                                       Action<Compound, Atom, Sequence.Builder<IComment>, CommentPos> action,
                                       Traversal traversal,
                                       ICopyTrackerTokenSource copyTracker = null)
        where T : Compound
    {
        return CommentsManager.ApplyToComments(node, action, traversal, copyTracker);
    }

    /// <summary>
    /// The condition receives the same compound, atom and position context as the action above, but
    /// for one comment at a time, and defaults to null.
    /// </summary>
    public static T PruneComments<T>(this T node,
                                     Func<Compound, Atom, IComment, CommentPos, bool> condition = null,
                                     ICopyTrackerTokenSource copyTracker = null)
        where T : Compound
    {
        return CommentsManager.PruneComments(node, condition, copyTracker);
    }

    /// <summary>
    /// Works on a single Atom. The traversal and isLast arguments reach CommentsManager unchanged.
    /// </summary>
    public static T BindComments<T>(this T atom, List<IComment> lst, Traversal traversal, bool isLast, AstLocatorToken locator)
        where T : Atom
    {
        return CommentsManager.BindComments<T>(atom, lst, traversal, isLast, locator);
    }

    /// <summary>
    /// This overload takes Sequence values for all four positions rather than lists. Sequence is
    /// fully qualified here.
    /// </summary>
    public static T SetComments<T>(this T atom,
                                   Zenletia.Common.AST.Sequence<IComment> aboveComments,
                                   Zenletia.Common.AST.Sequence<IComment> leftComments,
                                   Zenletia.Common.AST.Sequence<IComment> rightComments,
                                   Zenletia.Common.AST.Sequence<IComment> belowComments)
        where T : Atom
    {
        return CommentsManager.SetComments<T>(
            atom,
            aboveComments,
            leftComments,
            rightComments,
            belowComments
        );
    }
}
