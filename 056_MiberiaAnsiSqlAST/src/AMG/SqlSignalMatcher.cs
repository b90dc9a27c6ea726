/*
 * Matches SqlSignal nodes on a required Condition, matched as a compound, and an optional
 * SignalSet. Match checks Condition first and returns its failure untouched. SignalSet then
 * follows the option rule: a present value with a Specified option runs its Matcher, both absent
 * succeed, and any mix fails. MultiMatchCompound feeds each Condition result in as the bindings
 * for the SignalSet stage, and GenerateMatchinePattern writes both parts as text.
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
        public partial class SqlSignalMatcher
             : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher; Condition is checked on every SqlSignal.
            /// </summary>
            private IMatcher ConditionPropMatcher;
            /// <summary>
            /// Option for SignalSet. Its Matcher is used only when Specified is set.
            /// </summary>
            private OptionMatcher SignalSetPropMatcher;
            
            public SqlSignalMatcher(IMatcher ConditionPropMatcher, OptionMatcher SignalSetPropMatcher)
            {
                this.ConditionPropMatcher = ConditionPropMatcher;
                this.SignalSetPropMatcher = SignalSetPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SqlSignal)
                {
                    var comp = (SqlSignal)compound;
                    res = new MatchResult(true);
                    var lres = ConditionPropMatcher.MatchCompound(comp.Condition);
                    // A Condition failure is returned before SignalSet is looked at.
                    if (!lres.Success) return lres;
                    res = res.Combine(lres);
                    IMatchResult local;
                    
                    // Example: a node with no SignalSet and an unspecified option gets a plain
                    // success here. The final result is then the Condition result combined with
                    // that success.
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
                    
                    // On failure, local is returned alone.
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
                var res = currBs;
                if (compound is SqlSignal)
                {
                    var comp = (SqlSignal)compound;
                    // Each Condition result becomes the starting bindings for the SignalSet stage.
                    foreach (var lres in ConditionPropMatcher.MultiMatchCompound(comp.Condition, res, ctxt))
                    {
                        res = lres;
                        IEnumerable<IMatchResult> subresults;
                        
                        if (comp.SignalSet.HasValue && SignalSetPropMatcher.Specified)
                        {
                            subresults = SignalSetPropMatcher.Matcher.MultiMatchCompound(comp.SignalSet.Value, res, ctxt);
                        }
                        else if (!comp.SignalSet.HasValue && !SignalSetPropMatcher.Specified)
                        {
                            // An absent value with an unspecified option passes the bindings on
                            // unchanged.
                            subresults = MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // The mismatch is the same for every Condition result, so leaving the
                            // loop yields nothing. This branch is reached only after Condition
                            // produced a result.
                            break;
                        }
                        
                        foreach (var subres in subresults)
                        {
                            res = subres;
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
            /// Emits (SqlSignal _: ((@`_.Condition` :C)&amp;(@`_.SignalSet` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSignal _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                ConditionPropMatcher.GenerateMatchinePattern(builder);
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
