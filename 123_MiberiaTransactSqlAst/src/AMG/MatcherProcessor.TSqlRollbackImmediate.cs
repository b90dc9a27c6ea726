/*
 * Matches a TSqlRollbackImmediate node on its type alone, because it has no properties. Match
 * returns a success for this type and MatchResult.Fail for any other. MultiMatchCompound yields
 * the incoming result once, and only for this type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor	
	{
		public class TSqlRollbackImmediateMatcher: BaseTypeMatcher
		{	
			public TSqlRollbackImmediateMatcher()
			:base()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is TSqlRollbackImmediate) {
				var comp = (TSqlRollbackImmediate)compound;
				IMatchResult result = new MatchResult(true);
					return result;
				}else{
					return MatchResult.Fail;
				}
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound
				, IMatchResult currBs
				, IMatchContext ctxt)
			{
				var prevResult = currBs;
				if(compound is TSqlRollbackImmediate) {		var comp = (TSqlRollbackImmediate)compound;
						yield return prevResult;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				// The pattern text is just (TSqlRollbackImmediate _), with no property clause.
				builder.Append("TSqlRollbackImmediate _");
				builder.Append(")");
			}		
		}
	}
}
