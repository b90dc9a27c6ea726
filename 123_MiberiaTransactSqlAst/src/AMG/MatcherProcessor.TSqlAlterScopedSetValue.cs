/*
 * Matches a TSqlAlterScopedSetValue node against two nested matchers: FirstKeyword as a compound
 * and SecondKeyword as an atom. Match stops at the first property that fails and otherwise
 * combines both results into one. MultiMatchCompound threads the running result through both
 * matchers and yields each combination. GenerateMatchinePattern writes the same two-property shape
 * as text.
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
		public class TSqlAlterScopedSetValueMatcher: BaseTypeMatcher
		{	
			private IMatcher FirstKeywordPropMatcher; 
			
			private IMatcher SecondKeywordPropMatcher; 
			
			public TSqlAlterScopedSetValueMatcher(
				  IMatcher FirstKeywordPropMatcher
				, IMatcher SecondKeywordPropMatcher)
			:base()
			{
				this.FirstKeywordPropMatcher = FirstKeywordPropMatcher;
				this.SecondKeywordPropMatcher = SecondKeywordPropMatcher;
			}
			/// <summary>
			/// A node of any other type fails at once. For this type, the first failing property
			/// result is returned as it is, so the caller sees that failure and not a combined
			/// result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is TSqlAlterScopedSetValue) {
				var comp = (TSqlAlterScopedSetValue)compound;
				IMatchResult result = new MatchResult(true);
				var recursiveResult = FirstKeywordPropMatcher.MatchCompound(comp.FirstKeyword);
				if(!recursiveResult.Success) return recursiveResult;
				result = result.Combine(recursiveResult);
				recursiveResult = SecondKeywordPropMatcher.MatchAtom(comp.SecondKeyword);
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
				if(compound is TSqlAlterScopedSetValue) {		var comp = (TSqlAlterScopedSetValue)compound;
						foreach (var FirstKeywordPropResult in FirstKeywordPropMatcher.MultiMatchCompound(comp.FirstKeyword, prevResult, ctxt))
						{
							prevResult = FirstKeywordPropResult;
						// The nested loops produce every pairing, because the inner matcher starts
						// from the current FirstKeyword result. If FirstKeyword matches 2 ways and
						// SecondKeyword matches 3 ways from each, 6 results are yielded.
						foreach (var SecondKeywordPropResult in SecondKeywordPropMatcher.MultiMatchAtom(comp.SecondKeyword, prevResult, ctxt))
						{
							prevResult = SecondKeywordPropResult;
							yield return prevResult;
						}
						}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlAlterScopedSetValue _");
				builder.Append(": (");
				builder.Append("(");						
				builder.Append("@`_.FirstKeyword` :");
				FirstKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				// The & joins the two property clauses, giving (TSqlAlterScopedSetValue _:
				// ((@`_.FirstKeyword` :A)&(@`_.SecondKeyword` :B))).
				builder.Append("&");				
				builder.Append("(");						
				builder.Append("@`_.SecondKeyword` :");
				SecondKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append(")");
				builder.Append(")");
			}		
		}
	}
}
