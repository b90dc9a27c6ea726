/*
 * Matches TSqlSignedNumericELiteral nodes on an optional Sign and a required Literal. The node and
 * the pattern must agree on whether a sign is present, and the inner matcher is used only when
 * both have one. The Literal is read through the node's SqlLiteralExpr view and matched as an
 * atom. Match merges both results into one, MultiMatchCompound enumerates every Sign result
 * followed by every Literal result from it, and GenerateMatchinePattern writes the pattern text.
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
        public class TSqlSignedNumericELiteralMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Specified says whether the pattern expects a sign at all; Matcher is used only when
            /// both sides have one.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher SignPropMatcher;

            private Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;

            public TSqlSignedNumericELiteralMatcher(
                    Zenletia.Common.Tools.Matching.OptionMatcher SignPropMatcher, 
                    Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher) {
                this.SignPropMatcher = SignPropMatcher;
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            /// <summary>
            /// Other node types fail at once. The first failing property result is returned as is,
            /// so after a Sign mismatch the Literal is never looked at.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                if (compound is TSqlSignedNumericELiteral) {
                    TSqlSignedNumericELiteral at = ((TSqlSignedNumericELiteral)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult e = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult as_;
                    if (at.Sign.HasValue && SignPropMatcher.Specified) {
                        // Sign is a node matched with MatchCompound, while the Literal below is
                        // matched with MatchAtom.
                        as_ = SignPropMatcher.Matcher.MatchCompound(at.Sign.Value);
                    }
                    else if (at.Sign.HasValue==false && SignPropMatcher.Specified==false) {
                        as_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        as_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!(as_.Success)){
                        return as_;
                    }
                    e = e.Combine(as_);
                    // Literal is reached through a cast to SqlLiteralExpr, so it is the literal
                    // held by that base view of the node.
                    as_ = LiteralPropMatcher.MatchAtom(((Miberia.AnsiSql.AST.SqlLiteralExpr)at).Literal);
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
            /// Sign presence is decided once, before any loop, and a mismatch leaves the sequence
            /// empty. Otherwise each Sign result seeds one Literal match, or currBs does when
            /// neither side has a sign, and every Literal result is yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult cBs = currBs;
                if (compound is TSqlSignedNumericELiteral) {
                    TSqlSignedNumericELiteral at = ((TSqlSignedNumericELiteral)(compound));
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> seqRes;
                    if (at.Sign.HasValue && SignPropMatcher.Specified) {
                        seqRes = SignPropMatcher.Matcher.MultiMatchCompound(at.Sign.Value, cBs, ctxt);
                    }
                    else if (at.Sign.HasValue==false && SignPropMatcher.Specified==false) {
                        seqRes = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(cBs);
                    }
                    else {
                        yield break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult bs in seqRes) {
                        cBs = bs;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bs_1 in LiteralPropMatcher.MultiMatchAtom(((Miberia.AnsiSql.AST.SqlLiteralExpr)at).Literal, cBs, ctxt)) {
                            cBs = bs_1;
                            yield return cBs;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-pattern texts S and L this writes "(TSqlSignedNumericELiteral _: ((@`_.Sign`
            /// :S)&amp;(@`_.Literal` :L)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlSignedNumericELiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Sign` :");
                this.SignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
