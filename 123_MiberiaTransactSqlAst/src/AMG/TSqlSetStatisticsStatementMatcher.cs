/*
 * Matches TSqlSetStatisticsStatement nodes against a pattern built from two sub-matchers: a
 * sequence matcher for the Value list of names and a node matcher for Argument. Match gives one
 * result. It checks Value before Argument and stops at the first failure. MultiMatchCompound
 * lazily lists every way both parts can match, passing the running binding result from Value into
 * Argument. GenerateMatchinePattern writes the same pattern back out as text.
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
        public class TSqlSetStatisticsStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Applied to the whole Value list as a sequence, starting at index 0, rather than to a
            /// single node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ValuePropMatcher;

            private Zenletia.Common.Tools.Matching.IMatcher ArgumentPropMatcher;

            public TSqlSetStatisticsStatementMatcher(
                    Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ValuePropMatcher, 
                    Zenletia.Common.Tools.Matching.IMatcher ArgumentPropMatcher) {
                this.ValuePropMatcher = ValuePropMatcher;
                this.ArgumentPropMatcher = ArgumentPropMatcher;
            }

            /// <summary>
            /// Any node that is not a TSqlSetStatisticsStatement fails at once. Otherwise the
            /// result starts as a plain success and each property result is merged into it with
            /// Combine, so a success carries what both sub-matchers produced.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                if (compound is TSqlSetStatisticsStatement) {
                    TSqlSetStatisticsStatement at = ((TSqlSetStatisticsStatement)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult e = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult as_ = ValuePropMatcher.Match(0, at.Value);
                    if (!(as_.Success)){
                        // The sub-matcher's own failing result is returned as is, not
                        // MatchResult.Fail, and Argument is never tried.
                        return as_;
                    }
                    e = e.Combine(as_);
                    as_ = ArgumentPropMatcher.MatchCompound(at.Argument);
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
            /// The nested loops form a cross product. For each result of matching Value from
            /// currBs, Argument is matched starting from that result, and each Argument result is
            /// yielded. If Value yields 2 results and Argument yields 1 for each, 2 results come
            /// out. A wrong node type or any stage with no results yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult cBs = currBs;
                if (compound is TSqlSetStatisticsStatement) {
                    TSqlSetStatisticsStatement at = ((TSqlSetStatisticsStatement)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult bs in ValuePropMatcher.MultiMatch(0, at.Value, cBs, ctxt)) {
                        cBs = bs;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bs_1 in ArgumentPropMatcher.MultiMatchCompound(at.Argument, cBs, ctxt)) {
                            cBs = bs_1;
                            yield return cBs;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-pattern texts P and Q this writes "(TSqlSetStatisticsStatement _:
            /// ((@`_.Value` :P)&amp;(@`_.Argument` :Q)))", with the two property tests joined by
            /// &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlSetStatisticsStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Argument` :");
                this.ArgumentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
