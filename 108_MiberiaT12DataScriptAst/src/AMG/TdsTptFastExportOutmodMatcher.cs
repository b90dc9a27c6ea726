/*
 * Matches any TdsTptFastExportOutmod node without looking at its contents, because this matcher
 * holds no sub-matchers. Match succeeds on that type and fails on any other. MultiMatchCompound
 * passes the incoming bindings through once, or yields nothing for another type. The pattern text
 * is only the type name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Script.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public class TdsTptFastExportOutmodMatcher : BaseTypeMatcher
	{
		public TdsTptFastExportOutmodMatcher()
		{
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is TdsTptFastExportOutmod tdsTptFastExportOutmod)
			{
				IMatchResult result = new MatchResult(success: true);
				return result;
			}

			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var result = currBs;
			if (compound is TdsTptFastExportOutmod tdsTptFastExportOutmod)
			{
				yield return result;
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdsTptFastExportOutmod _");
			builder.Append(")");
		}
	}
}
