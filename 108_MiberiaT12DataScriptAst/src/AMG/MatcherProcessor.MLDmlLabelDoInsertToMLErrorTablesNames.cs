/*
 * Matches script syntax-tree nodes against patterns, with one matcher class per node type and one
 * sub-matcher per node property. Each matcher has three operations. Match tests a node once and
 * stops at the first failing property. MultiMatchCompound lazily lists every binding set under
 * which the node matches, passing the bindings from one property's sub-matcher into the next.
 * GenerateMatchinePattern writes the pattern as text. Optional properties go through
 * OptionMatcher, where a value must be present exactly when the sub-pattern is Specified, and
 * two-way choice properties go through ChoiceMatcher, whose Kind must equal the node's Kind.
 */
using Zenletia.Common.Tools.Matching;
using Microsoft.VisualBasic;
using Miberia.Assessment.AssessmentMode;
using Miberia.T12Data.Script.Ast;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Implemented via 
        /// <seealso cref="TdsMLDmlLabelDoInsert" />
        /// </summary>
        public partial class TdsMLDmlLabelDoInsertMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns Fail for any other node type. Otherwise it starts from a successful result
            /// and checks Missing, then Update. The first failing result is returned unchanged, so
            /// the caller sees the sub-matcher's own failure, and each success is folded into
            /// thisResult with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsMLDmlLabelDoInsert))
                    return MatchResult.Fail;
                var matchee = (TdsMLDmlLabelDoInsert)compound;
                var thisResult = new MatchResult(true);
                IMatchResult matchResult;
                // A present Missing value is matched only when the pattern specifies one, and an
                // absent value succeeds only when the pattern leaves it unspecified. For example,
                // a node whose Missing has a value, checked against a matcher with Specified
                // false, lands in the final else and fails; so does an absent value against a
                // specified pattern.
                if (matchee.Missing.HasValue && MissingPropMatcher.Specified)
                    matchResult = MissingPropMatcher.Matcher.MatchAtom(matchee.Missing.Value);
                else if (!matchee.Missing.HasValue && !MissingPropMatcher.Specified)
                    matchResult = new MatchResult(true);
                else
                    matchResult = MatchResult.Fail;
                // Stops at the first failing property, so Update is never examined when Missing
                // fails.
                if (!matchResult.Success)
                    return matchResult;
                else
                    thisResult = thisResult.Combine(matchResult);
                // Same presence rule for Update, reached only after Missing succeeded.
                if (matchee.Update.HasValue && UpdatePropMatcher.Specified)
                    matchResult = UpdatePropMatcher.Matcher.MatchAtom(matchee.Update.Value);
                else if (!matchee.Update.HasValue && !UpdatePropMatcher.Specified)
                    matchResult = new MatchResult(true);
                else
                    matchResult = MatchResult.Fail;
                if (!matchResult.Success)
                    return matchResult;
                else
                    thisResult = thisResult.Combine(matchResult);
                // Reached only when both properties succeeded; carries both results combined onto
                // the initial success.
                return thisResult;
            }

            /// <summary>
            /// Lazily lists every binding set under which the node matches, starting from currBs. A
            /// node of another type gives an empty sequence rather than a Fail result. Each Missing
            /// result becomes the incoming bindings for Update, so the output is every Update
            /// continuation of every Missing continuation: with two Missing results and three
            /// Update results for each, six sets are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentBindings = currBs;
                if (!(compound is TdsMLDmlLabelDoInsert))
                    yield break;
                var matchee = (TdsMLDmlLabelDoInsert)compound;
                IEnumerable<IMatchResult> submatchResult;
                // When both sides lack Missing, the incoming bindings pass through unchanged as a
                // one-element sequence, so the Update step still runs once. A presence mismatch
                // ends the enumeration before anything is yielded.
                if (matchee.Missing.HasValue && MissingPropMatcher.Specified)
                    submatchResult = MissingPropMatcher.Matcher.MultiMatchAtom(matchee.Missing.Value, currentBindings, ctxt);
                else if (!matchee.Missing.HasValue && !MissingPropMatcher.Specified)
                    submatchResult = MatchResult.SingleElementSequence(currentBindings);
                else
                    yield break;
                foreach (var missingBindings in submatchResult)
                {
                    currentBindings = missingBindings;
                    IEnumerable<IMatchResult> updateResult;
                    // The Update decision does not depend on the bindings, so a mismatch shows up
                    // on the first pass. There, break leaves the outer loop and the method yields
                    // nothing at all.
                    if (matchee.Update.HasValue && UpdatePropMatcher.Specified)
                        updateResult = UpdatePropMatcher.Matcher.MultiMatchAtom(matchee.Update.Value, currentBindings, ctxt);
                    else if (!matchee.Update.HasValue && !UpdatePropMatcher.Specified)
                        updateResult = MatchResult.SingleElementSequence(currentBindings);
                    else
                        break;
                    // Each Update result already extends the bindings it was given and is yielded
                    // as a complete match of the node.
                    foreach (var updateBindings in updateResult)
                    {
                        currentBindings = updateBindings;
                        yield return currentBindings;
                    };
                }
                ;
                yield break;
            }

            /// <summary>
            /// Writes text of the shape (TdsMLDmlLabelDoInsert _: ((@`_.Missing`
            /// :X)&amp;(@`_.Update` :Y))), where X and Y are what the two property matchers append.
            /// Each property clause sits in its own parentheses, and the clauses are joined by
            /// &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLDmlLabelDoInsert _");
                builder.Append(": ("); //inner expr
                builder.Append("(");
                builder.Append("@`_.Missing` :");
                // The sub-matcher appends to the same builder, so its text lands between the
                // property label and the closing parenthesis.
                MissingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Update` :");
                UpdatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Implemented via 
        /// <seealso cref="TdsMLDmlLabelMarkIgnore" />
        /// </summary>
        public class TdsMLDmlLabelMarkIgnoreMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the MarkIgnoreKeyword atom; the property is matched directly, with no
            /// presence check.
            /// </summary>
            private IMatcher MarkIgnoreKeywordPropMatcher;
            /// <summary>
            /// Two-way choice for DuplicateMissing; its Kind decides which alternative of the node
            /// it may match.
            /// </summary>
            private ChoiceMatcher DuplicateMissingPropMatcher;

            public TdsMLDmlLabelMarkIgnoreMatcher(IMatcher MarkIgnoreKeywordPropMatcher,
                ChoiceMatcher DuplicateMissingPropMatcher) 
            {
                this.MarkIgnoreKeywordPropMatcher = MarkIgnoreKeywordPropMatcher;
                this.DuplicateMissingPropMatcher = DuplicateMissingPropMatcher;
            }

            /// <summary>
            /// Checks the keyword first, then DuplicateMissing. The first failure is returned as
            /// is, and each success is combined into the running result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsMLDmlLabelMarkIgnore))
                    return MatchResult.Fail;
                var matchee = (TdsMLDmlLabelMarkIgnore)compound;
                var thisResult = new MatchResult(true);
                var matchResult = MarkIgnoreKeywordPropMatcher.MatchAtom(matchee.MarkIgnoreKeyword);
                if (!matchResult.Success)
                    return matchResult;
                else
                    thisResult = thisResult.Combine(matchResult);
                // The node's Kind must equal the matcher's Kind. Then Kind 1 matches Value1 and
                // Kind 2 matches Value2, both as compounds. For example, a node of Kind 2 against
                // a matcher of Kind 1 fails before either value is looked at, and equal Kinds
                // other than 1 or 2 fail too.
                if (matchee.DuplicateMissing.Kind == DuplicateMissingPropMatcher.Kind)
                {
                    if (matchee.DuplicateMissing.Kind == 1)
                        matchResult = DuplicateMissingPropMatcher.Matcher.MatchCompound(matchee.DuplicateMissing.Value1);
                    else if (matchee.DuplicateMissing.Kind == 2)
                        matchResult = DuplicateMissingPropMatcher.Matcher.MatchCompound(matchee.DuplicateMissing.Value2);
                    else
                        matchResult = MatchResult.Fail;
                }
                else
                    matchResult = MatchResult.Fail;
                if (!matchResult.Success)
                    return matchResult;
                else
                    thisResult = thisResult.Combine(matchResult);
                return thisResult;
            }

            /// <summary>
            /// Lists keyword bindings first and, for each, every DuplicateMissing continuation
            /// built on them. The keyword matcher's own sequence drives the outer loop, so if the
            /// keyword gives no results there is no output.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentBindings = currBs;
                if (!(compound is TdsMLDmlLabelMarkIgnore))
                    yield break;
                var matchee = (TdsMLDmlLabelMarkIgnore)compound;
                foreach (var keywordBindings in MarkIgnoreKeywordPropMatcher.MultiMatchAtom(matchee.MarkIgnoreKeyword, currentBindings, ctxt))
                {
                    currentBindings = keywordBindings;
                    IEnumerable<IMatchResult> submatchResult;
                    // A Kind mismatch, or a shared Kind other than 1 or 2, does not depend on
                    // bindings. It therefore breaks out of the outer loop on the first pass, and
                    // nothing is yielded.
                    if (matchee.DuplicateMissing.Kind == DuplicateMissingPropMatcher.Kind)
                    {
                        if (matchee.DuplicateMissing.Kind == 1)
                            submatchResult = DuplicateMissingPropMatcher.Matcher.MultiMatchCompound(matchee.DuplicateMissing.Value1, currentBindings, ctxt);
                        else if (matchee.DuplicateMissing.Kind == 2)
                            submatchResult = DuplicateMissingPropMatcher.Matcher.MultiMatchCompound(matchee.DuplicateMissing.Value2, currentBindings, ctxt);
                        else break;
                    }
                    else break;
                    foreach (var duplicateMissingBindings in submatchResult)
                    {
                        currentBindings = duplicateMissingBindings;
                        yield return currentBindings;
                    };
                }
                ;
                yield break;
            }

            /// <summary>
            /// Same layout as the other matchers: the keyword clause and the DuplicateMissing
            /// clause, each labelled with its property path, are joined by &amp; inside the type
            /// wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLDmlLabelMarkIgnore _");
                builder.Append(": ("); //inner expr
                builder.Append("(");
                builder.Append("@`_.MarkIgnoreKeyword` :");
                MarkIgnoreKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DuplicateMissing` :");
                DuplicateMissingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Implemented via 
        /// <seealso cref="TdsMLDmlLabelMissing" />
        /// </summary>
        public class TdsMLDmlLabelMissingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional UpdateDelete sub-pattern; Specified says whether the node must carry a
            /// value.
            /// </summary>
            private OptionMatcher UpdateDeletePropMatcher;

            public TdsMLDmlLabelMissingMatcher(OptionMatcher UpdateDeletePropMatcher) 
            {
                this.UpdateDeletePropMatcher = UpdateDeletePropMatcher;
            }

            /// <summary>
            /// With one optional property, the result is either the type failure, the presence
            /// failure, or the UpdateDelete result combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsMLDmlLabelMissing))
                    return MatchResult.Fail;
                var matchee = (TdsMLDmlLabelMissing)compound;
                var thisResult = new MatchResult(true);
                IMatchResult matchResult;
                // A present value with a specified pattern goes to the atom matcher. An absent
                // value with an unspecified pattern succeeds without binding anything. Any other
                // pairing fails.
                if (matchee.UpdateDelete.HasValue && UpdateDeletePropMatcher.Specified)
                    matchResult = UpdateDeletePropMatcher.Matcher.MatchAtom(matchee.UpdateDelete.Value);
                else if (!matchee.UpdateDelete.HasValue && !UpdateDeletePropMatcher.Specified)
                    matchResult = new MatchResult(true);
                else
                    matchResult = MatchResult.Fail;
                if (!matchResult.Success)
                    return matchResult;
                else
                    thisResult = thisResult.Combine(matchResult);
                return thisResult;
            }

            /// <summary>
            /// Yields each UpdateDelete continuation of currBs. When neither side has a value, the
            /// incoming bindings are yielded once unchanged; a presence mismatch or a wrong node
            /// type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentBindings = currBs;
                if (!(compound is TdsMLDmlLabelMissing))
                    yield break;
                var matchee = (TdsMLDmlLabelMissing)compound;
                IEnumerable<IMatchResult> submatchResult;
                if (matchee.UpdateDelete.HasValue && UpdateDeletePropMatcher.Specified)
                    submatchResult = UpdateDeletePropMatcher.Matcher.MultiMatchAtom(matchee.UpdateDelete.Value, currentBindings, ctxt);
                else if (!matchee.UpdateDelete.HasValue && !UpdateDeletePropMatcher.Specified)
                    submatchResult = MatchResult.SingleElementSequence(currentBindings);
                else
                    yield break;
                foreach (var updateDeleteBindings in submatchResult)
                {
                    currentBindings = updateDeleteBindings;
                    yield return currentBindings;
                };
                yield break;
            }

            /// <summary>
            /// Single-property layout, (TdsMLDmlLabelMissing _: ((@`_.UpdateDelete` :X))), with no
            /// &amp; because there is nothing to join.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLDmlLabelMissing _");
                builder.Append(": ("); //inner expr
                builder.Append("(");
                builder.Append("@`_.UpdateDelete` :");
                UpdateDeletePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Implemented via 
        /// <seealso cref="TdsMLEchoOptions" />
        /// </summary>
        public class TdsMLEchoOptionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional With atom; presence on the node must agree with Specified.
            /// </summary>
            private OptionMatcher WithPropMatcher;
            /// <summary>
            /// Choice for ToFileOrOff: alternative 1 is matched as a compound and alternative 2 as
            /// an atom, as the MatchCompound and MatchAtom calls below show.
            /// </summary>
            private ChoiceMatcher ToFileOrOffPropMatcher;

            public TdsMLEchoOptionsMatcher(OptionMatcher WithPropMatcher,
                ChoiceMatcher ToFileOrOffPropMatcher) 
            {
                this.WithPropMatcher = WithPropMatcher;
                this.ToFileOrOffPropMatcher = ToFileOrOffPropMatcher;
            }

            /// <summary>
            /// Checks With, then ToFileOrOff, and returns at the first failure; successes are
            /// combined in that order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsMLEchoOptions))
                    return MatchResult.Fail;
                var matchee = (TdsMLEchoOptions)compound;
                var thisResult = new MatchResult(true);
                IMatchResult matchResult;
                if (matchee.With.HasValue && WithPropMatcher.Specified)
                    matchResult = WithPropMatcher.Matcher.MatchAtom(matchee.With.Value);
                else if (!matchee.With.HasValue && !WithPropMatcher.Specified)
                    matchResult = new MatchResult(true);
                else
                    matchResult = MatchResult.Fail;
                if (!matchResult.Success)
                    return matchResult;
                else
                    thisResult = thisResult.Combine(matchResult);
                // Kinds must agree before any value is read. Kind 1 goes to MatchCompound on
                // Value1 and Kind 2 to MatchAtom on Value2, so changing how either alternative is
                // matched means changing this call and the one in MultiMatchCompound together.
                if (matchee.ToFileOrOff.Kind == ToFileOrOffPropMatcher.Kind)
                {
                    if (matchee.ToFileOrOff.Kind == 1)
                        matchResult = ToFileOrOffPropMatcher.Matcher.MatchCompound(matchee.ToFileOrOff.Value1);
                    else if (matchee.ToFileOrOff.Kind == 2)
                        matchResult = ToFileOrOffPropMatcher.Matcher.MatchAtom(matchee.ToFileOrOff.Value2);
                    else
                        matchResult = MatchResult.Fail;
                }
                else
                    matchResult = MatchResult.Fail;
                if (!matchResult.Success)
                    return matchResult;
                else
                    thisResult = thisResult.Combine(matchResult);
                return thisResult;
            }

            /// <summary>
            /// Each With result becomes the starting bindings for ToFileOrOff. When With is absent
            /// on both sides, the outer loop runs once with currBs itself.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentBindings = currBs;
                if (!(compound is TdsMLEchoOptions))
                    yield break;
                var matchee = (TdsMLEchoOptions)compound;
                IEnumerable<IMatchResult> submatchResult;
                if (matchee.With.HasValue && WithPropMatcher.Specified)
                    submatchResult = WithPropMatcher.Matcher.MultiMatchAtom(matchee.With.Value, currentBindings, ctxt);
                else if (!matchee.With.HasValue && !WithPropMatcher.Specified)
                    submatchResult = MatchResult.SingleElementSequence(currentBindings);
                else
                    yield break;
                foreach (var withBindings in submatchResult)
                {
                    currentBindings = withBindings;
                    IEnumerable<IMatchResult> toFileOrOffResult;
                    // A Kind mismatch, or a Kind other than 1 or 2, breaks out on the first pass
                    // and leaves the sequence empty, even when With matched.
                    if (matchee.ToFileOrOff.Kind == ToFileOrOffPropMatcher.Kind)
                    {
                        if (matchee.ToFileOrOff.Kind == 1)
                            toFileOrOffResult = ToFileOrOffPropMatcher.Matcher.MultiMatchCompound(matchee.ToFileOrOff.Value1, currentBindings, ctxt);
                        else if (matchee.ToFileOrOff.Kind == 2)
                            toFileOrOffResult = ToFileOrOffPropMatcher.Matcher.MultiMatchAtom(matchee.ToFileOrOff.Value2, currentBindings, ctxt);
                        else break;
                    }
                    else break;
                    foreach (var toFileOrOffBindings in toFileOrOffResult)
                    {
                        currentBindings = toFileOrOffBindings;
                        yield return currentBindings;
                    };
                }
                ;
                yield break;
            }

            /// <summary>
            /// Writes the With clause and the ToFileOrOff clause joined by &amp;; the choice
            /// matcher writes its own alternative text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLEchoOptions _");
                builder.Append(": ("); //inner expr
                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ToFileOrOff` :");
                ToFileOrOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Implemented via 
        /// <seealso cref="TdsMLEndMload" />
        /// </summary>
        public class TdsMLEndMloadMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional Point atom; Specified decides whether the node must have one.
            /// </summary>
            private OptionMatcher PointPropMatcher;

            public TdsMLEndMloadMatcher(OptionMatcher PointPropMatcher) 
            {
                this.PointPropMatcher = PointPropMatcher;
            }

            /// <summary>
            /// Passes only when Point's presence agrees with Specified and, if Point is present,
            /// the atom matcher accepts it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsMLEndMload))
                    return MatchResult.Fail;
                var matchee = (TdsMLEndMload)compound;
                var thisResult = new MatchResult(true);
                IMatchResult matchResult;
                if (matchee.Point.HasValue && PointPropMatcher.Specified)
                    matchResult = PointPropMatcher.Matcher.MatchAtom(matchee.Point.Value);
                else if (!matchee.Point.HasValue && !PointPropMatcher.Specified)
                    matchResult = new MatchResult(true);
                else
                    matchResult = MatchResult.Fail;
                if (!matchResult.Success)
                    return matchResult;
                else
                    thisResult = thisResult.Combine(matchResult);
                return thisResult;
            }

            /// <summary>
            /// Yields one result per Point continuation, or currBs itself once when Point is absent
            /// and unspecified; a mismatch or another node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentBindings = currBs;
                if (!(compound is TdsMLEndMload))
                    yield break;
                var matchee = (TdsMLEndMload)compound;
                IEnumerable<IMatchResult> submatchResult;
                if (matchee.Point.HasValue && PointPropMatcher.Specified)
                    submatchResult = PointPropMatcher.Matcher.MultiMatchAtom(matchee.Point.Value, currentBindings, ctxt);
                else if (!matchee.Point.HasValue && !PointPropMatcher.Specified)
                    submatchResult = MatchResult.SingleElementSequence(currentBindings);
                else
                    yield break;
                foreach (var pointBindings in submatchResult)
                {
                    currentBindings = pointBindings;
                    yield return currentBindings;
                };
                yield break;
            }

            /// <summary>
            /// Writes (TdsMLEndMload _: ((@`_.Point` :X))), with X supplied by the Point matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLEndMload _");
                builder.Append(": ("); //inner expr
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Implemented via 
        /// <seealso cref="TdsMLEoc" />
        /// </summary>
        public class TdsMLEocMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional Point atom, handled with the same presence rule as in TdsMLEndMloadMatcher.
            /// </summary>
            private OptionMatcher PointPropMatcher;

            public TdsMLEocMatcher(OptionMatcher PointPropMatcher) 
            {
                this.PointPropMatcher = PointPropMatcher;
            }

            /// <summary>
            /// Same single-property check as TdsMLEndMloadMatcher, applied to TdsMLEoc nodes; any
            /// other node type fails at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsMLEoc))
                    return MatchResult.Fail;
                var matchee = (TdsMLEoc)compound;
                var thisResult = new MatchResult(true);
                IMatchResult matchResult;
                if (matchee.Point.HasValue && PointPropMatcher.Specified)
                    matchResult = PointPropMatcher.Matcher.MatchAtom(matchee.Point.Value);
                else if (!matchee.Point.HasValue && !PointPropMatcher.Specified)
                    matchResult = new MatchResult(true);
                else
                    matchResult = MatchResult.Fail;
                if (!matchResult.Success)
                    return matchResult;
                else
                    thisResult = thisResult.Combine(matchResult);
                return thisResult;
            }

            /// <summary>
            /// Yields each Point continuation of currBs, or currBs once when Point is absent on
            /// both sides.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentBindings = currBs;
                if (!(compound is TdsMLEoc))
                    yield break;
                var matchee = (TdsMLEoc)compound;
                IEnumerable<IMatchResult> submatchResult;
                if (matchee.Point.HasValue && PointPropMatcher.Specified)
                    submatchResult = PointPropMatcher.Matcher.MultiMatchAtom(matchee.Point.Value, currentBindings, ctxt);
                else if (!matchee.Point.HasValue && !PointPropMatcher.Specified)
                    submatchResult = MatchResult.SingleElementSequence(currentBindings);
                else
                    yield break;
                foreach (var pointBindings in submatchResult)
                {
                    currentBindings = pointBindings;
                    yield return currentBindings;
                };
                yield break;
            }

            /// <summary>
            /// Writes (TdsMLEoc _: ((@`_.Point` :X))), with X from the Point matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLEoc _");
                builder.Append(": ("); //inner expr
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Implemented via 
        /// <seealso cref="TdsMLErrLimit" />
        /// </summary>
        public class TdsMLErrLimitMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the ErrCount property as a compound, with no presence check.
            /// </summary>
            private IMatcher ErrCountPropMatcher;
            /// <summary>
            /// Optional ErrPercent, also matched as a compound when present.
            /// </summary>
            private OptionMatcher ErrPercentPropMatcher;

            public TdsMLErrLimitMatcher(IMatcher ErrCountPropMatcher,
                OptionMatcher ErrPercentPropMatcher) 
            {
                this.ErrCountPropMatcher = ErrCountPropMatcher;
                this.ErrPercentPropMatcher = ErrPercentPropMatcher;
            }

            /// <summary>
            /// ErrCount must match before ErrPercent is considered; the first failing result is
            /// returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsMLErrLimit))
                    return MatchResult.Fail;
                var matchee = (TdsMLErrLimit)compound;
                var thisResult = new MatchResult(true);
                var matchResult = ErrCountPropMatcher.MatchCompound(matchee.ErrCount);
                if (!matchResult.Success)
                    return matchResult;
                else
                    thisResult = thisResult.Combine(matchResult);
                // A node with no ErrPercent passes this step only if the pattern leaves ErrPercent
                // unspecified. In that case thisResult holds ErrCount's result combined with a
                // plain success.
                if (matchee.ErrPercent.HasValue && ErrPercentPropMatcher.Specified)
                    matchResult = ErrPercentPropMatcher.Matcher.MatchCompound(matchee.ErrPercent.Value);
                else if (!matchee.ErrPercent.HasValue && !ErrPercentPropMatcher.Specified)
                    matchResult = new MatchResult(true);
                else
                    matchResult = MatchResult.Fail;
                if (!matchResult.Success)
                    return matchResult;
                else
                    thisResult = thisResult.Combine(matchResult);
                return thisResult;
            }

            /// <summary>
            /// ErrCount's sequence drives the outer loop. Each of its binding sets seeds the
            /// ErrPercent step, or is yielded as is when ErrPercent is absent on both sides.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentBindings = currBs;
                if (!(compound is TdsMLErrLimit))
                    yield break;
                var matchee = (TdsMLErrLimit)compound;
                foreach (var errCountBindings in ErrCountPropMatcher.MultiMatchCompound(matchee.ErrCount, currentBindings, ctxt))
                {
                    currentBindings = errCountBindings;
                    IEnumerable<IMatchResult> submatchResult;
                    // A presence mismatch breaks out on the first ErrCount result, so nothing is
                    // yielded even though ErrCount matched.
                    if (matchee.ErrPercent.HasValue && ErrPercentPropMatcher.Specified)
                        submatchResult = ErrPercentPropMatcher.Matcher.MultiMatchCompound(matchee.ErrPercent.Value, currentBindings, ctxt);
                    else if (!matchee.ErrPercent.HasValue && !ErrPercentPropMatcher.Specified)
                        submatchResult = MatchResult.SingleElementSequence(currentBindings);
                    else
                        break;
                    foreach (var errPercentBindings in submatchResult)
                    {
                        currentBindings = errPercentBindings;
                        yield return currentBindings;
                    };
                }
                ;
                yield break;
            }

            /// <summary>
            /// Writes the ErrCount clause and the ErrPercent clause joined by &amp; inside the
            /// TdsMLErrLimit wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLErrLimit _");
                builder.Append(": ("); //inner expr
                builder.Append("(");
                builder.Append("@`_.ErrCount` :");
                ErrCountPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ErrPercent` :");
                ErrPercentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Implemented via 
        /// <seealso cref="TdsMLErrorTables" />
        /// </summary>
        public class TdsMLErrorTablesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over the TablesNames list, whose elements are TdsMLErrorTablesNames
            /// nodes.
            /// </summary>
            private ISeqMatcher<TdsMLErrorTablesNames> TablesNamesPropMatcher;

            public TdsMLErrorTablesMatcher(ISeqMatcher<TdsMLErrorTablesNames> TablesNamesPropMatcher) 
            {
                this.TablesNamesPropMatcher = TablesNamesPropMatcher;
            }

            /// <summary>
            /// Passes the whole TablesNames list, with 0 as the first argument, to the sequence
            /// matcher. Its failure is returned as is, and its success is combined into a fresh
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsMLErrorTables))
                    return MatchResult.Fail;
                var matchee = (TdsMLErrorTables)compound;
                var thisResult = new MatchResult(true);
                var matchResult = TablesNamesPropMatcher.Match(0, matchee.TablesNames);
                if (!matchResult.Success)
                    return matchResult;
                else
                    thisResult = thisResult.Combine(matchResult);
                return thisResult;
            }

            /// <summary>
            /// Yields each binding set the sequence matcher produces for the list, starting from
            /// currBs. A sequence pattern that can match in several ways gives several results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentBindings = currBs;
                if (!(compound is TdsMLErrorTables))
                    yield break;
                var matchee = (TdsMLErrorTables)compound;
                foreach (var tablesNamesBindings in TablesNamesPropMatcher.MultiMatch(0, matchee.TablesNames, currentBindings, ctxt))
                {
                    currentBindings = tablesNamesBindings;
                    yield return currentBindings;
                };
                yield break;
            }

            /// <summary>
            /// Writes (TdsMLErrorTables _: ((@`_.TablesNames` :X))), where X is the sequence
            /// pattern's own text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLErrorTables _");
                builder.Append(": ("); //inner expr
                builder.Append("(");
                builder.Append("@`_.TablesNames` :");
                TablesNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Implemented via 
        /// <seealso cref="TdsMLErrorTablesNames" />
        /// </summary>
        public partial class TdsMLErrorTablesNamesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the TableName01 and TableName02 properties, typed as plain IMatcher
            /// like the directly matched properties of the other matchers here.
            /// </summary>
            private IMatcher TableName01PropMatcher;
            private IMatcher TableName02PropMatcher;
        }
    }
}
