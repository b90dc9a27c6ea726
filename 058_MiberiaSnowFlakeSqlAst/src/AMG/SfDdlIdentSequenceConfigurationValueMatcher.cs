/*
 * Matches an SfDdlIdentSequenceConfigurationValue node through its Names list of ISqlName items.
 * The list goes to an injected sequence matcher that starts at position 0. Match returns the
 * sequence outcome combined into a success, and MultiMatchCompound yields every way the sequence
 * can match. The pattern writer embeds the sequence pattern under the Names label.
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
		public class SfDdlIdentSequenceConfigurationValueMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// This sequence matcher is typed on ISqlName, so its item patterns see names through
			/// that interface.
			/// </summary>
			private ISeqMatcher<ISqlName> NamesPropMatcher;
			public SfDdlIdentSequenceConfigurationValueMatcher (ISeqMatcher<ISqlName> NamesPropMatcher )
			{
				this.NamesPropMatcher = NamesPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfDdlIdentSequenceConfigurationValue)
				{
					var c = (SfDdlIdentSequenceConfigurationValue)compound;
					IMatchResult mr;
					IMatchResult result;
					result = new MatchResult(true);
					// Index 0 means that matching begins with the first name. A failing sequence
					// result is passed straight back.
					mr = NamesPropMatcher.Match(0, c.Names);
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
				if (compound is SfDdlIdentSequenceConfigurationValue)
				{
					var c = (SfDdlIdentSequenceConfigurationValue)compound;
					// Each sequence alternative continues from currBs, and each one is yielded in
					// turn.
					foreach (var m1 in NamesPropMatcher.MultiMatch(0, c.Names, result, ctxt))
					{
						result = m1;
						yield return result;
					}
				}
				yield break;
			}
			/// <summary>
			/// Produces "(SfDdlIdentSequenceConfigurationValue _: ((@`_.Names` :S)))", with S from
			/// NamesPropMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfDdlIdentSequenceConfigurationValue _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Names` :");
				NamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
