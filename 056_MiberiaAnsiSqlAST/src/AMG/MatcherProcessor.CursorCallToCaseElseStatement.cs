/*
 * Matches SQL syntax-tree nodes (cursor calls, the parts of a FOR statement and CASE ELSE
 * statements) against patterns built from one sub-matcher per property. Each nested matcher first
 * tests the node's runtime type and then visits the node's properties in a fixed order. Match
 * gives a single result: it folds each success in with Combine and returns the first failing
 * result. MultiMatchCompound passes the current binding state through one nested loop per property
 * and yields every state the sub-matchers accept together. GenerateMatchinePattern writes the
 * properties as text in the same order that matching uses.
 */
namespace Miberia.AnsiSql.AST.AMG;

using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public abstract partial class MatcherProcessor: Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
    public partial class SqlCursorCallMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {

        /// <summary>
        /// Checks the type first, then Name, then Properties. Any compound that is not a
        /// SqlCursorCall gets MatchResult.Fail; this includes null, because the is test is false
        /// for null.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlCursorCall) {
                // The cast cannot fail after the is test, so _ is non-null even though its type is
                // declared nullable.
                SqlCursorCall? _ = (SqlCursorCall?) compound;
                // r starts as a plain success so that Combine can fold in each property's result
                // one at a time.
                IMatchResult r = new MatchResult(success: true);
                var r1 = NamePropMatcher.MatchCompound(_.Name);
                // The failing sub-matcher's own result is returned instead of MatchResult.Fail, so
                // whatever it reported reaches the caller. Properties is not checked once Name
                // fails.
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                var r2 = PropertiesPropMatcher.MatchCompound(_.Properties);
                if (!r2.Success) {
                    return r2;
                }
                r = r.Combine(r2);
                return r;
            } else {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Enumerates every joint match of Name and Properties. For each state the Name matcher
        /// yields, Properties is matched starting from that state, and each state it produces is
        /// yielded. For example, 2 Name states that each allow 3 Properties states give up to 6
        /// yielded states. A compound of another type yields an empty sequence, not a failure
        /// result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            // cbs always holds the latest state. Each inner call receives the value cbs has at the
            // moment the call is made, so an inner loop starts from the state its outer loop just
            // produced.
            IMatchResult cbs = currBs;
            if (compound is SqlCursorCall) {
                SqlCursorCall? _ = (SqlCursorCall?) compound;
                foreach (var r1 in NamePropMatcher.MultiMatchCompound(_.Name, cbs, ctxt)) {
                    cbs = r1;
                    foreach (var r2 in PropertiesPropMatcher.MultiMatchCompound(_.Properties, cbs, ctxt)) {
                        cbs = r2;
                        yield return cbs;
                    }
                }
            }
        }

        /// <summary>
        /// Worked example: if the Name matcher writes N and the Properties matcher writes P, the
        /// builder receives "(SqlCursorCall _: ((@`_.Name` :N)&amp;(@`_.Properties` :P)))". Each
        /// property clause is wrapped in parentheses and joined with &amp;, in the order Match
        /// checks them.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlCursorCall _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Properties` :");
            PropertiesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }
    /// <summary>
    /// Matches a FOR loop body by its statement sequence, an optional End_ atom and an optional
    /// EndLabelName compound, checked in that order.
    /// </summary>
    public class SqlForDoLoopBodyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
        /// <summary>
        /// Sequence matcher for Statements. Both Match and MultiMatch start it at index 0, so the
        /// pattern is applied from the first statement onward.
        /// </summary>
        ISeqMatcher<ISqlStatement> StatementsPropMatcher;
        /// <summary>
        /// Specified tells whether the pattern expects End_ to be present. Matcher is only read
        /// when the value is also present.
        /// </summary>
        OptionMatcher End_PropMatcher;
        /// <summary>
        /// Same presence rule as End_, but the inner matcher is applied to a compound rather than
        /// an atom.
        /// </summary>
        OptionMatcher EndLabelNamePropMatcher;

        public SqlForDoLoopBodyMatcher(ISeqMatcher<ISqlStatement> StatementsPropMatcher, OptionMatcher End_PropMatcher, OptionMatcher EndLabelNamePropMatcher) {
            this.StatementsPropMatcher = StatementsPropMatcher;
            this.End_PropMatcher = End_PropMatcher;
            this.EndLabelNamePropMatcher = EndLabelNamePropMatcher;
        }

        /// <summary>
        /// Returns the first failing property result. Otherwise it returns the combined successes
        /// of Statements, End_ and EndLabelName.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlForDoLoopBody) {
                SqlForDoLoopBody? _ = (SqlForDoLoopBody?) compound;
                IMatchResult r = new MatchResult(success: true);
                var r1 = StatementsPropMatcher.Match(0, _.Statements);
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                // Optional-property rule: a present value with a specified matcher is passed to
                // the inner matcher, and an absent value with an unspecified matcher is a plain
                // success. Any mixed case fails. Example: End_ absent while End_PropMatcher is
                // specified gives MatchResult.Fail.
                if (_.End_.HasValue && End_PropMatcher.Specified) {
                    r1 = End_PropMatcher.Matcher.MatchAtom(_.End_.Value);
                } else if (!_.End_.HasValue && !End_PropMatcher.Specified) {
                    r1 = new MatchResult(success: true);
                } else {
                    r1 = MatchResult.Fail;
                }
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                // The same four-way presence rule, applied to EndLabelName as a compound.
                if (_.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified) {
                    r1 = EndLabelNamePropMatcher.Matcher.MatchCompound(_.EndLabelName.Value);
                } else if (!_.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified) {
                    r1 = new MatchResult(success: true);
                } else {
                    r1 = MatchResult.Fail;
                }
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                return r;
            } else {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Nested enumeration over Statements, then End_, then EndLabelName. When an optional
        /// property is both absent and unspecified, that level gets a one-element sequence of the
        /// current state, so it passes the state on unchanged.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult cbs = currBs;
            if (compound is SqlForDoLoopBody) {
                SqlForDoLoopBody? _ = (SqlForDoLoopBody?) compound;
                foreach (var r1 in StatementsPropMatcher.MultiMatch(0, _.Statements, cbs, ctxt)) {
                    cbs = r1;
                    IEnumerable<IMatchResult> r2;
                    if (_.End_.HasValue && End_PropMatcher.Specified) {
                        r2 = End_PropMatcher.Matcher.MultiMatchAtom(_.End_.Value, cbs, ctxt);
                    } else if (!_.End_.HasValue && !End_PropMatcher.Specified) {
                        r2 = MatchResult.SingleElementSequence(cbs);
                    } else {
                        // The presence check depends only on the node and the matcher, not on the
                        // state, so a mismatch here would fail for every statement result. Nothing
                        // follows the outer loop, so this break ends the whole enumeration with no
                        // results.
                        break;
                    }
                    foreach (var r3 in r2) {
                        IEnumerable<IMatchResult> r4;
                        cbs = r3;
                        if (_.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified) {
                            r4 = EndLabelNamePropMatcher.Matcher.MultiMatchCompound(_.EndLabelName.Value, cbs, ctxt);
                        } else if (!_.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified) {
                            r4 = MatchResult.SingleElementSequence(cbs);
                        } else {
                            // A mismatch on EndLabelName is likewise the same for every earlier
                            // state, so stopping the whole enumeration loses no results.
                            yield break;
                        }
                        foreach (var r5 in r4) {
                            cbs = r5;
                            yield return cbs;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example output: "(SqlForDoLoopBody _: ((@`_.Statements` :S)&amp;(@`_.End_`
        /// :E)&amp;(@`_.EndLabelName` :L)))", where S, E and L are the sub-matchers' own text. Each
        /// OptionMatcher is asked for its text whether or not it is specified.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlForDoLoopBody _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Statements` :");
            StatementsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.End_` :");
            End_PropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.EndLabelName` :");
            EndLabelNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }
    /// <summary>
    /// Matches a FOR query body by an optional Query atom, an optional CursorCall compound, an
    /// optional Lpar atom, the required CursorSpecification compound and an optional Rpar atom, in
    /// that order.
    /// </summary>
    public class SqlForQueryBodyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
        OptionMatcher QueryPropMatcher;
        OptionMatcher CursorCallPropMatcher;
        OptionMatcher LparPropMatcher;
        /// <summary>
        /// The only required property here. It is a plain IMatcher, so no presence check comes
        /// before it.
        /// </summary>
        IMatcher CursorSpecificationPropMatcher;
        OptionMatcher RparPropMatcher;

        public SqlForQueryBodyMatcher(OptionMatcher QueryPropMatcher, OptionMatcher CursorCallPropMatcher, OptionMatcher LparPropMatcher, IMatcher CursorSpecificationPropMatcher, OptionMatcher RparPropMatcher) {
            this.QueryPropMatcher = QueryPropMatcher;
            this.CursorCallPropMatcher = CursorCallPropMatcher;
            this.LparPropMatcher = LparPropMatcher;
            this.CursorSpecificationPropMatcher = CursorSpecificationPropMatcher;
            this.RparPropMatcher = RparPropMatcher;
        }

        /// <summary>
        /// Every optional property follows the same rule: both present and specified delegates to
        /// the inner matcher, both absent is a success, and a mismatch fails. The first failure is
        /// returned at once.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlForQueryBody) {
                SqlForQueryBody? _ = (SqlForQueryBody?) compound;
                IMatchResult r = new MatchResult(success: true);
                IMatchResult r1;
                // Example: a body without Query, matched by a pattern whose QueryPropMatcher is
                // unspecified, passes this step with an empty success.
                if (_.Query.HasValue && QueryPropMatcher.Specified) {
                    r1 = QueryPropMatcher.Matcher.MatchAtom(_.Query.Value);
                } else if (!_.Query.HasValue && !QueryPropMatcher.Specified) {
                    r1 = new MatchResult(success: true);
                } else {
                    r1 = MatchResult.Fail;
                }
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                if (_.CursorCall.HasValue && CursorCallPropMatcher.Specified) {
                    r1 = CursorCallPropMatcher.Matcher.MatchCompound(_.CursorCall.Value);
                } else if (!_.CursorCall.HasValue && !CursorCallPropMatcher.Specified) {
                    r1 = new MatchResult(success: true);
                } else {
                    r1 = MatchResult.Fail;
                }
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                if (_.Lpar.HasValue && LparPropMatcher.Specified) {
                    r1 = LparPropMatcher.Matcher.MatchAtom(_.Lpar.Value);
                } else if (!_.Lpar.HasValue && !LparPropMatcher.Specified) {
                    r1 = new MatchResult(success: true);
                } else {
                    r1 = MatchResult.Fail;
                }
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                // CursorSpecification is reached only after Query, CursorCall and Lpar have all
                // passed.
                r1 = CursorSpecificationPropMatcher.MatchCompound(_.CursorSpecification);
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                if (_.Rpar.HasValue && RparPropMatcher.Specified) {
                    r1 = RparPropMatcher.Matcher.MatchAtom(_.Rpar.Value);
                } else if (!_.Rpar.HasValue && !RparPropMatcher.Specified) {
                    r1 = new MatchResult(success: true);
                } else {
                    r1 = MatchResult.Fail;
                }
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                return r;
            } else {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Five nested levels in property order. Each level starts from the state produced by the
        /// level above it. The count of yielded states is the product of the counts each level
        /// allows. For example, if only CursorSpecification has 2 matches, 2 states are yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult cbs = currBs;
            if (compound is SqlForQueryBody) {
                SqlForQueryBody? _ = (SqlForQueryBody?) compound;
                IEnumerable<IMatchResult> r1;
                if (_.Query.HasValue && QueryPropMatcher.Specified) {
                    r1 = QueryPropMatcher.Matcher.MultiMatchAtom(_.Query.Value, cbs, ctxt);
                } else if (!_.Query.HasValue && !QueryPropMatcher.Specified) {
                    r1 = MatchResult.SingleElementSequence(cbs);
                } else {
                    // A Query presence mismatch means no state is ever yielded.
                    yield break;
                }
                foreach (var r2 in r1) {
                    IEnumerable<IMatchResult> r3;
                    cbs = r2;
                    if (_.CursorCall.HasValue && CursorCallPropMatcher.Specified) {
                        r3 = CursorCallPropMatcher.Matcher.MultiMatchCompound(_.CursorCall.Value, cbs, ctxt);
                    } else if (!_.CursorCall.HasValue && !CursorCallPropMatcher.Specified) {
                        r3 = MatchResult.SingleElementSequence(cbs);
                    } else {
                        // This break leaves the loop over Query results. Nothing follows that
                        // loop, so the enumeration ends.
                        break;
                    }
                    foreach (var r4 in r3) {
                        IEnumerable<IMatchResult> r5;
                        cbs = r4;
                        if (_.Lpar.HasValue && LparPropMatcher.Specified) {
                            r5 = LparPropMatcher.Matcher.MultiMatchAtom(_.Lpar.Value, cbs, ctxt);
                        } else if (!_.Lpar.HasValue && !LparPropMatcher.Specified) {
                            r5 = MatchResult.SingleElementSequence(cbs);
                        } else {
                            // The Lpar check gives the same outcome on every pass, so ending the
                            // enumeration here drops no results.
                            yield break;
                        }
                        foreach (var r6 in r5) {
                            IEnumerable<IMatchResult> r7;
                            cbs = r6;
                            // Rpar's presence is checked again for each CursorSpecification state.
                            // The outcome never changes, because it depends only on the node and
                            // the matcher.
                            foreach (var r8 in CursorSpecificationPropMatcher.MultiMatchCompound(_.CursorSpecification, cbs, ctxt)) {
                                cbs = r8;
                                if (_.Rpar.HasValue && RparPropMatcher.Specified) {
                                    r7 = RparPropMatcher.Matcher.MultiMatchAtom(_.Rpar.Value, cbs, ctxt);
                                } else if (!_.Rpar.HasValue && !RparPropMatcher.Specified) {
                                    r7 = MatchResult.SingleElementSequence(cbs);
                                } else {
                                    yield break;
                                }
                                foreach (var r9 in r7) {
                                    cbs = r9;
                                    yield return cbs;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example output: "(SqlForQueryBody _: ((@`_.Query` :Q)&amp;(@`_.CursorCall`
        /// :C)&amp;(@`_.Lpar` :L)&amp;(@`_.CursorSpecification` :S)&amp;(@`_.Rpar` :R)))". The
        /// clause order matches the order used in Match.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlForQueryBody _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Query` :");
            QueryPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.CursorCall` :");
            CursorCallPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Lpar` :");
            LparPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.CursorSpecification` :");
            CursorSpecificationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Rpar` :");
            RparPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }
    /// <summary>
    /// Matches a FOR range body by an optional Reverse atom, the required LeftExpr and RightExpr
    /// compounds, and an optional ByExpr compound.
    /// </summary>
    public class SqlForRangeBodyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
        OptionMatcher ReversePropMatcher;
        IMatcher LeftExprPropMatcher;
        IMatcher RightExprPropMatcher;
        OptionMatcher ByExprPropMatcher;

        public SqlForRangeBodyMatcher(OptionMatcher ReversePropMatcher, IMatcher LeftExprPropMatcher, IMatcher RightExprPropMatcher, OptionMatcher ByExprPropMatcher) {
            this.ReversePropMatcher = ReversePropMatcher;
            this.LeftExprPropMatcher = LeftExprPropMatcher;
            this.RightExprPropMatcher = RightExprPropMatcher;
            this.ByExprPropMatcher = ByExprPropMatcher;
        }

        /// <summary>
        /// Checks run in the order Reverse, LeftExpr, RightExpr, ByExpr. Reverse is matched as an
        /// atom, ByExpr as a compound.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlForRangeBody) {
                SqlForRangeBody? _ = (SqlForRangeBody?) compound;
                IMatchResult r = new MatchResult(success: true);
                IMatchResult r1;
                // Presence rule: a present Reverse needs a specified matcher and an absent one
                // needs an unspecified matcher. A mismatch fails before either expression is
                // examined.
                if (_.Reverse.HasValue && ReversePropMatcher.Specified) {
                    r1 = ReversePropMatcher.Matcher.MatchAtom(_.Reverse.Value);
                } else if (!_.Reverse.HasValue && !ReversePropMatcher.Specified) {
                    r1 = new MatchResult(success: true);
                } else {
                    r1 = MatchResult.Fail;
                }
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                r1 = LeftExprPropMatcher.MatchCompound(_.LeftExpr);
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                r1 = RightExprPropMatcher.MatchCompound(_.RightExpr);
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                if (_.ByExpr.HasValue && ByExprPropMatcher.Specified) {
                    r1 = ByExprPropMatcher.Matcher.MatchCompound(_.ByExpr.Value);
                } else if (!_.ByExpr.HasValue && !ByExprPropMatcher.Specified) {
                    r1 = new MatchResult(success: true);
                } else {
                    r1 = MatchResult.Fail;
                }
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                return r;
            } else {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Example: Reverse absent and unspecified passes one state through. If LeftExpr then
        /// yields 2 states, RightExpr 1 for each, and ByExpr is absent and unspecified, 2 states
        /// are yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult cbs = currBs;
            if (compound is SqlForRangeBody) {
                SqlForRangeBody? _ = (SqlForRangeBody?) compound;
                IEnumerable<IMatchResult> r1;
                if (_.Reverse.HasValue && ReversePropMatcher.Specified) {
                    r1 = ReversePropMatcher.Matcher.MultiMatchAtom(_.Reverse.Value, cbs, ctxt);
                } else if (!_.Reverse.HasValue && !ReversePropMatcher.Specified) {
                    r1 = MatchResult.SingleElementSequence(cbs);
                } else {
                    yield break;
                }
                foreach (var r2 in r1) {
                    // r3 is declared here but only assigned in the innermost loop, once both
                    // expressions have matched.
                    IEnumerable<IMatchResult> r3;
                    cbs = r2;
                    foreach (var r4 in LeftExprPropMatcher.MultiMatchCompound(_.LeftExpr, cbs, ctxt)) {
                        cbs = r4;
                        foreach (var r5 in RightExprPropMatcher.MultiMatchCompound(_.RightExpr, cbs, ctxt)) {
                            cbs = r5;
                            if (_.ByExpr.HasValue && ByExprPropMatcher.Specified) {
                                r3 = ByExprPropMatcher.Matcher.MultiMatchCompound(_.ByExpr.Value, cbs, ctxt);
                            } else if (!_.ByExpr.HasValue && !ByExprPropMatcher.Specified) {
                                r3 = MatchResult.SingleElementSequence(cbs);
                            } else {
                                // A ByExpr presence mismatch is the same for every state, so the
                                // enumeration stops with nothing further yielded.
                                yield break;
                            }
                            foreach (var r6 in r3) {
                                cbs = r6;
                                yield return cbs;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example output: "(SqlForRangeBody _: ((@`_.Reverse` :V)&amp;(@`_.LeftExpr`
        /// :A)&amp;(@`_.RightExpr` :B)&amp;(@`_.ByExpr` :Y)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlForRangeBody _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Reverse` :");
            ReversePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.LeftExpr` :");
            LeftExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.RightExpr` :");
            RightExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ByExpr` :");
            ByExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }
    /// <summary>
    /// Matches a whole FOR statement by four required properties: NameList, AsIn, ForBody and
    /// LoopBody. The body matchers given for ForBody and LoopBody can themselves be the body
    /// matchers defined above.
    /// </summary>
    public class SqlForStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
        IMatcher NameListPropMatcher;
        IMatcher AsInPropMatcher;
        IMatcher ForBodyPropMatcher;
        IMatcher LoopBodyPropMatcher;

        public SqlForStatementMatcher(IMatcher NameListPropMatcher, IMatcher AsInPropMatcher, IMatcher ForBodyPropMatcher, IMatcher LoopBodyPropMatcher) {
            this.NameListPropMatcher = NameListPropMatcher;
            this.AsInPropMatcher = AsInPropMatcher;
            this.ForBodyPropMatcher = ForBodyPropMatcher;
            this.LoopBodyPropMatcher = LoopBodyPropMatcher;
        }

        /// <summary>
        /// Each property is checked in turn, and the first failing result is returned unchanged.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlForStatement) {
                SqlForStatement? _ = (SqlForStatement?) compound;
                IMatchResult r = new MatchResult(success: true);
                var r1 = NameListPropMatcher.MatchCompound(_.NameList);
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                // AsIn is cast to Atom before MatchAtom. MultiMatchCompound passes it to
                // MultiMatchAtom without that cast.
                r1 = AsInPropMatcher.MatchAtom((Atom) _.AsIn);
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                r1 = ForBodyPropMatcher.MatchCompound(_.ForBody);
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                r1 = LoopBodyPropMatcher.MatchCompound(_.LoopBody);
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                return r;
            } else {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Four nested loops, one per property, each starting from the state yielded by the loop
        /// above it. Example: 1 NameList state, 1 AsIn state, 2 ForBody states and 1 LoopBody state
        /// each give 2 yielded states.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult cbs = currBs;
            if (compound is SqlForStatement) {
                SqlForStatement? _ = (SqlForStatement?) compound;
                foreach (var r1 in NameListPropMatcher.MultiMatchCompound(_.NameList, cbs, ctxt)) {
                    cbs = r1;
                    foreach (var r2 in AsInPropMatcher.MultiMatchAtom(_.AsIn, cbs, ctxt)) {
                        cbs = r2;
                        foreach (var r3 in ForBodyPropMatcher.MultiMatchCompound(_.ForBody, cbs, ctxt)) {
                            cbs = r3;
                            foreach (var r4 in LoopBodyPropMatcher.MultiMatchCompound(_.LoopBody, cbs, ctxt)) {
                                cbs = r4;
                                yield return cbs;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example output: "(SqlForStatement _: ((@`_.NameList` :N)&amp;(@`_.AsIn`
        /// :A)&amp;(@`_.ForBody` :F)&amp;(@`_.LoopBody` :L)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlForStatement _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.NameList` :");
            NameListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.AsIn` :");
            AsInPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ForBody` :");
            ForBodyPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.LoopBody` :");
            LoopBodyPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }
    public partial class SqlCaseElseStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
        /// <summary>
        /// Sequence matcher for the statement list of a CASE ELSE branch. It is applied from index
        /// 0.
        /// </summary>
        ISeqMatcher<ISqlStatement> StatsPropMatcher;

        public SqlCaseElseStatementMatcher(ISeqMatcher<ISqlStatement> StatsPropMatcher) {
            this.StatsPropMatcher = StatsPropMatcher;
        }

        /// <summary>
        /// Stats is the only property, so the result is the sequence matcher's result combined into
        /// a plain success, or that matcher's failure.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlCaseElseStatement) {
                SqlCaseElseStatement? _ = (SqlCaseElseStatement?) compound;
                IMatchResult r = new MatchResult(success: true);
                var r1 = StatsPropMatcher.Match(0, _.Stats);
                if (!r1.Success) {
                    return r1;
                }
                r = r.Combine(r1);
                return r;
            } else {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Each state the sequence matcher yields for Stats is passed on as is. If it yields none,
        /// or the compound has another type, nothing is yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult cbs = currBs;
            if (compound is SqlCaseElseStatement) {
                SqlCaseElseStatement? _ = (SqlCaseElseStatement?) compound;
                foreach (var r1 in StatsPropMatcher.MultiMatch(0, _.Stats, cbs, ctxt)) {
                    cbs = r1;
                    yield return cbs;
                }
            }
        }

    }
}
