/*
 * Matches a TdsTptFactorWithSign node against two nested matchers, one for its Factor compound and
 * one for its Operator atom, and writes the same shape out as pattern text. Match gives a single
 * pass-or-fail result and checks Factor before Operator. MultiMatchCompound enumerates every
 * combined binding set the two sub-matchers allow. GenerateMatchinePattern nests the two
 * sub-patterns inside the type's own pattern.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Script.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public class TdsTptFactorWithSignMatcher : BaseTypeMatcher
	{
		private IMatcher FactorPropMatcher;

		private IMatcher OperatorPropMatcher;

		public TdsTptFactorWithSignMatcher(IMatcher FactorPropMatcher, IMatcher OperatorPropMatcher)
		{
			this.FactorPropMatcher = FactorPropMatcher;
			this.OperatorPropMatcher = OperatorPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is TdsTptFactorWithSign tdsTptFactorWithSign)
			{
				IMatchResult result = new MatchResult(success: true);

				// A failing sub-result is returned as it is rather than MatchResult.Fail, and
				// Operator is never tried once Factor has failed.
				var matchResult = FactorPropMatcher.MatchCompound(tdsTptFactorWithSign.Factor);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				matchResult = OperatorPropMatcher.MatchAtom(tdsTptFactorWithSign.Operator);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				return result;
			}

			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var result = currBs;
			if (compound is TdsTptFactorWithSign tdsTptFactorWithSign)
			{
				// Each Factor candidate becomes the current bindings for the Operator matcher, so
				// 2 Factor results with 3 Operator results each give 6 results; a node of another
				// type gives none.
				foreach (var item in FactorPropMatcher.MultiMatchCompound(tdsTptFactorWithSign.Factor, result, ctxt))
				{
					result = item;

					foreach (var item2 in OperatorPropMatcher.MultiMatchAtom(tdsTptFactorWithSign.Operator, result, ctxt))
					{
						result = item2;

						yield return result;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			// Output shape: (TdsTptFactorWithSign _: ((@`_.Factor` :F)&(@`_.Operator` :O))), where
			// F and O are the sub-patterns the two matchers append.
			builder.Append("(");
			builder.Append("TdsTptFactorWithSign _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Factor` :");
			this.FactorPropMatcher.GenerateMatchinePattern(builder);

			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Operator` :");
			this.OperatorPropMatcher.GenerateMatchinePattern(builder);

			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
