/*
 * Matches a TSqlScopedConfigurationSetOption node by checking an optional ForSecondary compound
 * through an OptionMatcher, then a required Value compound. Match evaluates them in that order and
 * returns the first failure or the combined success. MultiMatchCompound threads the running result
 * from ForSecondary into Value and yields every combination. GenerateMatchinePattern writes both
 * clauses joined by &.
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
		public class TSqlScopedConfigurationSetOptionMatcher: BaseTypeMatcher
		{	
			private OptionMatcher ForSecondaryPropMatcher; 
			
			private IMatcher ValuePropMatcher; 
			
			public TSqlScopedConfigurationSetOptionMatcher(
				  OptionMatcher ForSecondaryPropMatcher
				, IMatcher ValuePropMatcher)
			:base()
			{
				this.ForSecondaryPropMatcher = ForSecondaryPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is TSqlScopedConfigurationSetOption) {
				var comp = (TSqlScopedConfigurationSetOption)compound;
				IMatchResult result = new MatchResult(true);
				IMatchResult recursiveResult;
				// Whether the node has ForSecondary must agree with whether the pattern specifies
				// it. Present on both sides defers to the inner matcher, and absent on both sides
				// succeeds. Presence on one side only fails before Value is looked at.
				if (comp.ForSecondary.HasValue && ForSecondaryPropMatcher.Specified)
				{
					recursiveResult = ForSecondaryPropMatcher.Matcher.MatchCompound(comp.ForSecondary.Value);
				}
				else if (!comp.ForSecondary.HasValue && !ForSecondaryPropMatcher.Specified)
				{
					recursiveResult = new MatchResult(true);
				}
				else
				{
					recursiveResult = MatchResult.Fail;
				}
				if(!recursiveResult.Success) return recursiveResult;
				result = result.Combine(recursiveResult);
				recursiveResult = ValuePropMatcher.MatchCompound(comp.Value);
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
				if(compound is TSqlScopedConfigurationSetOption) {		var comp = (TSqlScopedConfigurationSetOption)compound;
						IEnumerable<IMatchResult> ForSecondaryPropResults;
						if (comp.ForSecondary.HasValue && ForSecondaryPropMatcher.Specified)
						{
							ForSecondaryPropResults = ForSecondaryPropMatcher.Matcher.MultiMatchCompound(comp.ForSecondary.Value, prevResult, ctxt);
						}
						else if (!comp.ForSecondary.HasValue && !ForSecondaryPropMatcher.Specified)
						{
							// When both sides lack ForSecondary, the incoming result is passed on
							// as the single result, so Value matching still runs.
							ForSecondaryPropResults = MatchResult.SingleElementSequence(prevResult);
						}
						else
						{
							// On a presence mismatch, the sequence ends here and yields nothing.
							yield break;
						}
						foreach (var ForSecondaryPropResult in ForSecondaryPropResults)
						{
							prevResult = ForSecondaryPropResult;
						// Value matching starts from each ForSecondary result in turn. With two
						// ForSecondary results and three Value results from each, six results are
						// yielded.
						foreach (var ValuePropResult in ValuePropMatcher.MultiMatchCompound(comp.Value, prevResult, ctxt))
						{
							prevResult = ValuePropResult;
							yield return prevResult;
						}
						}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlScopedConfigurationSetOption _");
				builder.Append(": (");
				builder.Append("(");						
				builder.Append("@`_.ForSecondary` :");
				ForSecondaryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				// The text form is (TSqlScopedConfigurationSetOption _: ((@`_.ForSecondary`
				// :F)&(@`_.Value` :V))).
				builder.Append("&");				
				builder.Append("(");						
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append(")");
				builder.Append(")");
			}		
		}
	}
}
