/*
 * Matches a TdRangeExpressionBetween node by checking its ExpressionSequence list with a sequence
 * matcher and then its optional UnknownValue. Match yields one combined result and stops at the
 * first failing part. MultiMatchCompound feeds each sequence alternative into the UnknownValue
 * step and lazily yields every combination. GenerateMatchinePattern writes both checks joined by
 * "&".
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor
	{
		public class TdRangeExpressionBetweenMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Typed to TdRangeExpressionStartEach, the element type of the ExpressionSequence list
			/// it checks.
			/// </summary>
			private ISeqMatcher<TdRangeExpressionStartEach> ExpressionSequencePropMatcher;
			/// <summary>
			/// Specified must agree with whether the node carries an UnknownValue.
			/// </summary>
			private OptionMatcher UnknownValuePropMatcher;
			public TdRangeExpressionBetweenMatcher(ISeqMatcher<TdRangeExpressionStartEach> ExpressionSequencePropMatcher, OptionMatcher UnknownValuePropMatcher) {
				this.ExpressionSequencePropMatcher = ExpressionSequencePropMatcher;
				this.UnknownValuePropMatcher = UnknownValuePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = default(IMatchResult);
				if (compound is TdRangeExpressionBetween)
				{
					var cmpAst = (TdRangeExpressionBetween)compound;
					result = new MatchResult(true);
					// The sequence is matched starting at element 0.
					var subResult = ExpressionSequencePropMatcher.Match(0, cmpAst.ExpressionSequence);
					if (!subResult.Success)
						return subResult;
					result = result.Combine(subResult);
					// Both present lets the inner matcher decide, both absent succeeds, and a
					// one-sided presence fails.
					if (cmpAst.UnknownValue.HasValue && UnknownValuePropMatcher.Specified)
						subResult = UnknownValuePropMatcher.Matcher.MatchCompound(cmpAst.UnknownValue.Value);
					else if (!cmpAst.UnknownValue.HasValue && !UnknownValuePropMatcher.Specified)
						subResult = new MatchResult(true);
					else
						subResult = MatchResult.Fail;
					if (!subResult.Success)
						return subResult;
					result = result.Combine(subResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is TdRangeExpressionBetween)
				{
					var cmpAst = (TdRangeExpressionBetween)compound;
					// A node of another type skips this block, and the method ends without
					// results.
					foreach (var currentResult_0 in ExpressionSequencePropMatcher.MultiMatch(0, cmpAst.ExpressionSequence, currentResult, ctxt))
					{
						currentResult = currentResult_0;
						// If the sequence yields three alternatives and UnknownValue is absent on
						// both sides, three results come out, each the sequence alternative
						// unchanged.
						if (cmpAst.UnknownValue.HasValue && UnknownValuePropMatcher.Specified)
						{
							foreach (var currentResult_1 in UnknownValuePropMatcher.Matcher.MultiMatchCompound(cmpAst.UnknownValue.Value, currentResult, ctxt))
							{
								currentResult = currentResult_1;
								yield return currentResult;
							}
						}
						else if (!cmpAst.UnknownValue.HasValue && !UnknownValuePropMatcher.Specified)
						{
							yield return currentResult;
						}
						else
						{
							// The presence mismatch is the same for every sequence alternative, so
							// ending the whole sequence gives the same outcome as skipping each
							// one.
							yield break;
						}
					}
					yield break;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// With sub-patterns S and U the output is "(TdRangeExpressionBetween _:
				// ((@`_.ExpressionSequence` :S)&(@`_.UnknownValue` :U)))".
				builder.Append("(");
				builder.Append("TdRangeExpressionBetween _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ExpressionSequence` :");
				ExpressionSequencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.UnknownValue` :");
				UnknownValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
