/*
 * Matches a TdsTptGenericOperatorSpecification node by running one matcher on its OperatorType
 * compound and another on its ExternalName compound, and writes the same shape out as pattern
 * text. Match gives one result and checks OperatorType before ExternalName. MultiMatchCompound
 * enumerates every combined binding set. GenerateMatchinePattern joins the two sub-patterns with &
 * inside the type's own pattern.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Script.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public class TdsTptGenericOperatorSpecificationMatcher : BaseTypeMatcher
	{
		private IMatcher OperatorTypePropMatcher;

		private IMatcher ExternalNamePropMatcher;

		public TdsTptGenericOperatorSpecificationMatcher(IMatcher OperatorTypePropMatcher, IMatcher ExternalNamePropMatcher)
		{
			this.OperatorTypePropMatcher = OperatorTypePropMatcher;
			this.ExternalNamePropMatcher = ExternalNamePropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is TdsTptGenericOperatorSpecification tdsTptGenericOperatorSpecification)
			{
				IMatchResult result = new MatchResult(success: true);

				// A failing sub-result is returned as it is rather than MatchResult.Fail, and
				// ExternalName is never tried once OperatorType has failed.
				var matchResult = OperatorTypePropMatcher.MatchCompound(tdsTptGenericOperatorSpecification.OperatorType);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				matchResult = ExternalNamePropMatcher.MatchCompound(tdsTptGenericOperatorSpecification.ExternalName);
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

			if (compound is TdsTptGenericOperatorSpecification tdsTptGenericOperatorSpecification)
			{
				// Each OperatorType candidate becomes the starting bindings for ExternalName, so 2
				// OperatorType results with 3 ExternalName results each give 6 results; a node of
				// another type gives none.
				foreach (var item in OperatorTypePropMatcher.MultiMatchCompound(tdsTptGenericOperatorSpecification.OperatorType, result, ctxt))
				{
					result = item;

					foreach (var item2 in ExternalNamePropMatcher.MultiMatchCompound(tdsTptGenericOperatorSpecification.ExternalName, result, ctxt))
					{
						result = item2;

						yield return result;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			// Output shape: (TdsTptGenericOperatorSpecification _: ((@`_.OperatorType`
			// :T)&(@`_.ExternalName` :N))), where T and N are the appended sub-patterns.
			builder.Append("(");
			builder.Append("TdsTptGenericOperatorSpecification _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.OperatorType` :");
			this.OperatorTypePropMatcher.GenerateMatchinePattern(builder);

			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ExternalName` :");
			this.ExternalNamePropMatcher.GenerateMatchinePattern(builder);

			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
