/*
 * Matches a TdRangeExpressionUnknown node on its type alone, because this matcher holds no
 * property sub-matchers. Match succeeds or fails on the type test, and MultiMatchCompound yields
 * either the incoming result once, unchanged, or nothing.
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
		public class TdRangeExpressionUnknownMatcher : BaseTypeMatcher
		{
			public TdRangeExpressionUnknownMatcher() {
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = default(IMatchResult);
				if (compound is TdRangeExpressionUnknown)
				{
					var cmpAst = (TdRangeExpressionUnknown)compound;
					result = new MatchResult(true);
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
				if (compound is TdRangeExpressionUnknown)
				{
					var cmpAst = (TdRangeExpressionUnknown)compound;
					// Exactly one result, the one passed in, since there is nothing further to
					// bind.
					yield return currentResult;
				}
				else
				{
					yield break;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				// The output is just "(TdRangeExpressionUnknown _)" with no property checks.
				builder.Append("TdRangeExpressionUnknown _");
				builder.Append(")");
			}
		}
	}
}
