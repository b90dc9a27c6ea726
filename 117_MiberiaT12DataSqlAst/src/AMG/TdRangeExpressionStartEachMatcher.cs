/*
 * Matches a TdRangeExpressionStartEach node by checking its required Expression with one
 * sub-matcher and then its optional Each part. Match returns one combined result and stops at the
 * first failure, so Each is skipped when Expression fails. MultiMatchCompound feeds each
 * Expression alternative into the Each step and lazily yields every combination.
 * GenerateMatchinePattern writes both checks joined by "&".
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
		public class TdRangeExpressionStartEachMatcher : BaseTypeMatcher
		{
			private IMatcher ExpressionPropMatcher;
			/// <summary>
			/// Specified must agree with whether the node has an Each part.
			/// </summary>
			private OptionMatcher EachPropMatcher;
			public TdRangeExpressionStartEachMatcher(IMatcher ExpressionPropMatcher, OptionMatcher EachPropMatcher) {
				this.ExpressionPropMatcher = ExpressionPropMatcher;
				this.EachPropMatcher = EachPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = default(IMatchResult);
				if (compound is TdRangeExpressionStartEach)
				{
					var cmpAst = (TdRangeExpressionStartEach)compound;
					result = new MatchResult(true);
					var subResult = ExpressionPropMatcher.MatchCompound(cmpAst.Expression);
					if (!subResult.Success)
						return subResult;
					result = result.Combine(subResult);
					// Both present lets the inner matcher decide, both absent succeeds, and a
					// one-sided presence fails.
					if (cmpAst.Each.HasValue && EachPropMatcher.Specified)
						subResult = EachPropMatcher.Matcher.MatchCompound(cmpAst.Each.Value);
					else if (!cmpAst.Each.HasValue && !EachPropMatcher.Specified)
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
				// A node of another type skips this block, and the method ends without results.
				if (compound is TdRangeExpressionStartEach)
				{
					var cmpAst = (TdRangeExpressionStartEach)compound;
					foreach (var currentResult_0 in ExpressionPropMatcher.MultiMatchCompound(cmpAst.Expression, currentResult, ctxt))
					{
						currentResult = currentResult_0;
						// If Expression yields two alternatives and Each yields two per
						// alternative, four results come out in Expression order.
						if (cmpAst.Each.HasValue && EachPropMatcher.Specified)
						{
							foreach (var currentResult_1 in EachPropMatcher.Matcher.MultiMatchCompound(cmpAst.Each.Value, currentResult, ctxt))
							{
								currentResult = currentResult_1;
								yield return currentResult;
							}
						}
						else if (!cmpAst.Each.HasValue && !EachPropMatcher.Specified)
						{
							yield return currentResult;
						}
						else
						{
							// The presence mismatch does not depend on the Expression alternative,
							// so ending the whole sequence gives the same outcome as skipping each
							// one.
							yield break;
						}
					}
					yield break;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// With sub-patterns E and F the output is "(TdRangeExpressionStartEach _:
				// ((@`_.Expression` :E)&(@`_.Each` :F)))".
				builder.Append("(");
				builder.Append("TdRangeExpressionStartEach _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expression` :");
				ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Each` :");
				EachPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
