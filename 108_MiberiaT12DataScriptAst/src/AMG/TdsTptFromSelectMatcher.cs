/*
 * Matches a TdsTptFromSelect node, first its optional Delimited atom through an OptionMatcher and
 * then its Statement compound, and writes the node out as pattern text. The option rule ties a
 * value on the node to a matcher marked Specified. When neither is present the check passes
 * without a sub-match, and a mismatch in either direction fails. Match returns one result,
 * MultiMatchCompound enumerates combined bindings, and GenerateMatchinePattern joins the two
 * sub-patterns with &.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Script.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public class TdsTptFromSelectMatcher : BaseTypeMatcher
	{
		private OptionMatcher DelimitedPropMatcher;

		private IMatcher StatementPropMatcher;

		public TdsTptFromSelectMatcher(OptionMatcher DelimitedPropMatcher, IMatcher StatementPropMatcher)
		{
			this.DelimitedPropMatcher = DelimitedPropMatcher;
			this.StatementPropMatcher = StatementPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is TdsTptFromSelect tdsTptFromSelect)
			{
				IMatchResult result = new MatchResult(success: true);

				IMatchResult matchResult;
				// Four cases: value and Specified run the inner matcher on the value, neither
				// gives success, and a value without Specified or Specified without a value fails.
				if (tdsTptFromSelect.Delimited.HasValue && this.DelimitedPropMatcher.Specified)
				{
					matchResult = this.DelimitedPropMatcher.Matcher.MatchAtom(tdsTptFromSelect.Delimited.Value);
				}
				else if (!tdsTptFromSelect.Delimited.HasValue && !this.DelimitedPropMatcher.Specified)
				{
					matchResult = new MatchResult(success: true);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}

				// Statement is only matched after Delimited passes, and a failing sub-result is
				// returned unchanged.
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				matchResult = StatementPropMatcher.MatchCompound(tdsTptFromSelect.Statement);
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
			if (compound is TdsTptFromSelect tdsTptFromSelect)
			{
				IEnumerable<IMatchResult> multiMatchResult;
				// The same four cases as Match, but a mismatch ends the sequence with no results,
				// and when neither is present the incoming bindings go on as the single candidate.
				if (tdsTptFromSelect.Delimited.HasValue && this.DelimitedPropMatcher.Specified)
				{
					multiMatchResult = this.DelimitedPropMatcher.Matcher.MultiMatchAtom(tdsTptFromSelect.Delimited.Value, result, ctxt);
				}
				else if (tdsTptFromSelect.Delimited.HasValue || this.DelimitedPropMatcher.Specified)
				{
					yield break;
				}
				else
				{
					multiMatchResult = MatchResult.SingleElementSequence(result);
				}

				foreach (var item in multiMatchResult)
				{
					result = item;

					// Statement is matched once for each Delimited candidate, each time starting
					// from that candidate's bindings.
					foreach (var item2 in StatementPropMatcher.MultiMatchCompound(tdsTptFromSelect.Statement, result, ctxt))
					{
						result = item2;

						yield return result;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdsTptFromSelect _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Delimited` :");
			this.DelimitedPropMatcher.GenerateMatchinePattern(builder);

			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Statement` :");
			this.StatementPropMatcher.GenerateMatchinePattern(builder);

			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
