/*
 * Tests whether a syntax node is a TdAddDropRangeExpressionWith whose Action choice and optional
 * With part satisfy the sub-matchers given to the constructor. Match returns one combined result
 * and checks Action before With, stopping at the first failing part. MultiMatchCompound threads a
 * running result through each Action alternative and then through the With alternatives, yielding
 * every full combination lazily. GenerateMatchinePattern writes the same two checks as text,
 * nesting each sub-matcher's own pattern.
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
		public class TdAddDropRangeExpressionWithMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Holds the Kind the Action choice must have, plus the matcher for the value of that
			/// branch.
			/// </summary>
			private ChoiceMatcher ActionPropMatcher;
			/// <summary>
			/// Specified says whether a With part is expected; it must agree with whether the node
			/// has one.
			/// </summary>
			private OptionMatcher WithPropMatcher;
			public TdAddDropRangeExpressionWithMatcher(ChoiceMatcher ActionPropMatcher, OptionMatcher WithPropMatcher) {
				this.ActionPropMatcher = ActionPropMatcher;
				this.WithPropMatcher = WithPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = default(IMatchResult);
				if (compound is TdAddDropRangeExpressionWith)
				{
					var cmpAst = (TdAddDropRangeExpressionWith)compound;
					result = new MatchResult(true);
					var subResult = default(IMatchResult);
					// The node's Action kind must equal the expected kind, and only kinds 1 and 2
					// select a value; any other kind fails even when both sides agree.
					if (cmpAst.Action.Kind == ActionPropMatcher.Kind)
					{
						if (cmpAst.Action.Kind == 1)
							subResult = ActionPropMatcher.Matcher.MatchCompound(cmpAst.Action.Value1);
						else if (cmpAst.Action.Kind == 2)
							subResult = ActionPropMatcher.Matcher.MatchCompound(cmpAst.Action.Value2);
						else
							subResult = MatchResult.Fail;
					}
					else
						subResult = MatchResult.Fail;
					// A failing part is returned unchanged rather than combined, so With is never
					// examined after an Action failure.
					if (!subResult.Success)
						return subResult;
					result = result.Combine(subResult);
					// Both present lets the inner matcher decide, both absent succeeds, and a
					// one-sided presence fails.
					if (cmpAst.With.HasValue && WithPropMatcher.Specified)
						subResult = WithPropMatcher.Matcher.MatchCompound(cmpAst.With.Value);
					else if (!cmpAst.With.HasValue && !WithPropMatcher.Specified)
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
				// A node of another type skips this block and the method ends without yielding
				// anything.
				if (compound is TdAddDropRangeExpressionWith)
				{
					var cmpAst = (TdAddDropRangeExpressionWith)compound;
					if (cmpAst.Action.Kind == ActionPropMatcher.Kind)
					{
						var whileVar_0 = default(IEnumerable<IMatchResult>);
						if (cmpAst.Action.Kind == 1)
							whileVar_0  = ActionPropMatcher.Matcher.MultiMatchCompound(cmpAst.Action.Value1, currentResult, ctxt);
						else if (cmpAst.Action.Kind == 2)
							whileVar_0  = ActionPropMatcher.Matcher.MultiMatchCompound(cmpAst.Action.Value2, currentResult, ctxt);
						else
							yield break;
						// Each Action alternative seeds the With step, so one Action alternative
						// followed by two With alternatives yields two results.
						foreach (var currentResult_0 in whileVar_0)
						{
							currentResult = currentResult_0;
							if (cmpAst.With.HasValue && WithPropMatcher.Specified)
							{
								foreach (var currentResult_1 in WithPropMatcher.Matcher.MultiMatchCompound(cmpAst.With.Value, currentResult, ctxt))
								{
									currentResult = currentResult_1;
									yield return currentResult;
								}
							}
							else if (!cmpAst.With.HasValue && !WithPropMatcher.Specified)
							{
								yield return currentResult;
							}
							else
							{
								// The presence test does not depend on the Action alternative in
								// hand, so once it fails it fails for all of them, and ending the
								// whole sequence loses nothing.
								yield break;
							}
						}
						yield break;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// For Action pattern A and With pattern W the output is
				// "(TdAddDropRangeExpressionWith _: ((@`_.Action` :A)&(@`_.With` :W)))".
				builder.Append("(");
				builder.Append("TdAddDropRangeExpressionWith _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Action` :");
				ActionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.With` :");
				WithPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
