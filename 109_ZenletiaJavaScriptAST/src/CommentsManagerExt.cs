/*
 * Exposes CommentsManager's static comment operations as extension methods, so they can be called
 * directly on a JavaScript AST node and chained. Every method forwards its arguments unchanged to
 * the CommentsManager method of the same name. It returns that call's result typed as the caller's
 * own node type T.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Sequence;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.CommentsManager;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Excluded from coverage measurement because no member holds logic beyond one forwarding call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class CommentsManagerExt
    {
        /// <summary>
        /// The defaults, ExtractOptions.Default and a null copy tracker, are what reach
        /// CommentsManager when the caller omits them.
        /// </summary>
        public static T SetComments<T>(this T receivingNode, Compound searchedNode, AstLocatorToken locator, ExtractOptions options = ExtractOptions.Default, ICopyTrackerTokenSource copyTracker = null)
            where T : class, ICompound =>
            CommentsManager.SetComments<T>(receivingNode, searchedNode, locator, options, copyTracker);

        /// <summary>
        /// Unlike the overload above, nothing here is optional: the caller supplies the above and
        /// below lists and the copy tracker explicitly.
        /// </summary>
        public static T SetComments<T>(this T node, AstLocatorToken locator, List<IComment> aboveComments, List<IComment> belowComments, ICopyTrackerTokenSource copyTracker)
            where T : class, ICompound =>
            CommentsManager.SetComments<T>(node, locator, aboveComments, belowComments, copyTracker);

        /// <summary>
        /// Each of the four position callbacks defaults to null, so a caller can pass only the
        /// positions it needs by naming them.
        /// </summary>
        public static T ApplyToComments<T>(this T node,
            Action<Builder<IComment>> above = null,
            Action<Builder<IComment>> left = null,
            Action<Builder<IComment>> right = null,
            Action<Builder<IComment>> below = null,
            ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.None,
            ICopyTrackerTokenSource copyTracker = null) where T : class, ICompound =>
            CommentsManager.ApplyToComments<T>(node, above, left, right, below, forcedCommentOptions, copyTracker);

        /// <summary>
        /// Constrained to Compound rather than ICompound, and the callback receives the compound,
        /// the atom, a comment builder and the position.
        /// </summary>
        public static T ApplyToComments<T>(this T node, Action<Compound, Atom, Builder<IComment>, CommentPos> action, Traversal traversal, ICopyTrackerTokenSource copyTracker = null)
            where T : Compound =>
            CommentsManager.ApplyToComments<T>(node, action, traversal, copyTracker);

        /// <summary>
        /// A null condition is passed through as given; how it is treated is decided inside
        /// CommentsManager.
        /// </summary>
        public static T PruneComments<T>(this T node, Func<Compound, Atom, IComment, CommentPos, bool> condition = null, ICopyTrackerTokenSource copyTracker = null)
            where T : Compound =>
            CommentsManager.PruneComments<T>(node, condition, copyTracker);

        public static T BindComments<T>(this T atom, List<IComment> lst, Traversal traversal, bool isLast, AstLocatorToken locator)
            where T : Atom =>
            CommentsManager.BindComments<T>(atom, lst, traversal, isLast, locator);

        /// <summary>
        /// Calls CommentsManager.SetComments with no explicit type argument, so T is inferred from
        /// the atom.
        /// </summary>
        public static T SetComments<T>(this T atom,
            Sequence<IComment> aboveComments, Sequence<IComment> leftComments, Sequence<IComment> rightComments, Sequence<IComment> belowComments)
            where T : Atom =>
            CommentsManager.SetComments(atom, aboveComments, leftComments, rightComments, belowComments);
    }
}
