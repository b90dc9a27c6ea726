/*
 * Matches SqlDynamicSqlVarRefFactor nodes on two properties, in a fixed order. VarRef goes to a
 * single-node matcher first, then the Options sequence goes to a sequence matcher. Both must
 * succeed. Match stops at the first failing property. MultiMatchCompound nests the two
 * enumerations so that each VarRef binding seeds its own Options search. GenerateMatchinePattern
 * joins the two property patterns with an ampersand. Both sub-matchers are given to the
 * constructor and never replaced.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        public class SqlDynamicSqlVarRefFactorMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
                                                {
            /// <summary>
            /// Matcher for the single VarRef node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher VarRefPropMatcher;
            /// <summary>
            /// Sequence matcher over the Options list of ISqlTableFactorOption items.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
            
            public SqlDynamicSqlVarRefFactorMatcher(
                    Zenletia.Common.Tools.Matching.IMatcher VarRefPropMatcher,
                    Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) {
                this.VarRefPropMatcher = VarRefPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                    Zenletia.Common.AST.ICompound compound) {
                if (compound is SqlDynamicSqlVarRefFactor) {
                    var theCompound = (SqlDynamicSqlVarRefFactor)compound;
                    var bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // test VarRef prop matching
                    var varRefMatchResult = VarRefPropMatcher.MatchCompound(theCompound.VarRef);
                    // When VarRef fails, Options is never examined and VarRef's failing result is
                    // returned.
                    if (!varRefMatchResult.Success) {
                        return varRefMatchResult;
                    }
                    bs = bs.Combine(varRefMatchResult);
                    // test Options prop matching
                    var optionsMatchResult = OptionsPropMatcher.Match(0, theCompound.Options);
                    // Options is matched as a sequence from position 0. A failure here is returned
                    // directly, and the VarRef result already combined into bs is discarded.
                    if (!optionsMatchResult.Success) {
                        return optionsMatchResult;
                    }
                    // bs now holds the true starting result combined with both property results,
                    // in VarRef-then-Options order.
                    bs = bs.Combine(optionsMatchResult);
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
                // A wrong node type yields nothing.
                if (compound is SqlDynamicSqlVarRefFactor){
                    SqlDynamicSqlVarRefFactor theCompound = (SqlDynamicSqlVarRefFactor)compound;
                    // test VarRef prop matching
                    foreach(var VarRefMatchResult in VarRefPropMatcher.MultiMatchCompound(theCompound.VarRef, theCurrBs, ctxt)) {
                        {
                            // Each VarRef binding becomes the starting bindings for a fresh
                            // Options enumeration, so results come out in VarRef order. For
                            // example, two VarRef results that each allow three Options results
                            // give six yields.
                            theCurrBs = VarRefMatchResult;
                            // test Options prop matching
                            foreach(var OptionsMatchResult in OptionsPropMatcher.MultiMatch(0, theCompound.Options, theCurrBs, ctxt)) {
                                {
                                    // Each yielded value has passed through both properties, so a
                                    // VarRef binding with no Options match contributes nothing.
                                    theCurrBs = OptionsMatchResult;
                                    yield return theCurrBs;
                                }
                            }
                        }
                    }
                }
            }
            
            
            /// <summary>
            /// Example: with sub-patterns A and B the output is (SqlDynamicSqlVarRefFactor _:
            /// ((@`_.VarRef` :A)&amp;(@`_.Options` :B))). The ampersand joins the two property
            /// clauses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlDynamicSqlVarRefFactor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VarRef` :");
                VarRefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
