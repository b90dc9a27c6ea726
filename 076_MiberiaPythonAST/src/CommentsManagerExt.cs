/*
 * Exposes the static CommentsManager operations as extension methods, so comment handling can be
 * called on a node and chained. Each method passes its arguments through unchanged and returns
 * whatever CommentsManager returns, typed as the caller's own node type T.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Generic;

namespace Miberia.Python.AST
{
		/// <summary>
		/// The attribute keeps these one-line forwarders out of code coverage figures.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static class CommentsManagerExt
		{
			/// <summary>
			/// The overloads differ in their constraints: ICompound for the first three, Compound
			/// for the traversal form of ApplyToComments and for PruneComments, and Atom for the
			/// last two. Which overload binds therefore depends on the receiver's static type.
			/// </summary>
			public static T SetComments<T>(this T receivingNode, Compound searchedNode, AstLocatorToken locator, ExtractOptions options = ExtractOptions.All, ICopyTrackerTokenSource copyTracker = null) where T : class, ICompound
				=> CommentsManager.SetComments(receivingNode, searchedNode, locator, options, copyTracker);

			public static T SetComments<T>(this T node, AstLocatorToken locator, List<IComment> aboveComments, List<IComment> belowComments, ICopyTrackerTokenSource copyTracker) where T : class, ICompound
				=> CommentsManager.SetComments(node, locator, aboveComments, belowComments, copyTracker);

			public static T ApplyToComments<T>(this T node, Action<Sequence.Builder<IComment>> above = null, Action<Sequence.Builder<IComment>> left = null, Action<Sequence.Builder<IComment>> right = null, Action<Sequence.Builder<IComment>> below = null, ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.NoForce, ICopyTrackerTokenSource copyTracker = null) where T : class, ICompound
				=> CommentsManager.ApplyToComments(node, above, left, right, below, forcedCommentOptions, copyTracker);

			public static T ApplyToComments<T>(this T node, Action<Compound, Atom, Sequence.Builder<IComment>, CommentPos> action, Traversal traversal, ICopyTrackerTokenSource copyTracker = null) where T : Compound
				=> CommentsManager.ApplyToComments(node, action, traversal, copyTracker);

			/// <summary>
			/// Both optional parameters default to null and reach CommentsManager as null; what a
			/// null condition means is decided there.
			/// </summary>
			public static T PruneComments<T>(this T node, Func<Compound, Atom, IComment, CommentPos, bool> condition = null, ICopyTrackerTokenSource copyTracker = null) where T : Compound
				=> CommentsManager.PruneComments(node, condition, copyTracker);

			public static T BindComments<T>(this T atom, List<IComment> lst, Traversal traversal, bool isLast, AstLocatorToken locator) where T : Atom
				=> CommentsManager.BindComments(atom, lst, traversal, isLast, locator);

			public static T SetComments<T>(this T atom, Sequence<IComment> aboveComments, Sequence<IComment> leftComments, Sequence<IComment> rightComments, Sequence<IComment> belowComments) where T : Atom
				=> CommentsManager.SetComments(atom, aboveComments, leftComments, rightComments, belowComments);
		}
}
