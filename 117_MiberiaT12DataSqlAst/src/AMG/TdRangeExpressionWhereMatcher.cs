/*
 * Matches a TdRangeExpressionWhere node by delegating its Where property to one sub-matcher,
 * failing any node of another type. Match returns one result, MultiMatchCompound yields each
 * alternative of the sub-matcher, and GenerateMatchinePattern writes the check as text.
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
		public class TdRangeExpressionWhereMatcher : BaseTypeMatcher
		{
			private IMatcher WherePropMatcher;
			public TdRangeExpressionWhereMatcher(IMatcher WherePropMatcher) {
				this.WherePropMatcher = WherePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = default(IMatchResult);
				if (compound is TdRangeExpressionWhere)
				{
					var cmpAst = (TdRangeExpressionWhere)compound;
					result = new MatchResult(true);
					var subResult = WherePropMatcher.MatchCompound(cmpAst.Where);
					// A failing sub-result is returned unchanged instead of being combined.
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
				if (compound is TdRangeExpressionWhere)
				{
					var cmpAst = (TdRangeExpressionWhere)compound;
					// Alternatives pass through as they come; a node of another type yields
					// nothing.
					foreach (var subResult in WherePropMatcher.MultiMatchCompound(cmpAst.Where, currentResult, ctxt))
					{
						currentResult = subResult;
						yield return currentResult;
					}
					yield break;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// With sub-pattern P the output is "(TdRangeExpressionWhere _: ((@`_.Where`
				// :P)))".
				builder.Append("(");
				builder.Append("TdRangeExpressionWhere _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Where` :");
				WherePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
