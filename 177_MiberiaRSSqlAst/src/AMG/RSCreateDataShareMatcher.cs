/*
 * Tests whether an AST node is an RSCreateDataShare whose Name and Clauses satisfy the stored
 * matchers, and writes the matching pattern text. Both properties are required, so there is no
 * presence check as in the option-based matchers. Match combines the two results and returns the
 * first failure. MultiMatchCompound feeds each Name result into the Clauses sequence matcher and
 * yields every result that survives.
 */
using System.Text;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor
	{
		public class RSCreateDataShareMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			/// <summary>
			/// Matches the Clauses list as a sequence of IRSDataShareClause items rather than as
			/// one node.
			/// </summary>
			private ISeqMatcher<IRSDataShareClause> ClausesPropMatcher;

			public RSCreateDataShareMatcher(IMatcher NamePropMatcher, ISeqMatcher<IRSDataShareClause> ClausesPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.ClausesPropMatcher = ClausesPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is RSCreateDataShare)
				{
					IMatchResult auxResult;
					var n = (RSCreateDataShare)compound;
					result = new MatchResult(true);
					auxResult = NamePropMatcher.MatchCompound(n.Name);
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
					// The sequence matcher starts at position 0 of the clause list; MultiMatch
					// below uses the same start.
					auxResult = ClausesPropMatcher.Match(0, n.Clauses);
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
				}
				else
					result = MatchResult.Fail;
				return result;

			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var matchResult = currBs;
				if (compound is RSCreateDataShare)
				{
					var n = (RSCreateDataShare)compound;
					foreach (var auxMatchResult in NamePropMatcher.MultiMatchCompound(n.Name, matchResult, ctxt))
					{
						matchResult = auxMatchResult;
						// Each Name result seeds a fresh run of the clause matcher, so two Name
						// results with three clause results each would yield six results.
						foreach (var auxMatchResult2 in ClausesPropMatcher.MultiMatch(0, n.Clauses, matchResult, ctxt))
						{
							matchResult = auxMatchResult2;
							yield return matchResult;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSCreateDataShare _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Clauses` :");
				ClausesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
