/*
 * Matches an OraComputeStatistics node, whose System and ForClause properties are both optional.
 * Each property is checked with an OptionMatcher: a present value goes to the inner matcher, and a
 * missing value succeeds only when the pattern also leaves it unspecified. Match checks System and
 * then ForClause, stopping at the first failure. MultiMatchCompound nests the two searches, so
 * each System binding is extended by every ForClause binding. GenerateMatchinePattern writes both
 * property patterns, joined by "&".
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
	partial class MatcherProcessor
	{
		public class OraComputeStatisticsMatcher
			: BaseTypeMatcher
		{
			/// <summary>
			/// Option matcher for System; Specified states whether the pattern expects a value
			/// there.
			/// </summary>
			readonly OptionMatcher SystemPropMatcher;
			/// <summary>
			/// Option matcher for ForClause, used the same way as SystemPropMatcher.
			/// </summary>
			readonly OptionMatcher ForClausePropMatcher;

			public OraComputeStatisticsMatcher(
				OptionMatcher SystemPropMatcher,
				OptionMatcher ForClausePropMatcher
			)
			{
				this.SystemPropMatcher = SystemPropMatcher;
				this.ForClausePropMatcher = ForClausePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraComputeStatistics typed)
				{
					var result = new MatchResult(true);

					IMatchResult SystemMatchResult;
					// There are three cases. If both value and pattern are present, the atom is
					// matched. If both are absent, the match succeeds with no bindings. If only
					// one is present, the match fails.
					if (typed.System.HasValue && this.SystemPropMatcher.Specified)
						SystemMatchResult = this.SystemPropMatcher.Matcher.MatchAtom(typed.System.Value);
					else if (!typed.System.HasValue && !this.SystemPropMatcher.Specified)
						SystemMatchResult = new MatchResult(true);
					else
						SystemMatchResult = MatchResult.Fail;
					// ForClause is not checked once System has failed.
					if (!SystemMatchResult.Success)
					{
						return SystemMatchResult;
					}
					result = result.Combine(SystemMatchResult);
					IMatchResult ForClauseMatchResult;
					// Uses the same three cases as System, but ForClause is a compound and so goes
					// through MatchCompound.
					if (typed.ForClause.HasValue && this.ForClausePropMatcher.Specified)
						ForClauseMatchResult = this.ForClausePropMatcher.Matcher.MatchCompound(typed.ForClause.Value);
					else if (!typed.ForClause.HasValue && !this.ForClausePropMatcher.Specified)
						ForClauseMatchResult = new MatchResult(true);
					else
						ForClauseMatchResult = MatchResult.Fail;
					if (!ForClauseMatchResult.Success)
					{
						return ForClauseMatchResult;
					}
					result = result.Combine(ForClauseMatchResult);

					return result;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is OraComputeStatistics typed)
				{
					IEnumerable<IMatchResult> SystemMatches;
					// If System and its pattern disagree, yield break ends the sequence with no
					// result.
					if (typed.System.HasValue && this.SystemPropMatcher.Specified)
						SystemMatches = this.SystemPropMatcher.Matcher.MultiMatchAtom(typed.System.Value, bs, ctxt);
					else if (!typed.System.HasValue && !this.SystemPropMatcher.Specified)
						SystemMatches = MatchResult.SingleElementSequence(bs);
					else
						yield break;
					// Every System binding seeds the ForClause search. For example, 2 System
					// bindings each followed by 1 ForClause binding give 2 results.
					foreach (var bs0 in SystemMatches)
					{
						bs = bs0;

						IEnumerable<IMatchResult> ForClauseMatches;
						if (typed.ForClause.HasValue && this.ForClausePropMatcher.Specified)
							ForClauseMatches = this.ForClausePropMatcher.Matcher.MultiMatchCompound(typed.ForClause.Value, bs, ctxt);
						else if (!typed.ForClause.HasValue && !this.ForClausePropMatcher.Specified)
							ForClauseMatches = MatchResult.SingleElementSequence(bs);
						else
							break;
						foreach (var bs1 in ForClauseMatches)
						{
							bs = bs1;

							yield return bs;
						}
					}
				}
				
			}

			/// <summary>
			/// For example, with patterns S and F this writes "(OraComputeStatistics _:
			/// ((@`_.System` :S)&amp;(@`_.ForClause` :F)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"{nameof(OraComputeStatistics)} _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.System` :");
				this.SystemPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append($"@`_.ForClause` :");
				this.ForClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
