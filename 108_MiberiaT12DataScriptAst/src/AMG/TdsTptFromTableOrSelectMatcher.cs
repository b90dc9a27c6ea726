/*
 * Matches a TdsTptFromTableOrSelect node whose TableOrSelect field is a two-way choice, using a
 * ChoiceMatcher that carries an expected Kind and one inner matcher. The node's Kind must equal
 * the matcher's Kind before anything is matched. The inner matcher then runs on Value1 or Value2,
 * as that Kind selects. Match gives one result, MultiMatchCompound yields each result of the inner
 * matcher, and the pattern text wraps the choice sub-pattern.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Script.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public class TdsTptFromTableOrSelectMatcher : BaseTypeMatcher
	{
		private ChoiceMatcher TableOrSelectPropMatcher;

		public TdsTptFromTableOrSelectMatcher(ChoiceMatcher TableOrSelectPropMatcher)
		{
			this.TableOrSelectPropMatcher = TableOrSelectPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is TdsTptFromTableOrSelect tdsTptFromTableOrSelect)
			{
				IMatchResult result = new MatchResult(success: true);

				IMatchResult matchResult;
				// Example: a node holding Value2 checked against a matcher that expects Value1
				// fails here without either value being touched, and a Kind that is neither Value1
				// nor Value2 also fails.
				if (tdsTptFromTableOrSelect.TableOrSelect.Kind == TableOrSelectPropMatcher.Kind)
				{
					if (tdsTptFromTableOrSelect.TableOrSelect.Kind == ChoiceKind.Value1)
					{
						matchResult = TableOrSelectPropMatcher.Matcher.MatchCompound(tdsTptFromTableOrSelect.TableOrSelect.Value1);
					}
					else if (tdsTptFromTableOrSelect.TableOrSelect.Kind == ChoiceKind.Value2)
					{
						matchResult = TableOrSelectPropMatcher.Matcher.MatchCompound(tdsTptFromTableOrSelect.TableOrSelect.Value2);
					}
					else
					{
						matchResult = MatchResult.Fail;
					}
				}
				else
				{
					matchResult = MatchResult.Fail;
				}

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

			// The Kind check is part of the type test, so a Kind mismatch gives an empty sequence,
			// and so does a Kind that is neither Value1 nor Value2.
			if (compound is TdsTptFromTableOrSelect tdsTptFromTableOrSelect
				&& tdsTptFromTableOrSelect.TableOrSelect.Kind == TableOrSelectPropMatcher.Kind)
			{
				IEnumerable<IMatchResult> multiMatchResult;
				if (tdsTptFromTableOrSelect.TableOrSelect.Kind == ChoiceKind.Value1)
				{
					multiMatchResult = TableOrSelectPropMatcher.Matcher.MultiMatchCompound(tdsTptFromTableOrSelect.TableOrSelect.Value1, result, ctxt);
				}
				else if (tdsTptFromTableOrSelect.TableOrSelect.Kind == ChoiceKind.Value2)
				{
					multiMatchResult = TableOrSelectPropMatcher.Matcher.MultiMatchCompound(tdsTptFromTableOrSelect.TableOrSelect.Value2, result, ctxt);
				}
				else
				{
					yield break;
				}

				// Each inner result is passed on as it is, because with a single field there is
				// nothing to combine it with.
				foreach (var item in multiMatchResult)
				{
					result = item;

					yield return result;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			// Output shape: (TdsTptFromTableOrSelect _: ((@`_.TableOrSelect` :C))), where C is
			// whatever the choice matcher appends.
			builder.Append("(");
			builder.Append("TdsTptFromTableOrSelect _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.TableOrSelect` :");
			this.TableOrSelectPropMatcher.GenerateMatchinePattern(builder);

			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
