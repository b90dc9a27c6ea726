/*
 * Matches a SfWhile node by chaining its Condition and Body sub-matchers, lazily yielding every
 * combined result, and writes the equivalent textual pattern.
 */
#nullable enable
using Zenletia.Common.Tools.Matching;

namespace Miberia.SnowFlake.Sql.Ast.AMG;

/// <summary>
/// Extends MatcherProcessor's with SnowFlake-specific matchers/overriders AST
/// </summary>
public abstract partial class MatcherProcessor
{
	public partial class SfWhileMatcher : BaseTypeMatcher
	{
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(
			Zenletia.Common.AST.ICompound compound,
			IMatchResult currBs,
			IMatchContext ctxt)
		{
			IMatchResult tcurr = currBs;
			// Any other compound yields no results, so a non-SfWhile node simply fails to match.
			if (compound is SfWhile sfWhile)
			{
				SfWhile c = sfWhile;
				foreach (var conditionResult in ConditionPropMatcher.MultiMatchCompound(c.Condition, tcurr, ctxt))
				{
					tcurr = conditionResult;
					// Body matching starts from each condition result, so every yielded result
					// carries bindings from both parts; two condition results with three body
					// results each give six yields.
					foreach (var bodyResult in BodyPropMatcher.MultiMatchCompound(c.Body, tcurr, ctxt))
					{
						tcurr = bodyResult;
						yield return tcurr;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// Produces (SfWhile _: ((@`_.Condition` :<cond>)&(@`_.Body` :<body>))), with each
			// sub-matcher writing its own pattern in place.
			builder.Append("(");
				builder.Append("SfWhile _");
				builder.Append(": (");
					builder.Append("(");
						builder.Append("@`_.Condition` :");
						ConditionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
						builder.Append("@`_.Body` :");
						BodyPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
			builder.Append(")");
		}

	} // end class
} // end class
