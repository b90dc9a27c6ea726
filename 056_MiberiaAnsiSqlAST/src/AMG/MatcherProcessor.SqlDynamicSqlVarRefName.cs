/*
 * Matches SqlDynamicSqlVarRefName nodes by type, then hands the VarRef property to one injected
 * sub-matcher. Match gives one combined result. MultiMatchCompound enumerates each binding the
 * sub-matcher can extend from the bindings supplied. GenerateMatchinePattern writes the textual
 * pattern. The constructor sets the sub-matcher, the only state the three methods share.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        public class SqlDynamicSqlVarRefNameMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
                                                {
            /// <summary>
            /// Sub-matcher for VarRef; the only check made on the node beyond its type.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher VarRefPropMatcher;
            
            public SqlDynamicSqlVarRefNameMatcher(
                    Zenletia.Common.Tools.Matching.IMatcher VarRefPropMatcher) {
                this.VarRefPropMatcher = VarRefPropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                    Zenletia.Common.AST.ICompound compound) {
                // Non-matching types, null among them, end in the shared Fail result.
                if (compound is SqlDynamicSqlVarRefName) {
                    var theCompound = (SqlDynamicSqlVarRefName)compound;
                    var bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // test VarRef prop matching
                    var varRefMatchResult = VarRefPropMatcher.MatchCompound(theCompound.VarRef);
                    // The sub-matcher's failing result is passed up unchanged rather than replaced
                    // by Fail.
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
                // If the type test fails, the loop is skipped and the enumeration is empty.
                if (compound is SqlDynamicSqlVarRefName){
                    SqlDynamicSqlVarRefName theCompound = (SqlDynamicSqlVarRefName)compound;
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
            /// Example: for sub-pattern P this writes (SqlDynamicSqlVarRefName _: ((@`_.VarRef`
            /// :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlDynamicSqlVarRefName _");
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
