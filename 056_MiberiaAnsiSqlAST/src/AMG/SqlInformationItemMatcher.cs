/*
 * Matches SqlInformationItem nodes by checking three compound properties in a fixed order: Left,
 * then Equals, then Right. Match stops at the first failing property and returns that result;
 * otherwise it combines all three into one. MultiMatchCompound nests the three matchers, so each
 * Equals attempt starts from bindings a Left result produced, and each Right attempt from an
 * Equals result. GenerateMatchinePattern renders the same three-part conjunction as text.
 */
using System;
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
        public partial class SqlInformationItemMatcher
             : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                // Other node types fail without any property matcher being run.
                if (compound is SqlInformationItem)
                {
                    var comp = (SqlInformationItem)compound;
                    res = new MatchResult(true);
                    // All three properties are required here, so there is no present/absent check
                    // as with option matchers. Each one is matched as a compound.
                    var lres = LeftPropMatcher.MatchCompound(comp.Left);
                    if (!lres.Success) return lres;
                    res = res.Combine(lres);
                    var mres = EqualsPropMatcher.MatchCompound(comp.Equals);
                    if (!mres.Success) return mres;
                    res = res.Combine(mres);
                    // Right is reached only when both Left and Equals succeeded.
                    var rres = RightPropMatcher.MatchCompound(comp.Right);
                    if (!rres.Success) return rres;
                    res = res.Combine(rres);
                    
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
                if (compound is SqlInformationItem)
                {
                    var comp = (SqlInformationItem)compound;
                    // The number of yields equals the number of Left, Equals and Right
                    // combinations that chain together. For example, 2 Left results, each allowing
                    // 1 Equals result and then 2 Right results, give 4 yields.
                    foreach (var lres in LeftPropMatcher.MultiMatchCompound(comp.Left, res, ctxt))
                    {
                        res = lres;
                        foreach (var mres in EqualsPropMatcher.MultiMatchCompound(comp.Equals, res, ctxt))
                        {
                            res = mres;
                            foreach (var rres in RightPropMatcher.MultiMatchCompound(comp.Right, res, ctxt))
                            {
                                res = rres;
                                // Each full chain is yielded as it is found, before later Left
                                // results are tried.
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
            /// Emits (SqlInformationItem _: ((@`_.Left` :L)&amp;(@`_.Equals` :E)&amp;(@`_.Right`
            /// :R))). The parts are joined by &amp; in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInformationItem _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Equals` :");
                EqualsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
            
        }
    }
}
