/*
 * Matches TSqlStat nodes on a required Stat node and an optional Semicolon atom, whose presence
 * must agree with the pattern. Match tests Stat, then the Semicolon presence rule, merging results
 * and returning the first failure. MultiMatchCompound yields, for each Stat result, the Semicolon
 * results that follow from it, and GenerateMatchinePattern writes the pattern as text.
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
        public class TSqlStatMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            private Zenletia.Common.Tools.Matching.IMatcher StatPropMatcher;

            /// <summary>
            /// Specified says whether the pattern expects a semicolon; Matcher checks the semicolon
            /// atom when both sides have one.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher SemicolonPropMatcher;

            public TSqlStatMatcher(
                    Zenletia.Common.Tools.Matching.IMatcher StatPropMatcher, 
                    Zenletia.Common.Tools.Matching.OptionMatcher SemicolonPropMatcher) {
                this.StatPropMatcher = StatPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }

            /// <summary>
            /// Nodes other than TSqlStat fail. Stat is matched first, so a Stat failure is returned
            /// before the semicolon is looked at.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                if (compound is TSqlStat) {
                    TSqlStat at = ((TSqlStat)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult e = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult as_ = StatPropMatcher.MatchCompound(at.Stat);
                    if (!(as_.Success)){
                        return as_;
                    }
                    e = e.Combine(as_);
                    // If both sides have a semicolon, the inner matcher judges the atom, and if
                    // both lack one, the match succeeds. Otherwise it fails, as when a statement
                    // without a semicolon meets a pattern that requires one.
                    if (at.Semicolon.HasValue && SemicolonPropMatcher.Specified) {
                        as_ = SemicolonPropMatcher.Matcher.MatchAtom(at.Semicolon.Value);
                    }
                    else if (at.Semicolon.HasValue==false && SemicolonPropMatcher.Specified==false) {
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
            /// Stat results are enumerated first, and each gives a new cBs from which the semicolon
            /// stage starts.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult cBs = currBs;
                if (compound is TSqlStat) {
                    TSqlStat at = ((TSqlStat)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult bs in StatPropMatcher.MultiMatchCompound(at.Stat, cBs, ctxt)) {
                        cBs = bs;
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> seqRes;
                        if (at.Semicolon.HasValue && SemicolonPropMatcher.Specified) {
                            seqRes = SemicolonPropMatcher.Matcher.MultiMatchAtom(at.Semicolon.Value, cBs, ctxt);
                        }
                        else if (at.Semicolon.HasValue==false && SemicolonPropMatcher.Specified==false) {
                            seqRes = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(cBs);
                        }
                        else {
                            // The presence check does not depend on the Stat binding. On a
                            // mismatch it fires on the first Stat result, before anything is
                            // yielded, and leaving the loop ends the sequence empty.
                            break;
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bs_1 in seqRes) {
                            cBs = bs_1;
                            yield return cBs;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-pattern texts S and C this writes "(TSqlStat _: ((@`_.Stat`
            /// :S)&amp;(@`_.Semicolon` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stat` :");
                this.StatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
