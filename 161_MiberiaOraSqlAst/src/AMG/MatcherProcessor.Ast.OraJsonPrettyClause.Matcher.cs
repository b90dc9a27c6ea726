/*
 * Matches OraJsonPrettyClause nodes purely by type, since this pattern has no property matchers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
	#pragma warning disable CS1591
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public class OraJsonPrettyClauseMatcher : BaseTypeMatcher
		{
			
			public OraJsonPrettyClauseMatcher ()
			{
			}
			
			/// <summary>
			/// Any OraJsonPrettyClause, subclasses included, produces a fresh success; any other
			/// node fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraJsonPrettyClause)
				{
					var realCompound = (OraJsonPrettyClause)compound;
					result = new MatchResult(true);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// For a matching node, yields the incoming result unchanged exactly once, adding no
			/// bindings; for any other node, yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraJsonPrettyClause)
				{
					var realCompound = (OraJsonPrettyClause)compound;
					yield return result;
				}
			}
			
			/// <summary>
			/// The pattern is just `(OraJsonPrettyClause _)`, with no property list after the type.
			/// </summary>
			public override void GenerateMatchinePattern (System.Text.StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("OraJsonPrettyClause _");
				}
				builder.Append(")");
			}
		}
	}
}
