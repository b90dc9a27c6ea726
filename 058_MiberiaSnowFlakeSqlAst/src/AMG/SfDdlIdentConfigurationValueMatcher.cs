/*
 * Matches an SfDdlIdentConfigurationValue node through its Literal child, which is checked as a
 * compound node rather than as an atom. Match folds the child's one outcome into a new success.
 * MultiMatchCompound threads currBs through the child's alternatives. The pattern text labels the
 * child's pattern with its property name.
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
		public class SfDdlIdentConfigurationValueMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// This matcher is applied to Literal with the compound-node calls, MatchCompound and
			/// MultiMatchCompound.
			/// </summary>
			private IMatcher LiteralPropMatcher;
			public SfDdlIdentConfigurationValueMatcher (IMatcher LiteralPropMatcher )
			{
				this.LiteralPropMatcher = LiteralPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfDdlIdentConfigurationValue)
				{
					var c = (SfDdlIdentConfigurationValue)compound;
					IMatchResult mr;
					IMatchResult result;
					result = new MatchResult(true);
					// When the child fails, its own failure result is returned directly. When it
					// succeeds, that result is combined into the fresh success.
					mr = LiteralPropMatcher.MatchCompound(c.Literal);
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
				if (compound is SfDdlIdentConfigurationValue)
				{
					var c = (SfDdlIdentConfigurationValue)compound;
					// One result is yielded per Literal alternative. A node of the wrong type
					// gives an empty sequence.
					foreach (var m1 in LiteralPropMatcher.MultiMatchCompound(c.Literal, result, ctxt))
					{
						result = m1;
						yield return result;
					}
				}
				yield break;
			}
			/// <summary>
			/// Example output: "(SfDdlIdentConfigurationValue _: ((@`_.Literal` :L)))", where L is
			/// appended by LiteralPropMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfDdlIdentConfigurationValue _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Literal` :");
				LiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
