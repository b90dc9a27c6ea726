/*
 * Matches a TdsTptFromTable node, first its optional Delimited atom through an OptionMatcher and
 * then its TableName compound, and writes the node out as pattern text. The option rule ties a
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
	public class TdsTptFromTableMatcher : BaseTypeMatcher
	{
		private OptionMatcher DelimitedPropMatcher;

		private IMatcher TableNamePropMatcher;

		public TdsTptFromTableMatcher(OptionMatcher DelimitedPropMatcher, IMatcher TableNamePropMatcher)
		{
			this.DelimitedPropMatcher = DelimitedPropMatcher;
			this.TableNamePropMatcher = TableNamePropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is TdsTptFromTable tdsTptFromTable)
			{
				IMatchResult result = new MatchResult(success: true);

				IMatchResult matchResult;
				// Four cases: value and Specified run the inner matcher on the value, neither
				// gives success, and a value without Specified or Specified without a value fails.
				if (tdsTptFromTable.Delimited.HasValue && this.DelimitedPropMatcher.Specified)
				{
					matchResult = this.DelimitedPropMatcher.Matcher.MatchAtom(tdsTptFromTable.Delimited.Value);
				}
				else if (!tdsTptFromTable.Delimited.HasValue && !this.DelimitedPropMatcher.Specified)
				{
					matchResult = new MatchResult(success: true);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}

				// TableName is only matched after Delimited passes, and a failing sub-result is
				// returned unchanged.
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				matchResult = TableNamePropMatcher.MatchCompound(tdsTptFromTable.TableName);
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
			if (compound is TdsTptFromTable tdsTptFromTable)
			{
				IEnumerable<IMatchResult> multiMatchResult;
				// The same four cases as Match, but a mismatch ends the sequence with no results,
				// and when neither is present the incoming bindings go on as the single candidate.
				if (tdsTptFromTable.Delimited.HasValue && this.DelimitedPropMatcher.Specified)
				{
					multiMatchResult = this.DelimitedPropMatcher.Matcher.MultiMatchAtom(tdsTptFromTable.Delimited.Value, result, ctxt);
				}
				else if (tdsTptFromTable.Delimited.HasValue || this.DelimitedPropMatcher.Specified)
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

					// TableName is matched once for each Delimited candidate, each time starting
					// from that candidate's bindings.
					foreach (var item2 in TableNamePropMatcher.MultiMatchCompound(tdsTptFromTable.TableName, result, ctxt))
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
			builder.Append("TdsTptFromTable _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Delimited` :");
			this.DelimitedPropMatcher.GenerateMatchinePattern(builder);

			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.TableName` :");
			this.TableNamePropMatcher.GenerateMatchinePattern(builder);

			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
