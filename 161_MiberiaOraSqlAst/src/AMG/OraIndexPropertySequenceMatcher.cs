/*
 * Matches an OraIndexPropertySequence node by handing its Items list of SqlClause values to a
 * sequence matcher. Match gives one combined result, MultiMatchCompound streams each binding the
 * sequence matcher finds, and GenerateMatchinePattern writes the sequence pattern under this node
 * type.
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
		public class OraIndexPropertySequenceMatcher
			: BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher applied to the whole Items list rather than to a single value.
			/// </summary>
			readonly ISeqMatcher<SqlClause> ItemsPropMatcher;

			public OraIndexPropertySequenceMatcher(
				ISeqMatcher<SqlClause> ItemsPropMatcher
			)
			{
				this.ItemsPropMatcher = ItemsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraIndexPropertySequence typed)
				{
					var result = new MatchResult(true);

					// The sequence matcher is called with 0 and the full Items list.
					var ItemsMatchResult = this.ItemsPropMatcher.Match(0, typed.Items);
					if (!ItemsMatchResult.Success)
					{
						// A failure from the sequence is returned unchanged.
						return ItemsMatchResult;
					}
					result = result.Combine(ItemsMatchResult);

					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields each binding the sequence matcher produces, starting from currBs with 0 as
			/// the first argument. Any other node type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is OraIndexPropertySequence typed)
				{
					foreach (var bs0 in this.ItemsPropMatcher.MultiMatch(0, typed.Items, bs, ctxt))
					{
						bs = bs0;
						yield return bs;

					}

				}
				
			}

			/// <summary>
			/// For example, with a sequence pattern Q this writes "(OraIndexPropertySequence _:
			/// ((@`_.Items` :Q)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"{nameof(OraIndexPropertySequence)} _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.Items` :");
				this.ItemsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
