/*
 * Matches an SfDcmViewColumns node through its single Columns list. The list goes to an injected
 * sequence matcher from position 0. Match returns that matcher's outcome combined into a fresh
 * success, and MultiMatchCompound forwards each sequence alternative. The pattern text nests the
 * sequence matcher's own pattern under the Columns label.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public class SfDcmViewColumnsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The list-level matcher for SfDcmViewColumn items. Only the list is checked at this
			/// level, not individual columns.
			/// </summary>
			private ISeqMatcher<SfDcmViewColumn> ColumnsPropMatcher;
			public SfDcmViewColumnsMatcher (ISeqMatcher<SfDcmViewColumn> ColumnsPropMatcher )
			{
				this.ColumnsPropMatcher = ColumnsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfDcmViewColumns)
				{
					var c = (SfDcmViewColumns)compound;
					IMatchResult mr;
					IMatchResult result;
					result = new MatchResult(true);
					// Index 0 makes the sequence match start at the first column. A failed list
					// match is returned as is.
					mr = ColumnsPropMatcher.Match(0, c.Columns);
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					return result;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult result = currBs;
				if (compound is SfDcmViewColumns)
				{
					var c = (SfDcmViewColumns)compound;
					// Every way that the sequence matcher can match the list becomes one yielded
					// result, built on top of currBs.
					foreach (var m1 in ColumnsPropMatcher.MultiMatch(0, c.Columns, result, ctxt))
					{
						result = m1;
						yield return result;
					}
				}
				yield break;
			}
			/// <summary>
			/// Output has the form "(SfDcmViewColumns _: ((@`_.Columns` :S)))", where S is the
			/// sequence matcher's text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfDcmViewColumns _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Columns` :");
				ColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
