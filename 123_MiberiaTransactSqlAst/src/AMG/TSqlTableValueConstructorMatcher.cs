/*
 * Matches TSqlTableValueConstructor nodes by handing their ExpressionList to one sequence matcher,
 * started at index 0. Match returns that result merged into a fresh success. MultiMatchCompound
 * yields each sequence-match result in turn, and GenerateMatchinePattern writes the pattern as
 * text.
 */
namespace Miberia.Transact.Sql.Ast.AMG;

using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 1572

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        public class TSqlTableValueConstructorMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Matches the whole ExpressionList as a sequence of SqlParenthesizedExpr items, not a
            /// single element.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlParenthesizedExpr> ExpressionListPropMatcher;

            public TSqlTableValueConstructorMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlParenthesizedExpr> ExpressionListPropMatcher) {
                this.ExpressionListPropMatcher = ExpressionListPropMatcher;
            }

            /// <summary>
            /// A wrong node type fails with MatchResult.Fail, and a failing sequence result is
            /// passed back unchanged.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                if (compound is TSqlTableValueConstructor) {
                    TSqlTableValueConstructor at = ((TSqlTableValueConstructor)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult e = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult as_ = ExpressionListPropMatcher.Match(0, at.ExpressionList);
                    if (!(as_.Success)){
                        return as_;
                    }
                    e = e.Combine(as_);
                    return e;
                }
                else {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            /// <summary>
            /// One result is yielded for each way the sequence matcher fits the list from currBs.
            /// None are yielded when the node type differs or the list does not fit.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult cBs = currBs;
                if (compound is TSqlTableValueConstructor) {
                    TSqlTableValueConstructor at = ((TSqlTableValueConstructor)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult bs in ExpressionListPropMatcher.MultiMatch(0, at.ExpressionList, cBs, ctxt)) {
                        cBs = bs;
                        yield return cBs;
                    }
                }
            }

            /// <summary>
            /// For sequence pattern text E this writes "(TSqlTableValueConstructor _:
            /// ((@`_.ExpressionList` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlTableValueConstructor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExpressionList` :");
                this.ExpressionListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
