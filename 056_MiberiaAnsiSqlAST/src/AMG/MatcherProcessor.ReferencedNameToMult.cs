/*
 * Matches SQL expression tree nodes against structural patterns. Each nested matcher accepts one
 * node type and hands that node's child properties to the child matchers it was built with, so a
 * matcher for a whole expression nests the same way the tree does. Match gives a single result: it
 * stops at the first child that fails and otherwise merges every child result with Combine.
 * MultiMatchCompound lazily yields every way the children can match, passing each left child
 * result into the right child's search as its starting point. GenerateMatchinePattern writes a
 * textual form of the same pattern by recursing into the child matchers.
 */
using System.Linq;

namespace Miberia.AnsiSql.AST.AMG
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		#region Inner matchers
		public partial class SqlReferencedNameMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The child matcher is applied to the node's Name property. It is stored as given,
			/// with no null check here.
			/// </summary>
			public SqlReferencedNameMatcher(IMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}

			/// <summary>
			/// Returns MatchResult.Fail when the node is not a SqlReferencedName; otherwise the
			/// outcome is decided entirely by the child matcher on Name.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is SqlReferencedName)
				{
					SqlReferencedName castedCompound = (SqlReferencedName)compound;

					// Starts from a plain success so that Combine has something to merge the child
					// results into.
					r = new MatchResult(true);

					IMatchResult NamePropResult = this.NamePropMatcher.MatchCompound(castedCompound.Name);
					if (!NamePropResult.Success)
					{
						// The child's own failure result is passed back unchanged rather than
						// MatchResult.Fail, so the caller sees whatever the child reported.
						return NamePropResult;
					}
					r = r.Combine(NamePropResult);

				}
				else r = MatchResult.Fail;

				return r;
			}

			/// <summary>
			/// Yields one result per way the Name child matches, each starting from currBs. A node
			/// of another type yields an empty sequence, not a failure result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlReferencedName)
				{
					SqlReferencedName castedCompound = (SqlReferencedName)compound;

					// Name is matched here as a compound sub-tree, whereas SqlSimpleNameMatcher
					// matches its Name as an atom.
					foreach (IMatchResult NamePropResult in NamePropMatcher.MultiMatchCompound(castedCompound.Name, bs, ctxt))
					{
						// Each child result is yielded as it stands. Because this is an iterator,
						// the child is only asked for its next result when the caller asks for
						// one.
						bs = NamePropResult;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// If the child writes X, the output is "(SqlReferencedName _: ((@`_.Name` :X)))". The
			/// parentheses opened here are all closed by the final three appends.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlReferencedName _");

				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Has the same shape as SqlReferencedNameMatcher but tests for SqlSimpleName, and matches
		/// its Name as an atom value through MatchAtom and MultiMatchAtom instead of as a sub-tree.
		/// </summary>
		public class SqlSimpleNameMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the atom held in Name, set once in the constructor and only read
			/// afterwards.
			/// </summary>
			IMatcher NamePropMatcher;

			public SqlSimpleNameMatcher(IMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is SqlSimpleName)
				{
					SqlSimpleName castedCompound = (SqlSimpleName)compound;

					r = new MatchResult(true);

					// MatchAtom is used because Name is matched here as a leaf value rather than a
					// child node.
					IMatchResult NamePropResult = this.NamePropMatcher.MatchAtom(castedCompound.Name);
					if (!NamePropResult.Success)
					{
						return NamePropResult;
					}
					// With a single property, this merge of the child result into the initial
					// success is already the final answer.
					r = r.Combine(NamePropResult);

				}
				else r = MatchResult.Fail;

				return r;
			}

			/// <summary>
			/// Yields nothing for a node of another type. For a SqlSimpleName, it yields exactly
			/// the atom matcher's results, in that matcher's order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlSimpleName)
				{
					SqlSimpleName castedCompound = (SqlSimpleName)compound;

					foreach (IMatchResult NamePropResult in NamePropMatcher.MultiMatchAtom(castedCompound.Name, bs, ctxt))
					{
						bs = NamePropResult;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// If the child writes X, this produces "(SqlSimpleName _: ((@`_.Name` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlSimpleName _");

				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches SqlConcatenation nodes by their Left and Right children. The same two-child
		/// layout is repeated below for the other binary node types; each copy differs only in the
		/// node type it tests and the name it writes into the pattern.
		/// </summary>
		public class SqlConcatenationMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matchers for the Left and Right sub-trees. Every method below uses them in
			/// that order.
			/// </summary>
			IMatcher LeftPropMatcher;
			IMatcher RightPropMatcher;

			public SqlConcatenationMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			/// <summary>
			/// Left is checked before Right, and Right is never evaluated if Left fails. So when
			/// both would fail, the caller receives Left's failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is SqlConcatenation)
				{
					SqlConcatenation castedCompound = (SqlConcatenation)compound;

					r = new MatchResult(true);

					IMatchResult LeftPropResult = this.LeftPropMatcher.MatchCompound(castedCompound.Left);
					if (!LeftPropResult.Success)
					{
						return LeftPropResult;
					}
					// This is the running result after Left. Right's result is merged onto it, so
					// a success carries both children's results.
					r = r.Combine(LeftPropResult);

					IMatchResult RightPropResult = this.RightPropMatcher.MatchCompound(castedCompound.Right);
					if (!RightPropResult.Success)
					{
						return RightPropResult;
					}
					r = r.Combine(RightPropResult);

				}
				else r = MatchResult.Fail;

				return r;
			}

			/// <summary>
			/// Backtracking search over both children: for each way Left matches, every way Right
			/// matches from that Left result is yielded. If Left yields 2 results and Right yields
			/// 3 for each, 6 results come out. If either yields none, that branch contributes
			/// nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlConcatenation)
				{
					SqlConcatenation castedCompound = (SqlConcatenation)compound;

					foreach (IMatchResult LeftPropResult in LeftPropMatcher.MultiMatchCompound(castedCompound.Left, bs, ctxt))
					{
						// Resetting bs to each new Left result makes the Right search start from
						// that result. Without this line, the Right search would start from the
						// last Right result of the previous branch, carrying its state across.
						bs = LeftPropResult;

						// The Right enumeration is created anew for every Left result, so Right is
						// searched once per Left result.
						foreach (IMatchResult RightPropResult in RightPropMatcher.MultiMatchCompound(castedCompound.Right, bs, ctxt))
						{
							bs = RightPropResult;
							yield return bs;
						}
					}
				}
			}

			/// <summary>
			/// For child patterns L and R, this writes "(SqlConcatenation _: ((@`_.Left`
			/// :L)&amp;(@`_.Right` :R)))". The "&amp;" joins the two property clauses, mirroring
			/// Match, which needs both children to succeed.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlConcatenation _");

				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Uses the two-child scheme for SqlDeference nodes, with Left and Right matched in that
		/// order.
		/// </summary>
		public class SqlDeferenceMatcher : BaseTypeMatcher
		{
			IMatcher LeftPropMatcher;
			IMatcher RightPropMatcher;

			public SqlDeferenceMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			/// <summary>
			/// Returns MatchResult.Fail for any other node type, the first failing child result if
			/// a child fails, or else the merge of both child results.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is SqlDeference)
				{
					SqlDeference castedCompound = (SqlDeference)compound;

					r = new MatchResult(true);

					IMatchResult LeftPropResult = this.LeftPropMatcher.MatchCompound(castedCompound.Left);
					if (!LeftPropResult.Success)
					{
						return LeftPropResult;
					}
					r = r.Combine(LeftPropResult);

					// This is reached only after Left succeeded, so Right's matcher does not run
					// for nodes already rejected on Left.
					IMatchResult RightPropResult = this.RightPropMatcher.MatchCompound(castedCompound.Right);
					if (!RightPropResult.Success)
					{
						return RightPropResult;
					}
					r = r.Combine(RightPropResult);

				}
				else r = MatchResult.Fail;

				return r;
			}

			/// <summary>
			/// Right is re-enumerated for every Left result, so the number of yielded results, and
			/// the work, is the product of the two children's result counts.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlDeference)
				{
					SqlDeference castedCompound = (SqlDeference)compound;

					foreach (IMatchResult LeftPropResult in LeftPropMatcher.MultiMatchCompound(castedCompound.Left, bs, ctxt))
					{
						// Each Left result becomes the starting point for the Right search below.
						bs = LeftPropResult;

						foreach (IMatchResult RightPropResult in RightPropMatcher.MultiMatchCompound(castedCompound.Right, bs, ctxt))
						{
							bs = RightPropResult;
							yield return bs;
						}
					}
				}
			}

			/// <summary>
			/// Writes the two-clause pattern form with "SqlDeference" as the node name.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlDeference _");

				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Uses the two-child scheme for SqlDiv nodes. Children are matched by position only: Left
		/// against Left, Right against Right.
		/// </summary>
		public class SqlDivMatcher : BaseTypeMatcher
		{
			IMatcher LeftPropMatcher;
			IMatcher RightPropMatcher;

			public SqlDivMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			/// <summary>
			/// A non-SqlDiv node fails at once without calling either child matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is SqlDiv)
				{
					SqlDiv castedCompound = (SqlDiv)compound;

					r = new MatchResult(true);

					IMatchResult LeftPropResult = this.LeftPropMatcher.MatchCompound(castedCompound.Left);
					if (!LeftPropResult.Success)
					{
						return LeftPropResult;
					}
					r = r.Combine(LeftPropResult);

					IMatchResult RightPropResult = this.RightPropMatcher.MatchCompound(castedCompound.Right);
					if (!RightPropResult.Success)
					{
						// Right's own failure result is returned, and Left's already-combined
						// success is discarded.
						return RightPropResult;
					}
					r = r.Combine(RightPropResult);

				}
				else r = MatchResult.Fail;

				return r;
			}

			/// <summary>
			/// Nothing runs until the returned sequence is enumerated. A node of another type then
			/// yields no results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlDiv)
				{
					SqlDiv castedCompound = (SqlDiv)compound;

					foreach (IMatchResult LeftPropResult in LeftPropMatcher.MultiMatchCompound(castedCompound.Left, bs, ctxt))
					{
						// Takes over the bindings of this Left match before Right is tried.
						bs = LeftPropResult;

						foreach (IMatchResult RightPropResult in RightPropMatcher.MultiMatchCompound(castedCompound.Right, bs, ctxt))
						{
							bs = RightPropResult;
							yield return bs;
						}
					}
				}
			}

			/// <summary>
			/// Produces "(SqlDiv _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))" for child patterns L and
			/// R.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlDiv _");

				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Uses the two-child scheme for SqlLogicalAnd. No attempt is made with Left and Right
		/// swapped, so a pattern for "a AND b" matches "b AND a" only if the child matchers
		/// themselves accept both.
		/// </summary>
		public class SqlLogicalAndMatcher : BaseTypeMatcher
		{
			IMatcher LeftPropMatcher;
			IMatcher RightPropMatcher;

			public SqlLogicalAndMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			/// <summary>
			/// Evaluation is short-circuited, like the other binary matchers: the first child
			/// failure ends the match.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is SqlLogicalAnd)
				{
					SqlLogicalAnd castedCompound = (SqlLogicalAnd)compound;

					r = new MatchResult(true);

					IMatchResult LeftPropResult = this.LeftPropMatcher.MatchCompound(castedCompound.Left);
					if (!LeftPropResult.Success)
					{
						return LeftPropResult;
					}
					r = r.Combine(LeftPropResult);

					IMatchResult RightPropResult = this.RightPropMatcher.MatchCompound(castedCompound.Right);
					if (!RightPropResult.Success)
					{
						return RightPropResult;
					}
					r = r.Combine(RightPropResult);

				}
				else r = MatchResult.Fail;

				return r;
			}

			/// <summary>
			/// Enumerates Left first and Right inside it, so results come out grouped by Left
			/// result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlLogicalAnd)
				{
					SqlLogicalAnd castedCompound = (SqlLogicalAnd)compound;

					foreach (IMatchResult LeftPropResult in LeftPropMatcher.MultiMatchCompound(castedCompound.Left, bs, ctxt))
					{
						bs = LeftPropResult;

						foreach (IMatchResult RightPropResult in RightPropMatcher.MultiMatchCompound(castedCompound.Right, bs, ctxt))
						{
							bs = RightPropResult;
							yield return bs;
						}
					}
				}
			}

			/// <summary>
			/// Writes the same layout as the other binary matchers, with "SqlLogicalAnd" as the
			/// node name.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlLogicalAnd _");

				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Uses the two-child scheme for SqlLogicalOr. Both children must match; there is no
		/// either-or choice between Left and Right at this level.
		/// </summary>
		public class SqlLogicalOrMatcher : BaseTypeMatcher
		{
			IMatcher LeftPropMatcher;
			IMatcher RightPropMatcher;

			public SqlLogicalOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			/// <summary>
			/// Both children must succeed for a success result. An Or node whose Left fails is
			/// rejected without looking at Right.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is SqlLogicalOr)
				{
					SqlLogicalOr castedCompound = (SqlLogicalOr)compound;

					r = new MatchResult(true);

					IMatchResult LeftPropResult = this.LeftPropMatcher.MatchCompound(castedCompound.Left);
					if (!LeftPropResult.Success)
					{
						return LeftPropResult;
					}
					r = r.Combine(LeftPropResult);

					IMatchResult RightPropResult = this.RightPropMatcher.MatchCompound(castedCompound.Right);
					if (!RightPropResult.Success)
					{
						return RightPropResult;
					}
					r = r.Combine(RightPropResult);

				}
				else r = MatchResult.Fail;

				return r;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlLogicalOr)
				{
					SqlLogicalOr castedCompound = (SqlLogicalOr)compound;

					// Each Left result is paired with every Right result found from it, in that
					// order.
					foreach (IMatchResult LeftPropResult in LeftPropMatcher.MultiMatchCompound(castedCompound.Left, bs, ctxt))
					{
						bs = LeftPropResult;

						foreach (IMatchResult RightPropResult in RightPropMatcher.MultiMatchCompound(castedCompound.Right, bs, ctxt))
						{
							bs = RightPropResult;
							yield return bs;
						}
					}
				}
			}

			/// <summary>
			/// Produces the two-clause pattern with "SqlLogicalOr" as the node name.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlLogicalOr _");

				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Uses the two-child scheme for SqlLShift nodes, matched positionally on Left and Right.
		/// </summary>
		public class SqlLShiftMatcher : BaseTypeMatcher
		{
			IMatcher LeftPropMatcher;
			IMatcher RightPropMatcher;

			public SqlLShiftMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			/// <summary>
			/// Returns MatchResult.Fail, a child's failure, or both child results combined,
			/// following the same sequence as the other binary matchers.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is SqlLShift)
				{
					SqlLShift castedCompound = (SqlLShift)compound;

					r = new MatchResult(true);

					IMatchResult LeftPropResult = this.LeftPropMatcher.MatchCompound(castedCompound.Left);
					if (!LeftPropResult.Success)
					{
						return LeftPropResult;
					}
					r = r.Combine(LeftPropResult);

					IMatchResult RightPropResult = this.RightPropMatcher.MatchCompound(castedCompound.Right);
					if (!RightPropResult.Success)
					{
						return RightPropResult;
					}
					r = r.Combine(RightPropResult);

				}
				else r = MatchResult.Fail;

				return r;
			}

			/// <summary>
			/// Yields the cross product of Left and Right matches; an empty Left sequence means
			/// Right is never consulted.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlLShift)
				{
					SqlLShift castedCompound = (SqlLShift)compound;

					foreach (IMatchResult LeftPropResult in LeftPropMatcher.MultiMatchCompound(castedCompound.Left, bs, ctxt))
					{
						bs = LeftPropResult;

						foreach (IMatchResult RightPropResult in RightPropMatcher.MultiMatchCompound(castedCompound.Right, bs, ctxt))
						{
							bs = RightPropResult;
							yield return bs;
						}
					}
				}
			}

			/// <summary>
			/// Writes the pattern text with "SqlLShift" as the node name.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlLShift _");

				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Uses the two-child scheme for SqlMinus. Operand order matters, since Left and Right are
		/// never exchanged.
		/// </summary>
		public class SqlMinusMatcher : BaseTypeMatcher
		{
			IMatcher LeftPropMatcher;
			IMatcher RightPropMatcher;

			public SqlMinusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			/// <summary>
			/// Left is matched first, and Right is reached only if Left succeeds.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is SqlMinus)
				{
					SqlMinus castedCompound = (SqlMinus)compound;

					r = new MatchResult(true);

					IMatchResult LeftPropResult = this.LeftPropMatcher.MatchCompound(castedCompound.Left);
					if (!LeftPropResult.Success)
					{
						return LeftPropResult;
					}
					r = r.Combine(LeftPropResult);

					IMatchResult RightPropResult = this.RightPropMatcher.MatchCompound(castedCompound.Right);
					if (!RightPropResult.Success)
					{
						return RightPropResult;
					}
					r = r.Combine(RightPropResult);

				}
				else r = MatchResult.Fail;

				return r;
			}

			/// <summary>
			/// Lazily pairs each Left result with the Right results found from it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlMinus)
				{
					SqlMinus castedCompound = (SqlMinus)compound;

					foreach (IMatchResult LeftPropResult in LeftPropMatcher.MultiMatchCompound(castedCompound.Left, bs, ctxt))
					{
						bs = LeftPropResult;

						foreach (IMatchResult RightPropResult in RightPropMatcher.MultiMatchCompound(castedCompound.Right, bs, ctxt))
						{
							bs = RightPropResult;
							yield return bs;
						}
					}
				}
			}

			/// <summary>
			/// Writes the pattern text with "SqlMinus" as the node name.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlMinus _");

				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Uses the two-child scheme for SqlMod nodes, with the same short-circuit and backtracking
		/// behaviour as the other binary matchers.
		/// </summary>
		public class SqlModMatcher : BaseTypeMatcher
		{
			IMatcher LeftPropMatcher;
			IMatcher RightPropMatcher;

			public SqlModMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			/// <summary>
			/// Any non-SqlMod node yields MatchResult.Fail without touching the child matchers.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is SqlMod)
				{
					SqlMod castedCompound = (SqlMod)compound;

					r = new MatchResult(true);

					IMatchResult LeftPropResult = this.LeftPropMatcher.MatchCompound(castedCompound.Left);
					if (!LeftPropResult.Success)
					{
						return LeftPropResult;
					}
					r = r.Combine(LeftPropResult);

					IMatchResult RightPropResult = this.RightPropMatcher.MatchCompound(castedCompound.Right);
					if (!RightPropResult.Success)
					{
						return RightPropResult;
					}
					r = r.Combine(RightPropResult);

				}
				else r = MatchResult.Fail;

				return r;
			}

			/// <summary>
			/// Right is searched from each Left result in turn; bs carries that Left result into
			/// the inner call.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlMod)
				{
					SqlMod castedCompound = (SqlMod)compound;

					foreach (IMatchResult LeftPropResult in LeftPropMatcher.MultiMatchCompound(castedCompound.Left, bs, ctxt))
					{
						bs = LeftPropResult;

						foreach (IMatchResult RightPropResult in RightPropMatcher.MultiMatchCompound(castedCompound.Right, bs, ctxt))
						{
							bs = RightPropResult;
							yield return bs;
						}
					}
				}
			}

			/// <summary>
			/// Writes the pattern text with "SqlMod" as the node name.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlMod _");

				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");

				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class SqlMultMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matchers for the Left and Right operands of a SqlMult node, stored by the
			/// constructor.
			/// </summary>
			IMatcher LeftPropMatcher;
			IMatcher RightPropMatcher;

			public SqlMultMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			/// <summary>
			/// Returns MatchResult.Fail for any other node type. Otherwise it returns the first
			/// failing child result in Left-then-Right order, or the merge of both child results.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult r;

				if (compound is SqlMult)
				{
					SqlMult castedCompound = (SqlMult)compound;

					r = new MatchResult(true);

					IMatchResult LeftPropResult = this.LeftPropMatcher.MatchCompound(castedCompound.Left);
					if (!LeftPropResult.Success)
					{
						return LeftPropResult;
					}
					r = r.Combine(LeftPropResult);

					IMatchResult RightPropResult = this.RightPropMatcher.MatchCompound(castedCompound.Right);
					if (!RightPropResult.Success)
					{
						return RightPropResult;
					}
					// After both merges, the returned success holds the initial result combined
					// with both children's results.
					r = r.Combine(RightPropResult);

				}
				else r = MatchResult.Fail;

				return r;
			}

		}
		#endregion
	}
}
