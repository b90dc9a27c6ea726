/*
 * Matches SQL expression nodes against per-property child matchers and writes those matchers back
 * out as pattern text. Each matcher class first tests the node's runtime type, then checks its
 * properties in a fixed order: the left operand, then any optional flags, then the right operand
 * where there is one. Match returns one combined result and stops at the first property that
 * fails. MultiMatchCompound lazily lists every way all properties can match, passing each
 * property's result on as the starting point for the next. GenerateMatchinePattern appends a
 * parenthesized conjunction of per-property patterns to a shared StringBuilder, recursing into the
 * child matchers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.Collections;
namespace Miberia.AnsiSql.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		#region SqlLikeRegexExpressionMatcher
		/// <summary>
		/// matches a  expressions.
		/// </summary>
		public partial class SqlLikeRegexExpressionMatcher : BaseTypeMatcher 
		{
			#region Generate expression matcher

			/// <summary>
			/// Writes the like-regex pattern in the order Left, Not, Right, RegexFlag; for child
			/// texts L, N, R, F the output is (SqlLikeRegexExpression _: ((@`_.Left`
			/// :L)&amp;(@`_.Not` :N)&amp;(@`_.Right` :R)&amp;(@`_.RegexFlag` :F))). Apart from the
			/// children's own text, six parentheses open and six close, so the result nests cleanly
			/// inside a parent's pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// open expression matcher
				builder.Append("(");


				// expression matcher
				builder.Append("SqlLikeRegexExpression _");

				// compound matcher
				builder.Append(": (");

				// open left expression prop
				builder.Append("(");

				// @ref.left prop
				builder.Append("@`_.Left` :");
				// The child writes straight into the same builder, so its text lands between the
				// label and the closing parenthesis that follows.
				LeftPropMatcher.GenerateMatchinePattern(builder);

				// close left expression and open not prop
				builder.Append(")");
				// Properties are joined with &, so the generated pattern asks for all of them to
				// hold together.
				builder.Append("&");
				builder.Append("(");

				// @ref.not prop
				builder.Append("@`_.Not` :");
				// The Not slot is written even when the node may lack the flag; the option matcher
				// itself supplies the text for this slot.
				NotPropMatcher.GenerateMatchinePattern(builder);

				// close not prop and open and right prop
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");

				// @ref.right prop
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);

				// close right prop expression and open regex flag prop
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");

				// @ref.regex_flag
				builder.Append("@`_.RegexFlag` :");
				// RegexFlag comes last, after Right, matching the order the slots are labelled in
				// the output.
				RegexFlagPropMatcher.GenerateMatchinePattern(builder);

				// close regex flag and close compound matcher
				builder.Append(")");
				// Closes the group opened by ": ("; the next parenthesis closes the outermost
				// group opened at the start.
				builder.Append(")");

				// close expression matcher
				builder.Append(")");
			}
			#endregion
		}
		#endregion
		#region SqlMatchExpressionMatcher
		/// <summary>
		/// matches a  expressions.
		/// </summary>
		public class SqlMatchExpressionMatcher : BaseTypeMatcher 
		{
			// prop matcher
			private IMatcher LeftPropMatcher;
			/// <summary>
			/// Optional Unique flag; a node matches only if it and this matcher agree on whether
			/// the flag is present.
			/// </summary>
			private OptionMatcher UniquePropMatcher;
			/// <summary>
			/// Optional MatchOption flag, held to the same presence rule as Unique.
			/// </summary>
			private OptionMatcher MatchOptionPropMatcher;
			private IMatcher RightPropMatcher;

			/// <summary>
			/// The four matchers are stored as given and used in the order Left, Unique,
			/// MatchOption, Right by every method below. Left and Right must be non-null, because
			/// each method calls into them.
			/// </summary>
			public SqlMatchExpressionMatcher(IMatcher LeftPropMatcher,OptionMatcher UniquePropMatcher,OptionMatcher MatchOptionPropMatcher,IMatcher RightPropMatcher) 
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.UniquePropMatcher = UniquePropMatcher;
				this.MatchOptionPropMatcher = MatchOptionPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}


			/// <summary>
			/// Starts from a success value and merges each property's result into it with Combine.
			/// The first failing partial result is returned unchanged, so later properties are
			/// never tested. A node of any other type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SqlMatchExpression) 
				{
					IMatchResult partialResult;
					SqlMatchExpression _ = (SqlMatchExpression) compound;
					// Seed value so that Combine always has a running result to merge into, even
					// for the first property.
					result = new MatchResult(true);

					partialResult = LeftPropMatcher.MatchCompound(_.Left);
					if (!partialResult.Success)
						return partialResult;
					// Results merged before a later failure are dropped, because the early return
					// hands back only the failing partial.
					result = result.Combine(partialResult);

					// Unique
					if (_.Unique.HasValue && UniquePropMatcher.Specified)
						partialResult = UniquePropMatcher.Matcher.MatchAtom(_.Unique.Value);
					else if (!_.Unique.HasValue && !UniquePropMatcher.Specified)
						partialResult = new MatchResult(true);
					else
						partialResult = MatchResult.Fail;
					// partialResult follows a three-way presence rule. If the value is present and
					// the option is specified, the inner matcher decides. If both are absent, the
					// check passes. If exactly one is present, the match fails. For example, a
					// node with Unique set, checked by a matcher whose Unique option is
					// unspecified, fails here.
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

					// MatchOption
					if (_.MatchOption.HasValue && MatchOptionPropMatcher.Specified)
						partialResult = MatchOptionPropMatcher.Matcher.MatchAtom(_.MatchOption.Value);
					else if (!_.MatchOption.HasValue && !MatchOptionPropMatcher.Specified)
						partialResult = new MatchResult(true);
					else
						partialResult = MatchResult.Fail;
					// Same rule for MatchOption; when both are absent no matcher is consulted and
					// the running result is unaffected apart from combining with a plain success.
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

					// Right is tested last, so when Left and Right both mismatch, the failure
					// returned is the one from Left.
					partialResult = RightPropMatcher.MatchCompound(_.Right);
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

				}
				else
					result = MatchResult.Fail;
				// Holds either the merge of all four partial results or Fail from the type test.
				return result;
			}


			/// <summary>
			/// Yields every result for which all properties match, as a nested cross product. Each
			/// Left result seeds the Unique matches, each of those seeds MatchOption, and each of
			/// those seeds Right. For example, 2 Left results, one path each through the flags, and
			/// 3 Right results per path yield 6 results. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// localBa carries the result from the enclosing level into the next call. Each
				// loop body reassigns it before making that call, so sibling alternatives never
				// see one another's results.
				IMatchResult localBa = currBs;
				if (compound is SqlMatchExpression) 
				{
					SqlMatchExpression _ = (SqlMatchExpression) compound;

					foreach(IMatchResult leftRightResult in LeftPropMatcher.MultiMatchCompound(_.Left, localBa, ctxt))
					{
						localBa = leftRightResult;
						IEnumerable<IMatchResult> uniqueResults;
						// Unique
						if (_.Unique.HasValue && UniquePropMatcher.Specified)
							uniqueResults = UniquePropMatcher.Matcher.MultiMatchAtom(_.Unique.Value, localBa, ctxt);
						else if (!_.Unique.HasValue && !UniquePropMatcher.Specified)
							uniqueResults = MatchResult.SingleElementSequence(localBa);
						else
							break;
						// Reached only when the Unique presence rule passed. On a mismatch, the
						// break above leaves the Left loop during its first pass, before anything
						// is yielded, because presence does not depend on the Left result.
						foreach(IMatchResult uniqueResult in uniqueResults)
						{
							localBa = uniqueResult;
							IEnumerable<IMatchResult> matchOptionResults;
							// MatchOption
							if (_.MatchOption.HasValue && MatchOptionPropMatcher.Specified)
								matchOptionResults = MatchOptionPropMatcher.Matcher.MultiMatchAtom(_.MatchOption.Value, localBa, ctxt);
							else if (!_.MatchOption.HasValue && !MatchOptionPropMatcher.Specified)
								matchOptionResults = MatchResult.SingleElementSequence(localBa);
							else
								yield break;
							// A MatchOption presence mismatch uses yield break, which also ends
							// the whole enumeration. When both are absent, the one-element
							// sequence passes localBa through unchanged.
							foreach(IMatchResult matchOptionResult in matchOptionResults)
							{
								localBa = matchOptionResult;
								foreach(IMatchResult rightRightResult in RightPropMatcher.MultiMatchCompound(_.Right, localBa, ctxt))
								{
									localBa = rightRightResult;
									// Hands out the fully threaded result; the caller's next
									// request resumes here with the next Right alternative.
									yield return localBa;
								}
							}
						}
					}
				}
			}

			#region Generate expression matcher

			/// <summary>
			/// Emits (SqlMatchExpression _: ((@`_.Left` :L)&amp;(@`_.Unique`
			/// :U)&amp;(@`_.MatchOption` :M)&amp;(@`_.Right` :R))), listing the properties in the
			/// same order Match checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// open expression matcher
				builder.Append("(");


				// expression matcher
				builder.Append("SqlMatchExpression _");

				// compound matcher
				builder.Append(": (");

				// open left expression prop
				builder.Append("(");

				// @ref.left prop
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);

				// close left expression and open unique prop
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");

				// @ref.unique prop
				builder.Append("@`_.Unique` :");
				// Generated through the OptionMatcher itself rather than its inner Matcher, so the
				// option wrapper controls this slot's text.
				UniquePropMatcher.GenerateMatchinePattern(builder);

				// close unique prop and open and match_option prop
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");

				// @ref.match_option prop
				builder.Append("@`_.MatchOption` :");
				MatchOptionPropMatcher.GenerateMatchinePattern(builder);

				// close match_option prop expression and open right prop
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");

				// @ref.right
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);

				// close right and close compound matcher
				builder.Append(")");
				// The first parenthesis closes the compound group and the final one closes the
				// outer group, keeping the counts balanced.
				builder.Append(")");

				// close expression matcher
				builder.Append(")");
			}
			#endregion
		}
		#endregion
		#region SqlMemberExpressionMatcher
		/// <summary>
		/// matches a MemberExpression expressions.
		/// </summary>
		public class SqlMemberExpressionMatcher : BaseTypeMatcher 
		{
			// prop matcher
			private IMatcher LeftPropMatcher;
			/// <summary>
			/// Optional Not flag; its value goes to the inner matcher's MatchCompound and
			/// MultiMatchCompound, not to the atom methods the other optional flags in this file
			/// use.
			/// </summary>
			private OptionMatcher NotPropMatcher;
			private IMatcher RightPropMatcher;


			/// <summary>
			/// Matchers are used in the order Left, Not, Right; Left and Right must be non-null
			/// since every method calls into them.
			/// </summary>
			public SqlMemberExpressionMatcher(IMatcher LeftPropMatcher,OptionMatcher NotPropMatcher,IMatcher RightPropMatcher) 
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.NotPropMatcher = NotPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}


			/// <summary>
			/// Same short-circuit scheme as the other Match methods, over Left, then Not, then
			/// Right; a non-member node gives Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SqlMemberExpression) 
				{
					IMatchResult partialResult;
					SqlMemberExpression _ = (SqlMemberExpression) compound;
					result = new MatchResult(true);

					partialResult = LeftPropMatcher.MatchCompound(_.Left);
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

					// Not
					if (_.Not.HasValue && NotPropMatcher.Specified)
						partialResult = NotPropMatcher.Matcher.MatchCompound(_.Not.Value);
					else if (!_.Not.HasValue && !NotPropMatcher.Specified)
						partialResult = new MatchResult(true);
					else
						partialResult = MatchResult.Fail;
					// Presence rule for Not: a node with Not set fails against a matcher whose Not
					// option is unspecified, and the reverse fails too; only agreement reaches a
					// real comparison or a plain success.
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

					partialResult = RightPropMatcher.MatchCompound(_.Right);
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

				}
				else
					result = MatchResult.Fail;
				return result;
			}


			/// <summary>
			/// Enumerates the cross product of Left, Not and Right results, each seeded from the
			/// one before. If Not presence disagrees, the break leaves the Left loop during its
			/// first pass and nothing is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localBa = currBs;
				if (compound is SqlMemberExpression) 
				{
					SqlMemberExpression _ = (SqlMemberExpression) compound;

					foreach(IMatchResult leftRightResult in LeftPropMatcher.MultiMatchCompound(_.Left, localBa, ctxt))
					{
						localBa = leftRightResult;
						IEnumerable<IMatchResult> notResults;
						// Not
						if (_.Not.HasValue && NotPropMatcher.Specified)
							notResults = NotPropMatcher.Matcher.MultiMatchCompound(_.Not.Value, localBa, ctxt);
						else if (!_.Not.HasValue && !NotPropMatcher.Specified)
							notResults = MatchResult.SingleElementSequence(localBa);
						else
							break;
						// With both sides lacking Not, this loop runs once with the Left result
						// unchanged, so the count of results equals the Left-by-Right product.
						foreach(IMatchResult notResult in notResults)
						{
							localBa = notResult;
							foreach(IMatchResult rightRightResult in RightPropMatcher.MultiMatchCompound(_.Right, localBa, ctxt))
							{
								localBa = rightRightResult;
								yield return localBa;
							}
						}
					}
				}
			}

			#region Generate expression matcher

			/// <summary>
			/// Produces (SqlMemberExpression _: ((@`_.Left` :L)&amp;(@`_.Not` :N)&amp;(@`_.Right`
			/// :R))), with five parentheses opened and closed around the children's text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// open expression matcher
				builder.Append("(");


				// expression matcher
				builder.Append("SqlMemberExpression _");

				// compound matcher
				builder.Append(": (");

				// open left expression prop
				builder.Append("(");

				// @ref.left prop
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);

				// close left expression and open not prop
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");

				// @ref.not prop
				builder.Append("@`_.Not` :");
				NotPropMatcher.GenerateMatchinePattern(builder);

				// close not prop and open and right prop
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");

				// @ref.right
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);

				// close right and close compound matcher
				builder.Append(")");
				builder.Append(")");

				// close expression matcher
				builder.Append(")");
			}
			#endregion
		}
		#endregion
		#region SqlMultisetExceptMatcher
		/// <summary>
		/// matches a  expressions.
		/// </summary>
		public class SqlMultisetExceptMatcher : BaseTypeMatcher 
		{
			// prop matcher
			private IMatcher LeftPropMatcher;
			/// <summary>
			/// Optional AllOrDistinct flag, compared through atom matching and held to the same
			/// presence rule as the other flags.
			/// </summary>
			private OptionMatcher AllOrDistinctPropMatcher;
			private IMatcher RightPropMatcher;

			/// <summary>
			/// Stored in the order Left, AllOrDistinct, Right, which is also the order every method
			/// here checks them.
			/// </summary>
			public SqlMultisetExceptMatcher(IMatcher LeftPropMatcher,OptionMatcher AllOrDistinctPropMatcher,IMatcher RightPropMatcher) 
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.AllOrDistinctPropMatcher = AllOrDistinctPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}


			/// <summary>
			/// Checks Left, then AllOrDistinct, then Right, returning the first failing partial
			/// unchanged; a node of another type gives Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SqlMultisetExcept) 
				{
					IMatchResult partialResult;
					SqlMultisetExcept _ = (SqlMultisetExcept) compound;
					result = new MatchResult(true);

					partialResult = LeftPropMatcher.MatchCompound(_.Left);
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

					// AllOrDistinct
					if (_.AllOrDistinct.HasValue && AllOrDistinctPropMatcher.Specified)
						partialResult = AllOrDistinctPropMatcher.Matcher.MatchAtom(_.AllOrDistinct.Value);
					else if (!_.AllOrDistinct.HasValue && !AllOrDistinctPropMatcher.Specified)
						partialResult = new MatchResult(true);
					else
						partialResult = MatchResult.Fail;
					// A node with AllOrDistinct absent, checked by a matcher that specifies it,
					// fails here without reaching Right.
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

					partialResult = RightPropMatcher.MatchCompound(_.Right);
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

				}
				else
					result = MatchResult.Fail;
				return result;
			}


			/// <summary>
			/// Yields each combined result from Left through AllOrDistinct to Right in nested
			/// order; a presence mismatch on AllOrDistinct stops the enumeration before any result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localBa = currBs;
				if (compound is SqlMultisetExcept) 
				{
					SqlMultisetExcept _ = (SqlMultisetExcept) compound;

					foreach(IMatchResult leftRightResult in LeftPropMatcher.MultiMatchCompound(_.Left, localBa, ctxt))
					{
						localBa = leftRightResult;
						IEnumerable<IMatchResult> allOrDistinctResults;
						// AllOrDistinct
						if (_.AllOrDistinct.HasValue && AllOrDistinctPropMatcher.Specified)
							allOrDistinctResults = AllOrDistinctPropMatcher.Matcher.MultiMatchAtom(_.AllOrDistinct.Value, localBa, ctxt);
						else if (!_.AllOrDistinct.HasValue && !AllOrDistinctPropMatcher.Specified)
							allOrDistinctResults = MatchResult.SingleElementSequence(localBa);
						else
							break;
						// Each AllOrDistinct alternative restarts Right matching from its own
						// result, not from the previous Right result.
						foreach(IMatchResult allOrDistinctResult in allOrDistinctResults)
						{
							localBa = allOrDistinctResult;
							foreach(IMatchResult rightRightResult in RightPropMatcher.MultiMatchCompound(_.Right, localBa, ctxt))
							{
								localBa = rightRightResult;
								yield return localBa;
							}
						}
					}
				}
			}

			#region Generate expression matcher

			/// <summary>
			/// Emits (SqlMultisetExcept _: ((@`_.Left` :L)&amp;(@`_.AllOrDistinct`
			/// :A)&amp;(@`_.Right` :R))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// open expression matcher
				builder.Append("(");


				// expression matcher
				builder.Append("SqlMultisetExcept _");

				// compound matcher
				builder.Append(": (");

				// open left expression prop
				builder.Append("(");

				// @ref.left prop
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);

				// close left expression and open all_or_distinct prop
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");

				// @ref.all_or_distinct prop
				builder.Append("@`_.AllOrDistinct` :");
				AllOrDistinctPropMatcher.GenerateMatchinePattern(builder);

				// close all_or_distinct prop and open and right prop
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");

				// @ref.right
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);

				// close right and close compound matcher
				builder.Append(")");
				builder.Append(")");

				// close expression matcher
				builder.Append(")");
			}
			#endregion
		}
		#endregion
		#region SqlMultisetIntersectMatcher
		/// <summary>
		/// matches a  expressions.
		/// </summary>
		public class SqlMultisetIntersectMatcher : BaseTypeMatcher 
		{
			// prop matcher
			private IMatcher LeftPropMatcher;
			/// <summary>
			/// AllOrDistinct option for intersect nodes; if exactly one of the node value and the
			/// option is present, the match fails.
			/// </summary>
			private OptionMatcher AllOrDistinctPropMatcher;
			private IMatcher RightPropMatcher;

			/// <summary>
			/// Left and Right must be non-null; all three matchers are used in the order Left,
			/// AllOrDistinct, Right.
			/// </summary>
			public SqlMultisetIntersectMatcher(IMatcher LeftPropMatcher,OptionMatcher AllOrDistinctPropMatcher,IMatcher RightPropMatcher) 
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.AllOrDistinctPropMatcher = AllOrDistinctPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}


			/// <summary>
			/// Same scheme as the except matcher, but it accepts only SqlMultisetIntersect nodes,
			/// so an except node with identical properties gives Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SqlMultisetIntersect) 
				{
					IMatchResult partialResult;
					SqlMultisetIntersect _ = (SqlMultisetIntersect) compound;
					result = new MatchResult(true);

					partialResult = LeftPropMatcher.MatchCompound(_.Left);
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

					// AllOrDistinct
					if (_.AllOrDistinct.HasValue && AllOrDistinctPropMatcher.Specified)
						partialResult = AllOrDistinctPropMatcher.Matcher.MatchAtom(_.AllOrDistinct.Value);
					else if (!_.AllOrDistinct.HasValue && !AllOrDistinctPropMatcher.Specified)
						partialResult = new MatchResult(true);
					else
						partialResult = MatchResult.Fail;
					// Stops at an AllOrDistinct failure, so Right is never matched for that node.
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

					partialResult = RightPropMatcher.MatchCompound(_.Right);
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

				}
				else
					result = MatchResult.Fail;
				return result;
			}


			/// <summary>
			/// Nested enumeration: for 1 Left result, 2 AllOrDistinct results and 2 Right results
			/// each, four results are yielded, in Left-major order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localBa = currBs;
				if (compound is SqlMultisetIntersect) 
				{
					SqlMultisetIntersect _ = (SqlMultisetIntersect) compound;

					foreach(IMatchResult leftRightResult in LeftPropMatcher.MultiMatchCompound(_.Left, localBa, ctxt))
					{
						localBa = leftRightResult;
						IEnumerable<IMatchResult> allOrDistinctResults;
						// AllOrDistinct
						if (_.AllOrDistinct.HasValue && AllOrDistinctPropMatcher.Specified)
							allOrDistinctResults = AllOrDistinctPropMatcher.Matcher.MultiMatchAtom(_.AllOrDistinct.Value, localBa, ctxt);
						else if (!_.AllOrDistinct.HasValue && !AllOrDistinctPropMatcher.Specified)
							allOrDistinctResults = MatchResult.SingleElementSequence(localBa);
						else
							break;
						// Each AllOrDistinct result becomes the starting point for Right matching.
						foreach(IMatchResult allOrDistinctResult in allOrDistinctResults)
						{
							localBa = allOrDistinctResult;
							foreach(IMatchResult rightRightResult in RightPropMatcher.MultiMatchCompound(_.Right, localBa, ctxt))
							{
								localBa = rightRightResult;
								yield return localBa;
							}
						}
					}
				}
			}

			#region Generate expression matcher

			/// <summary>
			/// Emits (SqlMultisetIntersect _: ((@`_.Left` :L)&amp;(@`_.AllOrDistinct`
			/// :A)&amp;(@`_.Right` :R))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// open expression matcher
				builder.Append("(");


				// expression matcher
				builder.Append("SqlMultisetIntersect _");

				// compound matcher
				builder.Append(": (");

				// open left expression prop
				builder.Append("(");

				// @ref.left prop
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);

				// close left expression and open all_or_distinct prop
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");

				// @ref.all_or_distinct prop
				builder.Append("@`_.AllOrDistinct` :");
				AllOrDistinctPropMatcher.GenerateMatchinePattern(builder);

				// close all_or_distinct prop and open and right prop
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");

				// @ref.right
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);

				// close right and close compound matcher
				builder.Append(")");
				builder.Append(")");

				// close expression matcher
				builder.Append(")");
			}
			#endregion
		}
		#endregion
		#region SqlMultisetUnionMatcher
		/// <summary>
		/// matches a  expressions.
		/// </summary>
		public class SqlMultisetUnionMatcher : BaseTypeMatcher 
		{
			// prop matcher
			private IMatcher LeftPropMatcher;
			/// <summary>
			/// AllOrDistinct option for union nodes, checked between Left and Right.
			/// </summary>
			private OptionMatcher AllOrDistinctPropMatcher;
			private IMatcher RightPropMatcher;

			/// <summary>
			/// Left and Right must be non-null, since every method calls into them.
			/// </summary>
			public SqlMultisetUnionMatcher(IMatcher LeftPropMatcher,OptionMatcher AllOrDistinctPropMatcher,IMatcher RightPropMatcher) 
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.AllOrDistinctPropMatcher = AllOrDistinctPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}


			/// <summary>
			/// Accepts only SqlMultisetUnion nodes, checking Left, AllOrDistinct and Right in that
			/// order and returning the first failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SqlMultisetUnion) 
				{
					IMatchResult partialResult;
					SqlMultisetUnion _ = (SqlMultisetUnion) compound;
					result = new MatchResult(true);

					partialResult = LeftPropMatcher.MatchCompound(_.Left);
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

					// AllOrDistinct
					if (_.AllOrDistinct.HasValue && AllOrDistinctPropMatcher.Specified)
						partialResult = AllOrDistinctPropMatcher.Matcher.MatchAtom(_.AllOrDistinct.Value);
					else if (!_.AllOrDistinct.HasValue && !AllOrDistinctPropMatcher.Specified)
						partialResult = new MatchResult(true);
					else
						partialResult = MatchResult.Fail;
					// Presence rule: both absent passes, both present defers to the option's
					// matcher, and any other case fails.
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

					partialResult = RightPropMatcher.MatchCompound(_.Right);
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

				}
				else
					result = MatchResult.Fail;
				return result;
			}


			/// <summary>
			/// Yields results lazily, so a caller that stops after the first result never triggers
			/// matching of later Right or Left alternatives.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localBa = currBs;
				if (compound is SqlMultisetUnion) 
				{
					SqlMultisetUnion _ = (SqlMultisetUnion) compound;

					foreach(IMatchResult leftRightResult in LeftPropMatcher.MultiMatchCompound(_.Left, localBa, ctxt))
					{
						localBa = leftRightResult;
						IEnumerable<IMatchResult> allOrDistinctResults;
						// AllOrDistinct
						if (_.AllOrDistinct.HasValue && AllOrDistinctPropMatcher.Specified)
							allOrDistinctResults = AllOrDistinctPropMatcher.Matcher.MultiMatchAtom(_.AllOrDistinct.Value, localBa, ctxt);
						else if (!_.AllOrDistinct.HasValue && !AllOrDistinctPropMatcher.Specified)
							allOrDistinctResults = MatchResult.SingleElementSequence(localBa);
						else
							break;
						// Reached only after the presence rule passed; otherwise the break has
						// already ended the enumeration.
						foreach(IMatchResult allOrDistinctResult in allOrDistinctResults)
						{
							localBa = allOrDistinctResult;
							foreach(IMatchResult rightRightResult in RightPropMatcher.MultiMatchCompound(_.Right, localBa, ctxt))
							{
								localBa = rightRightResult;
								yield return localBa;
							}
						}
					}
				}
			}

			#region Generate expression matcher

			/// <summary>
			/// Emits (SqlMultisetUnion _: ((@`_.Left` :L)&amp;(@`_.AllOrDistinct`
			/// :A)&amp;(@`_.Right` :R))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// open expression matcher
				builder.Append("(");


				// expression matcher
				builder.Append("SqlMultisetUnion _");

				// compound matcher
				builder.Append(": (");

				// open left expression prop
				builder.Append("(");

				// @ref.left prop
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);

				// close left expression and open all_or_distinct prop
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");

				// @ref.all_or_distinct prop
				builder.Append("@`_.AllOrDistinct` :");
				AllOrDistinctPropMatcher.GenerateMatchinePattern(builder);

				// close all_or_distinct prop and open and right prop
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");

				// @ref.right
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);

				// close right and close compound matcher
				builder.Append(")");
				builder.Append(")");

				// close expression matcher
				builder.Append(")");
			}
			#endregion
		}
		#endregion
		#region SqlNormalizedExpressionMatcher
		/// <summary>
		/// matches a  expressions.
		/// </summary>
		public partial class SqlNormalizedExpressionMatcher : BaseTypeMatcher 
		{
			// prop matcher
			private IMatcher LeftPropMatcher;
			/// <summary>
			/// Optional Not flag, matched through the inner matcher's MatchCompound as in the
			/// member matcher.
			/// </summary>
			private OptionMatcher NotPropMatcher;
			/// <summary>
			/// Optional NormalForm value, matched through atom matching under the same presence
			/// rule.
			/// </summary>
			private OptionMatcher NormalFormPropMatcher;

			/// <summary>
			/// This matcher has no Right operand; it is built from Left plus the two options.
			/// </summary>
			public SqlNormalizedExpressionMatcher(IMatcher LeftPropMatcher,OptionMatcher NotPropMatcher,OptionMatcher NormalFormPropMatcher) 
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.NotPropMatcher = NotPropMatcher;
				this.NormalFormPropMatcher = NormalFormPropMatcher;
			}


			/// <summary>
			/// Checks Left, then Not, then NormalForm; the first failing partial is returned
			/// unchanged, and a node of another type gives Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SqlNormalizedExpression) 
				{
					IMatchResult partialResult;
					SqlNormalizedExpression _ = (SqlNormalizedExpression) compound;
					result = new MatchResult(true);

					partialResult = LeftPropMatcher.MatchCompound(_.Left);
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

					// Not
					if (_.Not.HasValue && NotPropMatcher.Specified)
						partialResult = NotPropMatcher.Matcher.MatchCompound(_.Not.Value);
					else if (!_.Not.HasValue && !NotPropMatcher.Specified)
						partialResult = new MatchResult(true);
					else
						partialResult = MatchResult.Fail;
					// A node with Not set, checked against a matcher whose Not option is
					// unspecified, fails here before NormalForm is examined.
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

					// NormalForm
					if (_.NormalForm.HasValue && NormalFormPropMatcher.Specified)
						partialResult = NormalFormPropMatcher.Matcher.MatchAtom(_.NormalForm.Value);
					else if (!_.NormalForm.HasValue && !NormalFormPropMatcher.Specified)
						partialResult = new MatchResult(true);
					else
						partialResult = MatchResult.Fail;
					// A node with no NormalForm passes this step only if the matcher's NormalForm
					// option is also unspecified.
					if (!partialResult.Success)
						return partialResult;
					result = result.Combine(partialResult);

				}
				else
					result = MatchResult.Fail;
				// On success this is the merge of the Left, Not and NormalForm results.
				return result;
			}

		}
		#endregion
	}
}
