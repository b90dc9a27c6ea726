/*
 * Matches a TSqlNoWait node by type only, because it carries no properties. Match succeeds for
 * this type, MultiMatchCompound yields the incoming result once for it, and any other node fails
 * or yields nothing.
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
		public class TSqlNoWaitMatcher: BaseTypeMatcher
		{	
			public TSqlNoWaitMatcher()
			:base()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is TSqlNoWait) {
				var comp = (TSqlNoWait)compound;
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
				if(compound is TSqlNoWait) {		var comp = (TSqlNoWait)compound;
						yield return prevResult;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				// With no properties, the pattern has no property clause and is only (TSqlNoWait
				// _).
				builder.Append("TSqlNoWait _");
				builder.Append(")");
			}		
		}
	}
}
