/*
 * Matches statistics-statement syntax nodes (help statistics, sample id and show statistics nodes)
 * against patterns built from per-property sub-matchers, all nested inside the abstract
 * MatcherProcessor. Each matcher first checks the node's runtime type, then visits the node's
 * properties in a fixed order. Optional properties go through an OptionMatcher, which succeeds
 * when value and pattern are both present and the sub-matcher agrees, or when both are absent, and
 * fails on any one-sided presence; required properties go straight to an IMatcher. Match returns
 * one combined result and stops at the first failing property, while MultiMatchCompound lazily
 * enumerates every combination of alternatives, threading the accumulated result from one property
 * into the next. GenerateMatchinePattern writes the same property order out as pattern text.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using global::System.Collections.Generic;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    using global::System.Linq;
    using global::System.Collections.Immutable;
    using global::System.Reflection;
    using global::System;
    using global::System.Text;
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdHelpStatisticsQcdMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Produces every way a TdHelpStatisticsQcd node can match this pattern, as a lazy
            /// sequence built by nested loops in the order Current, On, Name, Id, ForQuery,
            /// SampleId, UsingModified. Each level takes a result from the level above and passes
            /// it to the next property's matcher, so a property with two alternatives followed by
            /// one with three gives up to six yielded results. A node of any other type yields an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // cd always holds the result built up to the current property; each loop
                // overwrites it with its own element before descending, so the next matcher
                // extends that branch rather than a sibling's.
                IMatchResult cd = currBs;
                if ((compound is global::Miberia.T12Data.Sql.Ast.TdHelpStatisticsQcd))
                {
                    global::Miberia.T12Data.Sql.Ast.TdHelpStatisticsQcd c = ((global::Miberia.T12Data.Sql.Ast.TdHelpStatisticsQcd)(compound));
                    IEnumerable<IMatchResult> cm;
                    // Current is matched as an atom rather than a compound, so its sub-matcher is
                    // reached through MultiMatchAtom.
                    if ((c.Current.HasValue && CurrentPropMatcher.Specified))
                    {
                        cm = CurrentPropMatcher.Matcher.MultiMatchAtom(c.Current.Value, cd, ctxt);
                    }
                    else if ((c.Current.HasValue || CurrentPropMatcher.Specified))
                    {
                        // Exactly one of value and pattern is present here, so no match is
                        // possible and the sequence ends with nothing yielded.
                        yield break;
                    }
                    else
                    {
                        // Both absent counts as a match that adds nothing: the incoming result is
                        // passed on unchanged as a one-element sequence.
                        cm = MatchResult.SingleElementSequence(cd);
                    }
                    // Looping over each alternative for Current is what makes this a backtracking
                    // search: every later property is retried once per alternative.
                    foreach (IMatchResult sr in cm)
                    {
                        IEnumerable<IMatchResult> ct;
                        cd = sr;
                        // On is also an atom; the same three-way rule applies: both present means
                        // match, both absent means pass through, otherwise no result.
                        if ((c.On.HasValue && OnPropMatcher.Specified))
                        {
                            ct = OnPropMatcher.Matcher.MultiMatchAtom(c.On.Value, cd, ctxt);
                        }
                        else if ((!c.On.HasValue && !OnPropMatcher.Specified))
                        {
                            ct = MatchResult.SingleElementSequence(cd);
                        }
                        else
                        {
                            // Leaving this loop ends the sequence as well, since nothing follows
                            // the loop inside the method.
                            break;
                        }
                        foreach (IMatchResult ru in ct)
                        {
                            IEnumerable<IMatchResult> cv;
                            cd = ru;
                            // Name is a compound, so its sub-matcher uses MultiMatchCompound; the
                            // failing case below ends the whole sequence, including any outer
                            // alternatives not yet tried.
                            if ((c.Name.HasValue && NamePropMatcher.Specified))
                            {
                                cv = NamePropMatcher.Matcher.MultiMatchCompound(c.Name.Value, cd, ctxt);
                            }
                            else if ((!c.Name.HasValue && !NamePropMatcher.Specified))
                            {
                                cv = MatchResult.SingleElementSequence(cd);
                            }
                            else
                            {
                                // Whether Name has a value does not depend on the outer
                                // alternatives, so stopping the whole enumeration here gives the
                                // same outcome as trying the remaining ones.
                                yield break;
                            }
                            foreach (IMatchResult @or in cv)
                            {
                                IEnumerable<IMatchResult> et;
                                IEnumerable<IMatchResult> @if;
                                cd = @or;
                                // Id is required: there is no presence check, and IdPropMatcher is
                                // consulted directly for every result reaching this level.
                                foreach (IMatchResult on in IdPropMatcher.MultiMatchCompound(c.Id, cd, ctxt))
                                {
                                    cd = on;
                                    // ForQuery, SampleId and UsingModified below all follow the
                                    // same optional rule, each nested one level deeper than the
                                    // last.
                                    if ((c.ForQuery.HasValue && ForQueryPropMatcher.Specified))
                                    {
                                        et = ForQueryPropMatcher.Matcher.MultiMatchCompound(c.ForQuery.Value, cd, ctxt);
                                    }
                                    else if ((!c.ForQuery.HasValue && !ForQueryPropMatcher.Specified))
                                    {
                                        et = MatchResult.SingleElementSequence(cd);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (IMatchResult of in et)
                                    {
                                        IEnumerable<IMatchResult> @is;
                                        cd = of;
                                        if ((c.SampleId.HasValue && SampleIdPropMatcher.Specified))
                                        {
                                            @if = SampleIdPropMatcher.Matcher.MultiMatchCompound(c.SampleId.Value, cd, ctxt);
                                        }
                                        else if ((!c.SampleId.HasValue && !SampleIdPropMatcher.Specified))
                                        {
                                            @if = MatchResult.SingleElementSequence(cd);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        // SampleId here is matched as a compound node, unlike the
                                        // atom-valued SampleId inside TdSampleId.
                                        foreach (IMatchResult no in @if)
                                        {
                                            cd = no;
                                            if ((c.UsingModified.HasValue && UsingModifiedPropMatcher.Specified))
                                            {
                                                @is = UsingModifiedPropMatcher.Matcher.MultiMatchCompound(c.UsingModified.Value, cd, ctxt);
                                            }
                                            else if ((!c.UsingModified.HasValue && !UsingModifiedPropMatcher.Specified))
                                            {
                                                @is = MatchResult.SingleElementSequence(cd);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            // Only results that passed all seven properties reach
                                            // this innermost loop, and each one is yielded as a
                                            // separate full match.
                                            foreach (IMatchResult md in @is)
                                            {
                                                cd = md;
                                                yield return cd;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Appends this pattern as text of the form "(TdHelpStatisticsQcd _: ((@`_.Current`
            /// :&lt;sub&gt;)&amp;(@`_.On` :&lt;sub&gt;)&amp;...))", one parenthesised term per
            /// property joined by "&amp;", in the same order used while matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The underscore names the matched node, and each later "@`_.Prop`" term refers to
                // a property of that node.
                builder.Append("TdHelpStatisticsQcd _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Current` :");
                // Each sub-matcher appends its own pattern text to the same builder, so the output
                // is produced in one pass with nested patterns written inline.
                this.CurrentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.On` :");
                this.OnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Id` :");
                this.IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ForQuery` :");
                this.ForQueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SampleId` :");
                this.SampleIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UsingModified` :");
                this.UsingModifiedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The two closing parentheses balance the "(" opened at the start and the "(" that
                // follows the colon after the type name.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdSampleId nodes by an optional atom-valued SampleId followed by a required
        /// StatisticsId compound.
        /// </summary>
        public class TdSampleIdMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the optional SampleId atom; its Specified flag tells whether the
            /// pattern expects the property to be present.
            /// </summary>
            private OptionMatcher SampleIdPropMatcher;
            /// <summary>
            /// Sub-matcher for StatisticsId, which is always consulted because the property is
            /// required.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher StatisticsIdPropMatcher;
            /// <summary>
            /// Stores the two property matchers; the instance keeps them for every later Match,
            /// MultiMatchCompound and pattern-generation call.
            /// </summary>
            public TdSampleIdMatcher(OptionMatcher SampleIdPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher StatisticsIdPropMatcher)
            {
                this.SampleIdPropMatcher = SampleIdPropMatcher;
                this.StatisticsIdPropMatcher = StatisticsIdPropMatcher;
            }
            /// <summary>
            /// Returns one result for the node: Fail when the type differs or any property fails,
            /// otherwise the Combine of the per-property results in the order SampleId,
            /// StatisticsId.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult d;
                if ((compound is global::Miberia.T12Data.Sql.Ast.TdSampleId))
                {
                    IMatchResult e;
                    global::Miberia.T12Data.Sql.Ast.TdSampleId l = ((global::Miberia.T12Data.Sql.Ast.TdSampleId)(compound));
                    // Starts from a successful empty result so that Combine has something to
                    // extend even when no property adds anything.
                    d = new MatchResult(true);
                    // Example: SampleId absent and pattern unspecified gives success; SampleId
                    // present with pattern unspecified, or the reverse, gives Fail.
                    if ((l.SampleId.HasValue && SampleIdPropMatcher.Specified))
                    {
                        e = SampleIdPropMatcher.Matcher.MatchAtom(l.SampleId.Value);
                    }
                    else if ((!l.SampleId.HasValue && !SampleIdPropMatcher.Specified))
                    {
                        e = new MatchResult(true);
                    }
                    else
                    {
                        e = MatchResult.Fail;
                    }
                    // Returning the failed result itself, rather than the partial d, stops
                    // evaluation early and hands the caller that property's failure.
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    // StatisticsId has no presence check, so its matcher decides on its own what
                    // an absent or empty value means.
                    e = StatisticsIdPropMatcher.MatchCompound(l.StatisticsId);
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                }
                else
                {
                    // A node of any other type fails outright without any property being
                    // inspected.
                    d = MatchResult.Fail;
                }
                return d;
            }
            /// <summary>
            /// Lazy counterpart of Match: yields one result per combination of SampleId and
            /// StatisticsId alternatives, each extending the incoming currBs, and yields nothing
            /// for a node of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult l = currBs;
                if ((compound is global::Miberia.T12Data.Sql.Ast.TdSampleId))
                {
                    global::Miberia.T12Data.Sql.Ast.TdSampleId c = ((global::Miberia.T12Data.Sql.Ast.TdSampleId)(compound));
                    IEnumerable<IMatchResult> @as;
                    // SampleId is matched as an atom, so alternatives come from MultiMatchAtom
                    // applied to the unwrapped value.
                    if ((c.SampleId.HasValue && SampleIdPropMatcher.Specified))
                    {
                        @as = SampleIdPropMatcher.Matcher.MultiMatchAtom(c.SampleId.Value, l, ctxt);
                    }
                    else if ((c.SampleId.HasValue || SampleIdPropMatcher.Specified))
                    {
                        // Presence of value and pattern disagree, so the sequence ends empty.
                        yield break;
                    }
                    else
                    {
                        // Both absent: the incoming result moves on unchanged as the single
                        // alternative.
                        @as = MatchResult.SingleElementSequence(l);
                    }
                    foreach (IMatchResult by in @as)
                    {
                        l = by;
                        // For each SampleId alternative, the StatisticsId matcher is restarted
                        // from that alternative's result, so its bindings stay separate from the
                        // other branches.
                        foreach (IMatchResult bt in StatisticsIdPropMatcher.MultiMatchCompound(c.StatisticsId, l, ctxt))
                        {
                            l = bt;
                            yield return l;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(TdSampleId _: ((@`_.SampleId` :&lt;sub&gt;)&amp;(@`_.StatisticsId`
            /// :&lt;sub&gt;)))", with each sub-pattern appended by its matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSampleId _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SampleId` :");
                this.SampleIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StatisticsId` :");
                this.StatisticsIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdShowStatistics nodes on seven properties; Statistics and CollectOnTemporary
        /// are required, and the other five are optional.
        /// </summary>
        public class TdShowStatisticsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// InXmlOption, ValuesSequence and IndexAll hold compound values, while Summary and
            /// Current hold atoms, which decides whether MatchCompound or MatchAtom is called on
            /// their matchers.
            /// </summary>
            private OptionMatcher InXmlOptionPropMatcher;
            private OptionMatcher SummaryPropMatcher;
            private OptionMatcher CurrentPropMatcher;
            /// <summary>
            /// Required property matcher, always applied to the Statistics value.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher StatisticsPropMatcher;
            private OptionMatcher ValuesSequencePropMatcher;
            private OptionMatcher IndexAllPropMatcher;
            /// <summary>
            /// Required property matcher, always applied to the CollectOnTemporary value; it is the
            /// last property checked.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher CollectOnTemporaryPropMatcher;
            /// <summary>
            /// Stores one matcher per property; constructor parameters are in the same order the
            /// properties are visited while matching.
            /// </summary>
            public TdShowStatisticsMatcher(
                        OptionMatcher InXmlOptionPropMatcher,
                        OptionMatcher SummaryPropMatcher,
                        OptionMatcher CurrentPropMatcher,
                        global::Zenletia.Common.Tools.Matching.IMatcher StatisticsPropMatcher,
                        OptionMatcher ValuesSequencePropMatcher,
                        OptionMatcher IndexAllPropMatcher,
                        global::Zenletia.Common.Tools.Matching.IMatcher CollectOnTemporaryPropMatcher)
            {
                this.InXmlOptionPropMatcher = InXmlOptionPropMatcher;
                this.SummaryPropMatcher = SummaryPropMatcher;
                this.CurrentPropMatcher = CurrentPropMatcher;
                this.StatisticsPropMatcher = StatisticsPropMatcher;
                this.ValuesSequencePropMatcher = ValuesSequencePropMatcher;
                this.IndexAllPropMatcher = IndexAllPropMatcher;
                this.CollectOnTemporaryPropMatcher = CollectOnTemporaryPropMatcher;
            }
            /// <summary>
            /// Walks the properties in the order InXmlOption, Summary, Current, Statistics,
            /// ValuesSequence, IndexAll, CollectOnTemporary and returns the first failing result,
            /// or the Combine of all seven results when none fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult d;
                if ((compound is global::Miberia.T12Data.Sql.Ast.TdShowStatistics))
                {
                    IMatchResult e;
                    global::Miberia.T12Data.Sql.Ast.TdShowStatistics l = ((global::Miberia.T12Data.Sql.Ast.TdShowStatistics)(compound));
                    // Seed result that every successful property is combined into; if all optional
                    // properties are absent on both sides, only the two required matchers add to
                    // it.
                    d = new MatchResult(true);
                    // Optional rule: both present means delegate to the sub-matcher, both absent
                    // means success, and any one-sided presence means Fail.
                    if ((l.InXmlOption.HasValue && InXmlOptionPropMatcher.Specified))
                    {
                        e = InXmlOptionPropMatcher.Matcher.MatchCompound(l.InXmlOption.Value);
                    }
                    else if ((!l.InXmlOption.HasValue && !InXmlOptionPropMatcher.Specified))
                    {
                        e = new MatchResult(true);
                    }
                    else
                    {
                        e = MatchResult.Fail;
                    }
                    // Each property is checked right after it is computed, so later properties are
                    // never evaluated once one fails.
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    if ((l.Summary.HasValue && SummaryPropMatcher.Specified))
                    {
                        e = SummaryPropMatcher.Matcher.MatchAtom(l.Summary.Value);
                    }
                    else if ((!l.Summary.HasValue && !SummaryPropMatcher.Specified))
                    {
                        e = new MatchResult(true);
                    }
                    else
                    {
                        e = MatchResult.Fail;
                    }
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    if ((l.Current.HasValue && CurrentPropMatcher.Specified))
                    {
                        e = CurrentPropMatcher.Matcher.MatchAtom(l.Current.Value);
                    }
                    else if ((!l.Current.HasValue && !CurrentPropMatcher.Specified))
                    {
                        e = new MatchResult(true);
                    }
                    else
                    {
                        e = MatchResult.Fail;
                    }
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    // No presence check for Statistics: the matcher is always called with the
                    // property value as it stands.
                    e = StatisticsPropMatcher.MatchCompound(l.Statistics);
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    if ((l.ValuesSequence.HasValue && ValuesSequencePropMatcher.Specified))
                    {
                        e = ValuesSequencePropMatcher.Matcher.MatchCompound(l.ValuesSequence.Value);
                    }
                    else if ((!l.ValuesSequence.HasValue && !ValuesSequencePropMatcher.Specified))
                    {
                        e = new MatchResult(true);
                    }
                    else
                    {
                        e = MatchResult.Fail;
                    }
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    if ((l.IndexAll.HasValue && IndexAllPropMatcher.Specified))
                    {
                        e = IndexAllPropMatcher.Matcher.MatchCompound(l.IndexAll.Value);
                    }
                    else if ((!l.IndexAll.HasValue && !IndexAllPropMatcher.Specified))
                    {
                        e = new MatchResult(true);
                    }
                    else
                    {
                        e = MatchResult.Fail;
                    }
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    // CollectOnTemporary is required, so its matcher runs whenever every earlier
                    // property has passed.
                    e = CollectOnTemporaryPropMatcher.MatchCompound(l.CollectOnTemporary);
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                }
                else
                {
                    // Any other node type fails without touching its properties.
                    d = MatchResult.Fail;
                }
                return d;
            }
            /// <summary>
            /// Yields every full match of a TdShowStatistics node as nested enumerations in the
            /// same property order as Match, passing the running result from one property to the
            /// next.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cd = currBs;
                if ((compound is global::Miberia.T12Data.Sql.Ast.TdShowStatistics))
                {
                    global::Miberia.T12Data.Sql.Ast.TdShowStatistics c = ((global::Miberia.T12Data.Sql.Ast.TdShowStatistics)(compound));
                    IEnumerable<IMatchResult> cm;
                    if ((c.InXmlOption.HasValue && InXmlOptionPropMatcher.Specified))
                    {
                        cm = InXmlOptionPropMatcher.Matcher.MultiMatchCompound(c.InXmlOption.Value, cd, ctxt);
                    }
                    else if ((c.InXmlOption.HasValue || InXmlOptionPropMatcher.Specified))
                    {
                        // Exactly one side is present, so no alternative exists and the sequence
                        // ends empty.
                        yield break;
                    }
                    else
                    {
                        cm = MatchResult.SingleElementSequence(cd);
                    }
                    foreach (IMatchResult ru in cm)
                    {
                        IEnumerable<IMatchResult> ct;
                        cd = ru;
                        if ((c.Summary.HasValue && SummaryPropMatcher.Specified))
                        {
                            ct = SummaryPropMatcher.Matcher.MultiMatchAtom(c.Summary.Value, cd, ctxt);
                        }
                        else if ((!c.Summary.HasValue && !SummaryPropMatcher.Specified))
                        {
                            ct = MatchResult.SingleElementSequence(cd);
                        }
                        else
                        {
                            // Leaving this loop ends the sequence as well, since nothing follows
                            // the loop inside the method.
                            break;
                        }
                        foreach (IMatchResult @or in ct)
                        {
                            IEnumerable<IMatchResult> @do;
                            cd = @or;
                            // Current is an atom here, so alternatives come from MultiMatchAtom.
                            if ((c.Current.HasValue && CurrentPropMatcher.Specified))
                            {
                                @do = CurrentPropMatcher.Matcher.MultiMatchAtom(c.Current.Value, cd, ctxt);
                            }
                            else if ((!c.Current.HasValue && !CurrentPropMatcher.Specified))
                            {
                                @do = MatchResult.SingleElementSequence(cd);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (IMatchResult on in @do)
                            {
                                IEnumerable<IMatchResult> id;
                                IEnumerable<IMatchResult> @in;
                                cd = on;
                                // Statistics is required and contributes its alternatives
                                // directly, each one becoming the starting point for
                                // ValuesSequence.
                                foreach (IMatchResult of in StatisticsPropMatcher.MultiMatchCompound(c.Statistics, cd, ctxt))
                                {
                                    cd = of;
                                    if ((c.ValuesSequence.HasValue && ValuesSequencePropMatcher.Specified))
                                    {
                                        id = ValuesSequencePropMatcher.Matcher.MultiMatchCompound(c.ValuesSequence.Value, cd, ctxt);
                                    }
                                    else if ((!c.ValuesSequence.HasValue && !ValuesSequencePropMatcher.Specified))
                                    {
                                        id = MatchResult.SingleElementSequence(cd);
                                    }
                                    else
                                    {
                                        // Ends the whole sequence, including any outer
                                        // alternatives not yet enumerated, because presence of
                                        // this property does not change between branches.
                                        yield break;
                                    }
                                    foreach (IMatchResult no in id)
                                    {
                                        cd = no;
                                        if ((c.IndexAll.HasValue && IndexAllPropMatcher.Specified))
                                        {
                                            @in = IndexAllPropMatcher.Matcher.MultiMatchCompound(c.IndexAll.Value, cd, ctxt);
                                        }
                                        else if ((!c.IndexAll.HasValue && !IndexAllPropMatcher.Specified))
                                        {
                                            @in = MatchResult.SingleElementSequence(cd);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (IMatchResult md in @in)
                                        {
                                            cd = md;
                                            // The innermost required matcher for
                                            // CollectOnTemporary gives the final alternatives, and
                                            // each becomes a complete match.
                                            foreach (IMatchResult kw in CollectOnTemporaryPropMatcher.MultiMatchCompound(c.CollectOnTemporary, cd, ctxt))
                                            {
                                                cd = kw;
                                                // A result is yielded only after all seven
                                                // properties have agreed along one branch.
                                                yield return cd;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Emits "(TdShowStatistics _: ((@`_.InXmlOption`
            /// :&lt;sub&gt;)&amp;...&amp;(@`_.CollectOnTemporary` :&lt;sub&gt;)))", keeping the
            /// matching order so the text reflects how properties are checked.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdShowStatistics _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.InXmlOption` :");
                this.InXmlOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Summary` :");
                this.SummaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Current` :");
                this.CurrentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Statistics` :");
                this.StatisticsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ValuesSequence` :");
                this.ValuesSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexAll` :");
                this.IndexAllPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CollectOnTemporary` :");
                this.CollectOnTemporaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class TdShowStatisticsQCDMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional properties (OptionMatcher) and required ones (IMatcher) are mixed;
            /// Statistics, CollectOnTemporary and Id are the required ones.
            /// </summary>
            private OptionMatcher InXmlOptionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher StatisticsPropMatcher;
            private OptionMatcher ValuesSequencePropMatcher;
            private OptionMatcher IndexAllPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher CollectOnTemporaryPropMatcher;
            /// <summary>
            /// Required matcher for Id, always applied once CollectOnTemporary has passed.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher;
            private OptionMatcher ForQueryPropMatcher;
            private OptionMatcher SampleIdPropMatcher;
            private OptionMatcher UsingModifiedPropMatcher;
            /// <summary>
            /// Stores one matcher per property, in the same order Match visits them.
            /// </summary>
            public TdShowStatisticsQCDMatcher(
                        OptionMatcher InXmlOptionPropMatcher,
                        global::Zenletia.Common.Tools.Matching.IMatcher StatisticsPropMatcher,
                        OptionMatcher ValuesSequencePropMatcher,
                        OptionMatcher IndexAllPropMatcher,
                        global::Zenletia.Common.Tools.Matching.IMatcher CollectOnTemporaryPropMatcher,
                        global::Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher,
                        OptionMatcher ForQueryPropMatcher,
                        OptionMatcher SampleIdPropMatcher,
                        OptionMatcher UsingModifiedPropMatcher)
            {
                this.InXmlOptionPropMatcher = InXmlOptionPropMatcher;
                this.StatisticsPropMatcher = StatisticsPropMatcher;
                this.ValuesSequencePropMatcher = ValuesSequencePropMatcher;
                this.IndexAllPropMatcher = IndexAllPropMatcher;
                this.CollectOnTemporaryPropMatcher = CollectOnTemporaryPropMatcher;
                this.IdPropMatcher = IdPropMatcher;
                this.ForQueryPropMatcher = ForQueryPropMatcher;
                this.SampleIdPropMatcher = SampleIdPropMatcher;
                this.UsingModifiedPropMatcher = UsingModifiedPropMatcher;
            }
            /// <summary>
            /// Checks a TdShowStatisticsQCD node in the order InXmlOption, Statistics,
            /// ValuesSequence, IndexAll, CollectOnTemporary, Id, ForQuery, SampleId, UsingModified,
            /// returning the first failing result or else the Combine of all nine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult d;
                if ((compound is global::Miberia.T12Data.Sql.Ast.TdShowStatisticsQCD))
                {
                    IMatchResult e;
                    global::Miberia.T12Data.Sql.Ast.TdShowStatisticsQCD l = ((global::Miberia.T12Data.Sql.Ast.TdShowStatisticsQCD)(compound));
                    // Successful seed; each passing property is folded in with Combine in visit
                    // order.
                    d = new MatchResult(true);
                    if ((l.InXmlOption.HasValue && InXmlOptionPropMatcher.Specified))
                    {
                        e = InXmlOptionPropMatcher.Matcher.MatchCompound(l.InXmlOption.Value);
                    }
                    else if ((!l.InXmlOption.HasValue && !InXmlOptionPropMatcher.Specified))
                    {
                        e = new MatchResult(true);
                    }
                    else
                    {
                        e = MatchResult.Fail;
                    }
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    // Statistics is required, so its matcher is called with no presence check.
                    e = StatisticsPropMatcher.MatchCompound(l.Statistics);
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    if ((l.ValuesSequence.HasValue && ValuesSequencePropMatcher.Specified))
                    {
                        e = ValuesSequencePropMatcher.Matcher.MatchCompound(l.ValuesSequence.Value);
                    }
                    else if ((!l.ValuesSequence.HasValue && !ValuesSequencePropMatcher.Specified))
                    {
                        e = new MatchResult(true);
                    }
                    else
                    {
                        e = MatchResult.Fail;
                    }
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    if ((l.IndexAll.HasValue && IndexAllPropMatcher.Specified))
                    {
                        e = IndexAllPropMatcher.Matcher.MatchCompound(l.IndexAll.Value);
                    }
                    else if ((!l.IndexAll.HasValue && !IndexAllPropMatcher.Specified))
                    {
                        e = new MatchResult(true);
                    }
                    else
                    {
                        e = MatchResult.Fail;
                    }
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    e = CollectOnTemporaryPropMatcher.MatchCompound(l.CollectOnTemporary);
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    // Id is required, so its matcher runs without a presence check, as with
                    // Statistics and CollectOnTemporary.
                    e = IdPropMatcher.MatchCompound(l.Id);
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    // ForQuery, SampleId and UsingModified follow the optional rule, all three
                    // matched as compounds through MatchCompound.
                    if ((l.ForQuery.HasValue && ForQueryPropMatcher.Specified))
                    {
                        e = ForQueryPropMatcher.Matcher.MatchCompound(l.ForQuery.Value);
                    }
                    else if ((!l.ForQuery.HasValue && !ForQueryPropMatcher.Specified))
                    {
                        e = new MatchResult(true);
                    }
                    else
                    {
                        e = MatchResult.Fail;
                    }
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    if ((l.SampleId.HasValue && SampleIdPropMatcher.Specified))
                    {
                        e = SampleIdPropMatcher.Matcher.MatchCompound(l.SampleId.Value);
                    }
                    else if ((!l.SampleId.HasValue && !SampleIdPropMatcher.Specified))
                    {
                        e = new MatchResult(true);
                    }
                    else
                    {
                        e = MatchResult.Fail;
                    }
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                    if ((l.UsingModified.HasValue && UsingModifiedPropMatcher.Specified))
                    {
                        e = UsingModifiedPropMatcher.Matcher.MatchCompound(l.UsingModified.Value);
                    }
                    else if ((!l.UsingModified.HasValue && !UsingModifiedPropMatcher.Specified))
                    {
                        e = new MatchResult(true);
                    }
                    else
                    {
                        e = MatchResult.Fail;
                    }
                    if ((e.Success == false))
                    {
                        return e;
                    }
                    d = d.Combine(e);
                }
                else
                {
                    // Any other node type fails without inspecting properties.
                    d = MatchResult.Fail;
                }
                // On success this holds the Combine of all nine property results; failures have
                // already returned inside the type check.
                return d;
            }
        }
    }
}
