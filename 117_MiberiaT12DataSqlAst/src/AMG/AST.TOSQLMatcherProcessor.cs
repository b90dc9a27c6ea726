/*
 * Nested matcher classes for several table option nodes test a syntax tree node against a pattern
 * made of per-property matchers. Each class first checks the node's runtime type, then visits its
 * properties in a fixed order. Match returns a single combined result and stops at the first
 * property that fails. MultiMatchCompound lazily yields every binding space that survives all
 * properties, feeding each property's outputs into the next property's matcher as input.
 * GenerateMatchinePattern writes a textual form of the same pattern, nesting each property
 * matcher's own text in declaration order.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Snowflake.SnowConvert.Testbed.Contracts;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        /// <summary>
        /// Matches a TdTableIsolatedLoadingOption by its three optional properties No, Concurrent
        /// and Purpose, each paired with an OptionMatcher that records whether the pattern expects
        /// that property at all.
        /// </summary>
        public class TdTableIsolatedLoadingOptionMatcher : BaseTypeMatcher {
            /// <summary>
            /// Pattern for the optional No property; its Specified flag must agree with No.HasValue
            /// or the whole match fails.
            /// </summary>
            private OptionMatcher NoPropMatcher;
            private OptionMatcher ConcurrentPropMatcher;
            private OptionMatcher PurposePropMatcher;
            /// <summary>
            /// Stores the three option matchers as given; they are read on every call to Match,
            /// MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            public TdTableIsolatedLoadingOptionMatcher(OptionMatcher NoPropMatcher, OptionMatcher ConcurrentPropMatcher, OptionMatcher PurposePropMatcher) : 
                    base() {
                this.NoPropMatcher = NoPropMatcher;
                this.ConcurrentPropMatcher = ConcurrentPropMatcher;
                this.PurposePropMatcher = PurposePropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any other node type; otherwise folds each property's
            /// result into one success, or returns the first failing property result itself rather
            /// than the partial combination.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdTableIsolatedLoadingOption) {
                    TdTableIsolatedLoadingOption TdTableIsolatedLoadingOption = ((TdTableIsolatedLoadingOption)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult currentResult;
                    // A property matches only when presence agrees on both sides: value present
                    // with a specified matcher delegates to the inner matcher, value absent with
                    // an unspecified matcher succeeds, and either mismatch fails (for example No
                    // set but NoPropMatcher not specified).
                    if (TdTableIsolatedLoadingOption.No.HasValue && NoPropMatcher.Specified) {
                        currentResult = NoPropMatcher.Matcher.MatchAtom(TdTableIsolatedLoadingOption.No.Value);
                    }
                    else if ((!TdTableIsolatedLoadingOption.No.HasValue && !NoPropMatcher.Specified)) {
                        currentResult = new MatchResult(true);
                    }
                    else {
                        currentResult = MatchResult.Fail;
                    }
                    // Stopping here means later properties are never evaluated once one fails, so
                    // Concurrent and Purpose matchers are not called for a node whose No already
                    // failed.
                    if (!currentResult.Success) {
                        return currentResult;
                    }
                    // Accumulates successful property results in order No, Concurrent, Purpose,
                    // starting from a plain success so a node with no properties in play still
                    // yields success.
                    result = result.Combine(currentResult);
                    if (TdTableIsolatedLoadingOption.Concurrent.HasValue && ConcurrentPropMatcher.Specified) {
                        currentResult = ConcurrentPropMatcher.Matcher.MatchAtom(TdTableIsolatedLoadingOption.Concurrent.Value);
                    }
                    else if ((!TdTableIsolatedLoadingOption.Concurrent.HasValue && !ConcurrentPropMatcher.Specified)) {
                        currentResult = new MatchResult(true);
                    }
                    else {
                        currentResult = MatchResult.Fail;
                    }
                    if (!currentResult.Success) {
                        return currentResult;
                    }
                    result = result.Combine(currentResult);
                    // Purpose is passed to MatchCompound while No and Concurrent go through
                    // MatchAtom, so the inner matcher for Purpose must accept a compound value.
                    if (TdTableIsolatedLoadingOption.Purpose.HasValue && PurposePropMatcher.Specified) {
                        currentResult = PurposePropMatcher.Matcher.MatchCompound(TdTableIsolatedLoadingOption.Purpose.Value);
                    }
                    else if ((!TdTableIsolatedLoadingOption.Purpose.HasValue && !PurposePropMatcher.Specified)) {
                        currentResult = new MatchResult(true);
                    }
                    else {
                        currentResult = MatchResult.Fail;
                    }
                    if (!currentResult.Success) {
                        return currentResult;
                    }
                    result = result.Combine(currentResult);
                    return result;
                }
                // Reached for a null or differently typed node, since the is-test is false in both
                // cases.
                return MatchResult.Fail;
            }
            /// <summary>
            /// Lazily yields each binding space that satisfies No, then Concurrent, then Purpose,
            /// starting from currBs; a non-matching node type yields nothing at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // The binding space is threaded forward: each nested loop overwrites it with a
                // result from the previous property before matching the next one.
                IMatchResult currentBindingSpace = currBs;
                if (compound is TdTableIsolatedLoadingOption) {
                    TdTableIsolatedLoadingOption TdTableIsolatedLoadingOption = ((TdTableIsolatedLoadingOption)(compound));
                    IEnumerable<IMatchResult> currentResult;
                    if (TdTableIsolatedLoadingOption.No.HasValue && NoPropMatcher.Specified) {
                        currentResult = NoPropMatcher.Matcher.MultiMatchAtom(TdTableIsolatedLoadingOption.No.Value, currentBindingSpace, ctxt);
                    }
                    else if ((!TdTableIsolatedLoadingOption.No.HasValue && !NoPropMatcher.Specified)) {
                        // An absent value with an unspecified matcher passes the incoming binding
                        // space through unchanged as a one-element sequence.
                        currentResult = MatchResult.SingleElementSequence(currentBindingSpace);
                    }
                    else {
                        // A presence mismatch on No ends the sequence before anything is yielded.
                        yield break;
                    }
                    // foreach evaluates currentResult once, so reassigning currentResult inside
                    // the body for the next property does not change which sequence this loop
                    // walks.
                    foreach (IMatchResult cpropBs in currentResult) {
                        currentBindingSpace = cpropBs;
                        // Each No result is tried against Concurrent; with two No results and two
                        // Concurrent results per input, up to four spaces reach the Purpose step.
                        if (TdTableIsolatedLoadingOption.Concurrent.HasValue && ConcurrentPropMatcher.Specified) {
                            currentResult = ConcurrentPropMatcher.Matcher.MultiMatchAtom(TdTableIsolatedLoadingOption.Concurrent.Value, currentBindingSpace, ctxt);
                        }
                        else if ((!TdTableIsolatedLoadingOption.Concurrent.HasValue && !ConcurrentPropMatcher.Specified)) {
                            currentResult = MatchResult.SingleElementSequence(currentBindingSpace);
                        }
                        else {
                            // The presence check depends only on the node and the matcher, not on
                            // the binding space, so a mismatch is hit on the first pass and
                            // leaving this loop ends the sequence because nothing follows it.
                            break;
                        }
                        foreach (IMatchResult cpropBs1 in currentResult) {
                            currentBindingSpace = cpropBs1;
                            if (TdTableIsolatedLoadingOption.Purpose.HasValue && PurposePropMatcher.Specified) {
                                currentResult = PurposePropMatcher.Matcher.MultiMatchCompound(TdTableIsolatedLoadingOption.Purpose.Value, currentBindingSpace, ctxt);
                            }
                            else if ((!TdTableIsolatedLoadingOption.Purpose.HasValue && !PurposePropMatcher.Specified)) {
                                currentResult = MatchResult.SingleElementSequence(currentBindingSpace);
                            }
                            else {
                                // Ends the whole enumeration, including the outer loops, for a
                                // Purpose presence mismatch; as with Concurrent this happens
                                // before any space is yielded.
                                yield break;
                            }
                            foreach (IMatchResult cpropBs2 in currentResult) {
                                currentBindingSpace = cpropBs2;
                                // Every binding space that passed all three properties is yielded
                                // in nesting order, so results for the first No alternative come
                                // before those for the second.
                                yield return currentBindingSpace;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Appends the text "(TdTableIsolatedLoadingOption _: ((@`_.No`
            /// :N)&amp;(@`_.Concurrent` :C)&amp;(@`_.Purpose` :P)))", where N, C and P are the
            /// texts written by the three option matchers in that order.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append(("("));
                builder.Append(("TdTableIsolatedLoadingOption _"));
                builder.Append((": ("));
                builder.Append(("("));
                builder.Append(("@`_.No` :"));
                this.NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append((")"));
                builder.Append(("&"));
                builder.Append(("("));
                builder.Append(("@`_.Concurrent` :"));
                this.ConcurrentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append((")"));
                builder.Append(("&"));
                builder.Append(("("));
                builder.Append(("@`_.Purpose` :"));
                this.PurposePropMatcher.GenerateMatchinePattern(builder);
                builder.Append((")"));
                builder.Append((")"));
                builder.Append((")"));
            }
        }
        /// <summary>
        /// Matches any TdTableJournalNoModifierOption purely by type, as the node has no properties
        /// compared here.
        /// </summary>
        public class TdTableJournalNoModifierOptionMatcher : BaseTypeMatcher {
            public TdTableJournalNoModifierOptionMatcher() : 
                    base() {
            }
            public override IMatchResult Match(ICompound compound) {
                // The type test alone decides the outcome; the following cast cannot fail because
                // the is-test already passed.
                if (compound is TdTableJournalNoModifierOption) {
                    _ = ((TdTableJournalNoModifierOption)(compound));
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Yields the incoming binding space exactly once for a matching type and nothing
            /// otherwise, so it neither adds nor removes bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentBindingSpace = currBs;
                if (compound is TdTableJournalNoModifierOption) {
                    _ = ((TdTableJournalNoModifierOption)(compound));
                    yield return currentBindingSpace;
                    yield break;
                }
                else {
                    yield break;
                }
            }
            /// <summary>
            /// Writes "(TdTableJournalNoModifierOption _)" with no property section, since there is
            /// nothing to match inside.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append(("("));
                builder.Append(("TdTableJournalNoModifierOption _"));
                builder.Append((")"));
            }
        }
        /// <summary>
        /// Matches any TdTableJournalDualModifierOption by type alone, the same way as the
        /// no-modifier matcher.
        /// </summary>
        public class TdTableJournalDualModifierOptionMatcher : BaseTypeMatcher {
            public TdTableJournalDualModifierOptionMatcher() : 
                    base() {
            }
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdTableJournalDualModifierOption) {
                    _ = ((TdTableJournalDualModifierOption)(compound));
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// One-element sequence of currBs for a matching node, empty sequence for any other
            /// node or null.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentBindingSpace = currBs;
                if (compound is TdTableJournalDualModifierOption) {
                    _ = ((TdTableJournalDualModifierOption)(compound));
                    yield return currentBindingSpace;
                    yield break;
                }
                else {
                    yield break;
                }
            }
            /// <summary>
            /// Writes "(TdTableJournalDualModifierOption _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append(("("));
                builder.Append(("TdTableJournalDualModifierOption _"));
                builder.Append((")"));
            }
        }
        /// <summary>
        /// Matches a TdTableJournalLocalOrNotLocalModifierOption on its single optional Not
        /// property.
        /// </summary>
        public class TdTableJournalLocalOrNotLocalModifierOptionMatcher : BaseTypeMatcher {
            /// <summary>
            /// Pattern for Not; a node with Not set matches only if this matcher is specified, and
            /// a node without Not only if it is not.
            /// </summary>
            private OptionMatcher NotPropMatcher;
            public TdTableJournalLocalOrNotLocalModifierOptionMatcher(OptionMatcher NotPropMatcher) : 
                    base() {
                this.NotPropMatcher = NotPropMatcher;
            }
            /// <summary>
            /// Applies the presence rule to Not and returns the failing result directly, or the
            /// combination of a plain success with the Not result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdTableJournalLocalOrNotLocalModifierOption) {
                    TdTableJournalLocalOrNotLocalModifierOption TdTableJournalLocalOrNotLocalModifierOption = ((TdTableJournalLocalOrNotLocalModifierOption)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult currentResult;
                    // Not is an atom, so the inner matcher is asked through MatchAtom.
                    if (TdTableJournalLocalOrNotLocalModifierOption.Not.HasValue && NotPropMatcher.Specified) {
                        currentResult = NotPropMatcher.Matcher.MatchAtom(TdTableJournalLocalOrNotLocalModifierOption.Not.Value);
                    }
                    else if ((!TdTableJournalLocalOrNotLocalModifierOption.Not.HasValue && !NotPropMatcher.Specified)) {
                        currentResult = new MatchResult(true);
                    }
                    else {
                        currentResult = MatchResult.Fail;
                    }
                    if (!currentResult.Success) {
                        return currentResult;
                    }
                    result = result.Combine(currentResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Yields the spaces produced by matching Not against currBs, or currBs alone when Not
            /// is absent from both node and pattern.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentBindingSpace = currBs;
                if (compound is TdTableJournalLocalOrNotLocalModifierOption) {
                    TdTableJournalLocalOrNotLocalModifierOption TdTableJournalLocalOrNotLocalModifierOption = ((TdTableJournalLocalOrNotLocalModifierOption)(compound));
                    IEnumerable<IMatchResult> currentResult;
                    if (TdTableJournalLocalOrNotLocalModifierOption.Not.HasValue && NotPropMatcher.Specified) {
                        currentResult = NotPropMatcher.Matcher.MultiMatchAtom(TdTableJournalLocalOrNotLocalModifierOption.Not.Value, currentBindingSpace, ctxt);
                    }
                    else if ((!TdTableJournalLocalOrNotLocalModifierOption.Not.HasValue && !NotPropMatcher.Specified)) {
                        currentResult = MatchResult.SingleElementSequence(currentBindingSpace);
                    }
                    else {
                        // A presence mismatch yields nothing.
                        yield break;
                    }
                    foreach (IMatchResult cpropBs in currentResult) {
                        currentBindingSpace = cpropBs;
                        yield return currentBindingSpace;
                    }
                }
            }
            /// <summary>
            /// Writes "(TdTableJournalLocalOrNotLocalModifierOption _: ((@`_.Not` :X)))" with X
            /// written by NotPropMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append(("("));
                builder.Append(("TdTableJournalLocalOrNotLocalModifierOption _"));
                builder.Append((": ("));
                builder.Append(("("));
                builder.Append(("@`_.Not` :"));
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append((")"));
                builder.Append((")"));
                builder.Append((")"));
            }
        }
        /// <summary>
        /// Matches a TdTableJournalOption on two optional properties, NoOrDual and Before, checked
        /// in that order.
        /// </summary>
        public class TdTableJournalOptionMatcher : BaseTypeMatcher {
            private OptionMatcher NoOrDualPropMatcher;
            private OptionMatcher BeforePropMatcher;
            public TdTableJournalOptionMatcher(OptionMatcher NoOrDualPropMatcher, OptionMatcher BeforePropMatcher) : 
                    base() {
                this.NoOrDualPropMatcher = NoOrDualPropMatcher;
                this.BeforePropMatcher = BeforePropMatcher;
            }
            /// <summary>
            /// Same short-circuit scheme as the isolated loading matcher: the first failing
            /// property result is returned as is, otherwise both results are combined into the
            /// starting success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdTableJournalOption) {
                    TdTableJournalOption TdTableJournalOption = ((TdTableJournalOption)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult currentResult;
                    // NoOrDual is handed to MatchCompound, so its inner matcher sees a compound
                    // node, while Before below is matched as an atom.
                    if (TdTableJournalOption.NoOrDual.HasValue && NoOrDualPropMatcher.Specified) {
                        currentResult = NoOrDualPropMatcher.Matcher.MatchCompound(TdTableJournalOption.NoOrDual.Value);
                    }
                    else if ((!TdTableJournalOption.NoOrDual.HasValue && !NoOrDualPropMatcher.Specified)) {
                        currentResult = new MatchResult(true);
                    }
                    else {
                        currentResult = MatchResult.Fail;
                    }
                    if (!currentResult.Success) {
                        return currentResult;
                    }
                    result = result.Combine(currentResult);
                    if (TdTableJournalOption.Before.HasValue && BeforePropMatcher.Specified) {
                        currentResult = BeforePropMatcher.Matcher.MatchAtom(TdTableJournalOption.Before.Value);
                    }
                    else if ((!TdTableJournalOption.Before.HasValue && !BeforePropMatcher.Specified)) {
                        currentResult = new MatchResult(true);
                    }
                    else {
                        currentResult = MatchResult.Fail;
                    }
                    if (!currentResult.Success) {
                        return currentResult;
                    }
                    result = result.Combine(currentResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Threads currBs through NoOrDual and then Before, yielding each space that passes
            /// both.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentBindingSpace = currBs;
                if (compound is TdTableJournalOption) {
                    TdTableJournalOption TdTableJournalOption = ((TdTableJournalOption)(compound));
                    IEnumerable<IMatchResult> currentResult;
                    if (TdTableJournalOption.NoOrDual.HasValue && NoOrDualPropMatcher.Specified) {
                        currentResult = NoOrDualPropMatcher.Matcher.MultiMatchCompound(TdTableJournalOption.NoOrDual.Value, currentBindingSpace, ctxt);
                    }
                    else if ((!TdTableJournalOption.NoOrDual.HasValue && !NoOrDualPropMatcher.Specified)) {
                        currentResult = MatchResult.SingleElementSequence(currentBindingSpace);
                    }
                    else {
                        // Presence mismatch on NoOrDual ends the sequence empty.
                        yield break;
                    }
                    // The foreach holds its own enumerator over the NoOrDual results, so the
                    // reassignment of currentResult for Before inside the body leaves this loop
                    // unaffected.
                    foreach (IMatchResult cpropBs in currentResult) {
                        currentBindingSpace = cpropBs;
                        if (TdTableJournalOption.Before.HasValue && BeforePropMatcher.Specified) {
                            currentResult = BeforePropMatcher.Matcher.MultiMatchAtom(TdTableJournalOption.Before.Value, currentBindingSpace, ctxt);
                        }
                        else if ((!TdTableJournalOption.Before.HasValue && !BeforePropMatcher.Specified)) {
                            currentResult = MatchResult.SingleElementSequence(currentBindingSpace);
                        }
                        else {
                            // A Before presence mismatch is found on the first NoOrDual result,
                            // and leaving this loop ends the sequence since no code follows it.
                            break;
                        }
                        foreach (IMatchResult cpropBs1 in currentResult) {
                            currentBindingSpace = cpropBs1;
                            yield return currentBindingSpace;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(TdTableJournalOption _: ((@`_.NoOrDual` :A)&amp;(@`_.Before` :B)))",
            /// joining the two property patterns with "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append(("("));
                builder.Append(("TdTableJournalOption _"));
                builder.Append((": ("));
                builder.Append(("("));
                builder.Append(("@`_.NoOrDual` :"));
                this.NoOrDualPropMatcher.GenerateMatchinePattern(builder);
                builder.Append((")"));
                builder.Append(("&"));
                builder.Append(("("));
                builder.Append(("@`_.Before` :"));
                this.BeforePropMatcher.GenerateMatchinePattern(builder);
                builder.Append((")"));
                builder.Append((")"));
                builder.Append((")"));
            }
        }
        /// <summary>
        /// Matches a TdTableJournalTableOption on its Name property, which uses a plain IMatcher
        /// rather than an OptionMatcher.
        /// </summary>
        public class TdTableJournalTableOptionMatcher : BaseTypeMatcher {
            /// <summary>
            /// Unlike the option matchers, this has no Specified flag, so Name takes no part in the
            /// presence rule.
            /// </summary>
            private IMatcher NamePropMatcher;
            public TdTableJournalTableOptionMatcher(IMatcher NamePropMatcher) : 
                    base() {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Name is passed to the matcher with no presence check; the result is returned
            /// directly on failure or combined into the starting success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdTableJournalTableOption) {
                    TdTableJournalTableOption TdTableJournalTableOption = ((TdTableJournalTableOption)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult currentResult;
                    currentResult = NamePropMatcher.MatchCompound(TdTableJournalTableOption.Name);
                    if (!currentResult.Success) {
                        return currentResult;
                    }
                    result = result.Combine(currentResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Each binding space the Name matcher produces from currBs is yielded, so the count of
            /// results equals that matcher's count for this node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentBindingSpace = currBs;
                if (compound is TdTableJournalTableOption) {
                    TdTableJournalTableOption TdTableJournalTableOption = ((TdTableJournalTableOption)(compound));
                    foreach (IMatchResult cpropBs in NamePropMatcher.MultiMatchCompound(TdTableJournalTableOption.Name, currentBindingSpace, ctxt)) {
                        currentBindingSpace = cpropBs;
                        yield return currentBindingSpace;
                    }
                }
            }
            /// <summary>
            /// Writes "(TdTableJournalTableOption _: ((@`_.Name` :M)))" with M written by
            /// NamePropMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append(("("));
                builder.Append(("TdTableJournalTableOption _"));
                builder.Append((": ("));
                builder.Append(("("));
                builder.Append(("@`_.Name` :"));
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append((")"));
                builder.Append((")"));
                builder.Append((")"));
            }
        }
        /// <summary>
        /// Matches a TdTableLogOption on its single optional No property, with the same presence
        /// rule as the other option matchers.
        /// </summary>
        public class TdTableLogOptionMatcher : BaseTypeMatcher {
            private OptionMatcher NoPropMatcher;
            public TdTableLogOptionMatcher(OptionMatcher NoPropMatcher) : 
                    base() {
                this.NoPropMatcher = NoPropMatcher;
            }
            /// <summary>
            /// Fails on another node type or a presence mismatch; otherwise returns the No result
            /// combined into a plain success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdTableLogOption) {
                    TdTableLogOption TdTableLogOption = ((TdTableLogOption)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult currentResult;
                    // No is matched as an atom when both the value and the pattern are present.
                    if (TdTableLogOption.No.HasValue && NoPropMatcher.Specified) {
                        currentResult = NoPropMatcher.Matcher.MatchAtom(TdTableLogOption.No.Value);
                    }
                    else if ((!TdTableLogOption.No.HasValue && !NoPropMatcher.Specified)) {
                        currentResult = new MatchResult(true);
                    }
                    else {
                        currentResult = MatchResult.Fail;
                    }
                    if (!currentResult.Success) {
                        return currentResult;
                    }
                    result = result.Combine(currentResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Yields the spaces from matching No against currBs, or currBs once when No is absent
            /// on both sides.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentBindingSpace = currBs;
                if (compound is TdTableLogOption) {
                    TdTableLogOption TdTableLogOption = ((TdTableLogOption)(compound));
                    IEnumerable<IMatchResult> currentResult;
                    if (TdTableLogOption.No.HasValue && NoPropMatcher.Specified) {
                        currentResult = NoPropMatcher.Matcher.MultiMatchAtom(TdTableLogOption.No.Value, currentBindingSpace, ctxt);
                    }
                    else if ((!TdTableLogOption.No.HasValue && !NoPropMatcher.Specified)) {
                        currentResult = MatchResult.SingleElementSequence(currentBindingSpace);
                    }
                    else {
                        // Presence mismatch on No yields an empty sequence.
                        yield break;
                    }
                    foreach (IMatchResult cpropBs in currentResult) {
                        currentBindingSpace = cpropBs;
                        yield return currentBindingSpace;
                    }
                }
            }
            /// <summary>
            /// Writes "(TdTableLogOption _: ((@`_.No` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append(("("));
                builder.Append(("TdTableLogOption _"));
                builder.Append((": ("));
                builder.Append(("("));
                builder.Append(("@`_.No` :"));
                this.NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append((")"));
                builder.Append((")"));
                builder.Append((")"));
            }
        }
        public partial class TdTableMergeBlockRatioOptionMatcher : BaseTypeMatcher {
            /// <summary>
            /// Pattern for the optional Modifier property, matched as a compound; the fields below
            /// cover Assign, PercentValue and Percent in the order they are checked.
            /// </summary>
            private OptionMatcher ModifierPropMatcher;
            private OptionMatcher AssignPropMatcher;
            private OptionMatcher PercentValuePropMatcher;
            private OptionMatcher PercentPropMatcher;
            /// <summary>
            /// All four option matchers are required by the constructor and kept for the lifetime
            /// of the matcher.
            /// </summary>
            public TdTableMergeBlockRatioOptionMatcher(OptionMatcher ModifierPropMatcher, OptionMatcher AssignPropMatcher, OptionMatcher PercentValuePropMatcher, OptionMatcher PercentPropMatcher) : 
                    base() {
                this.ModifierPropMatcher = ModifierPropMatcher;
                this.AssignPropMatcher = AssignPropMatcher;
                this.PercentValuePropMatcher = PercentValuePropMatcher;
                this.PercentPropMatcher = PercentPropMatcher;
            }
            /// <summary>
            /// Checks Modifier, Assign, PercentValue and Percent in that order, returning the first
            /// failing property result or the combination of all four.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdTableMergeBlockRatioOption) {
                    TdTableMergeBlockRatioOption TdTableMergeBlockRatioOption = ((TdTableMergeBlockRatioOption)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult currentResult;
                    // Modifier uses MatchCompound; Assign and Percent use MatchAtom, and
                    // PercentValue uses MatchCompound again.
                    if (TdTableMergeBlockRatioOption.Modifier.HasValue && ModifierPropMatcher.Specified) {
                        currentResult = ModifierPropMatcher.Matcher.MatchCompound(TdTableMergeBlockRatioOption.Modifier.Value);
                    }
                    else if ((!TdTableMergeBlockRatioOption.Modifier.HasValue && !ModifierPropMatcher.Specified)) {
                        currentResult = new MatchResult(true);
                    }
                    else {
                        currentResult = MatchResult.Fail;
                    }
                    // Once Modifier fails, none of the later property matchers is called.
                    if (!currentResult.Success) {
                        return currentResult;
                    }
                    result = result.Combine(currentResult);
                    if (TdTableMergeBlockRatioOption.Assign.HasValue && AssignPropMatcher.Specified) {
                        currentResult = AssignPropMatcher.Matcher.MatchAtom(TdTableMergeBlockRatioOption.Assign.Value);
                    }
                    else if ((!TdTableMergeBlockRatioOption.Assign.HasValue && !AssignPropMatcher.Specified)) {
                        currentResult = new MatchResult(true);
                    }
                    else {
                        currentResult = MatchResult.Fail;
                    }
                    if (!currentResult.Success) {
                        return currentResult;
                    }
                    result = result.Combine(currentResult);
                    // PercentValue and Percent are tested independently, so a node may set one
                    // without the other as long as each agrees with its own matcher's Specified
                    // flag.
                    if (TdTableMergeBlockRatioOption.PercentValue.HasValue && PercentValuePropMatcher.Specified) {
                        currentResult = PercentValuePropMatcher.Matcher.MatchCompound(TdTableMergeBlockRatioOption.PercentValue.Value);
                    }
                    else if ((!TdTableMergeBlockRatioOption.PercentValue.HasValue && !PercentValuePropMatcher.Specified)) {
                        currentResult = new MatchResult(true);
                    }
                    else {
                        currentResult = MatchResult.Fail;
                    }
                    if (!currentResult.Success) {
                        return currentResult;
                    }
                    result = result.Combine(currentResult);
                    // The last property; for example, a node with Percent unset matches only when
                    // PercentPropMatcher is not specified.
                    if (TdTableMergeBlockRatioOption.Percent.HasValue && PercentPropMatcher.Specified) {
                        currentResult = PercentPropMatcher.Matcher.MatchAtom(TdTableMergeBlockRatioOption.Percent.Value);
                    }
                    else if ((!TdTableMergeBlockRatioOption.Percent.HasValue && !PercentPropMatcher.Specified)) {
                        currentResult = new MatchResult(true);
                    }
                    else {
                        currentResult = MatchResult.Fail;
                    }
                    if (!currentResult.Success) {
                        return currentResult;
                    }
                    result = result.Combine(currentResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Four nested loops thread currBs through Modifier, Assign, PercentValue and Percent,
            /// yielding each space that passes all four.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentBindingSpace = currBs;
                if (compound is TdTableMergeBlockRatioOption) {
                    TdTableMergeBlockRatioOption TdTableMergeBlockRatioOption = ((TdTableMergeBlockRatioOption)(compound));
                    IEnumerable<IMatchResult> currentResult;
                    if (TdTableMergeBlockRatioOption.Modifier.HasValue && ModifierPropMatcher.Specified) {
                        currentResult = ModifierPropMatcher.Matcher.MultiMatchCompound(TdTableMergeBlockRatioOption.Modifier.Value, currentBindingSpace, ctxt);
                    }
                    else if ((!TdTableMergeBlockRatioOption.Modifier.HasValue && !ModifierPropMatcher.Specified)) {
                        currentResult = MatchResult.SingleElementSequence(currentBindingSpace);
                    }
                    else {
                        // Modifier presence mismatch ends the sequence before any result.
                        yield break;
                    }
                    // Each loop's enumerator is fixed when it starts, so currentResult can be
                    // reassigned for the next property without disturbing the loop that is
                    // running.
                    foreach (IMatchResult cpropBs in currentResult) {
                        currentBindingSpace = cpropBs;
                        if (TdTableMergeBlockRatioOption.Assign.HasValue && AssignPropMatcher.Specified) {
                            currentResult = AssignPropMatcher.Matcher.MultiMatchAtom(TdTableMergeBlockRatioOption.Assign.Value, currentBindingSpace, ctxt);
                        }
                        else if ((!TdTableMergeBlockRatioOption.Assign.HasValue && !AssignPropMatcher.Specified)) {
                            currentResult = MatchResult.SingleElementSequence(currentBindingSpace);
                        }
                        else {
                            // Leaving the Modifier loop ends the sequence because nothing follows
                            // it; the Assign check does not depend on the binding space, so this
                            // happens on the first pass.
                            break;
                        }
                        foreach (IMatchResult cpropBs1 in currentResult) {
                            currentBindingSpace = cpropBs1;
                            if (TdTableMergeBlockRatioOption.PercentValue.HasValue && PercentValuePropMatcher.Specified) {
                                currentResult = PercentValuePropMatcher.Matcher.MultiMatchCompound(TdTableMergeBlockRatioOption.PercentValue.Value, currentBindingSpace, ctxt);
                            }
                            else if ((!TdTableMergeBlockRatioOption.PercentValue.HasValue && !PercentValuePropMatcher.Specified)) {
                                currentResult = MatchResult.SingleElementSequence(currentBindingSpace);
                            }
                            else {
                                // Ends the whole enumeration for a PercentValue presence mismatch.
                                yield break;
                            }
                            foreach (IMatchResult cpropBs2 in currentResult) {
                                currentBindingSpace = cpropBs2;
                                if (TdTableMergeBlockRatioOption.Percent.HasValue && PercentPropMatcher.Specified) {
                                    currentResult = PercentPropMatcher.Matcher.MultiMatchAtom(TdTableMergeBlockRatioOption.Percent.Value, currentBindingSpace, ctxt);
                                }
                                else if ((!TdTableMergeBlockRatioOption.Percent.HasValue && !PercentPropMatcher.Specified)) {
                                    currentResult = MatchResult.SingleElementSequence(currentBindingSpace);
                                }
                                else {
                                    // Ends the whole enumeration for a Percent presence mismatch.
                                    yield break;
                                }
                                foreach (IMatchResult cpropBs3 in currentResult) {
                                    currentBindingSpace = cpropBs3;
                                    // With one result per property the single incoming space is
                                    // yielded once; branching inner matchers multiply the count,
                                    // for example two Assign results times three Percent results
                                    // give six spaces.
                                    yield return currentBindingSpace;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
