/*
 * Exposes CommentsManager's comment operations as extension methods on AST nodes, so a caller can
 * chain them on a node. Each method hands its arguments unchanged to the CommentsManager method of
 * the same name and returns that result, typed as the caller's own T. No state is shared and no
 * call order is needed. The constraints on T split the methods by receiver: the locator-based
 * SetComments and the per-side ApplyToComments accept any ICompound class. The traversal-based
 * ApplyToComments and PruneComments require a Compound. BindComments and the four-sequence
 * SetComments require an Atom.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.Ds.DsBasicExpr.AST
{
	/// <summary>
	/// Left out of code-coverage measurement; every member here only forwards a call.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static class CommentsManagerExt
	{
		public static T SetComments<T>(
			this T receivingNode,
			Compound searchedNode,
			AstLocatorToken locator,
			ExtractOptions options = ExtractOptions.Above | ExtractOptions.Below,
			ICopyTrackerTokenSource copyTracker = null
		) where T : class, ICompound
		{
			return CommentsManager.SetComments(receivingNode, searchedNode, locator, options, copyTracker);
		}

		public static T SetComments<T>(
			this T node,
			AstLocatorToken locator,
			List<IComment> aboveComments,
			List<IComment> belowComments,
			ICopyTrackerTokenSource copyTracker
		) where T : class, ICompound
		{
			return CommentsManager.SetComments(node, locator, aboveComments, belowComments, copyTracker);
		}

		public static T ApplyToComments<T>(
			this T node,
			Action<Sequence.Builder<IComment>> above = null,
			Action<Sequence.Builder<IComment>> left = null,
			Action<Sequence.Builder<IComment>> right = null,
			Action<Sequence.Builder<IComment>> below = null,
			ForcedCommentOptions forcedCommentOptions = ForcedCommentOptions.None,
			ICopyTrackerTokenSource copyTracker = null
		) where T : class, ICompound
		{
			return CommentsManager.ApplyToComments(node, above, left, right, below, forcedCommentOptions, copyTracker);
		}

		public static T ApplyToComments<T>(
			this T node,
			Action<Compound, Atom, Sequence.Builder<IComment>, CommentPos> action,
			Traversal traversal,
			ICopyTrackerTokenSource copyTracker = null
		) where T : Compound
		{
			return CommentsManager.ApplyToComments(node, action, traversal, copyTracker);
		}

		public static T PruneComments<T>(
			this T node,
			Func<Compound, Atom, IComment, Zenletia.Common.AST.CommentPos, Boolean> condition = null,
			ICopyTrackerTokenSource copyTracker = null
		) where T : Compound
		{
			return CommentsManager.PruneComments(node, condition, copyTracker);
		}

		public static T BindComments<T>(
			this T atom,
			List<IComment> lst,
			Traversal traversal,
			Boolean isLast,
			AstLocatorToken locator
		) where T : Atom
		{
			return CommentsManager.BindComments(atom, lst, traversal, isLast, locator);
		}

		public static T SetComments<T>(
			this T atom,
			Sequence<IComment> aboveComments,
			Sequence<IComment> leftComments,
			Sequence<IComment> rightComments,
			Sequence<IComment> belowComments
		) where T : Atom
		{
			// Named arguments bind to CommentsManager's parameters by name, so the four sequences
			// stay matched to the right sides even if its parameter order differs.
			return CommentsManager.SetComments(
				atom: atom,
				aboveComments: aboveComments,
				leftComments: leftComments,
				rightComments: rightComments,
				belowComments: belowComments
			);
		}
	}
}
