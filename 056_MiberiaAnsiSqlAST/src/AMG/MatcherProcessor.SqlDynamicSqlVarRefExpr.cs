/*
 * Matches SqlDynamicSqlVarRefExpr nodes: the node's type must fit, and then its VarRef property
 * goes to one injected sub-matcher. Match produces one combined result. MultiMatchCompound streams
 * every alternative binding the sub-matcher yields, starting from the bindings passed in.
 * GenerateMatchinePattern renders the pattern as text. The sub-matcher, set in the constructor, is
 * the only shared state.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        public class SqlDynamicSqlVarRefExprMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
                                                {
            /// <summary>
            /// Sub-matcher for the VarRef property, used by matching and by pattern generation
            /// alike.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher VarRefPropMatcher;
            
            public SqlDynamicSqlVarRefExprMatcher(
                    Zenletia.Common.Tools.Matching.IMatcher VarRefPropMatcher) {
                this.VarRefPropMatcher = VarRefPropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                    Zenletia.Common.AST.ICompound compound) {
                // A compound of any other type, null included, returns Fail without touching
                // VarRef.
                if (compound is SqlDynamicSqlVarRefExpr) {
                    var theCompound = (SqlDynamicSqlVarRefExpr)compound;
                    var bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // test VarRef prop matching
                    var varRefMatchResult = VarRefPropMatcher.MatchCompound(theCompound.VarRef);
                    // On failure the sub-matcher's own result is returned, not Fail, so any detail
                    // it carries reaches the caller.
                    if (!varRefMatchResult.Success) {
                        return varRefMatchResult;
                    }
                    bs = bs.Combine(varRefMatchResult);
                    return bs;
                } else {
                     return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                    Zenletia.Common.AST.ICompound compound,
                    Zenletia.Common.Tools.Matching.IMatchResult currBs,
                    Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult theCurrBs = currBs;
                // For a node of the wrong type the iterator ends without yielding, which callers
                // see as zero alternatives.
                if (compound is SqlDynamicSqlVarRefExpr){
                    SqlDynamicSqlVarRefExpr theCompound = (SqlDynamicSqlVarRefExpr)compound;
                    // test VarRef prop matching
                    foreach(var VarRefMatchResult in VarRefPropMatcher.MultiMatchCompound(theCompound.VarRef, theCurrBs, ctxt)) {
                        {
                            theCurrBs = VarRefMatchResult;
                            yield return theCurrBs;
                        }
                    }
                }
            }
            
            
            /// <summary>
            /// Example: with a sub-matcher that writes P, the output is (SqlDynamicSqlVarRefExpr _:
            /// ((@`_.VarRef` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlDynamicSqlVarRefExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VarRef` :");
                VarRefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
