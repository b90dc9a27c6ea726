/*
 * Matches SqlDeallocatePrepared nodes against two optional-property matchers, one for Prepare and
 * one for Name. Match gives a single result: it checks Prepare, then Name, and folds each success
 * into a running result. MultiMatchCompound gives every binding that works, feeding the bindings
 * from the Prepare stage into the Name stage. GenerateMatchinePattern writes the same structure
 * out as text. Both options follow one rule: a value present on the node needs a Specified option,
 * and an absent value needs an unspecified one.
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
        public partial class SqlDeallocatePreparedMatcher
             : BaseTypeMatcher
        {
            /// <summary>
            /// Option for the Prepare property. Its Matcher is used only when Specified is set, and
            /// it matches Prepare as an atom, not a compound.
            /// </summary>
            private OptionMatcher PreparePropMatcher;
            /// <summary>
            /// Option for the Name property. Name is matched as a compound through MatchCompound or
            /// MultiMatchCompound.
            /// </summary>
            private OptionMatcher NamePropMatcher;
            
            public SqlDeallocatePreparedMatcher(OptionMatcher PreparePropMatcher, OptionMatcher NamePropMatcher)
            {
                this.PreparePropMatcher = PreparePropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                // A node of any other type fails at once, and neither option is looked at.
                if (compound is SqlDeallocatePrepared)
                {
                    var comp = (SqlDeallocatePrepared)compound;
                    // Starts as a success so each property result can be combined into it. If both
                    // properties are absent and both options unspecified, this plain success is
                    // what comes back.
                    res = new MatchResult(true);
                    IMatchResult local;
                    
                    // There are three cases. If the value is present and the option Specified, the
                    // inner matcher runs. If both are absent, the step succeeds. Any mix fails:
                    // for example, Prepare missing while PreparePropMatcher.Specified is true.
                    if (comp.Prepare.HasValue && PreparePropMatcher.Specified)
                    {
                        local = PreparePropMatcher.Matcher.MatchAtom(comp.Prepare.Value);
                    }
                    else if (!comp.Prepare.HasValue && !PreparePropMatcher.Specified)
                    {
                        local = new MatchResult(true);
                    }
                    else
                    {
                        local = MatchResult.Fail;
                    }
                    
                    // The failing part's own result is returned, so Name is never tried once
                    // Prepare fails.
                    if (!local.Success) return local;
                    res = res.Combine(local);
                    
                    if (comp.Name.HasValue && NamePropMatcher.Specified)
                    {
                        local = NamePropMatcher.Matcher.MatchCompound(comp.Name.Value);
                    }
                    else if (!comp.Name.HasValue && !NamePropMatcher.Specified)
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
                // res starts as the currBs bindings for the first stage and is then replaced by
                // each result as it flows down.
                var res = currBs;
                if (compound is SqlDeallocatePrepared)
                {
                    var comp = (SqlDeallocatePrepared)compound;
                    IEnumerable<IMatchResult> subresults;
                    
                    if (comp.Prepare.HasValue && PreparePropMatcher.Specified)
                    {
                        subresults = PreparePropMatcher.Matcher.MultiMatchAtom(comp.Prepare.Value, res, ctxt);
                    }
                    else if (!comp.Prepare.HasValue && !PreparePropMatcher.Specified)
                    {
                        // With no Prepare and no option, the incoming bindings pass through
                        // unchanged as a one-item sequence.
                        subresults = MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        // A present/absent mismatch on Prepare yields no results at all.
                        yield break;
                    }
                    
                    // Name is tried against the bindings from each way Prepare can match. The
                    // output is therefore every Prepare result paired with each Name result that
                    // extends it.
                    foreach (var subres in subresults)
                    {
                        res = subres;
                        IEnumerable<IMatchResult> submatches;
                        
                        if (comp.Name.HasValue && NamePropMatcher.Specified)
                        {
                            submatches = NamePropMatcher.Matcher.MultiMatchCompound(comp.Name.Value, res, ctxt);
                        }
                        else if (!comp.Name.HasValue && !NamePropMatcher.Specified)
                        {
                            submatches = MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // The Name check does not depend on subres, so leaving the loop here
                            // means nothing is yielded. This branch is reached only if Prepare
                            // produced at least one result.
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
            /// Writes a pattern of the form (SqlDeallocatePrepared _: ((@`_.Prepare`
            /// :P)&amp;(@`_.Name` :N))), where P and N are the text each option appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDeallocatePrepared _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Prepare` :");
                PreparePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
            
        }
    }
}
