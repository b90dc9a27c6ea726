/*
 * Matches SqlPrepareStatement nodes on three properties: a required StatementName and two optional
 * ones, From and StatementVariable. Match checks them in that order and returns either the first
 * failing result or the combination of all three. MultiMatchCompound nests the same three stages:
 * each From attempt starts from bindings a StatementName result produced, and each
 * StatementVariable attempt from a From result. Both options follow one rule: a value on the node
 * needs a Specified option, and an absent value needs an unspecified one. GenerateMatchinePattern
 * writes the three parts as text.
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
        public partial class SqlPrepareStatementMatcher
             : BaseTypeMatcher
        {
            /// <summary>
            /// A plain matcher, because StatementName is always checked and has no absent case.
            /// </summary>
            private IMatcher StatementNamePropMatcher;
            /// <summary>
            /// Option for From. From is matched as an atom when both the value and Specified are
            /// there.
            /// </summary>
            private OptionMatcher FromPropMatcher;
            /// <summary>
            /// Option for StatementVariable, which is matched as a compound.
            /// </summary>
            private OptionMatcher StatementVariablePropMatcher;
            
            public SqlPrepareStatementMatcher(IMatcher StatementNamePropMatcher, OptionMatcher FromPropMatcher, OptionMatcher StatementVariablePropMatcher)
            {
                this.StatementNamePropMatcher = StatementNamePropMatcher;
                this.FromPropMatcher = FromPropMatcher;
                this.StatementVariablePropMatcher = StatementVariablePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                // Nodes that are not SqlPrepareStatement fail at once.
                if (compound is SqlPrepareStatement)
                {
                    var comp = (SqlPrepareStatement)compound;
                    res = new MatchResult(true);
                    var lres = StatementNamePropMatcher.MatchCompound(comp.StatementName);
                    // A failing StatementName stops the checks before either option is looked at.
                    if (!lres.Success) return lres;
                    res = res.Combine(lres);
                    IMatchResult local;
                    
                    // Example: a node with From set and an unspecified FromPropMatcher lands in
                    // the last branch and fails. With both absent, the step is a plain success.
                    if (comp.From.HasValue && FromPropMatcher.Specified)
                    {
                        local = FromPropMatcher.Matcher.MatchAtom(comp.From.Value);
                    }
                    else if (!comp.From.HasValue && !FromPropMatcher.Specified)
                    {
                        local = new MatchResult(true);
                    }
                    else
                    {
                        local = MatchResult.Fail;
                    }
                    
                    // The first failure is returned on its own, not combined with earlier
                    // successes.
                    if (!local.Success) return local;
                    res = res.Combine(local);
                    
                    // local is reused and now holds the StatementVariable outcome under the same
                    // three-way rule.
                    if (comp.StatementVariable.HasValue && StatementVariablePropMatcher.Specified)
                    {
                        local = StatementVariablePropMatcher.Matcher.MatchCompound(comp.StatementVariable.Value);
                    }
                    else if (!comp.StatementVariable.HasValue && !StatementVariablePropMatcher.Specified)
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
                var res = currBs;
                if (compound is SqlPrepareStatement)
                {
                    var comp = (SqlPrepareStatement)compound;
                    // Each StatementName result becomes the starting bindings for the From stage.
                    foreach (var lres in StatementNamePropMatcher.MultiMatchCompound(comp.StatementName, res, ctxt))
                    {
                        res = lres;
                        IEnumerable<IMatchResult> subresults;
                        
                        if (comp.From.HasValue && FromPropMatcher.Specified)
                        {
                            subresults = FromPropMatcher.Matcher.MultiMatchAtom(comp.From.Value, res, ctxt);
                        }
                        else if (!comp.From.HasValue && !FromPropMatcher.Specified)
                        {
                            // With no From and no option, the current bindings pass on unchanged
                            // as a one-item sequence.
                            subresults = MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // Leaving the outer loop ends the method with nothing yielded, since
                            // the same mismatch would hold for every StatementName result.
                            break;
                        }
                        
                        foreach (var subres in subresults)
                        {
                            res = subres;
                            IEnumerable<IMatchResult> submatches;
                            
                            if (comp.StatementVariable.HasValue && StatementVariablePropMatcher.Specified)
                            {
                                submatches = StatementVariablePropMatcher.Matcher.MultiMatchCompound(comp.StatementVariable.Value, res, ctxt);
                            }
                            else if (!comp.StatementVariable.HasValue && !StatementVariablePropMatcher.Specified)
                            {
                                submatches = MatchResult.SingleElementSequence(res);
                            }
                            else
                            {
                                // Ends the whole enumeration, not just this loop. The
                                // StatementVariable check is the same on every pass, so no pass
                                // could yield anyway.
                                yield break;
                            }
                            
                            foreach (var submatch in submatches)
                            {
                                res = submatch;
                                // Each complete chain of StatementName, From and StatementVariable
                                // results is yielded as found.
                                yield return res;
                            }
                            
                        }
                        
                    }
                    
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// Writes (SqlPrepareStatement _: ((@`_.StatementName` :A)&amp;(@`_.From`
            /// :B)&amp;(@`_.StatementVariable` :C))), where each letter is the text the matching
            /// sub-matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPrepareStatement _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.StatementName` :");
                StatementNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.From` :");
                FromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.StatementVariable` :");
                StatementVariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
            
        }
    }
}
