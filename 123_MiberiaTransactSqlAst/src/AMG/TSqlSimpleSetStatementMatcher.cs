/*
 * Matches TSqlSimpleSetStatement nodes on two required node properties, Value and Argument, each
 * handed to its own matcher. Match checks Value then Argument and combines their results,
 * returning early on the first failure. MultiMatchCompound yields the cross product of results,
 * with each Value result seeding the Argument match, and GenerateMatchinePattern renders the
 * pattern text.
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
        public class TSqlSimpleSetStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

            private Zenletia.Common.Tools.Matching.IMatcher ArgumentPropMatcher;

            public TSqlSimpleSetStatementMatcher(
                    Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher, 
                    Zenletia.Common.Tools.Matching.IMatcher ArgumentPropMatcher) {
                this.ValuePropMatcher = ValuePropMatcher;
                this.ArgumentPropMatcher = ArgumentPropMatcher;
            }

            /// <summary>
            /// Anything other than a TSqlSimpleSetStatement fails. A failing result from either
            /// sub-matcher is returned unchanged rather than replaced by MatchResult.Fail, and
            /// Argument is tried only after Value succeeds.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                if (compound is TSqlSimpleSetStatement) {
                    TSqlSimpleSetStatement at = ((TSqlSimpleSetStatement)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult e = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult as_ = ValuePropMatcher.MatchCompound(at.Value);
                    if (!(as_.Success)){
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
            /// Argument is matched once per Value result, starting from that result, so bindings
            /// made on Value are in place when Argument is matched. If Value yields no result,
            /// Argument is never matched and nothing comes out.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult cBs = currBs;
                if (compound is TSqlSimpleSetStatement) {
                    TSqlSimpleSetStatement at = ((TSqlSimpleSetStatement)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult bs in ValuePropMatcher.MultiMatchCompound(at.Value, cBs, ctxt)) {
                        cBs = bs;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bs_1 in ArgumentPropMatcher.MultiMatchCompound(at.Argument, cBs, ctxt)) {
                            cBs = bs_1;
                            yield return cBs;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-pattern texts V and A this writes "(TSqlSimpleSetStatement _: ((@`_.Value`
            /// :V)&amp;(@`_.Argument` :A)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlSimpleSetStatement _");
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
