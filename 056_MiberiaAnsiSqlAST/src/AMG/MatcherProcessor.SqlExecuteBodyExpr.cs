/*
 * Matches SqlExecuteBodyExpr nodes on two properties, checked in order. Expr goes to a single-node
 * matcher, then the ExecuteOptions list goes to a sequence matcher starting at position 0. Match
 * needs both to succeed and returns the first failure it meets. MultiMatchCompound nests the
 * enumerations so that each Expr binding starts its own ExecuteOptions search.
 * GenerateMatchinePattern joins the two property clauses with an ampersand. Both sub-matchers come
 * from the constructor.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        public class SqlExecuteBodyExprMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
                                                {
            /// <summary>
            /// Matcher for the single Expr node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;
            /// <summary>
            /// Sequence matcher over the ExecuteOptions list of SqlExecuteBodyOption items.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher;
            
            public SqlExecuteBodyExprMatcher(
                    Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher,
                    Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher) {
                this.ExprPropMatcher = ExprPropMatcher;
                this.ExecuteOptionsPropMatcher = ExecuteOptionsPropMatcher;
            }
            
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(
                    Zenletia.Common.AST.ICompound compound) {
                if (compound is SqlExecuteBodyExpr) {
                    var theCompound = (SqlExecuteBodyExpr)compound;
                    var bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // test Expr prop matching
                    var exprMatchResult = ExprPropMatcher.MatchCompound(theCompound.Expr);
                    // When Expr fails, ExecuteOptions is not examined and Expr's result is
                    // returned.
                    if (!exprMatchResult.Success) {
                        return exprMatchResult;
                    }
                    bs = bs.Combine(exprMatchResult);
                    // test ExecuteOptions prop matching
                    var executeOptionsMatchResult = ExecuteOptionsPropMatcher.Match(0, theCompound.ExecuteOptions);
                    // ExecuteOptions is matched as a sequence from position 0. A failure here
                    // returns that result, and the Expr match already combined into bs is
                    // discarded.
                    if (!executeOptionsMatchResult.Success) {
                        return executeOptionsMatchResult;
                    }
                    // At this point bs holds the starting true result combined with Expr and then
                    // ExecuteOptions.
                    bs = bs.Combine(executeOptionsMatchResult);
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
                // A wrong node type gives an empty enumeration.
                if (compound is SqlExecuteBodyExpr){
                    SqlExecuteBodyExpr theCompound = (SqlExecuteBodyExpr)compound;
                    // test Expr prop matching
                    foreach(var ExprMatchResult in ExprPropMatcher.MultiMatchCompound(theCompound.Expr, theCurrBs, ctxt)) {
                        {
                            // Each Expr binding seeds a fresh ExecuteOptions enumeration. For
                            // example, three Expr bindings with one options match each give three
                            // yields in Expr order.
                            theCurrBs = ExprMatchResult;
                            // test ExecuteOptions prop matching
                            foreach(var ExecuteOptionsMatchResult in ExecuteOptionsPropMatcher.MultiMatch(0, theCompound.ExecuteOptions, theCurrBs, ctxt)) {
                                {
                                    // A yielded value has satisfied both properties; an Expr
                                    // binding with no options match contributes nothing.
                                    theCurrBs = ExecuteOptionsMatchResult;
                                    yield return theCurrBs;
                                }
                            }
                        }
                    }
                }
            }
            
            
            /// <summary>
            /// Example: sub-patterns A and B produce (SqlExecuteBodyExpr _: ((@`_.Expr`
            /// :A)&amp;(@`_.ExecuteOptions` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlExecuteBodyExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExecuteOptions` :");
                ExecuteOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
