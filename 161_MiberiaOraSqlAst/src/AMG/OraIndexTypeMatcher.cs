/*
 * Matches an OraIndexType node, whose DomainOrXmlClause property holds one of two alternatives,
 * marked by Kind 1 or Kind 2. Unlike an atom/compound choice, both alternatives here are
 * compounds, so either Kind goes through MatchCompound or MultiMatchCompound. The ChoiceMatcher's
 * Kind must equal the node's Kind before its inner matcher is called. Any mismatch, or a Kind
 * other than 1 or 2, gives failure in Match and an empty sequence in MultiMatchCompound.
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
		public class OraIndexTypeMatcher
			: BaseTypeMatcher
		{
			/// <summary>
			/// Pairs the expected Kind with the inner matcher for the DomainOrXmlClause
			/// alternative.
			/// </summary>
			readonly ChoiceMatcher DomainOrXmlClausePropMatcher;

			public OraIndexTypeMatcher(
				ChoiceMatcher DomainOrXmlClausePropMatcher
			)
			{
				this.DomainOrXmlClausePropMatcher = DomainOrXmlClausePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraIndexType typed)
				{
					var result = new MatchResult(true);

					IMatchResult DomainOrXmlClauseMatchResult;
					// Unequal Kinds fail directly. For example, a node of Kind 1 against a pattern
					// of Kind 2 returns MatchResult.Fail.
					if(typed.DomainOrXmlClause.Kind == this.DomainOrXmlClausePropMatcher.Kind)
					{
						// Kind 1 selects Value1 and Kind 2 selects Value2. Both go through
						// MatchCompound, and any other Kind fails.
						if (typed.DomainOrXmlClause.Kind == 1)
							DomainOrXmlClauseMatchResult = DomainOrXmlClausePropMatcher.Matcher.MatchCompound(typed.DomainOrXmlClause.Value1);
						else if(typed.DomainOrXmlClause.Kind == 2)
							DomainOrXmlClauseMatchResult = DomainOrXmlClausePropMatcher.Matcher.MatchCompound(typed.DomainOrXmlClause.Value2);
						else
							DomainOrXmlClauseMatchResult = MatchResult.Fail;
					}
					else
						DomainOrXmlClauseMatchResult = MatchResult.Fail;
					if (!DomainOrXmlClauseMatchResult.Success)
					{
						// A failure from the chosen alternative is returned as is.
						return DomainOrXmlClauseMatchResult;
					}
					result = result.Combine(DomainOrXmlClauseMatchResult);

					return result;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is OraIndexType typed)
				{
					// On a Kind mismatch the block is skipped and the sequence ends empty.
					if (typed.DomainOrXmlClause.Kind == this.DomainOrXmlClausePropMatcher.Kind)
					{
						IEnumerable<IMatchResult> DomainOrXmlClauseMatches;
						if (typed.DomainOrXmlClause.Kind == 1)
							DomainOrXmlClauseMatches = DomainOrXmlClausePropMatcher.Matcher.MultiMatchCompound(typed.DomainOrXmlClause.Value1, bs, ctxt);
						else if(typed.DomainOrXmlClause.Kind == 2)
							DomainOrXmlClauseMatches = DomainOrXmlClausePropMatcher.Matcher.MultiMatchCompound(typed.DomainOrXmlClause.Value2, bs, ctxt);
						else
							yield break;
						// Yields every binding the chosen alternative derives from currBs.
						foreach (var bs0 in DomainOrXmlClauseMatches)
						{
							bs = bs0;
							yield return bs;

						}

					}

				}
				
			}

			/// <summary>
			/// For example, with a choice pattern D this writes "(OraIndexType _:
			/// ((@`_.DomainOrXmlClause` :D)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"{nameof(OraIndexType)} _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.DomainOrXmlClause` :");
				this.DomainOrXmlClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
