/*
 * Matches SqlSignalConditionInformationItem nodes on two required properties: Left, matched as an
 * atom, and Right, matched as a compound. Match checks Left, then Right, and returns the first
 * failure or the combined success. MultiMatchCompound nests the two, so each Right attempt starts
 * from bindings a Left result produced. GenerateMatchinePattern writes both parts as a text
 * conjunction.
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
        public partial class SqlSignalConditionInformationItemMatcher
             : BaseTypeMatcher
        {
            /// <summary>
            /// Used with MatchAtom and MultiMatchAtom, since Left is matched as an atom.
            /// </summary>
            private IMatcher LeftPropMatcher;
            /// <summary>
            /// Used with the compound methods, for Right.
            /// </summary>
            private IMatcher RightPropMatcher;
            
            public SqlSignalConditionInformationItemMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SqlSignalConditionInformationItem)
                {
                    var comp = (SqlSignalConditionInformationItem)compound;
                    res = new MatchResult(true);
                    var lres = LeftPropMatcher.MatchAtom(comp.Left);
                    // Right is not tried once Left fails; the Left result is returned alone.
                    if (!lres.Success) return lres;
                    res = res.Combine(lres);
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
                if (compound is SqlSignalConditionInformationItem)
                {
                    var comp = (SqlSignalConditionInformationItem)compound;
                    // Yields one result per Left and Right pair that chains. For example, 3 Left
                    // results with 1 Right result each give 3 yields; a Left result with no Right
                    // result adds none.
                    foreach (var lres in LeftPropMatcher.MultiMatchAtom(comp.Left, res, ctxt))
                    {
                        res = lres;
                        foreach (var rres in RightPropMatcher.MultiMatchCompound(comp.Right, res, ctxt))
                        {
                            res = rres;
                            // Each pair is yielded as soon as it is found.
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
            /// Writes (SqlSignalConditionInformationItem _: ((@`_.Left` :L)&amp;(@`_.Right` :R))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSignalConditionInformationItem _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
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
