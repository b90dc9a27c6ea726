/*
 * Structural matchers for several script AST node types, each nested in MatcherProcessor and
 * derived from BaseTypeMatcher. Each Match method first tests the runtime type of the compound,
 * then checks the node's properties in a fixed order. Required properties go straight to an
 * IMatcher. Optional properties go through an OptionMatcher, whose Specified flag must agree with
 * whether the node's value is present. Match folds single results together with Combine and stops
 * at the first failure, while MultiMatchCompound passes a running result through nested lazy
 * enumerations so that every combination of property alternatives is yielded.
 * GenerateMatchinePattern writes the same structure as text, one bound clause per property, joined
 * by '&'.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG
{
    //This part of the partial class should be generated
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdsFLQuoteSetRecordOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks one candidate node and returns a single result. On success it is the
            /// combination of the No, Keyword and Literal checks. The first failing check is
            /// returned as it is, so the matchers for later properties are never called.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Any compound of another type falls through to MatchResult.Fail at the end of the
                // method.
                if (compound is TdsFLQuoteSetRecordOption)
                {
                    var obj = (TdsFLQuoteSetRecordOption)compound;
                    // Starts from a plain success, so that the first property's result has
                    // something to be combined into.
                    IMatchResult acc = new MatchResult(true);
                    IMatchResult result;
                    // Presence rule for an optional property: if the node has a value and the
                    // pattern specifies a matcher, the inner matcher decides; if neither has one,
                    // the property matches trivially; a value without a matcher, or a matcher
                    // without a value, fails. For example, No absent with NoPropMatcher.Specified
                    // true lands in the Fail branch.
                    if (obj.No.HasValue && NoPropMatcher.Specified)
                    {
                        // No is matched as an atom; Literal further down is matched as a compound
                        // through MatchCompound.
                        result = NoPropMatcher.Matcher.MatchAtom(obj.No.Value);
                    }
                    else if (!obj.No.HasValue && !NoPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    // The failing result object itself is returned rather than MatchResult.Fail,
                    // so the caller receives whatever the inner matcher reported.
                    if (!result.Success)
                    {
                        return result;
                    }
                    // Only successful results reach this point, so acc stays a success throughout.
                    acc = acc.Combine(result);
                    // Keyword follows the same three-way presence rule as No.
                    if (obj.Keyword.HasValue && KeywordPropMatcher.Specified)
                    {
                        result = KeywordPropMatcher.Matcher.MatchAtom(obj.Keyword.Value);
                    }
                    else if (!obj.Keyword.HasValue && !KeywordPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    // Literal uses the same rule, but its value is handed to the compound entry
                    // point of the inner matcher.
                    if (obj.Literal.HasValue && LiteralPropMatcher.Specified)
                    {
                        result = LiteralPropMatcher.Matcher.MatchCompound(obj.Literal.Value);
                    }
                    else if (!obj.Literal.HasValue && !LiteralPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    // Reaching here means all three properties passed, in order No, Keyword,
                    // Literal.
                    return acc;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Enumerates every way the node can match. It starts from currBs and feeds the running
            /// result into each property matcher in turn, so later properties receive the result
            /// built by earlier ones. The nesting forms a depth-first product: if the No matcher
            /// yields 2 results, each Keyword call yields 1, and Literal is absent on both sides,
            /// the method yields 2 results. A wrong type or a presence mismatch yields nothing.
            /// Property matchers run only as the caller iterates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // acc carries the result into the next property. It is reassigned at every level,
                // so each branch continues from the result of its own predecessor.
                var acc = currBs;
                if (compound is TdsFLQuoteSetRecordOption)
                {
                    var obj = (TdsFLQuoteSetRecordOption)compound;
                    IEnumerable<IMatchResult> q;
                    if (obj.No.HasValue && NoPropMatcher.Specified)
                    {
                        // The inner matcher may yield zero, one or several continuations of acc;
                        // each one becomes a separate branch below.
                        q = NoPropMatcher.Matcher.MultiMatchAtom(obj.No.Value, acc, ctxt);
                    }
                    else
                    {
                        // When exactly one side has a value, this is a mismatch and the sequence
                        // ends empty. When both are absent, the current result passes through
                        // unchanged as a one-element sequence.
                        if (obj.No.HasValue || NoPropMatcher.Specified)
                        {
                            yield break;
                        }
                        q = MatchResult.SingleElementSequence(acc);
                    }
                    // Each alternative for No opens its own search over Keyword and Literal.
                    foreach (var _after_No in q)
                    {
                        acc = _after_No;
                        IEnumerable<IMatchResult> q0;
                        // Same presence rule, applied to Keyword with the result left by the
                        // current No branch.
                        if (obj.Keyword.HasValue && KeywordPropMatcher.Specified)
                        {
                            q0 = KeywordPropMatcher.Matcher.MultiMatchAtom(obj.Keyword.Value, acc, ctxt);
                        }
                        else if (!obj.Keyword.HasValue && !KeywordPropMatcher.Specified)
                        {
                            q0 = MatchResult.SingleElementSequence(acc);
                        }
                        else
                        {
                            // A presence mismatch on Keyword leaves this loop. Nothing follows the
                            // loop, so the sequence ends just as it would with yield break.
                            break;
                        }
                        // Each Keyword alternative in turn becomes the starting point for Literal.
                        foreach (var _after_Keyword in q0)
                        {
                            acc = _after_Keyword;
                            IEnumerable<IMatchResult> q1;
                            if (obj.Literal.HasValue && LiteralPropMatcher.Specified)
                            {
                                // Literal is matched through the compound form of the multi-match,
                                // with the Keyword branch's result carried in.
                                q1 = LiteralPropMatcher.Matcher.MultiMatchCompound(obj.Literal.Value, acc, ctxt);
                            }
                            else if (!obj.Literal.HasValue && !LiteralPropMatcher.Specified)
                            {
                                q1 = MatchResult.SingleElementSequence(acc);
                            }
                            else
                            {
                                // A Literal mismatch ends the whole enumeration, including any
                                // remaining No or Keyword alternatives.
                                yield break;
                            }
                            foreach (var _final in q1)
                            {
                                acc = _final;
                                // Each complete combination is yielded as soon as it is built,
                                // before the next alternative is tried.
                                yield return acc;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes this matcher as text: the type name bound to _, then one parenthesised clause
            /// (@`_.Prop` :sub-pattern) per property, joined by '&amp;'. The result has the shape
            /// (TdsFLQuoteSetRecordOption _: ((@`_.No` :…)&amp;(@`_.Keyword` :…)&amp;(@`_.Literal`
            /// :…))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The _ after the type name is the name that each @`_.Prop` clause refers to.
                builder.Append("TdsFLQuoteSetRecordOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.No` :");
                // The property matcher appends its own pattern straight into the same builder, so
                // the order of calls fixes the order of the text.
                NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group and then the outer type clause. The opening and
                // closing parentheses must stay balanced if a property is added.
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matches TdsFLSetRecord nodes, which have one required property, Keyword, and three
        /// optional ones: DelimiterOrL, CorL and SetRecordOption. The constructor only stores the
        /// four property matchers. Match, MultiMatchCompound and the pattern writer all visit the
        /// properties in that same order.
        /// </summary>
        public class TdsFLSetRecordMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A plain IMatcher, because Keyword is always checked, without any presence test.
            /// </summary>
            private IMatcher KeywordPropMatcher;
            /// <summary>
            /// Each OptionMatcher carries a Specified flag and an inner Matcher, which is consulted
            /// only when the node also has a value.
            /// </summary>
            private OptionMatcher DelimiterOrLPropMatcher;
            private OptionMatcher CorLPropMatcher;
            private OptionMatcher SetRecordOptionPropMatcher;
            public TdsFLSetRecordMatcher(IMatcher KeywordPropMatcher, OptionMatcher DelimiterOrLPropMatcher, OptionMatcher CorLPropMatcher, OptionMatcher SetRecordOptionPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.DelimiterOrLPropMatcher = DelimiterOrLPropMatcher;
                this.CorLPropMatcher = CorLPropMatcher;
                this.SetRecordOptionPropMatcher = SetRecordOptionPropMatcher;
            }
            /// <summary>
            /// Single-result check. Keyword is checked first, then the three optional properties
            /// under the presence rule. The first failing property's result is returned unchanged,
            /// and a node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFLSetRecord)
                {
                    var obj = (TdsFLSetRecord)compound;
                    IMatchResult acc = new MatchResult(true);
                    IMatchResult result;
                    // Keyword is required, so its matcher is called directly as an atom. A failure
                    // here returns before any optional property is looked at.
                    result = KeywordPropMatcher.MatchAtom(obj.Keyword);
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    // Both sides must agree on DelimiterOrL: value together with matcher means
                    // delegate, neither means success, and one without the other means Fail.
                    if (obj.DelimiterOrL.HasValue && DelimiterOrLPropMatcher.Specified)
                    {
                        result = DelimiterOrLPropMatcher.Matcher.MatchCompound(obj.DelimiterOrL.Value);
                    }
                    else if (!obj.DelimiterOrL.HasValue && !DelimiterOrLPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        // A value on only one side: the node and the pattern disagree on
                        // DelimiterOrL.
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    // CorL follows the same rule, and its value is matched as a compound.
                    if (obj.CorL.HasValue && CorLPropMatcher.Specified)
                    {
                        result = CorLPropMatcher.Matcher.MatchCompound(obj.CorL.Value);
                    }
                    else if (!obj.CorL.HasValue && !CorLPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    // SetRecordOption is the last property. Its result completes acc when it
                    // succeeds.
                    if (obj.SetRecordOption.HasValue && SetRecordOptionPropMatcher.Specified)
                    {
                        result = SetRecordOptionPropMatcher.Matcher.MatchCompound(obj.SetRecordOption.Value);
                    }
                    else if (!obj.SetRecordOption.HasValue && !SetRecordOptionPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    return acc;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Lazy search over all combinations for TdsFLSetRecord, threading the running result
            /// from Keyword through DelimiterOrL and CorL to SetRecordOption. For example, 2
            /// Keyword alternatives and 3 CorL alternatives per branch, with both other optionals
            /// absent on both sides, yield 6 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var acc = currBs;
                if (compound is TdsFLSetRecord)
                {
                    var obj = (TdsFLSetRecord)compound;
                    // Keyword is required, so its alternatives drive the outermost loop. An empty
                    // sequence here means no results at all.
                    foreach (var _after_Keyword in KeywordPropMatcher.MultiMatchAtom(obj.Keyword, acc, ctxt))
                    {
                        acc = _after_Keyword;
                        IEnumerable<IMatchResult> q0;
                        if (obj.DelimiterOrL.HasValue && DelimiterOrLPropMatcher.Specified)
                        {
                            q0 = DelimiterOrLPropMatcher.Matcher.MultiMatchCompound(obj.DelimiterOrL.Value, acc, ctxt);
                        }
                        else if (!obj.DelimiterOrL.HasValue && !DelimiterOrLPropMatcher.Specified)
                        {
                            // With DelimiterOrL absent on both sides, the Keyword result is passed
                            // through unchanged.
                            q0 = MatchResult.SingleElementSequence(acc);
                        }
                        else
                        {
                            // A DelimiterOrL mismatch exits the outer loop. Nothing follows it, so
                            // the enumeration ends with nothing further yielded.
                            break;
                        }
                        foreach (var _after_DelimiterOrL in q0)
                        {
                            acc = _after_DelimiterOrL;
                            IEnumerable<IMatchResult> q1;
                            if (obj.CorL.HasValue && CorLPropMatcher.Specified)
                            {
                                q1 = CorLPropMatcher.Matcher.MultiMatchCompound(obj.CorL.Value, acc, ctxt);
                            }
                            else if (!obj.CorL.HasValue && !CorLPropMatcher.Specified)
                            {
                                q1 = MatchResult.SingleElementSequence(acc);
                            }
                            else
                            {
                                // A CorL mismatch stops the whole enumeration, not just this
                                // branch.
                                yield break;
                            }
                            foreach (var _after_CorL in q1)
                            {
                                acc = _after_CorL;
                                IEnumerable<IMatchResult> q;
                                if (obj.SetRecordOption.HasValue && SetRecordOptionPropMatcher.Specified)
                                {
                                    q = SetRecordOptionPropMatcher.Matcher.MultiMatchCompound(obj.SetRecordOption.Value, acc, ctxt);
                                }
                                else if (!obj.SetRecordOption.HasValue && !SetRecordOptionPropMatcher.Specified)
                                {
                                    q = MatchResult.SingleElementSequence(acc);
                                }
                                else
                                {
                                    // The same applies to a SetRecordOption mismatch.
                                    yield break;
                                }
                                foreach (var _final in q)
                                {
                                    acc = _final;
                                    // Only a path that has passed all four properties produces an
                                    // output.
                                    yield return acc;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Emits (TdsFLSetRecord _: (…)) with four '&amp;'-joined clauses: Keyword,
            /// DelimiterOrL, CorL and SetRecordOption. Each clause's sub-pattern comes from that
            /// property's matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLSetRecord _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DelimiterOrL` :");
                DelimiterOrLPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CorL` :");
                CorLPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SetRecordOption` :");
                SetRecordOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matches TdsFLTrimSetRecordOption nodes, whose three properties None, Keyword and P are
        /// all optional. Each is checked with the presence rule, so a node with no values at all
        /// matches only a pattern in which none of the three is specified.
        /// </summary>
        public class TdsFLTrimSetRecordOptionMatcher : BaseTypeMatcher
        {
            private OptionMatcher NonePropMatcher;
            private OptionMatcher KeywordPropMatcher;
            private OptionMatcher PPropMatcher;
            public TdsFLTrimSetRecordOptionMatcher(OptionMatcher NonePropMatcher, OptionMatcher KeywordPropMatcher, OptionMatcher PPropMatcher)
            {
                this.NonePropMatcher = NonePropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.PPropMatcher = PPropMatcher;
            }
            /// <summary>
            /// The first failing property returns at once. Otherwise the three results are
            /// combined, in order None, Keyword, P.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFLTrimSetRecordOption)
                {
                    var obj = (TdsFLTrimSetRecordOption)compound;
                    IMatchResult acc = new MatchResult(true);
                    IMatchResult result;
                    // None and Keyword are matched as atoms, while P further down goes through
                    // MatchCompound.
                    if (obj.None.HasValue && NonePropMatcher.Specified)
                    {
                        result = NonePropMatcher.Matcher.MatchAtom(obj.None.Value);
                    }
                    else if (!obj.None.HasValue && !NonePropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    if (obj.Keyword.HasValue && KeywordPropMatcher.Specified)
                    {
                        result = KeywordPropMatcher.Matcher.MatchAtom(obj.Keyword.Value);
                    }
                    else if (!obj.Keyword.HasValue && !KeywordPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    // P is the last property; only when its check passes does the method reach the
                    // combined success.
                    if (obj.P.HasValue && PPropMatcher.Specified)
                    {
                        result = PPropMatcher.Matcher.MatchCompound(obj.P.Value);
                    }
                    else if (!obj.P.HasValue && !PPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    return acc;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var acc = currBs;
                if (compound is TdsFLTrimSetRecordOption)
                {
                    var obj = (TdsFLTrimSetRecordOption)compound;
                    IEnumerable<IMatchResult> q;
                    // The first property feeds its alternatives straight into q, with no earlier
                    // result to extend except currBs.
                    if (obj.None.HasValue && NonePropMatcher.Specified)
                    {
                        q = NonePropMatcher.Matcher.MultiMatchAtom(obj.None.Value, acc, ctxt);
                    }
                    else
                    {
                        // Either side present alone is a mismatch, and the sequence is empty. Both
                        // absent lets currBs through as the only alternative.
                        if (obj.None.HasValue || NonePropMatcher.Specified)
                        {
                            yield break;
                        }
                        q = MatchResult.SingleElementSequence(acc);
                    }
                    foreach (var _after_None in q)
                    {
                        acc = _after_None;
                        IEnumerable<IMatchResult> q0;
                        if (obj.Keyword.HasValue && KeywordPropMatcher.Specified)
                        {
                            q0 = KeywordPropMatcher.Matcher.MultiMatchAtom(obj.Keyword.Value, acc, ctxt);
                        }
                        else if (!obj.Keyword.HasValue && !KeywordPropMatcher.Specified)
                        {
                            q0 = MatchResult.SingleElementSequence(acc);
                        }
                        else
                        {
                            // A Keyword mismatch exits the None loop, and since nothing follows,
                            // no further results are produced.
                            break;
                        }
                        foreach (var _after_Keyword in q0)
                        {
                            acc = _after_Keyword;
                            IEnumerable<IMatchResult> q1;
                            if (obj.P.HasValue && PPropMatcher.Specified)
                            {
                                // P is matched as a compound, continuing from the current Keyword
                                // branch.
                                q1 = PPropMatcher.Matcher.MultiMatchCompound(obj.P.Value, acc, ctxt);
                            }
                            else if (!obj.P.HasValue && !PPropMatcher.Specified)
                            {
                                q1 = MatchResult.SingleElementSequence(acc);
                            }
                            else
                            {
                                // A P mismatch ends the entire enumeration.
                                yield break;
                            }
                            foreach (var _final in q1)
                            {
                                acc = _final;
                                // Each full None, Keyword, P combination is yielded as soon as it
                                // is built.
                                yield return acc;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Same pattern layout as the other matchers, with clauses for None, Keyword and P, in
            /// that order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLTrimSetRecordOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.None` :");
                NonePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.P` :");
                PPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matches TdsAcctid nodes by their single required property, AcctId, which is passed to
        /// the compound entry points of its matcher.
        /// </summary>
        public class TdsAcctidMatcher : BaseTypeMatcher
        {
            private IMatcher AcctIdPropMatcher;
            public TdsAcctidMatcher(IMatcher AcctIdPropMatcher)
            {
                this.AcctIdPropMatcher = AcctIdPropMatcher;
            }
            /// <summary>
            /// With just one property, the result is the AcctId result combined onto a plain
            /// success; a failure is returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsAcctid)
                {
                    var obj = (TdsAcctid)compound;
                    IMatchResult acc = new MatchResult(true);
                    IMatchResult result;
                    result = AcctIdPropMatcher.MatchCompound(obj.AcctId);
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    return acc;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var acc = currBs;
                if (compound is TdsAcctid)
                {
                    var obj = (TdsAcctid)compound;
                    // Each result of the AcctId matcher is already a complete match, so the method
                    // yields exactly what that matcher yields, in the same order.
                    foreach (var _final in AcctIdPropMatcher.MultiMatchCompound(obj.AcctId, acc, ctxt))
                    {
                        acc = _final;
                        yield return acc;
                    }
                }
            }
            /// <summary>
            /// Produces (TdsAcctid _: ((@`_.AcctId` :…))), with no '&amp;' because there is only
            /// one clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsAcctid _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AcctId` :");
                AcctIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdsFLAxsmod nodes: Name is a required atom, and InitString is an optional
        /// compound checked with the presence rule.
        /// </summary>
        public class TdsFLAxsmodMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private OptionMatcher InitStringPropMatcher;
            public TdsFLAxsmodMatcher(IMatcher NamePropMatcher, OptionMatcher InitStringPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.InitStringPropMatcher = InitStringPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFLAxsmod)
                {
                    var obj = (TdsFLAxsmod)compound;
                    IMatchResult acc = new MatchResult(true);
                    IMatchResult result;
                    // Name is checked first. A failure returns before InitString is looked at.
                    result = NamePropMatcher.MatchAtom(obj.Name);
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    // InitString present on both sides delegates, absent on both succeeds, and
                    // present on one side only fails.
                    if (obj.InitString.HasValue && InitStringPropMatcher.Specified)
                    {
                        result = InitStringPropMatcher.Matcher.MatchCompound(obj.InitString.Value);
                    }
                    else if (!obj.InitString.HasValue && !InitStringPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    return acc;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var acc = currBs;
                if (compound is TdsFLAxsmod)
                {
                    var obj = (TdsFLAxsmod)compound;
                    // Name's alternatives form the outer loop; each is extended by the InitString
                    // alternatives.
                    foreach (var _after_Name in NamePropMatcher.MultiMatchAtom(obj.Name, acc, ctxt))
                    {
                        acc = _after_Name;
                        IEnumerable<IMatchResult> q;
                        if (obj.InitString.HasValue && InitStringPropMatcher.Specified)
                        {
                            q = InitStringPropMatcher.Matcher.MultiMatchCompound(obj.InitString.Value, acc, ctxt);
                        }
                        else if (!obj.InitString.HasValue && !InitStringPropMatcher.Specified)
                        {
                            q = MatchResult.SingleElementSequence(acc);
                        }
                        else
                        {
                            // An InitString mismatch exits the Name loop, so the sequence ends
                            // with nothing more yielded.
                            break;
                        }
                        foreach (var _final in q)
                        {
                            acc = _final;
                            // Each Name and InitString combination is yielded as one result.
                            yield return acc;
                        }
                    }
                }
            }
            /// <summary>
            /// Two clauses joined by '&amp;': Name, then InitString.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLAxsmod _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InitString` :");
                InitStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class TdsFLBeginLoadingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Three required properties, each matched as a compound with no presence test.
            /// </summary>
            private IMatcher TableNamePropMatcher;
            private IMatcher ErrorTableName01PropMatcher;
            private IMatcher ErrorTableName02PropMatcher;
            /// <summary>
            /// Three optional properties, each paired with the Specified rule.
            /// </summary>
            private OptionMatcher NoDropPropMatcher;
            private OptionMatcher CheckPointOrIndicadorsPropMatcher;
            private OptionMatcher DataEncryptionPropMatcher;
            /// <summary>
            /// Stores all six property matchers. Match uses them in this same order.
            /// </summary>
            public TdsFLBeginLoadingMatcher(IMatcher TableNamePropMatcher, IMatcher ErrorTableName01PropMatcher, IMatcher ErrorTableName02PropMatcher, OptionMatcher NoDropPropMatcher, OptionMatcher CheckPointOrIndicadorsPropMatcher, OptionMatcher DataEncryptionPropMatcher)
            {
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.ErrorTableName01PropMatcher = ErrorTableName01PropMatcher;
                this.ErrorTableName02PropMatcher = ErrorTableName02PropMatcher;
                this.NoDropPropMatcher = NoDropPropMatcher;
                this.CheckPointOrIndicadorsPropMatcher = CheckPointOrIndicadorsPropMatcher;
                this.DataEncryptionPropMatcher = DataEncryptionPropMatcher;
            }
            /// <summary>
            /// Checks the three required table names first, then NoDrop, CheckPointOrIndicadors and
            /// DataEncryption under the presence rule. The first failure is returned unchanged, and
            /// a node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFLBeginLoading)
                {
                    var obj = (TdsFLBeginLoading)compound;
                    IMatchResult acc = new MatchResult(true);
                    IMatchResult result;
                    // The required compounds are checked before any optional property, so a
                    // mismatch in any table name skips the optional checks entirely.
                    result = TableNamePropMatcher.MatchCompound(obj.TableName);
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    result = ErrorTableName01PropMatcher.MatchCompound(obj.ErrorTableName01);
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    result = ErrorTableName02PropMatcher.MatchCompound(obj.ErrorTableName02);
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    // NoDrop is the only optional atom here; the other two optionals are
                    // compounds.
                    if (obj.NoDrop.HasValue && NoDropPropMatcher.Specified)
                    {
                        result = NoDropPropMatcher.Matcher.MatchAtom(obj.NoDrop.Value);
                    }
                    else if (!obj.NoDrop.HasValue && !NoDropPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    // CheckPointOrIndicadors must be present on both sides or absent on both;
                    // otherwise the result is Fail.
                    if (obj.CheckPointOrIndicadors.HasValue && CheckPointOrIndicadorsPropMatcher.Specified)
                    {
                        result = CheckPointOrIndicadorsPropMatcher.Matcher.MatchCompound(obj.CheckPointOrIndicadors.Value);
                    }
                    else if (!obj.CheckPointOrIndicadors.HasValue && !CheckPointOrIndicadorsPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    // DataEncryption is checked last, with the same rule.
                    if (obj.DataEncryption.HasValue && DataEncryptionPropMatcher.Specified)
                    {
                        result = DataEncryptionPropMatcher.Matcher.MatchCompound(obj.DataEncryption.Value);
                    }
                    else if (!obj.DataEncryption.HasValue && !DataEncryptionPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success)
                    {
                        return result;
                    }
                    acc = acc.Combine(result);
                    // All six properties passed, and acc holds their combined result.
                    return acc;
                }
                return MatchResult.Fail;
            }
        }
    }
}
