/*
 * Matches statement nodes for dropping statistics, help statistics and query references against
 * patterns built from per-property sub-matchers, and renders those patterns as text. Each matcher
 * tests the node's runtime type, then visits its properties in a fixed order. Match stops at the
 * first failing property and folds the successes together with Combine. MultiMatchCompound passes
 * a binding state through nested enumerations, so each yielded result carries one consistent
 * choice for every property. Optional properties pair with OptionMatcher fields whose Specified
 * flag must agree with whether the node holds a value.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Collections;
using System.Collections.Immutable;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        
        /// <summary>
        /// Matches a TdDropStatistics node by checking Statistics, IndexAll, On and
        /// CollectOnTemporary in that order; the same order is used by Match, MultiMatchCompound
        /// and the generated pattern text.
        /// </summary>
        public class TdDropStatisticsMatcher : BaseTypeMatcher
        {
            private IMatcher StatisticsPropMatcher;
            /// <summary>
            /// A sequence matcher, because IndexAll on this node type is a collection of
            /// TdCollectExpr items rather than a single child.
            /// </summary>
            private ISeqMatcher<TdCollectExpr> IndexAllPropMatcher;
            /// <summary>
            /// Wraps an optional sub-matcher; Specified tells whether the pattern expects On to be
            /// present, and Matcher is only consulted when it is.
            /// </summary>
            private OptionMatcher OnPropMatcher;
            private IMatcher CollectOnTemporaryPropMatcher;

            public TdDropStatisticsMatcher(IMatcher StatisticsPropMatcher, ISeqMatcher<TdCollectExpr> IndexAllPropMatcher, OptionMatcher OnPropMatcher, IMatcher CollectOnTemporaryPropMatcher)
            {
                this.StatisticsPropMatcher = StatisticsPropMatcher;
                this.IndexAllPropMatcher = IndexAllPropMatcher;
                this.OnPropMatcher = OnPropMatcher;
                this.CollectOnTemporaryPropMatcher = CollectOnTemporaryPropMatcher;
            }

            /// <summary>
            /// Returns the first failing sub-result unchanged, so a caller sees the failure from
            /// the property that rejected the node; on success it returns every property result
            /// combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdDropStatistics)
                {
                    TdDropStatistics node = (TdDropStatistics)compound;
                    // Starts from a plain success so that Combine can fold in each property
                    // result, including when a property contributes no bindings of its own.
                    IMatchResult resultAccum = new MatchResult(true);
                    IMatchResult aux;


                    aux = StatisticsPropMatcher.MatchCompound(node.Statistics);
                    if (!aux.Success) return aux;
                    resultAccum = resultAccum.Combine(aux);

                    // The sequence is matched from position 0, so the sub-matcher sees the whole
                    // IndexAll list.
                    aux = IndexAllPropMatcher.Match(0, node.IndexAll);
                    if (!aux.Success) return aux;
                    resultAccum = resultAccum.Combine(aux);

                    // Three cases: value present and pattern specified delegates to the atom
                    // matcher; both absent counts as success; a value present with no pattern, or
                    // a pattern with no value, fails.
                    if (node.On.HasValue && OnPropMatcher.Specified)
                        aux = OnPropMatcher.Matcher.MatchAtom(node.On.Value);
                    else if (!node.On.HasValue && !OnPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = (MatchResult.Fail);
                    if (!aux.Success) return (aux);
                    resultAccum = resultAccum.Combine(aux);

                    aux = CollectOnTemporaryPropMatcher.MatchCompound(node.CollectOnTemporary);
                    if (!aux.Success) return aux;
                    resultAccum = resultAccum.Combine(aux);

                    // Reaching here means all four properties succeeded, and the accumulated
                    // result holds the combined outcome of each.
                    return resultAccum;
                }
                // Nodes of any other type are rejected outright without consulting any
                // sub-matcher.
                return (MatchResult.Fail);
            }

            /// <summary>
            /// Lazily enumerates every way the node can match, starting from the bindings in
            /// currBs; a node of the wrong type yields nothing at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs carries the state built so far; each nested loop replaces it with the
                // alternative produced by the previous property before matching the next one.
                IMatchResult bs = currBs;
                if (compound is TdDropStatistics)
                {
                    TdDropStatistics node = (TdDropStatistics)compound;
                    // Each Statistics alternative is explored in turn, and the inner loops run to
                    // completion for it before the next alternative is tried.
                    foreach (var aux1 in StatisticsPropMatcher.MultiMatchCompound(node.Statistics, bs, ctxt))
                    {
                        bs = aux1;
                        // MultiMatch on the IndexAll sequence can itself produce several
                        // alternatives, each extending the state chosen for Statistics.
                        foreach (var aux2 in IndexAllPropMatcher.MultiMatch(0, node.IndexAll, bs, ctxt))
                        {
                            bs = aux2;
                            IEnumerable<IMatchResult> aux;
                            // The presence check depends only on the node and the pattern, not on
                            // bs, so a mismatch is found the first time this point is reached,
                            // before anything has been yielded, and yield break then ends the
                            // whole sequence empty.
                            if (node.On.HasValue && OnPropMatcher.Specified)
                                aux = OnPropMatcher.Matcher.MultiMatchAtom(node.On.Value, bs, ctxt);
                            else if (!node.On.HasValue && !OnPropMatcher.Specified)
                                aux = MatchResult.SingleElementSequence(bs);
                            else
                                yield break;
                            // When On is absent on both sides, SingleElementSequence makes this
                            // loop run once with the state unchanged.
                            foreach (var aux3 in aux)
                            {
                                bs = aux3;
                                foreach (var aux4 in CollectOnTemporaryPropMatcher.MultiMatchCompound(node.CollectOnTemporary, bs, ctxt))
                                {
                                    bs = aux4;
                                    // Each result yielded here is a state in which all four
                                    // properties matched along one path through the alternatives.
                                    yield return bs;

                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends the pattern as text in the form "(TdDropStatistics _: ((@`_.Statistics`
            /// :&lt;sub&gt;)&amp;(@`_.IndexAll` :&lt;sub&gt;)&amp;(@`_.On`
            /// :&lt;sub&gt;)&amp;(@`_.CollectOnTemporary` :&lt;sub&gt;)))", where each sub-matcher
            /// writes its own part in place of &lt;sub&gt;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropStatistics _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Statistics` :");
                StatisticsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.IndexAll` :");
                IndexAllPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.On` :");
                OnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.CollectOnTemporary` :");
                CollectOnTemporaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }





        }



        /// <summary>
        /// Matches a TdDropStatisticsIndexAtEnd node; unlike TdDropStatisticsMatcher, IndexAll is
        /// checked last and is an optional single compound rather than a sequence.
        /// </summary>
        public class TdDropStatisticsIndexAtEndMatcher : BaseTypeMatcher
        {
            private IMatcher StatisticsPropMatcher;
            private OptionMatcher OnPropMatcher;
            private IMatcher CollectOnTemporaryPropMatcher;
            /// <summary>
            /// Optional compound matcher for IndexAll, using the same presence rule as On: both
            /// present delegates, both absent succeeds, otherwise fail.
            /// </summary>
            private OptionMatcher IndexAllPropMatcher;

            public TdDropStatisticsIndexAtEndMatcher(IMatcher StatisticsPropMatcher, OptionMatcher OnPropMatcher, IMatcher CollectOnTemporaryPropMatcher, OptionMatcher IndexAllPropMatcher)
            {
                this.StatisticsPropMatcher = StatisticsPropMatcher;
                this.OnPropMatcher = OnPropMatcher;
                this.CollectOnTemporaryPropMatcher = CollectOnTemporaryPropMatcher;
                this.IndexAllPropMatcher = IndexAllPropMatcher;
            }

            /// <summary>
            /// Checks Statistics, On, CollectOnTemporary and then IndexAll, returning at the first
            /// failure; the order matches MultiMatchCompound and the pattern text.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdDropStatisticsIndexAtEnd)
                {
                    TdDropStatisticsIndexAtEnd node = (TdDropStatisticsIndexAtEnd)compound;
                    IMatchResult resultAccum = new MatchResult(true);
                    IMatchResult aux;


                    aux = StatisticsPropMatcher.MatchCompound(node.Statistics);
                    if (!aux.Success) return aux;
                    resultAccum = resultAccum.Combine(aux);

                    if (node.On.HasValue && OnPropMatcher.Specified)
                        aux = OnPropMatcher.Matcher.MatchAtom(node.On.Value);
                    else if (!node.On.HasValue && !OnPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = (MatchResult.Fail);
                    if (!aux.Success) return (aux);
                    resultAccum = resultAccum.Combine(aux);

                    aux = CollectOnTemporaryPropMatcher.MatchCompound(node.CollectOnTemporary);
                    if (!aux.Success) return aux;
                    resultAccum = resultAccum.Combine(aux);

                    // IndexAll is matched with MatchCompound, since its value here is a node
                    // rather than an atom.
                    if (node.IndexAll.HasValue && IndexAllPropMatcher.Specified)
                        aux = IndexAllPropMatcher.Matcher.MatchCompound(node.IndexAll.Value);
                    else if (!node.IndexAll.HasValue && !IndexAllPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = (MatchResult.Fail);
                    if (!aux.Success) return (aux);
                    resultAccum = resultAccum.Combine(aux);

                    return resultAccum;
                }
                return (MatchResult.Fail);
            }

            /// <summary>
            /// Yields one result for each combination of alternatives across the four properties,
            /// extending currBs; wrong-typed nodes yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TdDropStatisticsIndexAtEnd)
                {
                    TdDropStatisticsIndexAtEnd node = (TdDropStatisticsIndexAtEnd)compound;
                    foreach (var aux1 in StatisticsPropMatcher.MultiMatchCompound(node.Statistics, bs, ctxt))
                    {
                        bs = aux1;
                        IEnumerable<IMatchResult> aux;
                        // On a presence mismatch, break leaves the loop over Statistics results,
                        // and because nothing follows that loop the enumeration ends with no
                        // results, since the mismatch is found before anything is yielded.
                        if (node.On.HasValue && OnPropMatcher.Specified)
                            aux = OnPropMatcher.Matcher.MultiMatchAtom(node.On.Value, bs, ctxt);
                        else if (!node.On.HasValue && !OnPropMatcher.Specified)
                            aux = MatchResult.SingleElementSequence(bs);
                        else
                            break;
                        foreach (var aux2 in aux)
                        {
                            bs = aux2;
                            foreach (var aux3 in CollectOnTemporaryPropMatcher.MultiMatchCompound(node.CollectOnTemporary, bs, ctxt))
                            {
                                bs = aux3;
                                IEnumerable<IMatchResult> aux4;
                                // As with On, this presence check does not depend on bs, so a
                                // mismatch is seen the first time it is reached and yield break
                                // ends the sequence before any result is produced.
                                if (node.IndexAll.HasValue && IndexAllPropMatcher.Specified)
                                    aux4 = IndexAllPropMatcher.Matcher.MultiMatchCompound(node.IndexAll.Value, bs, ctxt);
                                else if (!node.IndexAll.HasValue && !IndexAllPropMatcher.Specified)
                                    aux4 = MatchResult.SingleElementSequence(bs);
                                else
                                    yield break;
                                foreach (var aux5 in aux4)
                                {
                                    bs = aux5;
                                    yield return bs;

                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdDropStatisticsIndexAtEnd _: (...))" with the four property clauses joined
            /// by "&amp;", with IndexAll last to match the order used when matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropStatisticsIndexAtEnd _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Statistics` :");
                StatisticsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.On` :");
                OnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.CollectOnTemporary` :");
                CollectOnTemporaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.IndexAll` :");
                IndexAllPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }





        }



        /// <summary>
        /// Matches a TdForQuery node by delegating its single QueryId property to one sub-matcher.
        /// </summary>
        public class TdForQueryMatcher : BaseTypeMatcher
        {
            private IMatcher QueryIdPropMatcher;

            public TdForQueryMatcher(IMatcher QueryIdPropMatcher)
            {
                this.QueryIdPropMatcher = QueryIdPropMatcher;
            }

            /// <summary>
            /// The result is the QueryId sub-result combined into an initial success, or that
            /// sub-result itself when it fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdForQuery)
                {
                    TdForQuery node = (TdForQuery)compound;
                    IMatchResult resultAccum = new MatchResult(true);
                    IMatchResult aux;


                    aux = QueryIdPropMatcher.MatchCompound(node.QueryId);
                    if (!aux.Success) return aux;
                    resultAccum = resultAccum.Combine(aux);

                    return resultAccum;
                }
                return (MatchResult.Fail);
            }

            /// <summary>
            /// Passes through every alternative the QueryId sub-matcher produces from currBs; a
            /// wrong-typed node produces an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TdForQuery)
                {
                    TdForQuery node = (TdForQuery)compound;
                    foreach (var aux1 in QueryIdPropMatcher.MultiMatchCompound(node.QueryId, bs, ctxt))
                    {
                        bs = aux1;
                        yield return bs;

                    }
                }
            }

            /// <summary>
            /// Produces "(TdForQuery _: ((@`_.QueryId` :&lt;sub&gt;)))" with the sub-matcher's text
            /// in place of &lt;sub&gt;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdForQuery _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.QueryId` :");
                QueryIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }





        }



        /// <summary>
        /// Matches a TdHelpStatistics node on the optional atoms Current and On, followed by the
        /// required CollectOnTemporary compound.
        /// </summary>
        public class TdHelpStatisticsMatcher : BaseTypeMatcher
        {
            private OptionMatcher CurrentPropMatcher;
            private OptionMatcher OnPropMatcher;
            private IMatcher CollectOnTemporaryPropMatcher;

            public TdHelpStatisticsMatcher(OptionMatcher CurrentPropMatcher, OptionMatcher OnPropMatcher, IMatcher CollectOnTemporaryPropMatcher)
            {
                this.CurrentPropMatcher = CurrentPropMatcher;
                this.OnPropMatcher = OnPropMatcher;
                this.CollectOnTemporaryPropMatcher = CollectOnTemporaryPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                // Both optional atoms follow the same rule: the node's value and the pattern's
                // Specified flag must agree, and only when both are present is the inner matcher
                // asked.
                if (compound is TdHelpStatistics)
                {
                    TdHelpStatistics node = (TdHelpStatistics)compound;
                    IMatchResult resultAccum = new MatchResult(true);
                    IMatchResult aux;


                    // Example: a node with Current set against a pattern where Current is not
                    // specified falls to the last branch and fails before On is examined.
                    if (node.Current.HasValue && CurrentPropMatcher.Specified)
                        aux = CurrentPropMatcher.Matcher.MatchAtom(node.Current.Value);
                    else if (!node.Current.HasValue && !CurrentPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = (MatchResult.Fail);
                    if (!aux.Success) return (aux);
                    resultAccum = resultAccum.Combine(aux);

                    if (node.On.HasValue && OnPropMatcher.Specified)
                        aux = OnPropMatcher.Matcher.MatchAtom(node.On.Value);
                    else if (!node.On.HasValue && !OnPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = (MatchResult.Fail);
                    if (!aux.Success) return (aux);
                    resultAccum = resultAccum.Combine(aux);

                    aux = CollectOnTemporaryPropMatcher.MatchCompound(node.CollectOnTemporary);
                    if (!aux.Success) return aux;
                    resultAccum = resultAccum.Combine(aux);

                    return resultAccum;
                }
                return (MatchResult.Fail);
            }

            /// <summary>
            /// Nests the alternatives for Current, On and CollectOnTemporary in that order,
            /// yielding one combined state per complete path.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TdHelpStatistics)
                {
                    TdHelpStatistics node = (TdHelpStatistics)compound;
                    IEnumerable<IMatchResult> aux1;
                    // A Current mismatch ends the sequence immediately, before any loop runs, so
                    // nothing is yielded.
                    if (node.Current.HasValue && CurrentPropMatcher.Specified)
                        aux1 = CurrentPropMatcher.Matcher.MultiMatchAtom(node.Current.Value, bs, ctxt);
                    else if (!node.Current.HasValue && !CurrentPropMatcher.Specified)
                        aux1 = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    foreach (var aux2 in aux1)
                    {
                        bs = aux2;
                        IEnumerable<IMatchResult> aux;
                        // An On mismatch breaks out of the loop over Current alternatives; since
                        // nothing follows it, the enumeration ends there.
                        if (node.On.HasValue && OnPropMatcher.Specified)
                            aux = OnPropMatcher.Matcher.MultiMatchAtom(node.On.Value, bs, ctxt);
                        else if (!node.On.HasValue && !OnPropMatcher.Specified)
                            aux = MatchResult.SingleElementSequence(bs);
                        else
                            break;
                        foreach (var aux3 in aux)
                        {
                            bs = aux3;
                            foreach (var aux4 in CollectOnTemporaryPropMatcher.MultiMatchCompound(node.CollectOnTemporary, bs, ctxt))
                            {
                                bs = aux4;
                                yield return bs;

                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the Current, On and CollectOnTemporary clauses joined by "&amp;" inside
            /// "(TdHelpStatistics _: (...))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHelpStatistics _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Current` :");
                CurrentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.On` :");
                OnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.CollectOnTemporary` :");
                CollectOnTemporaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }





        }



        public partial class TdHelpStatisticsQcdMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional atom matcher; Current and On are matched with MatchAtom, while the other
            /// optional properties here are matched as compounds.
            /// </summary>
            private OptionMatcher CurrentPropMatcher;
            private OptionMatcher OnPropMatcher;
            private OptionMatcher NamePropMatcher;
            /// <summary>
            /// IdPropMatcher is the only required property matcher in this class; every node is
            /// checked against it.
            /// </summary>
            private IMatcher IdPropMatcher;
            private OptionMatcher ForQueryPropMatcher;
            private OptionMatcher SampleIdPropMatcher;
            private OptionMatcher UsingModifiedPropMatcher;

            public TdHelpStatisticsQcdMatcher(OptionMatcher CurrentPropMatcher, OptionMatcher OnPropMatcher, OptionMatcher NamePropMatcher, IMatcher IdPropMatcher, OptionMatcher ForQueryPropMatcher, OptionMatcher SampleIdPropMatcher, OptionMatcher UsingModifiedPropMatcher)
            {
                this.CurrentPropMatcher = CurrentPropMatcher;
                this.OnPropMatcher = OnPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.IdPropMatcher = IdPropMatcher;
                this.ForQueryPropMatcher = ForQueryPropMatcher;
                this.SampleIdPropMatcher = SampleIdPropMatcher;
                this.UsingModifiedPropMatcher = UsingModifiedPropMatcher;
            }

            /// <summary>
            /// Checks Current, On, Name, Id, ForQuery, SampleId and UsingModified in that order,
            /// returning the first failing sub-result, so a mismatch on an earlier property stops
            /// the later ones from being checked.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdHelpStatisticsQcd)
                {
                    TdHelpStatisticsQcd node = (TdHelpStatisticsQcd)compound;
                    IMatchResult resultAccum = new MatchResult(true);
                    IMatchResult aux;


                    if (node.Current.HasValue && CurrentPropMatcher.Specified)
                        aux = CurrentPropMatcher.Matcher.MatchAtom(node.Current.Value);
                    else if (!node.Current.HasValue && !CurrentPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = (MatchResult.Fail);
                    if (!aux.Success) return (aux);
                    resultAccum = resultAccum.Combine(aux);

                    if (node.On.HasValue && OnPropMatcher.Specified)
                        aux = OnPropMatcher.Matcher.MatchAtom(node.On.Value);
                    else if (!node.On.HasValue && !OnPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = (MatchResult.Fail);
                    if (!aux.Success) return (aux);
                    resultAccum = resultAccum.Combine(aux);

                    // Name, ForQuery, SampleId and UsingModified use the same three-way presence
                    // rule as the atoms, but delegate through MatchCompound because their values
                    // are nodes.
                    if (node.Name.HasValue && NamePropMatcher.Specified)
                        aux = NamePropMatcher.Matcher.MatchCompound(node.Name.Value);
                    else if (!node.Name.HasValue && !NamePropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = (MatchResult.Fail);
                    if (!aux.Success) return (aux);
                    resultAccum = resultAccum.Combine(aux);

                    // Id is not optional, so it is always passed to its matcher, with no presence
                    // check.
                    aux = IdPropMatcher.MatchCompound(node.Id);
                    if (!aux.Success) return aux;
                    resultAccum = resultAccum.Combine(aux);

                    if (node.ForQuery.HasValue && ForQueryPropMatcher.Specified)
                        aux = ForQueryPropMatcher.Matcher.MatchCompound(node.ForQuery.Value);
                    else if (!node.ForQuery.HasValue && !ForQueryPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = (MatchResult.Fail);
                    if (!aux.Success) return (aux);
                    resultAccum = resultAccum.Combine(aux);

                    if (node.SampleId.HasValue && SampleIdPropMatcher.Specified)
                        aux = SampleIdPropMatcher.Matcher.MatchCompound(node.SampleId.Value);
                    else if (!node.SampleId.HasValue && !SampleIdPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = (MatchResult.Fail);
                    if (!aux.Success) return (aux);
                    resultAccum = resultAccum.Combine(aux);

                    if (node.UsingModified.HasValue && UsingModifiedPropMatcher.Specified)
                        aux = UsingModifiedPropMatcher.Matcher.MatchCompound(node.UsingModified.Value);
                    else if (!node.UsingModified.HasValue && !UsingModifiedPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = (MatchResult.Fail);
                    if (!aux.Success) return (aux);
                    resultAccum = resultAccum.Combine(aux);

                    // Success here means all seven properties matched, and the result holds each
                    // property's result combined.
                    return resultAccum;
                }
                return (MatchResult.Fail);
            }
        }
    }
}
