/*
 * Matches a TSqlForSecondary node by its type alone, because it has no properties to compare.
 * Match succeeds for this type and fails for any other. MultiMatchCompound yields the incoming
 * result once for this type and nothing otherwise, and the pattern text is just (TSqlForSecondary
 * _).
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
		public class TSqlForSecondaryMatcher: BaseTypeMatcher
		{	
			public TSqlForSecondaryMatcher()
			:base()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is TSqlForSecondary) {
				var comp = (TSqlForSecondary)compound;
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
				if(compound is TSqlForSecondary) {		var comp = (TSqlForSecondary)compound;
						// The incoming result is passed on unchanged, since no property adds
						// anything to it.
						yield return prevResult;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlForSecondary _");
				builder.Append(")");
			}		
		}
	}
}
