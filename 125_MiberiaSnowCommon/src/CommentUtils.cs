/*
 * Static helpers that move comments between syntax-tree nodes when one node is rebuilt from
 * another. They read or cut a node's comments into a dictionary keyed by the four positions Above,
 * Right, Left and Below, and put them back as a Comments value, above a target compound or through
 * a builder. They also flatten comments into plain text lines, giving a leading space to any line
 * that starts with "*". Every read and cut goes through the one shared Natives instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Common.DynamicSql.Markers;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Miberia.Snow.Common
{
	public static class CommentUtils
	{
		public static NodeCommentsNatives Natives => NodeCommentsNatives.Instance;
		/// <summary>
		/// Flattens comments from every position into one list, added above the built node, so
		/// their positions are lost. A line comment gives one string; a block comment is re-emitted
		/// through BlockComment.Emit and gives its lines. Other comment kinds are skipped, and a
		/// null dictionary returns the builder unchanged.
		/// </summary>
		public static TBuilder AddOriginalComments<TBuilder, TNode>(this TBuilder builder, Dictionary<CommentPos, List<IComment>> commentsDictionary, LanguageServices services)
			where TBuilder : CompoundBuilder<TNode>, IAstBuilder<TNode>
			where TNode : class, ICompound
		{
			if (commentsDictionary is null)
			{
				return builder;
			}
			var headerComments = new List<string>();
			foreach (var (position, comments) in commentsDictionary)
			{
				foreach (var comment in comments)
				{
					if (comment is LineComment lineComment)
					{
						headerComments.Add(CheckAsteriskComment(lineComment.Text));
						continue;
					}
					if (comment is BlockComment blockComment)
					{
						var commentLines = blockComment.Lines.ToArray();
						var block = BlockComment.Emit(services, CheckAsteriskComment(commentLines));
						headerComments.AddRange(block.Lines);
						continue;
					}
				}
			}
			builder.AddCommentsAbove(services, headerComments.ToArray());
			return builder;
		}
		
		/// <summary>
		/// A comment starting with "*" gets one leading space, so "*x" becomes " *x"; any other
		/// text is returned as it is.
		/// </summary>
		public static string CheckAsteriskComment(string comment)
		{
			if (!comment.StartsWith("*"))
			{
				return comment;
			}
			return comment.Insert(0, " ");
		}

		/// <summary>
		/// Applies the same "*" rule to each line and writes the results to a new array of the same
		/// length, leaving the input array as it was.
		/// </summary>
		public static string[] CheckAsteriskComment(string[] comments)
		{
			var result = new string[comments.Length];
			for (int i = 0; i < comments.Length; i++)
			{
				var comment = comments[i];
				if (comment.StartsWith("*"))
				{
					result[i] = comment.Insert(0, " ");
				}
				else
				{
					result[i] = comment;
				}
			}
			return result;
		}

		/// <summary>
		/// Gives one string per compound marked as commented out in the decorable, which is that
		/// whole compound pretty-printed. For any other compound it gives the flattened text of its
		/// extracted comments.
		/// </summary>
		public static List<string> GetCommentsFromCollection<T>(this T seq, IDecorable decorable, AstLocatorToken? locatorToken)
			where T : IEnumerable<ICompound>
		{
			var comments = new List<string>();
			foreach (var compound in seq)
			{
				// If no comment-out decoration exists, the null-conditional leaves containsMarker
				// null, and the compound falls through to comment extraction.
				var containsMarker = PrettyPrinter.GetCommentOutDecoration(decorable)
					?.TryGetValue(compound, out ImmutableArray<string> commentLines);
				if (containsMarker.HasValue && containsMarker.Value)
				{
					comments.Add(CommonUtils.PrettyPrint(compound, locatorToken, true, false, decorable));
				}
				else
				{
					var commentsFromCompound = new List<IComment>();
					CommentsManager.ExtractComments(compound, ExtractOptions.All, ref commentsFromCompound);
					comments.AddRange(FromCommentsToStrings(commentsFromCompound));
				}
			}
			return comments;
		}

		/// <summary>
		/// Reads comments without cutting them. Returns null when nothing is found, except in
		/// SafeLeft mode, which always yields the four-key dictionary. The Left list holds the
		/// "inner" comments, and customPositionForInner picks where comments taken with
		/// ExtractOptions.Inner are added.
		/// </summary>
		public static Dictionary<CommentPos, List<IComment>> CopyNodeComments<T>(
			this T node,
			EmbeddedCommentsBehavior behavior = EmbeddedCommentsBehavior.All,
			CommentPos? customPositionForInner = null,
			IDecorable decorationInstance = null)
			where T : class, IAst
		{
			// The comments at a position of a node (none when it has none) that no list given holds yet.
			static IEnumerable<IComment> NewCommentsAt(IAst at, CommentPos position, params List<IComment>[] held)
				=> (Natives.GetCommentsAtPosition(at, position) ?? new List<IComment>()).Where(c => !held.Any(list => list.Contains(c)));

			Dictionary<CommentPos, List<IComment>> dictionary = null;
			if (behavior == EmbeddedCommentsBehavior.LastToPrevious)
			{
				// A dropped token's comments follow the item before it: those above, left and right of the
				// token print to that item's right, those below it below it.
				var trailing = new List<IComment>();
				// Passing trailing as the held list keeps a comment that sits at two of these
				// positions from being added twice.
				foreach (var position in new[] { CommentPos.Above, CommentPos.Left, CommentPos.Right })
				{
					trailing.AddRange(NewCommentsAt(node, position, trailing));
				}
				var below = Natives.GetCommentsAtPosition(node, CommentPos.Below) ?? new List<IComment>();
				// Null when the token has no comments. Below drops anything already moved to
				// Right.
				return trailing.Count == 0 && below.Count == 0 ? null : new()
				{
					{ CommentPos.Above, new List<IComment>() },
					{ CommentPos.Right, trailing },
					{ CommentPos.Left, new List<IComment>() },
					{ CommentPos.Below, below.Where(c => !trailing.Contains(c)).ToList() },
				};
			}
			var aboveComments = Natives.GetCommentsAtPosition(node, CommentPos.Above) ?? new List<IComment>();
			// These modes copy the inner comments as All does; the others copy the Above comments only.
			var copiesInner = behavior is EmbeddedCommentsBehavior.All or EmbeddedCommentsBehavior.Move or EmbeddedCommentsBehavior.SafeLeft
				or EmbeddedCommentsBehavior.IgnoreTreeCommentPosition or EmbeddedCommentsBehavior.LeaveFirstCommentAbove or EmbeddedCommentsBehavior.ADD
				or EmbeddedCommentsBehavior.PreserveAndEmitAllComments or EmbeddedCommentsBehavior.BlockCommentStyle
				or EmbeddedCommentsBehavior.AddToFirstTokenChild or EmbeddedCommentsBehavior.SearchOnChildren;
			// Left is read only in the modes listed above. Every other mode starts with an empty
			// inner list.
			var innerComments = copiesInner ? Natives.GetCommentsAtPosition(node, CommentPos.Left) : new List<IComment>();
			if (behavior == EmbeddedCommentsBehavior.AddToFirstTokenChild && node is ICompound compound && compound.Children().FirstOrDefault() is IAst firstChild)
			{
				// The first token's own comments (a function's name, a record type's TYPE keyword) go above too.
				foreach (var position in new[] { CommentPos.Above, CommentPos.Left })
				{
					// Skips comments already in aboveComments, so a comment the first child shares
					// with the node appears once.
					aboveComments.AddRange(NewCommentsAt(firstChild, position, aboveComments));
				}
			}

			if (behavior == EmbeddedCommentsBehavior.SearchOnChildren && node is ICompound rebuilt)
			{
				// The statement is rebuilt whole from its parts: its keywords' comments go with its inner ones.
				foreach (var child in rebuilt.Children().OfType<IAst>())
				{
					foreach (var position in new[] { CommentPos.Above, CommentPos.Left })
					{
						// Each keyword child's Above and Left comments join the inner list, unless
						// the inner or above list already holds them.
						innerComments.AddRange(NewCommentsAt(child, position, innerComments, aboveComments));
					}
				}
			}

			// A comment found both above and inside the node is kept only in the Above list.
			var intersect = aboveComments.Intersect(innerComments);

			// remove intersections
			innerComments.RemoveAll(x => intersect.Contains(x));

			var outsideComments = customPositionForInner.HasValue ? Natives.GetCommentsAtPosition(node, ExtractOptions.Inner) : new List<IComment>();

			// If the subtree has consumed DynamicSqlMarkers, strip ALL comments that contain any marker
			// Consumed markers are replaced (by transformation) with nodes that carry the transformed content
			if (decorationInstance is not null &&
				node is ICompound compoundNode && SubtreeHasConsumedMarkers(compoundNode, decorationInstance))
			{
				// Runs only when a decoration instance is given and some descendant compound is
				// marked as having consumed its markers.
				aboveComments.RemoveAll(MarkerCommentFilter.IsAnalyzerMarker);
				innerComments.RemoveAll(MarkerCommentFilter.IsAnalyzerMarker);
				outsideComments.RemoveAll(MarkerCommentFilter.IsAnalyzerMarker);
			}

			var rightComments = new List<IComment>();
			var belowComments = new List<IComment>();
			if (behavior == EmbeddedCommentsBehavior.PreserveAndEmitAllComments)
			{
				// Only this mode reads Right and Below. Each list skips comments already gathered,
				// so none appears twice.
				rightComments.AddRange(NewCommentsAt(node, CommentPos.Right, aboveComments, innerComments));
				belowComments.AddRange(NewCommentsAt(node, CommentPos.Below, aboveComments, innerComments, rightComments));
			}

			// SafeLeft builds the dictionary even when every list is empty, so the caller gets
			// four empty lists rather than null.
			if (aboveComments.Any() || innerComments.Any() || outsideComments.Any() || rightComments.Any() || belowComments.Any()
				|| behavior == EmbeddedCommentsBehavior.SafeLeft)
			{
				dictionary = new()
				{
					{ CommentPos.Above, aboveComments },
					{ CommentPos.Right, rightComments },
					{ CommentPos.Left, innerComments },
					{ CommentPos.Below, belowComments },
				};

				if (customPositionForInner is not null)
				{
					// customPositionForInner must be one of the four keys added above, or the
					// indexer throws.
					dictionary[customPositionForInner.Value].AddRange(outsideComments);
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Checks whether any node in a compound subtree has consumed DynamicSqlMarkers,
		/// meaning those nodes have been replaced by transformed structures and their
		/// analyzer markers should not be re-emitted into the output.
		/// </summary>
		private static bool SubtreeHasConsumedMarkers(ICompound node, IDecorable instance)
		{
			// Depth-first search over compound children only, stopping at the first hit. The node
			// passed in is never itself checked.
			foreach (var child in node.Children().OfType<ICompound>())
			{
				if (Decorations.HasDynamicSqlMarkersConsumed(child, instance) ||
					SubtreeHasConsumedMarkers(child, instance))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Removes the node's Above comments through Natives. The node is passed by ref because the
		/// cut may replace it.
		/// </summary>
		public static List<IComment> CutAboveComments<T>(ref T node, ICopyTrackerTokenSource copyTracker = null)
			where T : class, ICompound
		{
			return Natives.CutCommentsAtPosition(ref node, CommentPos.Above, copyTracker);
		}

		/// <summary>
		/// With any behavior other than All (or AttachNode, AlwaysCut, SwapTrivia, which cut as All does) or None, all four lists stay empty and the node is left
		/// untouched. The copy tracker is forwarded only on the None path without pruning.
		/// </summary>
		public static Dictionary<CommentPos, List<IComment>> CutNodeComments<T>(ref T node, EmbeddedCommentsBehavior behavior, bool usePrune = false, ICopyTrackerTokenSource copyTracker = null) where T : Compound
		{
			// All four keys are always present, so callers can index any position without
			// checking.
			var dictionary = new Dictionary<CommentPos, List<IComment>>()
				{
					{ CommentPos.Above, new List<IComment>() },
					{ CommentPos.Right, new List<IComment>() },
					{ CommentPos.Left, new List<IComment>() },
					{ CommentPos.Below, new List<IComment>() },
				};
			// In these modes only Above and Left are cut. Right and Below stay empty.
			if (behavior is EmbeddedCommentsBehavior.All or EmbeddedCommentsBehavior.AttachNode or EmbeddedCommentsBehavior.AlwaysCut or EmbeddedCommentsBehavior.SwapTrivia)
			{
				dictionary[CommentPos.Above] = usePrune
					? Natives.CutCommentsAtPositionWithPrune(ref node, CommentPos.Above)
					: Natives.CutCommentsAtPosition(ref node, CommentPos.Above, null);

				dictionary[CommentPos.Left] = usePrune
					? Natives.CutCommentsAtPositionWithPrune(ref node, CommentPos.Left)
					: Natives.CutCommentsAtPosition(ref node, CommentPos.Left, null);
			}
			else if (behavior == EmbeddedCommentsBehavior.None)
			{
				// None cuts only the Above comments, and pruning takes the place of the tracked
				// cut.
				dictionary[CommentPos.Above] = usePrune
					? ExtractAndPruneComments(ref node)
					: CutAboveComments<T>(ref node, copyTracker);
			}

			return dictionary;
		}

		public static List<IComment> ExtractAndPruneComments<T>(ref T node) where T : Compound
		{
			return Natives.CutCommentsAtPositionWithPrune(ref node, CommentPos.Above);
		}

		/// <summary>
		/// Copies each position into a new list, and an empty slot becomes an empty list. A null
		/// atom gives a dictionary with no keys at all, which is why PreserveKeywordComments checks
		/// ContainsKey.
		/// </summary>
		public static Dictionary<CommentPos, List<IComment>> ExtractAtomComments<T>(T node) where T : class, IAtom
		{
			if (node is not null)
			{
				return new()
				{
					{ CommentPos.Above,	 node[CommentPos.Above]?.ToList() ?? new List<IComment>() },
					{ CommentPos.Right,  node[CommentPos.Right]?.ToList()  ?? new List<IComment>() },
					{ CommentPos.Left,  node[CommentPos.Left]?.ToList()  ?? new List<IComment>() },
					{ CommentPos.Below,node[CommentPos.Below]?.ToList()?? new List<IComment>() },
				};
			}
			return new Dictionary<CommentPos, List<IComment>>();
		}

		/// <summary>
		/// Extracts the source's Above comments and appends them one at a time to the target's
		/// Above comments. Target is reassigned after each call because ApplyToComments returns the
		/// node to carry on with.
		/// </summary>
		public static T PreserveComments<T>(ICompound source, T target, ToSnowContext context = null) where T : class, ICompound
		{
			var comments = new List<IComment>();
			CommentsManager.ExtractComments(source, ExtractOptions.Above, ref comments);
			foreach (var comm in comments)
			{
				target = target.ApplyToComments(aboveComments => aboveComments.Add(comm), context: context);
			}

			return target;
		}

		/// <summary>
		/// Same as the compound version, but takes every comment the atom's ExtractComments yields
		/// rather than Above only.
		/// </summary>
		public static T PreserveComments<T>(Atom source, T target, ToSnowContext context = null) where T : class, ICompound
		{
			var comments = new List<IComment>();
			source.ExtractComments(out comments);
			foreach (var comm in comments)
			{
				target = target.ApplyToComments(aboveComments => aboveComments.Add(comm), context: context);
			}

			return target;
		}

		/// <summary>
		/// Only the keyword's Left comments move to the target. A null keyword or empty Left list
		/// returns the target unchanged.
		/// </summary>
		public static T PreserveKeywordComments<K, T>(K keyword, T target)
			where K : class, IAtom
			where T : class, ICompound
		{
			var atomComments = ExtractAtomComments(keyword);
			if (atomComments.ContainsKey(CommentPos.Left) && atomComments[CommentPos.Left].Any())
			{
				NodeCommentsUtils.AddOriginalComments(ref target, null, atomComments[CommentPos.Left], null, null, null);
			}
			return target;
		}

		public static void AddCommentsAboveWithSpace<TCompound>(this CompoundBuilder<TCompound> builder, LanguageServices services, params string[] comments)
			where TCompound : class, ICompound
		{
			// Each comment gets one leading space, so "x" is written as " x".
			builder.AddCommentsAbove(services, comments.Select(comment => $" {comment}").ToArray());
		}

		/// <summary>
		/// A line comment gives one entry and a block comment one entry per line. Any other comment
		/// kind is dropped.
		/// </summary>
		public static List<string> FromCommentsToStrings(List<IComment> comments)
		{
			var stringComments = new List<string>();
			foreach (var comment in comments)
			{
				if (comment is LineComment lineComment)
				{
					stringComments.Add(lineComment.Text);
				}

				if (comment is BlockComment blockComment)
				{
					stringComments.AddRange(blockComment.Lines);
				}
			}
			return stringComments;
		}

		/// <summary>
		/// A null dictionary gives an empty Comments. Otherwise all four keys must exist, as they
		/// do in results from CopyNodeComments, CutNodeComments and a non-null ExtractAtomComments.
		/// </summary>
		public static Comments ToCommentsStruct(this Dictionary<CommentPos, List<IComment>> originalComments)
		{
			var commentsSeq = new Comments();
			if(originalComments is not null)
			{
				commentsSeq.Add(originalComments[CommentPos.Above], originalComments[CommentPos.Right], originalComments[CommentPos.Left], originalComments[CommentPos.Below]);
			}
			return commentsSeq;
		}
	}

}
