/*
 * Matches a TSqlRollbackAfterValue node: a required Number atom followed by an optional Seconds
 * atom, guarded by an OptionMatcher. Match checks Number first and stops on failure, then applies
 * the presence rule to Seconds and combines the results. MultiMatchCompound does the same lazily,
 * pairing each Number result with each Seconds result. GenerateMatchinePattern prints both clauses
 * joined by &.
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
		public class TSqlRollbackAfterValueMatcher: BaseTypeMatcher
		{	
			private IMatcher NumberPropMatcher; 
			
			private OptionMatcher SecondsPropMatcher; 
			
			public TSqlRollbackAfterValueMatcher(
				  IMatcher NumberPropMatcher
				, OptionMatcher SecondsPropMatcher)
			:base()
			{
				this.NumberPropMatcher = NumberPropMatcher;
				this.SecondsPropMatcher = SecondsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is TSqlRollbackAfterValue) {
				var comp = (TSqlRollbackAfterValue)compound;
				IMatchResult result = new MatchResult(true);
				var recursiveResult = NumberPropMatcher.MatchAtom(comp.Number);
				if(!recursiveResult.Success) return recursiveResult;
				result = result.Combine(recursiveResult);
				// Seconds matches only when node and pattern agree on presence. A value on both
				// sides goes to the inner matcher, and absence on both sides succeeds. Any
				// one-sided case fails, for example a node without Seconds against a pattern that
				// specifies it.
				if (comp.Seconds.HasValue && SecondsPropMatcher.Specified)
				{
					recursiveResult = SecondsPropMatcher.Matcher.MatchAtom(comp.Seconds.Value);
				}
				else if (!comp.Seconds.HasValue && !SecondsPropMatcher.Specified)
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
				if(compound is TSqlRollbackAfterValue) {		var comp = (TSqlRollbackAfterValue)compound;
						foreach (var NumberPropResult in NumberPropMatcher.MultiMatchAtom(comp.Number, prevResult, ctxt))
						{
							prevResult = NumberPropResult;
						IEnumerable<IMatchResult> SecondsPropResults;
						if (comp.Seconds.HasValue && SecondsPropMatcher.Specified)
						{
							SecondsPropResults = SecondsPropMatcher.Matcher.MultiMatchAtom(comp.Seconds.Value, prevResult, ctxt);
						}
						else if (!comp.Seconds.HasValue && !SecondsPropMatcher.Specified)
						{
							// When neither side has Seconds, the current Number result is yielded
							// unchanged as the only continuation.
							SecondsPropResults = MatchResult.SingleElementSequence(prevResult);
						}
						else
						{
							// The mismatch test depends only on the node and the pattern, not on
							// the Number result. So this break fires on the first Number result,
							// and the whole sequence ends empty.
							break;
						}
						foreach (var SecondsPropResult in SecondsPropResults)
						{
							prevResult = SecondsPropResult;
							yield return prevResult;
						}
						}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlRollbackAfterValue _");
				builder.Append(": (");
				builder.Append("(");						
				builder.Append("@`_.Number` :");
				NumberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append("&");				
				builder.Append("(");						
				builder.Append("@`_.Seconds` :");
				SecondsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append(")");
				builder.Append(")");
			}		
		}
	}
}
