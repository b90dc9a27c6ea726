/*
 * Matches an SfDcmWord node on its Word property. Word is checked as an atom, through MatchAtom
 * and MultiMatchAtom, rather than as a compound node. Match combines that single outcome into a
 * success, and MultiMatchCompound yields each atom alternative in turn.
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
		public class SfDcmWordMatcher : BaseTypeMatcher
		{
			private IMatcher WordPropMatcher;
			public SfDcmWordMatcher (IMatcher WordPropMatcher )
			{
				this.WordPropMatcher = WordPropMatcher;
			}
			/// <summary>
			/// A failed Word check ends the match with the atom matcher's result, and any other
			/// node type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfDcmWord)
				{
					var c = (SfDcmWord)compound;
					IMatchResult mr;
					IMatchResult result;
					result = new MatchResult(true);
					mr = WordPropMatcher.MatchAtom(c.Word);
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
				if (compound is SfDcmWord)
				{
					var c = (SfDcmWord)compound;
					// Because Word is an atom, the alternatives come from MultiMatchAtom, which is
					// seeded with currBs.
					foreach (var m1 in WordPropMatcher.MultiMatchAtom(c.Word, result, ctxt))
					{
						result = m1;
						yield return result;
					}
				}
				yield break;
			}
			/// <summary>
			/// Writes "(SfDcmWord _: ((@`_.Word` :W)))", with W supplied by WordPropMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfDcmWord _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Word` :");
				WordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
