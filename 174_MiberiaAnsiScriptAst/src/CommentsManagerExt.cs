/*
 * Exposes CommentsManager's comment operations as extension methods, so they can be called
 * fluently on nodes. Every method passes its arguments through unchanged and returns whatever
 * CommentsManager returns. The generic constraints vary by method: some accept any class
 * implementing ICompound, some accept only Compound, and some accept only Atom.
 */
#pragma warning disable // Disable all warnings

using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ansi.Script.Ast
{
	[ ExcludeFromCodeCoverage]
	public static class CommentsManagerExt
    {
        /// <summary>
        /// Works from a searched node and a locator token; options defaults to
        /// ExtractOptions.Default and copyTracker defaults to null.
        /// </summary>
        public static T SetComments<T>(
            this T receivingNode,
            Compound searchedNode,
            AstLocatorToken locator,
            ExtractOptions options = ExtractOptions.Default,
            ICopyTrackerTokenSource copyTracker = null)
                where T : class, ICompound
        {
            return CommentsManager.SetComments<T>(receivingNode, searchedNode, locator, options, copyTracker);
        }

        /// <summary>
        /// In this overload the caller supplies the above and below comment lists directly instead
        /// of having them located.
        /// </summary>
        public static T SetComments<T>(
            this T node,
            AstLocatorToken locator,
            List<IComment> aboveComments,
            List<IComment> belowComments,
            ICopyTrackerTokenSource copyTracker
        ) where T : class, ICompound
        {
            return CommentsManager.SetComments<T>(node, locator, aboveComments, belowComments, copyTracker);
        }

        /// <summary>
        /// Takes one optional builder callback for each comment position (above, left, right,
        /// below); forcedCommentOptions defaults to ForcedCommentOptions.Copy.
        /// </summary>
        public static T ApplyToComments<T>(
                this T node,
                Action<Sequence.Builder<IComment>> above = null,
                Action<Sequence.Builder<IComment>> left = null,
                Action<Sequence.Builder<IComment>> right = null,
                Action<Sequence.Builder<IComment>> below = null,
                ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.Copy,
                ICopyTrackerTokenSource copyTracker = null)
            where T : class, ICompound
        {
            return CommentsManager.ApplyToComments<T>(node, above, left, right, below, forcedCommentOptions, copyTracker);
        }

        /// <param name="node">The node whose comments will be transformed.</param>
        /// <param name="action">A delegate specifying the transformations.
        ///     It takes as parameters:
        ///     1) The parent of the comment carrier.
        ///     2) The comment carrier.
        ///     3) The builder sequence.
        ///     4) Comment position, a CommentPos value
        /// </param>
        public static T ApplyToComments<T>(
                this T node,
                Action<Compound, Atom, Sequence.Builder<IComment>, CommentPos> action,
                Traversal traversal,
                ICopyTrackerTokenSource copyTracker = null)
            where T : Compound
        {
            // Unlike the overload above, this one accepts only Compound nodes and uses one
            // callback for all positions, which receives the carrier and the position and is
            // driven by the given traversal.
            return CommentsManager.ApplyToComments<T>(node, action, traversal, copyTracker);
        }

        /// <summary>
        /// Prune all nodes from all comments of node.
        /// </summary>
        /// <param name="node">The node being pruned.</param>
        /// <param name="condition">A function to allow / forbid the pruning of a comment</param>
        /// <returns>The node pruned</returns>
        public static T PruneComments<T>(
                this T node,
                Func<Compound, Atom, IComment, CommentPos, bool> condition = null,
                ICopyTrackerTokenSource copyTracker = null)
            where T : Compound
        {
            // When condition is null, that null is passed through to CommentsManager as is.
            return CommentsManager.PruneComments<T>(node, condition, copyTracker);
        }

        /// <summary>
        /// Works on Atom nodes rather than compounds; the list, the traversal, the isLast flag and
        /// the locator all go straight to CommentsManager.
        /// </summary>
        public static T BindComments<T>(this T atom, List<IComment> lst, Traversal traversal, bool isLast, AstLocatorToken locator)
            where T : Atom
        {
            return CommentsManager.BindComments<T>(atom, lst, traversal, isLast, locator);
        }

        public static T SetComments<T>(
            this T atom,
            Sequence<IComment> aboveComments,
            Sequence<IComment> leftComments,
            Sequence<IComment> rightComments,
            Sequence<IComment> belowComments
        ) where T : Atom
        {
            // All four positions, including left and right, are supplied here as Sequence values
            // rather than Lists.
            return CommentsManager.SetComments<T>(atom, aboveComments, leftComments, rightComments, belowComments);
        }
    }
}
