/*
 * Matches a TSqlModifyDatabaseName node by handing its NewDatabaseName compound to one nested
 * matcher. Match combines that matcher's success into a fresh success result, or returns its
 * failure. MultiMatchCompound yields each result the nested matcher derives from the incoming one.
 * GenerateMatchinePattern prints the node's pattern text.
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
		public class TSqlModifyDatabaseNameMatcher: BaseTypeMatcher
		{	
			private IMatcher NewDatabaseNamePropMatcher; 
			
			public TSqlModifyDatabaseNameMatcher(
				  IMatcher NewDatabaseNamePropMatcher)
			:base()
			{
				this.NewDatabaseNamePropMatcher = NewDatabaseNamePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is TSqlModifyDatabaseName) {
				var comp = (TSqlModifyDatabaseName)compound;
				IMatchResult result = new MatchResult(true);
				var recursiveResult = NewDatabaseNamePropMatcher.MatchCompound(comp.NewDatabaseName);
				// The failing result itself is returned, not MatchResult.Fail, so whatever the
				// nested matcher reported reaches the caller.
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
				if(compound is TSqlModifyDatabaseName) {		var comp = (TSqlModifyDatabaseName)compound;
						// The nested matcher receives prevResult, so each of its results builds on
						// the incoming result, and each one is yielded directly.
						foreach (var NewDatabaseNamePropResult in NewDatabaseNamePropMatcher.MultiMatchCompound(comp.NewDatabaseName, prevResult, ctxt))
						{
							prevResult = NewDatabaseNamePropResult;
							yield return prevResult;
						}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlModifyDatabaseName _");
				builder.Append(": (");
				builder.Append("(");						
				// The text form is (TSqlModifyDatabaseName _: ((@`_.NewDatabaseName` :N))).
				builder.Append("@`_.NewDatabaseName` :");
				NewDatabaseNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append(")");
				builder.Append(")");
			}		
		}
	}
}
