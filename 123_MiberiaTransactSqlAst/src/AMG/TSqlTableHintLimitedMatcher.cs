/*
 * Matches TSqlTableHintLimited nodes on an optional Comma atom, whose presence must agree with the
 * pattern's OptionMatcher, followed by a required Hint node. Match checks Comma first and Hint
 * second, merging both results and returning the first failure. MultiMatchCompound feeds each
 * Comma result into the Hint match, or the incoming result when neither side has a comma.
 * GenerateMatchinePattern writes the pattern text.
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
        public class TSqlTableHintLimitedMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// When Specified is false, the pattern requires that the node has no comma.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;

            private Zenletia.Common.Tools.Matching.IMatcher HintPropMatcher;

            public TSqlTableHintLimitedMatcher(
                    Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher, 
                    Zenletia.Common.Tools.Matching.IMatcher HintPropMatcher) {
                this.CommaPropMatcher = CommaPropMatcher;
                this.HintPropMatcher = HintPropMatcher;
            }

            /// <summary>
            /// Other node types fail at once. Hint is matched only after the Comma check passes,
            /// and any failing result is returned unchanged.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                if (compound is TSqlTableHintLimited) {
                    TSqlTableHintLimited at = ((TSqlTableHintLimited)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult e = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult as_;
                    // The comma is matched as an atom only when both sides have it, and both
                    // absent is a plain success. Any other combination fails, and the Hint is then
                    // never tested.
                    if (at.Comma.HasValue && CommaPropMatcher.Specified) {
                        as_ = CommaPropMatcher.Matcher.MatchAtom(at.Comma.Value);
                    }
                    else if (at.Comma.HasValue==false && CommaPropMatcher.Specified==false) {
                        as_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        as_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!(as_.Success)){
                        return as_;
                    }
                    e = e.Combine(as_);
                    as_ = HintPropMatcher.MatchCompound(at.Hint);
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
            /// Comma presence is settled before any loop, and a mismatch ends the sequence empty
            /// via yield break. Each Comma result then seeds the Hint match, and every Hint result
            /// is yielded. For example, if both sides lack a comma and Hint gives 2 results from
            /// currBs, 2 results are yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult cBs = currBs;
                if (compound is TSqlTableHintLimited) {
                    TSqlTableHintLimited at = ((TSqlTableHintLimited)(compound));
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> seqRes;
                    if (at.Comma.HasValue && CommaPropMatcher.Specified) {
                        seqRes = CommaPropMatcher.Matcher.MultiMatchAtom(at.Comma.Value, cBs, ctxt);
                    }
                    else if (at.Comma.HasValue==false && CommaPropMatcher.Specified==false) {
                        seqRes = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(cBs);
                    }
                    else {
                        yield break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult bs in seqRes) {
                        cBs = bs;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bs_1 in HintPropMatcher.MultiMatchCompound(at.Hint, cBs, ctxt)) {
                            cBs = bs_1;
                            yield return cBs;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-pattern texts C and H this writes "(TSqlTableHintLimited _: ((@`_.Comma`
            /// :C)&amp;(@`_.Hint` :H)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlTableHintLimited _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                this.CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Hint` :");
                this.HintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
