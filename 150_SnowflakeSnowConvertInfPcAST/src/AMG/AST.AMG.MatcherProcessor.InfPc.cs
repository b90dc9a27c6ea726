/*
 * Matches Informatica PowerCenter AST nodes against patterns built from per-property matchers, and
 * renders those patterns back as text. Each matcher class checks that the node has its concrete
 * type and then tests the node's properties in a fixed order. A property held as an OptionMatcher
 * is optional on both sides: it matches only when the node's value and the matcher's pattern are
 * both present, or both absent. Match returns a single combined result and stops at the first
 * failing property. MultiMatchCompound lazily enumerates every binding set, feeding each
 * property's bindings into the next property's matcher. GenerateMatchinePattern writes a
 * parenthesised pattern string with one clause per property.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Snowflake.SnowConvert.InfPc.AST.AMG;
/// <summary>
/// A Matcher Processor for a concrete AST.
/// </summary>
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// A Matcher for a type <see cref="InfPcConWfRunInfo"/>.
    /// </summary>
    public partial class InfPcConWfRunInfoMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Single-result match. It starts from a successful result and checks each optional
        /// property in turn. Each property's outcome is folded in with Combine, and the method
        /// returns early on the first failure. A node of any other type gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            // The type test comes first because every property read below needs the cast; any
            // other compound, including null, falls through to Fail.
            if (compound is InfPcConWfRunInfo)
            {
                InfPcConWfRunInfo casted = ((InfPcConWfRunInfo)(compound));
                result = new MatchResult(true);
                IMatchResult partialMatch;
                // Three-way presence rule for an optional property. If the node has a value and
                // the matcher has a pattern, the sub-matcher decides. If both are absent, the
                // property matches. If only one side is present, the property fails.
                if ((((casted.ConWfRunInstName.HasValue)
                            && this.ConWfRunInstNamePropMatcher.Specified)))
                {
                    partialMatch = this.ConWfRunInstNamePropMatcher.Matcher.MatchCompound(casted.ConWfRunInstName.Value);
                }
                else if ((((casted.ConWfRunInstName.HasValue == false)
                            && (this.ConWfRunInstNamePropMatcher.Specified == false))))
                {
                    // Nothing to compare on either side, so a neutral success is used; it still
                    // goes through Combine below so that both branches are handled the same way.
                    partialMatch = new MatchResult(true);
                }
                else
                {
                    // One side present and the other absent. For example, the node has a
                    // ConWfRunInstName but the pattern left it unspecified; that is treated as a
                    // mismatch, not as a wildcard.
                    partialMatch = MatchResult.Fail;
                }
                // Returns the failing partial result itself, not MatchResult.Fail, so a failure
                // produced by the sub-matcher reaches the caller unchanged. ConWfParamFile is then
                // never examined.
                if ((partialMatch.Success == false))
                {
                    return partialMatch;
                }
                // The accumulated result carries whatever the first property contributed, and the
                // next property is combined onto it.
                result = result.Combine(partialMatch);
                // Same presence rule, applied to the second and last optional property. The order
                // matters only for which failure is reported first.
                if ((((casted.ConWfParamFile.HasValue)
                            && this.ConWfParamFilePropMatcher.Specified)))
                {
                    partialMatch = this.ConWfParamFilePropMatcher.Matcher.MatchCompound(casted.ConWfParamFile.Value);
                }
                else if ((((casted.ConWfParamFile.HasValue == false)
                            && (this.ConWfParamFilePropMatcher.Specified == false))))
                {
                    partialMatch = new MatchResult(true);
                }
                else
                {
                    partialMatch = MatchResult.Fail;
                }
                if ((partialMatch.Success == false))
                {
                    return partialMatch;
                }
                result = result.Combine(partialMatch);
            }
            else
            {
                // Wrong node type: no property matcher is consulted.
                result = MatchResult.Fail;
            }
            return result;
        }

        /// <summary>
        /// Lazy multi-result match. Each yielded element is one complete binding set that extends
        /// currBs through both properties. A node of the wrong type, or a presence mismatch on
        /// either property, yields an empty sequence rather than a failure object.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // The running binding set. It is reassigned as each nested loop advances, so every
            // property matcher receives the bindings produced by the properties before it.
            IMatchResult currbsWithBindings = currBs;
            IEnumerable<IMatchResult> iterator_0;
            IEnumerable<IMatchResult> iterator_1;
            // If the type test fails, the iterator simply ends with no elements.
            if (compound is InfPcConWfRunInfo)
            {
                InfPcConWfRunInfo casted = ((InfPcConWfRunInfo)(compound));
                if ((((casted.ConWfRunInstName.HasValue)
                            && this.ConWfRunInstNamePropMatcher.Specified)))
                {
                    iterator_0 = this.ConWfRunInstNamePropMatcher.Matcher.MultiMatchCompound(casted.ConWfRunInstName.Value, currbsWithBindings, ctxt);
                }
                else if ((((casted.ConWfRunInstName.HasValue == false)
                            && (this.ConWfRunInstNamePropMatcher.Specified == false))))
                {
                    // Both sides are absent, so the property adds no bindings and the incoming set
                    // passes through as exactly one candidate.
                    iterator_0 = MatchResult.SingleElementSequence(currbsWithBindings);
                }
                else
                {
                    // A presence mismatch ends the whole enumeration before anything is yielded.
                    yield break;
                }
                // Backtracking over the first property: every binding set the first matcher
                // produces is tried against the second property.
                foreach (IMatchResult it_0 in iterator_0)
                {
                    // The second property's matcher must see the bindings from this particular
                    // alternative, not the original currBs.
                    currbsWithBindings = it_0;
                    if ((((casted.ConWfParamFile.HasValue)
                                && this.ConWfParamFilePropMatcher.Specified)))
                    {
                        iterator_1 = this.ConWfParamFilePropMatcher.Matcher.MultiMatchCompound(casted.ConWfParamFile.Value, currbsWithBindings, ctxt);
                    }
                    else if ((((casted.ConWfParamFile.HasValue == false)
                                && (this.ConWfParamFilePropMatcher.Specified == false))))
                    {
                        iterator_1 = MatchResult.SingleElementSequence(currbsWithBindings);
                    }
                    else
                    {
                        // This check depends only on the node and the pattern, not on it_0. So if
                        // it fails, it fails on the first pass, before any yield, and the sequence
                        // is empty.
                        yield break;
                    }
                    // Each binding set from the second property is a full match of the node. For
                    // example, two alternatives from the first property each followed by one from
                    // the second give two yielded results.
                    foreach (IMatchResult it_1 in iterator_1)
                    {
                        currbsWithBindings = it_1;
                        // The last property's binding set is the final result for this
                        // combination.
                        yield return currbsWithBindings;
                    }
                }
            }
        }

        /// <summary>
        /// Appends this matcher's textual pattern. With sub-patterns P1 and P2 the output is
        /// (InfPcConWfRunInfo _: ((@`_.ConWfRunInstName` :P1)&amp;(@`_.ConWfParamFile` :P2))). The
        /// sub-patterns are written by the OptionMatcher fields themselves, so their absent or
        /// present form is decided there.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("InfPcConWfRunInfo _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.ConWfRunInstName` :");
            // The property matcher writes directly into the same builder, so the append order here
            // fixes the final text.
            this.ConWfRunInstNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            // Property clauses are joined with '&', reflecting that Match requires all of them to
            // succeed.
            builder.Append('&');
            builder.Append('(');
            builder.Append("@`_.ConWfParamFile` :");
            this.ConWfParamFilePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            // Closes the property group and then the outer type clause, balancing the two openings
            // written at the start.
            builder.Append(')');
            builder.Append(')');
        }
    }

    /// <summary>
    /// A Matcher for a type <see cref="InfPcCustom"/>.
    /// </summary>
    public class InfPcCustomMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Pattern for a mandatory property. It is held as a plain IMatcher and is called with
        /// DailyFrequency directly, with no presence check.
        /// </summary>
        private IMatcher DailyFrequencyPropMatcher;

        /// <summary>
        /// Pattern for the optional Repeat property, subject to the both-present or both-absent
        /// rule.
        /// </summary>
        private OptionMatcher RepeatPropMatcher;

        /// <summary>
        /// Stores the given matchers as they are. Both are used unconditionally by Match,
        /// MultiMatchCompound and GenerateMatchinePattern, so neither may be null.
        /// </summary>
        public InfPcCustomMatcher(IMatcher DailyFrequencyPropMatcher, OptionMatcher RepeatPropMatcher)
        {
            this.DailyFrequencyPropMatcher = DailyFrequencyPropMatcher;
            this.RepeatPropMatcher = RepeatPropMatcher;
        }

        /// <summary>
        /// Matches an InfPcCustom node. DailyFrequency is always delegated, and Repeat uses the
        /// optional rule. The first failing property's result is returned as is.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfPcCustom)
            {
                InfPcCustom casted = ((InfPcCustom)(compound));
                result = new MatchResult(true);
                IMatchResult partialMatch;
                // No HasValue test here: DailyFrequency is matched as a required value, and the
                // sub-matcher alone decides success.
                partialMatch = this.DailyFrequencyPropMatcher.MatchCompound(casted.DailyFrequency);
                if ((partialMatch.Success == false))
                {
                    return partialMatch;
                }
                result = result.Combine(partialMatch);
                // Repeat matches if both the node's value and the pattern are present (the
                // sub-matcher decides) or both are absent. If only one is present, it fails.
                if ((((casted.Repeat.HasValue)
                            && this.RepeatPropMatcher.Specified)))
                {
                    partialMatch = this.RepeatPropMatcher.Matcher.MatchCompound(casted.Repeat.Value);
                }
                else if ((((casted.Repeat.HasValue == false)
                            && (this.RepeatPropMatcher.Specified == false))))
                {
                    partialMatch = new MatchResult(true);
                }
                else
                {
                    partialMatch = MatchResult.Fail;
                }
                if ((partialMatch.Success == false))
                {
                    return partialMatch;
                }
                // Both properties succeeded; the combined result from both is returned.
                result = result.Combine(partialMatch);
            }
            else
            {
                result = MatchResult.Fail;
            }
            return result;
        }

        /// <summary>
        /// Enumerates binding sets for an InfPcCustom node. The outer loop walks the alternatives
        /// for DailyFrequency, and the inner loop extends each one through Repeat.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currbsWithBindings = currBs;
            IEnumerable<IMatchResult> iterator_0;
            if (compound is InfPcCustom)
            {
                InfPcCustom casted = ((InfPcCustom)(compound));
                // The DailyFrequency sub-matcher may yield zero, one or many binding sets. Zero
                // means this method yields nothing.
                foreach (IMatchResult it in this.DailyFrequencyPropMatcher.MultiMatchCompound(casted.DailyFrequency, currbsWithBindings, ctxt))
                {
                    currbsWithBindings = it;
                    if ((((casted.Repeat.HasValue)
                                && this.RepeatPropMatcher.Specified)))
                    {
                        iterator_0 = this.RepeatPropMatcher.Matcher.MultiMatchCompound(casted.Repeat.Value, currbsWithBindings, ctxt);
                    }
                    else if ((((casted.Repeat.HasValue == false)
                                && (this.RepeatPropMatcher.Specified == false))))
                    {
                        iterator_0 = MatchResult.SingleElementSequence(currbsWithBindings);
                    }
                    else
                    {
                        // This presence mismatch does not depend on the DailyFrequency
                        // alternative, so it triggers on the first pass and the sequence ends
                        // empty.
                        yield break;
                    }
                    foreach (IMatchResult it_0 in iterator_0)
                    {
                        currbsWithBindings = it_0;
                        // One result per combination of DailyFrequency alternative and Repeat
                        // alternative.
                        yield return currbsWithBindings;
                    }
                }
            }
        }

        /// <summary>
        /// Produces (InfPcCustom _: ((@`_.DailyFrequency` :D)&amp;(@`_.Repeat` :R))), where D is
        /// written by the plain matcher and R by the OptionMatcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("InfPcCustom _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.DailyFrequency` :");
            this.DailyFrequencyPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append('&');
            builder.Append('(');
            builder.Append("@`_.Repeat` :");
            this.RepeatPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }

    /// <summary>
    /// A Matcher for a type <see cref="InfPcDailyFrequency"/>.
    /// </summary>
    public class InfPcDailyFrequencyMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// All three properties of this matcher are optional and each uses the both-present or
        /// both-absent rule.
        /// </summary>
        private OptionMatcher HoursPropMatcher;

        private OptionMatcher MinutesPropMatcher;

        private OptionMatcher RunOncePropMatcher;

        /// <summary>
        /// Keeps the three OptionMatchers in the order Hours, Minutes, RunOnce, which is also the
        /// order in which they are checked and emitted.
        /// </summary>
        public InfPcDailyFrequencyMatcher(OptionMatcher HoursPropMatcher, OptionMatcher MinutesPropMatcher, OptionMatcher RunOncePropMatcher)
        {
            this.HoursPropMatcher = HoursPropMatcher;
            this.MinutesPropMatcher = MinutesPropMatcher;
            this.RunOncePropMatcher = RunOncePropMatcher;
        }

        /// <summary>
        /// Checks Hours, then Minutes, then RunOnce. Example: if the node has Hours and Minutes but
        /// no RunOnce, and the pattern specifies all three, Hours and Minutes are delegated.
        /// RunOnce then hits the mismatch branch and Fail is returned, even though the earlier
        /// properties matched.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfPcDailyFrequency)
            {
                InfPcDailyFrequency casted = ((InfPcDailyFrequency)(compound));
                result = new MatchResult(true);
                IMatchResult partialMatch;
                // Hours: the sub-matcher is consulted only when both sides carry something.
                if ((((casted.Hours.HasValue)
                            && this.HoursPropMatcher.Specified)))
                {
                    partialMatch = this.HoursPropMatcher.Matcher.MatchCompound(casted.Hours.Value);
                }
                else if ((((casted.Hours.HasValue == false)
                            && (this.HoursPropMatcher.Specified == false))))
                {
                    partialMatch = new MatchResult(true);
                }
                else
                {
                    partialMatch = MatchResult.Fail;
                }
                // An early return here skips Minutes and RunOnce entirely.
                if ((partialMatch.Success == false))
                {
                    return partialMatch;
                }
                result = result.Combine(partialMatch);
                // Minutes is tested against the result already combined with Hours.
                if ((((casted.Minutes.HasValue)
                            && this.MinutesPropMatcher.Specified)))
                {
                    partialMatch = this.MinutesPropMatcher.Matcher.MatchCompound(casted.Minutes.Value);
                }
                else if ((((casted.Minutes.HasValue == false)
                            && (this.MinutesPropMatcher.Specified == false))))
                {
                    partialMatch = new MatchResult(true);
                }
                else
                {
                    partialMatch = MatchResult.Fail;
                }
                if ((partialMatch.Success == false))
                {
                    return partialMatch;
                }
                result = result.Combine(partialMatch);
                // RunOnce is the last optional property, under the same rule.
                if ((((casted.RunOnce.HasValue)
                            && this.RunOncePropMatcher.Specified)))
                {
                    partialMatch = this.RunOncePropMatcher.Matcher.MatchCompound(casted.RunOnce.Value);
                }
                else if ((((casted.RunOnce.HasValue == false)
                            && (this.RunOncePropMatcher.Specified == false))))
                {
                    partialMatch = new MatchResult(true);
                }
                else
                {
                    partialMatch = MatchResult.Fail;
                }
                if ((partialMatch.Success == false))
                {
                    return partialMatch;
                }
                // Reached only when all three properties passed, so the result holds the combined
                // contributions of Hours, Minutes and RunOnce.
                result = result.Combine(partialMatch);
            }
            else
            {
                result = MatchResult.Fail;
            }
            return result;
        }

        /// <summary>
        /// Three nested levels thread the bindings through Hours, Minutes and RunOnce. Example:
        /// Hours yields two binding sets, Minutes yields one for each, and RunOnce is absent on
        /// both sides and passes each through. That gives two yielded results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currbsWithBindings = currBs;
            IEnumerable<IMatchResult> iterator_0;
            IEnumerable<IMatchResult> iterator_1;
            IEnumerable<IMatchResult> iterator_2;
            if (compound is InfPcDailyFrequency)
            {
                InfPcDailyFrequency casted = ((InfPcDailyFrequency)(compound));
                if ((((casted.Hours.HasValue)
                            && this.HoursPropMatcher.Specified)))
                {
                    iterator_0 = this.HoursPropMatcher.Matcher.MultiMatchCompound(casted.Hours.Value, currbsWithBindings, ctxt);
                }
                else if ((((casted.Hours.HasValue == false)
                            && (this.HoursPropMatcher.Specified == false))))
                {
                    // An absent-on-both-sides property contributes exactly one pass-through
                    // candidate, so it neither multiplies nor drops results.
                    iterator_0 = MatchResult.SingleElementSequence(currbsWithBindings);
                }
                else
                {
                    // A mismatch at the first level: the iterator ends with no results.
                    yield break;
                }
                foreach (IMatchResult it_0 in iterator_0)
                {
                    currbsWithBindings = it_0;
                    if ((((casted.Minutes.HasValue)
                                && this.MinutesPropMatcher.Specified)))
                    {
                        iterator_1 = this.MinutesPropMatcher.Matcher.MultiMatchCompound(casted.Minutes.Value, currbsWithBindings, ctxt);
                    }
                    else if ((((casted.Minutes.HasValue == false)
                                && (this.MinutesPropMatcher.Specified == false))))
                    {
                        iterator_1 = MatchResult.SingleElementSequence(currbsWithBindings);
                    }
                    else
                    {
                        // Independent of the Hours alternative, so it stops the enumeration on the
                        // first Hours candidate, before anything is yielded.
                        yield break;
                    }
                    foreach (IMatchResult it_1 in iterator_1)
                    {
                        currbsWithBindings = it_1;
                        if ((((casted.RunOnce.HasValue)
                                    && this.RunOncePropMatcher.Specified)))
                        {
                            iterator_2 = this.RunOncePropMatcher.Matcher.MultiMatchCompound(casted.RunOnce.Value, currbsWithBindings, ctxt);
                        }
                        else if ((((casted.RunOnce.HasValue == false)
                                    && (this.RunOncePropMatcher.Specified == false))))
                        {
                            iterator_2 = MatchResult.SingleElementSequence(currbsWithBindings);
                        }
                        else
                        {
                            // Likewise independent of the earlier bindings: a RunOnce mismatch
                            // means no results at all.
                            yield break;
                        }
                        foreach (IMatchResult it_2 in iterator_2)
                        {
                            currbsWithBindings = it_2;
                            // Each yielded set has passed all three properties, in order.
                            yield return currbsWithBindings;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Emits three '&amp;'-joined clauses, giving (InfPcDailyFrequency _: ((@`_.Hours`
        /// :H)&amp;(@`_.Minutes` :M)&amp;(@`_.RunOnce` :R))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("InfPcDailyFrequency _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.Hours` :");
            this.HoursPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append('&');
            builder.Append('(');
            builder.Append("@`_.Minutes` :");
            this.MinutesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append('&');
            builder.Append('(');
            builder.Append("@`_.RunOnce` :");
            this.RunOncePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }

    /// <summary>
    /// A Matcher for a type <see cref="InfPcEndOptions"/>.
    /// </summary>
    public class InfPcEndOptionsMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Required property matcher, called on EndType without any presence check.
        /// </summary>
        private IMatcher EndTypePropMatcher;

        /// <summary>
        /// EndOn, EndAfter and RunForever are optional and follow the both-present or both-absent
        /// rule.
        /// </summary>
        private OptionMatcher EndOnPropMatcher;

        private OptionMatcher EndAfterPropMatcher;

        private OptionMatcher RunForeverPropMatcher;

        /// <summary>
        /// Stores one required and three optional matchers. All four are dereferenced on every call
        /// of the three methods below.
        /// </summary>
        public InfPcEndOptionsMatcher(IMatcher EndTypePropMatcher, OptionMatcher EndOnPropMatcher, OptionMatcher EndAfterPropMatcher, OptionMatcher RunForeverPropMatcher)
        {
            this.EndTypePropMatcher = EndTypePropMatcher;
            this.EndOnPropMatcher = EndOnPropMatcher;
            this.EndAfterPropMatcher = EndAfterPropMatcher;
            this.RunForeverPropMatcher = RunForeverPropMatcher;
        }

        /// <summary>
        /// Checks EndType first, then EndOn, EndAfter and RunForever, returning the first failing
        /// partial result. A non-InfPcEndOptions node gives Fail without touching any property.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfPcEndOptions)
            {
                InfPcEndOptions casted = ((InfPcEndOptions)(compound));
                result = new MatchResult(true);
                IMatchResult partialMatch;
                // EndType is always delegated. Whether a missing value can match is therefore up
                // to the given matcher.
                partialMatch = this.EndTypePropMatcher.MatchCompound(casted.EndType);
                if ((partialMatch.Success == false))
                {
                    return partialMatch;
                }
                result = result.Combine(partialMatch);
                // EndOn is compared only if both the node value and the pattern exist, and
                // succeeds trivially if neither does.
                if ((((casted.EndOn.HasValue)
                            && this.EndOnPropMatcher.Specified)))
                {
                    partialMatch = this.EndOnPropMatcher.Matcher.MatchCompound(casted.EndOn.Value);
                }
                else if ((((casted.EndOn.HasValue == false)
                            && (this.EndOnPropMatcher.Specified == false))))
                {
                    partialMatch = new MatchResult(true);
                }
                else
                {
                    partialMatch = MatchResult.Fail;
                }
                if ((partialMatch.Success == false))
                {
                    return partialMatch;
                }
                result = result.Combine(partialMatch);
                // EndAfter uses the same rule, checked only after EndType and EndOn passed.
                if ((((casted.EndAfter.HasValue)
                            && this.EndAfterPropMatcher.Specified)))
                {
                    partialMatch = this.EndAfterPropMatcher.Matcher.MatchCompound(casted.EndAfter.Value);
                }
                else if ((((casted.EndAfter.HasValue == false)
                            && (this.EndAfterPropMatcher.Specified == false))))
                {
                    partialMatch = new MatchResult(true);
                }
                else
                {
                    partialMatch = MatchResult.Fail;
                }
                if ((partialMatch.Success == false))
                {
                    return partialMatch;
                }
                result = result.Combine(partialMatch);
                // RunForever is the last check. A present value against an unspecified pattern, or
                // the reverse, fails here.
                if ((((casted.RunForever.HasValue)
                            && this.RunForeverPropMatcher.Specified)))
                {
                    partialMatch = this.RunForeverPropMatcher.Matcher.MatchCompound(casted.RunForever.Value);
                }
                else if ((((casted.RunForever.HasValue == false)
                            && (this.RunForeverPropMatcher.Specified == false))))
                {
                    partialMatch = new MatchResult(true);
                }
                else
                {
                    partialMatch = MatchResult.Fail;
                }
                if ((partialMatch.Success == false))
                {
                    return partialMatch;
                }
                result = result.Combine(partialMatch);
            }
            else
            {
                result = MatchResult.Fail;
            }
            return result;
        }

        /// <summary>
        /// Four nested loops: the required EndType, then the three optional properties. Each level
        /// extends the bindings of the level above. The number of results is the sum, over all
        /// paths, of the alternatives at each level, which can be zero.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currbsWithBindings = currBs;
            IEnumerable<IMatchResult> iterator_0;
            IEnumerable<IMatchResult> iterator_1;
            IEnumerable<IMatchResult> iterator_2;
            if (compound is InfPcEndOptions)
            {
                InfPcEndOptions casted = ((InfPcEndOptions)(compound));
                // Every EndType alternative is carried forward. Later optional properties then
                // filter or expand it.
                foreach (IMatchResult it in this.EndTypePropMatcher.MultiMatchCompound(casted.EndType, currbsWithBindings, ctxt))
                {
                    currbsWithBindings = it;
                    if ((((casted.EndOn.HasValue)
                                && this.EndOnPropMatcher.Specified)))
                    {
                        iterator_0 = this.EndOnPropMatcher.Matcher.MultiMatchCompound(casted.EndOn.Value, currbsWithBindings, ctxt);
                    }
                    else if ((((casted.EndOn.HasValue == false)
                                && (this.EndOnPropMatcher.Specified == false))))
                    {
                        iterator_0 = MatchResult.SingleElementSequence(currbsWithBindings);
                    }
                    else
                    {
                        // Presence mismatches depend only on the node and the pattern, so any of
                        // these breaks fires on the first outer pass and the sequence stays empty.
                        yield break;
                    }
                    foreach (IMatchResult it_0 in iterator_0)
                    {
                        currbsWithBindings = it_0;
                        if ((((casted.EndAfter.HasValue)
                                    && this.EndAfterPropMatcher.Specified)))
                        {
                            iterator_1 = this.EndAfterPropMatcher.Matcher.MultiMatchCompound(casted.EndAfter.Value, currbsWithBindings, ctxt);
                        }
                        else if ((((casted.EndAfter.HasValue == false)
                                    && (this.EndAfterPropMatcher.Specified == false))))
                        {
                            iterator_1 = MatchResult.SingleElementSequence(currbsWithBindings);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (IMatchResult it_1 in iterator_1)
                        {
                            currbsWithBindings = it_1;
                            if ((((casted.RunForever.HasValue)
                                        && this.RunForeverPropMatcher.Specified)))
                            {
                                iterator_2 = this.RunForeverPropMatcher.Matcher.MultiMatchCompound(casted.RunForever.Value, currbsWithBindings, ctxt);
                            }
                            else if ((((casted.RunForever.HasValue == false)
                                        && (this.RunForeverPropMatcher.Specified == false))))
                            {
                                iterator_2 = MatchResult.SingleElementSequence(currbsWithBindings);
                            }
                            else
                            {
                                // An empty sequence, not a failed result, is how a mismatch on
                                // RunForever shows up.
                                yield break;
                            }
                            foreach (IMatchResult it_2 in iterator_2)
                            {
                                currbsWithBindings = it_2;
                                // A full binding set covering EndType, EndOn, EndAfter and
                                // RunForever.
                                yield return currbsWithBindings;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes (InfPcEndOptions _: ((@`_.EndType` :E)&amp;(@`_.EndOn` :O)&amp;(@`_.EndAfter`
        /// :A)&amp;(@`_.RunForever` :F))), with clauses in the same order as the checks.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("InfPcEndOptions _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.EndType` :");
            this.EndTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append('&');
            builder.Append('(');
            builder.Append("@`_.EndOn` :");
            this.EndOnPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append('&');
            builder.Append('(');
            builder.Append("@`_.EndAfter` :");
            this.EndAfterPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append('&');
            builder.Append('(');
            builder.Append("@`_.RunForever` :");
            this.RunForeverPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }

    /// <summary>
    /// A Matcher for a type <see cref="InfPcErpSrcInfo"/>.
    /// </summary>
    public class InfPcErpSrcInfoMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// The only property checked by this matcher, and it is optional.
        /// </summary>
        private OptionMatcher SeblSrcInfoPropMatcher;

        public InfPcErpSrcInfoMatcher(OptionMatcher SeblSrcInfoPropMatcher)
        {
            this.SeblSrcInfoPropMatcher = SeblSrcInfoPropMatcher;
        }

        /// <summary>
        /// With one property, the outcome is that property's result combined onto a fresh success,
        /// or the failing partial result itself. A node of another type gives Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is InfPcErpSrcInfo)
            {
                InfPcErpSrcInfo casted = ((InfPcErpSrcInfo)(compound));
                result = new MatchResult(true);
                IMatchResult partialMatch;
                // Delegates only when the node has SeblSrcInfo and the pattern specifies one.
                if ((((casted.SeblSrcInfo.HasValue)
                            && this.SeblSrcInfoPropMatcher.Specified)))
                {
                    partialMatch = this.SeblSrcInfoPropMatcher.Matcher.MatchCompound(casted.SeblSrcInfo.Value);
                }
                else if ((((casted.SeblSrcInfo.HasValue == false)
                            && (this.SeblSrcInfoPropMatcher.Specified == false))))
                {
                    partialMatch = new MatchResult(true);
                }
                else
                {
                    partialMatch = MatchResult.Fail;
                }
                if ((partialMatch.Success == false))
                {
                    return partialMatch;
                }
                result = result.Combine(partialMatch);
            }
            else
            {
                result = MatchResult.Fail;
            }
            return result;
        }

        /// <summary>
        /// Yields each binding set that the SeblSrcInfo matcher produces, or the incoming currBs
        /// once when the property is absent on both sides.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currbsWithBindings = currBs;
            IEnumerable<IMatchResult> iterator_0;
            if (compound is InfPcErpSrcInfo)
            {
                InfPcErpSrcInfo casted = ((InfPcErpSrcInfo)(compound));
                if ((((casted.SeblSrcInfo.HasValue)
                            && this.SeblSrcInfoPropMatcher.Specified)))
                {
                    iterator_0 = this.SeblSrcInfoPropMatcher.Matcher.MultiMatchCompound(casted.SeblSrcInfo.Value, currbsWithBindings, ctxt);
                }
                else if ((((casted.SeblSrcInfo.HasValue == false)
                            && (this.SeblSrcInfoPropMatcher.Specified == false))))
                {
                    iterator_0 = MatchResult.SingleElementSequence(currbsWithBindings);
                }
                else
                {
                    // A presence mismatch or a wrong node type both end with an empty sequence.
                    yield break;
                }
                foreach (IMatchResult it_0 in iterator_0)
                {
                    currbsWithBindings = it_0;
                    yield return currbsWithBindings;
                }
            }
        }

        /// <summary>
        /// Produces (InfPcErpSrcInfo _: ((@`_.SeblSrcInfo` :S))); with one clause there is no
        /// '&amp;'.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append('(');
            builder.Append("InfPcErpSrcInfo _");
            builder.Append(": (");
            builder.Append('(');
            builder.Append("@`_.SeblSrcInfo` :");
            this.SeblSrcInfoPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(')');
            builder.Append(')');
            builder.Append(')');
        }
    }

    /// <summary>
    /// A Matcher for a type <see cref="InfPcExprMacro"/>.
    /// </summary>
    public partial class InfPcExprMacroMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Name and Expression are held as plain IMatchers, so they are required properties.
        /// </summary>
        private IMatcher NamePropMatcher;

        /// <summary>
        /// The OptionMatcher fields mark the optional properties, which follow the both-present or
        /// both-absent rule.
        /// </summary>
        private OptionMatcher DescriptionPropMatcher;

        private OptionMatcher ObjectVersionPropMatcher;

        private OptionMatcher PrototypePropMatcher;

        private IMatcher ExpressionPropMatcher;

        private OptionMatcher MacroTypePropMatcher;

        private OptionMatcher ReturnTypePropMatcher;

        private OptionMatcher VersionNumberPropMatcher;

        /// <summary>
        /// MacroArguments and MacroDependencies are matched as sequences, through ISeqMatcher typed
        /// by their element node types.
        /// </summary>
        private ISeqMatcher<InfPcMacroArgument> MacroArgumentsPropMatcher;

        private ISeqMatcher<InfPcNamedElement> MacroDependenciesPropMatcher;

        /// <summary>
        /// Stores the ten property matchers as given, in the order Name, Description,
        /// ObjectVersion, Prototype, Expression, MacroType, ReturnType, VersionNumber,
        /// MacroArguments, MacroDependencies. No argument is checked for null.
        /// </summary>
        public InfPcExprMacroMatcher(IMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher ObjectVersionPropMatcher, OptionMatcher PrototypePropMatcher, IMatcher ExpressionPropMatcher, OptionMatcher MacroTypePropMatcher, OptionMatcher ReturnTypePropMatcher, OptionMatcher VersionNumberPropMatcher, ISeqMatcher<InfPcMacroArgument> MacroArgumentsPropMatcher, ISeqMatcher<InfPcNamedElement> MacroDependenciesPropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.DescriptionPropMatcher = DescriptionPropMatcher;
            this.ObjectVersionPropMatcher = ObjectVersionPropMatcher;
            this.PrototypePropMatcher = PrototypePropMatcher;
            this.ExpressionPropMatcher = ExpressionPropMatcher;
            this.MacroTypePropMatcher = MacroTypePropMatcher;
            this.ReturnTypePropMatcher = ReturnTypePropMatcher;
            this.VersionNumberPropMatcher = VersionNumberPropMatcher;
            this.MacroArgumentsPropMatcher = MacroArgumentsPropMatcher;
            this.MacroDependenciesPropMatcher = MacroDependenciesPropMatcher;
        }
    }
}
