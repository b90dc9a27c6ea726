/*
 * Matches InfPcValuePair nodes against five property sub-matchers and renders the pattern as text.
 * Name and Value are checked through plain IMatcher instances. CommentsOpt, ExecOrder and
 * ReverseAssignment go through OptionMatcher, which requires the node's optional value and the
 * matcher's Specified flag to agree. Match checks the properties in field order and returns early
 * on the first failure. MultiMatchCompound walks them as nested loops that pass the running result
 * onward, yielding every combined alternative. GenerateMatchinePattern emits the same five
 * properties in the same order, joined by &.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using System.Text;
using Snowflake.SnowConvert.InfPc.AST;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor<P> 
        : BaseMatcherProcessor<P>
        where P : MatcherProcessor<P>, new()
    {
        public class InfPcValuePairMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matched directly against tn.Name with no presence check, so it is called for every
            /// node of the right type, and the same holds for ValuePropMatcher.
            /// </summary>
            IMatcher NamePropMatcher;
            IMatcher ValuePropMatcher;
            /// <summary>
            /// Each OptionMatcher field pairs a Specified flag with an inner Matcher. The inner
            /// Matcher is used only when the node's matching property has a value.
            /// </summary>
            OptionMatcher CommentsOptPropMatcher;
            OptionMatcher ExecOrderPropMatcher;
            OptionMatcher ReverseAssignmentPropMatcher;
            /// <summary>
            /// Keeps the given sub-matchers without validation; all five are later used without
            /// null checks.
            /// </summary>
            public InfPcValuePairMatcher(
                IMatcher NamePropMatcher,
                IMatcher ValuePropMatcher,
                OptionMatcher CommentsOptPropMatcher,
                OptionMatcher ExecOrderPropMatcher,
                OptionMatcher ReverseAssignmentPropMatcher): base()
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.CommentsOptPropMatcher = CommentsOptPropMatcher;
                this.ExecOrderPropMatcher = ExecOrderPropMatcher;
                this.ReverseAssignmentPropMatcher = ReverseAssignmentPropMatcher;
            }
            
            /// <summary>
            /// Non-InfPcValuePair nodes get MatchResult.Fail. Otherwise each property's result is
            /// merged into res by Combine, in the order Name, Value, CommentsOpt, ExecOrder,
            /// ReverseAssignment. The first failing sub-result is itself returned, so the property
            /// matchers after it are never run.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is InfPcValuePair) {
                    var tn = (InfPcValuePair)compound;
                    var res = new MatchResult(true);
                    IMatchResult newRes;
                    
                        newRes = NamePropMatcher.MatchCompound(tn.Name);
                    if (!newRes.Success) {
                        return newRes;
                    } else {
                        res = res.Combine(newRes);
                    }
                    
                        newRes = ValuePropMatcher.MatchCompound(tn.Value);
                    if (!newRes.Success) {
                        return newRes;
                    } else {
                        res = res.Combine(newRes);
                    }
                    
                    // Presence must agree. A present value with a specified matcher goes to the
                    // inner matcher, both absent counts as success, and either one alone returns
                    // Fail. For instance, a pair with no CommentsOpt checked against a specified
                    // matcher fails without ExecOrder ever being examined.
                    if (tn.CommentsOpt.HasValue && CommentsOptPropMatcher.Specified) {
                        newRes = CommentsOptPropMatcher.Matcher.MatchCompound(tn.CommentsOpt.Value);
                    }
                    else if (!tn.CommentsOpt.HasValue && !CommentsOptPropMatcher.Specified)
                    {newRes = new MatchResult(true);}
                    else
                    { return MatchResult.Fail; }
                    if (!newRes.Success) {
                        return newRes;
                    } else {
                        res = res.Combine(newRes);
                    }
                    
                    if (tn.ExecOrder.HasValue && ExecOrderPropMatcher.Specified) {
                        newRes = ExecOrderPropMatcher.Matcher.MatchCompound(tn.ExecOrder.Value);
                    }
                    else if (!tn.ExecOrder.HasValue && !ExecOrderPropMatcher.Specified)
                    {newRes = new MatchResult(true);}
                    else
                    { return MatchResult.Fail; }
                    if (!newRes.Success) {
                        return newRes;
                    } else {
                        res = res.Combine(newRes);
                    }
                    
                    if (tn.ReverseAssignment.HasValue && ReverseAssignmentPropMatcher.Specified) {
                        newRes = ReverseAssignmentPropMatcher.Matcher.MatchCompound(tn.ReverseAssignment.Value);
                    }
                    else if (!tn.ReverseAssignment.HasValue && !ReverseAssignmentPropMatcher.Specified)
                    {newRes = new MatchResult(true);}
                    else
                    { return MatchResult.Fail; }
                    if (!newRes.Success) {
                        return newRes;
                    } else {
                        res = res.Combine(newRes);
                    }
                    
                    return res;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Each yielded result extends currBs with one alternative for every property; other
            /// node types yield nothing. r is overwritten at each nesting level and passed to the
            /// next property's matcher, so each deeper matcher builds on the choice its enclosing
            /// loop is on. With 2 Name results and 2 Value results per Name, the optional
            /// properties are tried against 4 running results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is InfPcValuePair) {
                    var tn = (InfPcValuePair)compound;
                        
                    foreach (var NamePropMatchResult in NamePropMatcher.MultiMatchCompound(tn.Name, r, ctxt)) {
                        r = NamePropMatchResult;
                            
                        foreach (var ValuePropMatchResult in ValuePropMatcher.MultiMatchCompound(tn.Value, r, ctxt)) {
                            r = ValuePropMatchResult;
                            
                            IEnumerable<IMatchResult> CommentsOptPropMatchResults;
                            // An option mismatch runs yield break, ending the whole enumeration
                            // rather than skipping to the next alternative. The mismatch depends
                            // only on the node and the matcher, so it occurs on the first pass,
                            // before anything is yielded. ExecOrder and ReverseAssignment below
                            // follow the same rule.
                            if (tn.CommentsOpt.HasValue && CommentsOptPropMatcher.Specified) {
                                CommentsOptPropMatchResults = CommentsOptPropMatcher.Matcher.MultiMatchCompound(tn.CommentsOpt.Value, r, ctxt);
                            }
                            else if (!tn.CommentsOpt.HasValue && !CommentsOptPropMatcher.Specified)
                            { CommentsOptPropMatchResults = MatchResult.SingleElementSequence(r); }
                            else
                            { yield break; }
                            
                            foreach (var CommentsOptPropMatchResult in CommentsOptPropMatchResults) 
                            {
                                r = CommentsOptPropMatchResult;

                                IEnumerable<IMatchResult> ExecOrderPropMatchResults;
                                if (tn.ExecOrder.HasValue && ExecOrderPropMatcher.Specified) {
                                    ExecOrderPropMatchResults = ExecOrderPropMatcher.Matcher.MultiMatchCompound(tn.ExecOrder.Value, r, ctxt);
                                }
                                else if (!tn.ExecOrder.HasValue && !ExecOrderPropMatcher.Specified)
                                { ExecOrderPropMatchResults = MatchResult.SingleElementSequence(r); }
                                else
                                { yield break; }
                                
                                foreach (var ExecOrderPropMatchResult in ExecOrderPropMatchResults) 
                                {
                                    r = ExecOrderPropMatchResult;

                                    IEnumerable<IMatchResult> ReverseAssignmentPropMatchResults;
                                    if (tn.ReverseAssignment.HasValue && ReverseAssignmentPropMatcher.Specified) {
                                        ReverseAssignmentPropMatchResults = ReverseAssignmentPropMatcher.Matcher.MultiMatchCompound(tn.ReverseAssignment.Value, r, ctxt);
                                    }
                                    else if (!tn.ReverseAssignment.HasValue && !ReverseAssignmentPropMatcher.Specified)
                                    { ReverseAssignmentPropMatchResults = MatchResult.SingleElementSequence(r); }
                                    else
                                    { yield break; }
                                    
                                    // Reaching this innermost loop means every property has
                                    // matched, so the current r is the complete combined result.
                                    foreach (var ReverseAssignmentPropMatchResult in ReverseAssignmentPropMatchResults) 
                                    {
                                        r = ReverseAssignmentPropMatchResult;

                                        yield return r;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes (InfPcValuePair _: ((@`_.Name` :N)&amp;(@`_.Value` :V)&amp;(@`_.CommentsOpt`
            /// :C)&amp;(@`_.ExecOrder` :E)&amp;(@`_.ReverseAssignment` :R))). Each letter stands
            /// for whatever that property's matcher appends to the shared builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcValuePair _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.Value` :");
                    ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.CommentsOpt` :");
                    CommentsOptPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.ExecOrder` :");
                    ExecOrderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.ReverseAssignment` :");
                    ReverseAssignmentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
   }
}
