/*
 * Matches a TSqlSetOptionKeywordExpr node. Its Keyword compound goes to one matcher, and its
 * SetValue, a two-way choice tagged by Kind, goes to a ChoiceMatcher. Match checks Keyword first,
 * then requires SetValue's Kind to equal the matcher's Kind before matching the chosen branch.
 * MultiMatchCompound applies the same rule to each Keyword result and yields every combined
 * result, and GenerateMatchinePattern joins both clauses with &.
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
		public class TSqlSetOptionKeywordExprMatcher: BaseTypeMatcher
		{	
			private IMatcher KeywordPropMatcher; 
			
			private ChoiceMatcher SetValuePropMatcher; 
			
			public TSqlSetOptionKeywordExprMatcher(
				  IMatcher KeywordPropMatcher
				, ChoiceMatcher SetValuePropMatcher)
			:base()
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.SetValuePropMatcher = SetValuePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is TSqlSetOptionKeywordExpr) {
				var comp = (TSqlSetOptionKeywordExpr)compound;
				IMatchResult result = new MatchResult(true);
				var recursiveResult = KeywordPropMatcher.MatchCompound(comp.Keyword);
				if(!recursiveResult.Success) return recursiveResult;
				result = result.Combine(recursiveResult);
				// The tags must agree before any value is compared, so a Kind 1 node against a
				// Kind 2 matcher fails here. Kind 1 holds an atom in Value1 and Kind 2 holds a
				// compound in Value2, so each is matched with the call that fits it. Any other
				// Kind fails.
				if (comp.SetValue.Kind == SetValuePropMatcher.Kind) 
				{
					if (comp.SetValue.Kind == 1)
					{
						recursiveResult = SetValuePropMatcher.Matcher.MatchAtom(comp.SetValue.Value1);
					}
					else if (comp.SetValue.Kind == 2)
					{
						recursiveResult = SetValuePropMatcher.Matcher.MatchCompound(comp.SetValue.Value2);
					}
					else
					{
						recursiveResult = MatchResult.Fail;
					}
				}
				else
				{
					recursiveResult	= MatchResult.Fail;
				}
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
				if(compound is TSqlSetOptionKeywordExpr) {		var comp = (TSqlSetOptionKeywordExpr)compound;
						foreach (var KeywordPropResult in KeywordPropMatcher.MultiMatchCompound(comp.Keyword, prevResult, ctxt))
						{
							prevResult = KeywordPropResult;
						IEnumerable<IMatchResult> SetValuePropResults;
						if (comp.SetValue.Kind == SetValuePropMatcher.Kind) 
						{
							if (comp.SetValue.Kind == 1)
							{
								SetValuePropResults = SetValuePropMatcher.Matcher.MultiMatchAtom(comp.SetValue.Value1, prevResult, ctxt);
							}
							else if (comp.SetValue.Kind == 2)
							{
								SetValuePropResults = SetValuePropMatcher.Matcher.MultiMatchCompound(comp.SetValue.Value2, prevResult, ctxt);
							}
							else
							{
								// An unrecognised Kind leaves the outer Keyword loop, so nothing
								// is yielded.
								break;
							}
						}
						else
						{
							// A Kind mismatch does not depend on the Keyword result. This break
							// therefore comes on the first iteration, and the sequence ends empty.
							break;
						}
						foreach (var SetValuePropResult in SetValuePropResults)
						{
							prevResult = SetValuePropResult;
							yield return prevResult;
						}
						}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlSetOptionKeywordExpr _");
				builder.Append(": (");
				builder.Append("(");						
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append("&");				
				builder.Append("(");						
				// The full output is (TSqlSetOptionKeywordExpr _: ((@`_.Keyword`
				// :K)&(@`_.SetValue` :S))).
				builder.Append("@`_.SetValue` :");
				SetValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append(")");
				builder.Append(")");
			}		
		}
	}
}
