/*
 * Matches SqlDynamicSqlVarRef nodes by checking the node's type and passing its VariableName
 * property to one injected sub-matcher. Match returns a single pass-or-fail result.
 * MultiMatchCompound lazily lists every binding the sub-matcher can produce from the bindings it
 * is given. GenerateMatchinePattern writes the same pattern as text. The only state is the
 * sub-matcher, which the constructor stores once.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        public class SqlDynamicSqlVarRefMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
                                                {
            /// <summary>
            /// Sub-matcher for VariableName; all three methods call it, and nothing else here
            /// inspects the property.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher VariableNamePropMatcher;
            
            public SqlDynamicSqlVarRefMatcher(
                    Zenletia.Common.Tools.Matching.IMatcher VariableNamePropMatcher) {
                this.VariableNamePropMatcher = VariableNamePropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                    Zenletia.Common.AST.ICompound compound) {
                // Any other compound type fails at once with the shared Fail result, and the
                // sub-matcher is never called. A null compound also fails here, because the type
                // test is false for null.
                if (compound is SqlDynamicSqlVarRef) {
                    var theCompound = (SqlDynamicSqlVarRef)compound;
                    var bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // test VariableName prop matching
                    var variableNameMatchResult = VariableNamePropMatcher.MatchCompound(theCompound.VariableName);
                    // A failing property result goes back to the caller unchanged instead of Fail,
                    // so the caller sees the sub-matcher's own outcome.
                    if (!variableNameMatchResult.Success) {
                        return variableNameMatchResult;
                    }
                    bs = bs.Combine(variableNameMatchResult);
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
                // A node of another type yields an empty sequence here, whereas Match returns
                // Fail.
                if (compound is SqlDynamicSqlVarRef){
                    SqlDynamicSqlVarRef theCompound = (SqlDynamicSqlVarRef)compound;
                    // test VariableName prop matching
                    foreach(var VariableNameMatchResult in VariableNamePropMatcher.MultiMatchCompound(theCompound.VariableName, theCurrBs, ctxt)) {
                        {
                            theCurrBs = VariableNameMatchResult;
                            yield return theCurrBs;
                        }
                    }
                }
            }
            
            
            /// <summary>
            /// Example: if the sub-matcher writes P, the builder receives (SqlDynamicSqlVarRef _:
            /// ((@`_.VariableName` :P))). The three parentheses closed after P balance the three
            /// opened before the property.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlDynamicSqlVarRef _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VariableName` :");
                VariableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
