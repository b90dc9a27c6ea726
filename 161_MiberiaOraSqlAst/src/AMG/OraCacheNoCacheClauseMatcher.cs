/*
 * Matches an OraCacheNoCacheClause node by passing its Keyword atom to one injected matcher. Match
 * gives a single result, MultiMatchCompound streams every binding that matcher finds, and
 * GenerateMatchinePattern writes the same shape as pattern text.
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
		public class OraCacheNoCacheClauseMatcher
			: BaseTypeMatcher
		{
			/// <summary>
			/// Matcher applied to the node's Keyword atom; the node has no other property to check.
			/// </summary>
			readonly IMatcher KeywordPropMatcher;

			public OraCacheNoCacheClauseMatcher(
				IMatcher KeywordPropMatcher
			)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				// Any other node type fails at once, whatever the keyword matcher would accept.
				if (compound is OraCacheNoCacheClause typed)
				{
					var result = new MatchResult(true);

					var KeywordMatchResult = this.KeywordPropMatcher.MatchAtom(typed.Keyword);
					if (!KeywordMatchResult.Success)
					{
						// The keyword's own failure result is returned as is, rather than the
						// plain MatchResult.Fail.
						return KeywordMatchResult;
					}
					result = result.Combine(KeywordMatchResult);

					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields one result per binding the keyword matcher produces from currBs; a node of
			/// another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is OraCacheNoCacheClause typed)
				{
					foreach (var bs0 in this.KeywordPropMatcher.MultiMatchAtom(typed.Keyword, bs, ctxt))
					{
						bs = bs0;
						yield return bs;

					}

				}
				
			}

			/// <summary>
			/// For example, with a keyword pattern K this writes "(OraCacheNoCacheClause _:
			/// ((@`_.Keyword` :K)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"{nameof(OraCacheNoCacheClause)} _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
