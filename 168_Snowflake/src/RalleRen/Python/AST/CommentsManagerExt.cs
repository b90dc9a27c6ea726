/*
 * Exposes the comment operations of CommentsManager as extension methods on AST nodes, so callers
 * can chain calls such as node.SetComments(...). Each method passes its arguments unchanged to the
 * CommentsManager overload of the same name and returns that call's result, adding no state or
 * checks of its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Sequence;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST
{
    [ExcludeFromCodeCoverage]
    public static class CommentsManagerExt
    {
        /// <summary>
        /// Forwards searchedNode, locator and options as given; when options is omitted, both the
        /// Above and Below flags are passed, and copyTracker may be left null.
        /// </summary>
        public static T SetComments<T>(
            this T receivingNode,
            Compound searchedNode,
            AstLocatorToken locator,
            ExtractOptions options =  ExtractOptions.Above | ExtractOptions.Below,
            ICopyTrackerTokenSource copyTracker = null
        ) where T: class, ICompound 
        {
            return CommentsManager.SetComments<T>(receivingNode, searchedNode, locator, options, copyTracker);
        }

        public static T SetComments<T>(this T node, 
            AstLocatorToken locator,
            List<IComment> aboveComments,
            List<IComment> belowComments,
            ICopyTrackerTokenSource copyTracker
        ) where T: class, ICompound
        {
            return CommentsManager.SetComments(node, locator, aboveComments, belowComments, copyTracker);
        }

        /// <summary>
        /// Every side callback defaults to null, so a caller names only the sides it wants, for
        /// example above: b =&gt; ..., and the rest are passed on as null.
        /// </summary>
        public static T ApplyToComments<T>(
            this T node,
            Action<Builder<IComment>> above = null,
            Action<Builder<IComment>> left = null,
            Action<Builder<IComment>> right = null,
            Action<Builder<IComment>> below = null,
            ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.None,
            ICopyTrackerTokenSource copyTracker = null
        )
        where T : class, ICompound
        {
            return CommentsManager.ApplyToComments(node, above, left, right, below, forcedCommentOptions, copyTracker);
        }

        /// <summary>
        /// Unlike the two overloads above, this overload and the three below require a Compound or
        /// Atom subtype rather than any class implementing ICompound.
        /// </summary>
        public static T ApplyToComments<T>
        (
            this T node,
            Action<Compound, Atom, Builder<IComment>, CommentPos> action,
            Traversal traversal,
            ICopyTrackerTokenSource copyTracker = null
        ) where T : Compound
        {
            return CommentsManager.ApplyToComments(node, action, traversal, copyTracker);
        }

        /// <summary>
        /// A null condition is forwarded as null; what it then selects is left to CommentsManager.
        /// </summary>
        public static T PruneComments<T>(
            this T node,
            Func<Compound, Atom, IComment, CommentPos, bool> condition = null,
            ICopyTrackerTokenSource copyTracker = null
        ) where T: Compound
        {
            return CommentsManager.PruneComments(node, condition, copyTracker);
        }

        public static T BindComments<T>
        (
            this T atom,
            List<IComment> lst,
            Traversal traversal,
            bool isLast,
            AstLocatorToken locator
        ) where T : Atom
        {
            return CommentsManager.BindComments(atom, lst, traversal, isLast, locator);  
        }

        /// <summary>
        /// Takes one sequence for each side, including left and right, and applies to an Atom
        /// rather than to a compound node.
        /// </summary>
        public static T SetComments<T>
        (
            this T atom,
            Sequence<IComment> aboveComments,
            Sequence<IComment> leftComments,
            Sequence<IComment> rightComments,
            Sequence<IComment> belowComments
        ) where T: Atom
        {
            return CommentsManager.SetComments(atom, aboveComments, leftComments, rightComments, belowComments);
        }
    }
}
