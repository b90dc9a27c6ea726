/*
 * Accepts SfCopyTags nodes by type test alone, with no property checks. Match gives a plain
 * success, MultiMatchCompound passes the incoming result through once, and the pattern text is
 * just the bare type.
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
		public class SfCopyTagsMatcher : BaseTypeMatcher
		{
			public SfCopyTagsMatcher ()
			{
			}
			/// <summary>
			/// The cast result goes unused because the success does not depend on any property of
			/// the node.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfCopyTags)
				{
					var c = (SfCopyTags)compound;
					IMatchResult result;
					result = new MatchResult(true);
					return result;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// A non-SfCopyTags node produces an empty sequence instead of a failure value.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult result = currBs;
				if (compound is SfCopyTags)
				{
					var c = (SfCopyTags)compound;
					yield return result;
				}
				else
				{
					yield break;
				}
			}
			/// <summary>
			/// Writes "(SfCopyTags _)", which is the same text shape that GenerateMatchinePattern
			/// in SfCopyGrantsMatcher writes.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfCopyTags _");
				builder.Append(")");
			}
		}
	}
}
