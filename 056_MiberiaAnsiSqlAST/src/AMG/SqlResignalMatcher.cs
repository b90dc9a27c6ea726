/*
 * Matches SqlResignal nodes, whose two properties, ConditionNameOrSqlState and SignalSet, are both
 * optional and both matched as compounds. Match checks them in that order under one rule: a
 * present value needs a Specified option and is run through its Matcher, two absences count as
 * success, and any other mix fails. MultiMatchCompound applies the same rule lazily, feeding each
 * ConditionNameOrSqlState result in as the bindings for the SignalSet stage.
 * GenerateMatchinePattern renders the pair as a text conjunction.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SqlResignalMatcher
             : BaseTypeMatcher
        {
            /// <summary>
            /// Option for ConditionNameOrSqlState. Its Matcher is reached only through the
            /// Specified check.
            /// </summary>
            private OptionMatcher ConditionNameOrSqlStatePropMatcher;
            /// <summary>
            /// Option for SignalSet, under the same Specified rule.
            /// </summary>
            private OptionMatcher SignalSetPropMatcher;
            
            public SqlResignalMatcher(OptionMatcher ConditionNameOrSqlStatePropMatcher, OptionMatcher SignalSetPropMatcher)
            {
                this.ConditionNameOrSqlStatePropMatcher = ConditionNameOrSqlStatePropMatcher;
                this.SignalSetPropMatcher = SignalSetPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SqlResignal)
                {
                    var comp = (SqlResignal)compound;
                    // A SqlResignal with neither property and two unspecified options matches with
                    // only this starting result.
                    res = new MatchResult(true);
                    IMatchResult local;
                    
                    // Example: ConditionNameOrSqlState set while the option is not Specified falls
                    // to the last branch and fails, and SignalSet is then not looked at.
                    if (comp.ConditionNameOrSqlState.HasValue && ConditionNameOrSqlStatePropMatcher.Specified)
                    {
                        local = ConditionNameOrSqlStatePropMatcher.Matcher.MatchCompound(comp.ConditionNameOrSqlState.Value);
                    }
                    else if (!comp.ConditionNameOrSqlState.HasValue && !ConditionNameOrSqlStatePropMatcher.Specified)
                    {
                        local = new MatchResult(true);
                    }
                    else
                    {
                        local = MatchResult.Fail;
                    }
                    
                    // Returning local itself keeps the failing part's result rather than a
                    // combined one.
                    if (!local.Success) return local;
                    res = res.Combine(local);
                    
                    // The same three-way rule is applied to SignalSet, with local reused.
                    if (comp.SignalSet.HasValue && SignalSetPropMatcher.Specified)
                    {
                        local = SignalSetPropMatcher.Matcher.MatchCompound(comp.SignalSet.Value);
                    }
                    else if (!comp.SignalSet.HasValue && !SignalSetPropMatcher.Specified)
                    {
                        local = new MatchResult(true);
                    }
                    else
                    {
                        local = MatchResult.Fail;
                    }
                    
                    if (!local.Success) return local;
                    res = res.Combine(local);
                    
                }
                else
                {
                    res = MatchResult.Fail;
                }
                
                return res;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBs seeds the first stage; res then tracks the latest bindings.
                var res = currBs;
                if (compound is SqlResignal)
                {
                    var comp = (SqlResignal)compound;
                    IEnumerable<IMatchResult> subresults;
                    
                    if (comp.ConditionNameOrSqlState.HasValue && ConditionNameOrSqlStatePropMatcher.Specified)
                    {
                        subresults = ConditionNameOrSqlStatePropMatcher.Matcher.MultiMatchCompound(comp.ConditionNameOrSqlState.Value, res, ctxt);
                    }
                    else if (!comp.ConditionNameOrSqlState.HasValue && !ConditionNameOrSqlStatePropMatcher.Specified)
                    {
                        // Pass-through: one result equal to the incoming bindings.
                        subresults = MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        // A mismatch on the first property ends the sequence empty.
                        yield break;
                    }
                    
                    // The output is every ConditionNameOrSqlState result paired with each
                    // SignalSet result that extends it.
                    foreach (var subres in subresults)
                    {
                        res = subres;
                        IEnumerable<IMatchResult> submatches;
                        
                        if (comp.SignalSet.HasValue && SignalSetPropMatcher.Specified)
                        {
                            submatches = SignalSetPropMatcher.Matcher.MultiMatchCompound(comp.SignalSet.Value, res, ctxt);
                        }
                        else if (!comp.SignalSet.HasValue && !SignalSetPropMatcher.Specified)
                        {
                            submatches = MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // The SignalSet check is the same on every pass, so breaking here
                            // means no result at all.
                            break;
                        }
                        
                        foreach (var submatch in submatches)
                        {
                            res = submatch;
                            yield return res;
                        }
                        
                    }
                    
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// Emits (SqlResignal _: ((@`_.ConditionNameOrSqlState` :C)&amp;(@`_.SignalSet` :S))),
            /// with each option writing its own text for C and S.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlResignal _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.ConditionNameOrSqlState` :");
                ConditionNameOrSqlStatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.SignalSet` :");
                SignalSetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
            
        }
    }
}
