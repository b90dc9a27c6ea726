/*
 * Matches TSqlSetUserStatement nodes whose three properties, UserName, With and Noreset, are each
 * optional on the node and guarded by an OptionMatcher in the pattern. For each property the node
 * and the pattern must agree on presence. If both have it, the inner matcher decides; if both lack
 * it, that counts as a match; any disagreement fails. Match checks the properties in that order
 * and returns one merged result. MultiMatchCompound enumerates all combined results, feeding each
 * result of one property into the next, and GenerateMatchinePattern renders the pattern as text.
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
        public class TSqlSetUserStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Specified tells whether the pattern expects a user name; when it does, Matcher is
            /// the matcher the value is handed to.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher UserNamePropMatcher;

            private Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher;

            private Zenletia.Common.Tools.Matching.OptionMatcher NoresetPropMatcher;

            public TSqlSetUserStatementMatcher(
                    Zenletia.Common.Tools.Matching.OptionMatcher UserNamePropMatcher, 
                    Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher, 
                    Zenletia.Common.Tools.Matching.OptionMatcher NoresetPropMatcher) {
                this.UserNamePropMatcher = UserNamePropMatcher;
                this.WithPropMatcher = WithPropMatcher;
                this.NoresetPropMatcher = NoresetPropMatcher;
            }

            /// <summary>
            /// A node of any other type fails. Properties are checked in the order UserName, With,
            /// Noreset, and the first failing property result is returned directly, so later
            /// properties are not examined.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                if (compound is TSqlSetUserStatement) {
                    TSqlSetUserStatement at = ((TSqlSetUserStatement)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult e = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult as_;
                    // UserName is a node and goes through MatchCompound, while With and Noreset
                    // below are matched with MatchAtom.
                    if (at.UserName.HasValue && UserNamePropMatcher.Specified) {
                        as_ = UserNamePropMatcher.Matcher.MatchCompound(at.UserName.Value);
                    }
                    else if (at.UserName.HasValue==false && UserNamePropMatcher.Specified==false) {
                        as_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        as_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!(as_.Success)){
                        return as_;
                    }
                    e = e.Combine(as_);
                    if (at.With.HasValue && WithPropMatcher.Specified) {
                        as_ = WithPropMatcher.Matcher.MatchAtom(at.With.Value);
                    }
                    else if (at.With.HasValue==false && WithPropMatcher.Specified==false) {
                        as_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        as_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!(as_.Success)){
                        return as_;
                    }
                    e = e.Combine(as_);
                    if (at.Noreset.HasValue && NoresetPropMatcher.Specified) {
                        as_ = NoresetPropMatcher.Matcher.MatchAtom(at.Noreset.Value);
                    }
                    else if (at.Noreset.HasValue==false && NoresetPropMatcher.Specified==false) {
                        as_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        as_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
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
            /// There are three nested stages, one per property, and each starts from the latest
            /// binding result cBs. A presence mismatch on any property ends the sequence with no
            /// results. Presence does not depend on earlier bindings, so the mismatch is hit before
            /// anything is yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult cBs = currBs;
                if (compound is TSqlSetUserStatement) {
                    TSqlSetUserStatement at = ((TSqlSetUserStatement)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> seqRes;
                    if (at.UserName.HasValue && UserNamePropMatcher.Specified) {
                        seqRes = UserNamePropMatcher.Matcher.MultiMatchCompound(at.UserName.Value, cBs, ctxt);
                    }
                    else if (at.UserName.HasValue==false && UserNamePropMatcher.Specified==false) {
                        // With no user name on either side, the incoming result is the only
                        // candidate, so the next stage starts from currBs unchanged.
                        seqRes = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(cBs);
                    }
                    else {
                        // A presence mismatch on UserName leaves the sequence empty.
                        yield break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult bs in seqRes) {
                        cBs = bs;
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> seqRes_1;
                        if (at.With.HasValue && WithPropMatcher.Specified) {
                            seqRes_1 = WithPropMatcher.Matcher.MultiMatchAtom(at.With.Value, cBs, ctxt);
                        }
                        else if (at.With.HasValue==false && WithPropMatcher.Specified==false) {
                            seqRes_1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(cBs);
                        }
                        else {
                            // Leaving the outer loop here ends the method, since nothing follows
                            // it, so this has the same effect as the yield break used for the
                            // other properties. The check gives the same answer on every pass, so
                            // it fires on the first one.
                            break;
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bs_1 in seqRes_1) {
                            cBs = bs_1;
                            IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> seqRes_2;
                            if (at.Noreset.HasValue && NoresetPropMatcher.Specified) {
                                seqRes_2 = NoresetPropMatcher.Matcher.MultiMatchAtom(at.Noreset.Value, cBs, ctxt);
                            }
                            else if (at.Noreset.HasValue==false && NoresetPropMatcher.Specified==false) {
                                seqRes_2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(cBs);
                            }
                            else {
                                // A Noreset presence mismatch stops the whole enumeration, not
                                // just this branch.
                                yield break;
                            }
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult bs_2 in seqRes_2) {
                                cBs = bs_2;
                                yield return cBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For option texts U, W and N this writes "(TSqlSetUserStatement _: ((@`_.UserName`
            /// :U)&amp;(@`_.With` :W)&amp;(@`_.Noreset` :N)))". Each OptionMatcher appends its own
            /// text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlSetUserStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UserName` :");
                this.UserNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.With` :");
                this.WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Noreset` :");
                this.NoresetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
