/*
 * Matches OraByReference nodes by type alone, since the matcher takes no property matchers. Match
 * returns success or MatchResult.Fail. MultiMatchCompound yields the incoming partial result
 * exactly once on a type match and nothing otherwise.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using ASTNodes = Miberia.Ora.Sql.Ast;

public abstract partial class MatcherProcessor
{
    public class OraByReferenceMatcher : BaseTypeMatcher
	{
    	public OraByReferenceMatcher()
		{
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult ResPartial;
			if(compound is ASTNodes.OraByReference)
			{
				ResPartial = new MatchResult(true);
			}
			else
			{
				ResPartial = MatchResult.Fail;
			}
			return ResPartial;
		}
			
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
			IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currPartial = currBs;
			if(compound is ASTNodes.OraByReference)
			{
				// No property is checked, so the partial result passes through unchanged.
				yield return currPartial;
			}
			else
			{
				yield break;
			}
		}

		#region Machine pattern generation.
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// The pattern has no property section and is exactly "(OraByReference _)".
			builder.Append("(");
			builder.Append("OraByReference _");
			builder.Append(")");
		}
		#endregion
	} 
}
