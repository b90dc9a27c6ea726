/*
 * Matches a TSqlDbUserAccessOption node by testing its DbUserAccessKeyword as an atom against one
 * nested matcher. Match returns that matcher's result combined into a fresh success, or returns
 * its failure unchanged. MultiMatchCompound yields each result the nested matcher produces from
 * the incoming one. GenerateMatchinePattern prints the matching pattern text.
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
		public class TSqlDbUserAccessOptionMatcher: BaseTypeMatcher
		{	
			private IMatcher DbUserAccessKeywordPropMatcher; 
			
			public TSqlDbUserAccessOptionMatcher(
				  IMatcher DbUserAccessKeywordPropMatcher)
			:base()
			{
				this.DbUserAccessKeywordPropMatcher = DbUserAccessKeywordPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is TSqlDbUserAccessOption) {
				var comp = (TSqlDbUserAccessOption)compound;
				IMatchResult result = new MatchResult(true);
				// The keyword is matched with MatchAtom and not MatchCompound, so the nested
				// matcher must handle an atom value.
				var recursiveResult = DbUserAccessKeywordPropMatcher.MatchAtom(comp.DbUserAccessKeyword);
				if(!recursiveResult.Success) return recursiveResult;
				result = result.Combine(recursiveResult);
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
				// A node of another type yields no results, so the caller sees no match.
				if(compound is TSqlDbUserAccessOption) {		var comp = (TSqlDbUserAccessOption)compound;
						foreach (var DbUserAccessKeywordPropResult in DbUserAccessKeywordPropMatcher.MultiMatchAtom(comp.DbUserAccessKeyword, prevResult, ctxt))
						{
							prevResult = DbUserAccessKeywordPropResult;
							yield return prevResult;
						}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlDbUserAccessOption _");
				builder.Append(": (");
				builder.Append("(");						
				// The full output reads (TSqlDbUserAccessOption _: ((@`_.DbUserAccessKeyword`
				// :K))), where K is the nested matcher's pattern.
				builder.Append("@`_.DbUserAccessKeyword` :");
				DbUserAccessKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append(")");
				builder.Append(")");
			}		
		}
	}
}
