/*
 * Matches a TSqlClearProcedureCache node whose only property, PlanHandle, is optional. It pairs
 * that property with an OptionMatcher that says whether the pattern expects a value. Match gives
 * one combined result, MultiMatchCompound lists every match starting from the incoming result, and
 * GenerateMatchinePattern prints the pattern text.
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
		public class TSqlClearProcedureCacheMatcher: BaseTypeMatcher
		{	
			private OptionMatcher PlanHandlePropMatcher; 
			
			public TSqlClearProcedureCacheMatcher(
				  OptionMatcher PlanHandlePropMatcher)
			:base()
			{
				this.PlanHandlePropMatcher = PlanHandlePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is TSqlClearProcedureCache) {
				var comp = (TSqlClearProcedureCache)compound;
				IMatchResult result = new MatchResult(true);
				IMatchResult recursiveResult;
				// Presence must agree on both sides. A node with a PlanHandle matches only a
				// pattern that specifies one, and then the inner matcher decides. If both lack a
				// handle, the match succeeds with nothing to combine. A value on one side only
				// fails, for example a node with a handle against a pattern that does not specify
				// one.
				if (comp.PlanHandle.HasValue && PlanHandlePropMatcher.Specified)
				{
					recursiveResult = PlanHandlePropMatcher.Matcher.MatchCompound(comp.PlanHandle.Value);
				}
				else if (!comp.PlanHandle.HasValue && !PlanHandlePropMatcher.Specified)
				{
					recursiveResult = new MatchResult(true);
				}
				else
				{
					recursiveResult = MatchResult.Fail;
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
				if(compound is TSqlClearProcedureCache) {		var comp = (TSqlClearProcedureCache)compound;
						IEnumerable<IMatchResult> PlanHandlePropResults;
						if (comp.PlanHandle.HasValue && PlanHandlePropMatcher.Specified)
						{
							PlanHandlePropResults = PlanHandlePropMatcher.Matcher.MultiMatchCompound(comp.PlanHandle.Value, prevResult, ctxt);
						}
						else if (!comp.PlanHandle.HasValue && !PlanHandlePropMatcher.Specified)
						{
							// When neither side has a handle, the incoming result passes through
							// unchanged as the single match.
							PlanHandlePropResults = MatchResult.SingleElementSequence(prevResult);
						}
						else
						{
							// A presence mismatch ends the sequence without yielding anything,
							// which the caller reads as no match.
							yield break;
						}
						foreach (var PlanHandlePropResult in PlanHandlePropResults)
						{
							prevResult = PlanHandlePropResult;
							yield return prevResult;
						}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlClearProcedureCache _");
				builder.Append(": (");
				builder.Append("(");						
				builder.Append("@`_.PlanHandle` :");
				PlanHandlePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append(")");
				builder.Append(")");
			}		
		}
	}
}
