/*
 * Matches a TdsTptInsertFor node whose Missing and Update fields are both optional atoms, each
 * paired with an OptionMatcher, and writes the node out as pattern text. For each field, a present
 * value needs a Specified matcher and an absent value needs an unspecified one. When both are
 * present the inner matcher runs, when both are absent the check passes, and any mismatch fails.
 * Missing is decided before Update in both Match and MultiMatchCompound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Script.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public class TdsTptInsertForMatcher : BaseTypeMatcher
	{
		private OptionMatcher MissingPropMatcher;

		private OptionMatcher UpdatePropMatcher;

		public TdsTptInsertForMatcher(OptionMatcher MissingPropMatcher, OptionMatcher UpdatePropMatcher)
		{
			this.MissingPropMatcher = MissingPropMatcher;
			this.UpdatePropMatcher = UpdatePropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is TdsTptInsertFor tdsTptInsertFor)
			{
				IMatchResult result = new MatchResult(success: true);

				IMatchResult matchResult;
				// A failing Missing check returns before Update is looked at, so a node that fails
				// both checks reports the Missing failure.
				if (tdsTptInsertFor.Missing.HasValue && this.MissingPropMatcher.Specified)
				{
					matchResult = this.MissingPropMatcher.Matcher.MatchAtom(tdsTptInsertFor.Missing.Value);
				}
				else if (!tdsTptInsertFor.Missing.HasValue && !this.MissingPropMatcher.Specified)
				{
					matchResult = new MatchResult(success: true);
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

				// Same four-case rule as for Missing, applied to Update and its own option
				// matcher.
				if (tdsTptInsertFor.Update.HasValue && this.UpdatePropMatcher.Specified)
				{
					matchResult = this.UpdatePropMatcher.Matcher.MatchAtom(tdsTptInsertFor.Update.Value);
				}
				else if (!tdsTptInsertFor.Update.HasValue && !this.UpdatePropMatcher.Specified)
				{
					matchResult = new MatchResult(success: true);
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
			if (compound is TdsTptInsertFor tdsTptInsertFor)
			{
				IEnumerable<IMatchResult> multiMatchResult;
				// A Missing mismatch ends the sequence at once with no results, and when both are
				// absent the incoming bindings go on as the single candidate.
				if (tdsTptInsertFor.Missing.HasValue && this.MissingPropMatcher.Specified)
				{
					multiMatchResult = this.MissingPropMatcher.Matcher.MultiMatchAtom(tdsTptInsertFor.Missing.Value, result, ctxt);
				}
				else if (tdsTptInsertFor.Missing.HasValue || this.MissingPropMatcher.Specified)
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

					IEnumerable<IMatchResult> updateMatchResult;
					// The Update check is repeated for every Missing candidate, each time starting
					// from that candidate's bindings.
					if (tdsTptInsertFor.Update.HasValue && this.UpdatePropMatcher.Specified)
					{
						updateMatchResult = this.UpdatePropMatcher.Matcher.MultiMatchAtom(tdsTptInsertFor.Update.Value, result, ctxt);
					}
					else if (!tdsTptInsertFor.Update.HasValue && !this.UpdatePropMatcher.Specified)
					{
						updateMatchResult = MatchResult.SingleElementSequence(result);
					}
					else
					{
						// An Update mismatch leaves the outer loop and so ends the sequence; since
						// this check does not depend on the candidate, the first candidate already
						// decides it.
						break;
					}

					foreach (var item2 in updateMatchResult)
					{
						result = item2;

						yield return result;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			// Output shape: (TdsTptInsertFor _: ((@`_.Missing` :M)&(@`_.Update` :U))), where M and
			// U come from the two option matchers.
			builder.Append("(");
			builder.Append("TdsTptInsertFor _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Missing` :");
			this.MissingPropMatcher.GenerateMatchinePattern(builder);

			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Update` :");
			this.UpdatePropMatcher.GenerateMatchinePattern(builder);

			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
