/*
 * Matches SqlDynamicSqlBlockExpr nodes by handing their Branches sequence to a single sequence
 * matcher. Match returns one combined result, and MultiMatchCompound streams every result the
 * sequence matcher finds from currBs. GenerateMatchinePattern writes the matching text pattern.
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
        public partial class SqlDynamicSqlBlockExprMatcher
             : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over the Branches list of compounds; every property check in this
            /// class goes through it.
            /// </summary>
            private ISeqMatcher<ICompound> BranchesPropMatcher;
            
            public SqlDynamicSqlBlockExprMatcher(ISeqMatcher<ICompound> BranchesPropMatcher)
            {
                this.BranchesPropMatcher = BranchesPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SqlDynamicSqlBlockExpr)
                {
                    var comp = (SqlDynamicSqlBlockExpr)compound;
                    res = new MatchResult(true);
                    // The whole Branches sequence goes to the sequence matcher, with 0 as the
                    // first argument.
                    var lres = BranchesPropMatcher.Match(0, comp.Branches);
                    // A failing sequence result is returned as it is, not combined.
                    if (!lres.Success) return lres;
                    res = res.Combine(lres);
                    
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
                if (compound is SqlDynamicSqlBlockExpr)
                {
                    var comp = (SqlDynamicSqlBlockExpr)compound;
                    // Each result is yielded as soon as the sequence matcher produces it. A caller
                    // that stops early leaves later alternatives untried.
                    foreach (var lres in BranchesPropMatcher.MultiMatch(0, comp.Branches, res, ctxt))
                    {
                        res = lres;
                        yield return res;
                    }
                    
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// Produces (SqlDynamicSqlBlockExpr _: ((@`_.Branches` :S))), where S is the text the
            /// sequence matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDynamicSqlBlockExpr _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Branches` :");
                BranchesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
            
        }
    }
}
