/*
 * Matches a TdRangeExpressionNoRange node by passing its NoRange property to one sub-matcher,
 * failing any node of another type. Match returns a single result, MultiMatchCompound yields each
 * sub-matcher alternative, and GenerateMatchinePattern writes the check as text.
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
		public class TdRangeExpressionNoRangeMatcher : BaseTypeMatcher
		{
			private IMatcher NoRangePropMatcher;
			public TdRangeExpressionNoRangeMatcher(IMatcher NoRangePropMatcher) {
				this.NoRangePropMatcher = NoRangePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = default(IMatchResult);
				if (compound is TdRangeExpressionNoRange)
				{
					var cmpAst = (TdRangeExpressionNoRange)compound;
					result = new MatchResult(true);
					var subResult = NoRangePropMatcher.MatchCompound(cmpAst.NoRange);
					// A failing sub-result goes back unchanged rather than being combined.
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
				if (compound is TdRangeExpressionNoRange)
				{
					var cmpAst = (TdRangeExpressionNoRange)compound;
					// Each alternative is yielded as it comes; for a node of another type nothing
					// is yielded.
					foreach (var subResult in NoRangePropMatcher.MultiMatchCompound(cmpAst.NoRange, currentResult, ctxt))
					{
						currentResult = subResult;
						yield return currentResult;
					}
					yield break;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// With sub-pattern P the output is "(TdRangeExpressionNoRange _: ((@`_.NoRange`
				// :P)))".
				builder.Append("(");
				builder.Append("TdRangeExpressionNoRange _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NoRange` :");
				NoRangePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
