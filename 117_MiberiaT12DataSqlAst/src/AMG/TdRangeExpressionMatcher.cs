/*
 * Matches a TdRangeExpression node by delegating its single RangeExpressionValues property to one
 * sub-matcher, after a type test that fails any other node. Match gives one result,
 * MultiMatchCompound yields the sub-matcher's alternatives one by one, and GenerateMatchinePattern
 * renders the check as text.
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
		public class TdRangeExpressionMatcher : BaseTypeMatcher
		{
			private IMatcher RangeExpressionValuesPropMatcher;
			public TdRangeExpressionMatcher(IMatcher RangeExpressionValuesPropMatcher) {
				this.RangeExpressionValuesPropMatcher = RangeExpressionValuesPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = default(IMatchResult);
				if (compound is TdRangeExpression)
				{
					var cmpAst = (TdRangeExpression)compound;
					result = new MatchResult(true);
					var subResult = RangeExpressionValuesPropMatcher.MatchCompound(cmpAst.RangeExpressionValues);
					// The failing sub-result is returned directly, without combining it into the
					// success result.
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
				if (compound is TdRangeExpression)
				{
					var cmpAst = (TdRangeExpression)compound;
					// Alternatives pass through unchanged; a node of another type produces an
					// empty sequence.
					foreach (var subResult in RangeExpressionValuesPropMatcher.MultiMatchCompound(cmpAst.RangeExpressionValues, currentResult, ctxt))
					{
						currentResult = subResult;
						yield return currentResult;
					}
					yield break;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// With sub-pattern P the output is "(TdRangeExpression _:
				// ((@`_.RangeExpressionValues` :P)))".
				builder.Append("(");
				builder.Append("TdRangeExpression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.RangeExpressionValues` :");
				RangeExpressionValuesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
