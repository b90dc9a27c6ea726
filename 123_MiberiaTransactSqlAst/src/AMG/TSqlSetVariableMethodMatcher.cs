/*
 * Matches TSqlSetVariableMethod nodes by passing their single Value node to one sub-matcher. Match
 * returns that sub-matcher's result merged into a fresh success. MultiMatchCompound re-yields each
 * result the sub-matcher produces from the current binding, and GenerateMatchinePattern writes the
 * pattern as text.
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
        public class TSqlSetVariableMethodMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

            public TSqlSetVariableMethodMatcher(Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher) {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Only TSqlSetVariableMethod nodes can succeed; any other node gives MatchResult.Fail.
            /// A failing Value result is returned unchanged, and a successful one is combined into
            /// an initial success result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                if (compound is TSqlSetVariableMethod) {
                    TSqlSetVariableMethod at = ((TSqlSetVariableMethod)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult e = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult as_ = ValuePropMatcher.MatchCompound(at.Value);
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
            /// Each result from matching Value against currBs is yielded as it comes, so there are
            /// exactly as many results as the sub-matcher produces. A node of another type yields
            /// none.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult cBs = currBs;
                if (compound is TSqlSetVariableMethod) {
                    TSqlSetVariableMethod at = ((TSqlSetVariableMethod)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult bs in ValuePropMatcher.MultiMatchCompound(at.Value, cBs, ctxt)) {
                        cBs = bs;
                        yield return cBs;
                    }
                }
            }

            /// <summary>
            /// For sub-pattern text P this writes "(TSqlSetVariableMethod _: ((@`_.Value` :P)))".
            /// With a single property there is no &amp; separator.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlSetVariableMethod _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
