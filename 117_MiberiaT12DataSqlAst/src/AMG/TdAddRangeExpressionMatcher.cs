/*
 * Matches a TdAddRangeExpression node by running one sub-matcher on its RangeExpression property,
 * after a type test that fails any other node. Match gives a single result, MultiMatchCompound
 * yields each alternative of the sub-matcher in turn, and GenerateMatchinePattern renders the same
 * check as text.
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
		public class TdAddRangeExpressionMatcher : BaseTypeMatcher
		{
			private IMatcher RangeExpressionPropMatcher;
			public TdAddRangeExpressionMatcher(IMatcher RangeExpressionPropMatcher) {
				this.RangeExpressionPropMatcher = RangeExpressionPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = default(IMatchResult);
				if (compound is TdAddRangeExpression)
				{
					var cmpAst = (TdAddRangeExpression)compound;
					result = new MatchResult(true);
					var subResult = RangeExpressionPropMatcher.MatchCompound(cmpAst.RangeExpression);
					// A failing sub-result is handed back as it is rather than combined into the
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
				if (compound is TdAddRangeExpression)
				{
					var cmpAst = (TdAddRangeExpression)compound;
					// Each alternative is passed through unchanged; for a node of another type
					// nothing is yielded.
					foreach (var subResult in RangeExpressionPropMatcher.MultiMatchCompound(cmpAst.RangeExpression, currentResult, ctxt))
					{
						currentResult = subResult;
						yield return currentResult;
					}
					yield break;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// With sub-pattern P the output is "(TdAddRangeExpression _:
				// ((@`_.RangeExpression` :P)))".
				builder.Append("(");
				builder.Append("TdAddRangeExpression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.RangeExpression` :");
				RangeExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
