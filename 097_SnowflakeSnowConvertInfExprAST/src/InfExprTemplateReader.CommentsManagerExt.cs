using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.Sequence;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.InfExpr.AST
{

    /// <summary>
    /// Provides methods for transferring comments between AST nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class CommentsManagerExt
    {
        /// <inheritdoc cref="CommentsManager.SetComments{T}(T, Compound, AstLocatorToken, ExtractOptions, ICopyTrackerTokenSource)" />
        public static T SetComments<T>(
            this T receivingNode,
            Compound searchedNode,
            AstLocatorToken locator,
            ExtractOptions options = ExtractOptions.Default,
            ICopyTrackerTokenSource copyTracker = null)
            where T : class, ICompound
            => CommentsManager.SetComments(receivingNode, searchedNode, locator, options, copyTracker);

        /// <inheritdoc cref="CommentsManager.SetComments{T}(T, AstLocatorToken, List{IComment}, List{IComment}, ICopyTrackerTokenSource)" />
        public static T SetComments<T>(this T node,
            AstLocatorToken locator,
            List<IComment> aboveComments,
            List<IComment> belowComments,
            ICopyTrackerTokenSource copyTracker
            ) where T : class, ICompound
            => CommentsManager.SetComments(node, locator, aboveComments, belowComments, copyTracker);

        /// <inheritdoc cref="CommentsManager.ApplyToComments{T}(T, Action{Builder{IComment}}, Action{Builder{IComment}}, Action{Builder{IComment}}, Action{Builder{IComment}}, ForcedCommentOptions, ICopyTrackerTokenSource)" />
        public static T ApplyToComments<T>(
            this T node,
            Action<Builder<IComment>> above = null,
            Action<Builder<IComment>> left = null,
            Action<Builder<IComment>> right = null,
            Action<Builder<IComment>> below = null,
            ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.None,
            ICopyTrackerTokenSource copyTracker = null)
            where T : class, ICompound
            => CommentsManager.ApplyToComments(node, above, left, right, below, forcedCommentOptions, copyTracker);

        /// <inheritdoc cref="CommentsManager.ApplyToComments{T}(T, Action{Compound, Atom, Builder{IComment}, CommentPos}, Traversal, ICopyTrackerTokenSource)" />
        public static T ApplyToComments<T>(
            this T node,
            Action<Compound, Atom, Builder<IComment>, CommentPos> action,
            Traversal traversal,
            ICopyTrackerTokenSource copyTracker = null)
            where T : Compound
            => CommentsManager.ApplyToComments(node, action, traversal, copyTracker);

        /// <inheritdoc cref="CommentsManager.PruneComments{T}(T, Func{Compound, Atom, IComment, CommentPos, bool}, ICopyTrackerTokenSource)" />
        public static T PruneComments<T>(
            this T node,
            Func<Compound, Atom, IComment, CommentPos, bool> condition = null,
            ICopyTrackerTokenSource copyTracker = null)
            where T : Compound
            => CommentsManager.PruneComments(node, condition, copyTracker);

        /// <inheritdoc cref="CommentsManager.BindComments{T}(T, List{IComment}, Traversal, bool, AstLocatorToken)" />
        public static T BindComments<T>(
            this T atom, List<IComment> lst, Traversal traversal, bool isLast, AstLocatorToken locator)
            where T : Atom
            => CommentsManager.BindComments(atom, lst, traversal, isLast, locator);

        /// <inheritdoc cref="CommentsManager.SetComments{T}(T, Sequence{IComment}, Sequence{IComment}, Sequence{IComment}, Sequence{IComment})" />
        public static T SetComments<T>(
            this T atom,
            Sequence<IComment> aboveComments,
            Sequence<IComment> leftComments,
            Sequence<IComment> rightComments,
            Sequence<IComment> belowComments)
            where T : Atom
            => CommentsManager.SetComments(atom, aboveComments, leftComments, rightComments, belowComments);
    }

}
