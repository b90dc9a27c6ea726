/*
 * Matchers for the nodes of a collect-statistics statement test a compound against a pattern built
 * from child matchers, one child per node property. Each matcher first checks the compound's
 * runtime type, then matches the properties in a fixed order. Match folds the per-property results
 * with Combine and returns the first failure at once. MultiMatchCompound threads the binding set
 * through nested lazy enumerations, so it yields every way the properties can bind together.
 * GenerateMatchinePattern writes the same structure as pattern text, joining properties with "&".
 */
#nullable disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class TdCollectColumnSequenceDataMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields results only when the compound is a TdCollectColumnSequenceData whose
            /// SequenceData choice has the same Kind as the choice matcher. In every other case the
            /// sequence is simply empty rather than holding a Fail result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBindings = currBs;
                if (compound is TdCollectColumnSequenceData)
                {
                    TdCollectColumnSequenceData _ = (TdCollectColumnSequenceData)compound;
                    // The node's alternative must equal the pattern's. For example, a node holding
                    // Kind 2 against a matcher of Kind 1 yields nothing, and the inner matcher is
                    // never called.
                    if (_.SequenceData.Kind == SequenceDataPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> res;
                        switch (_.SequenceData.Kind)
                        {
                            // Kind 1 holds a compound value, read from Value1, and goes to
                            // MultiMatchCompound. Kind 2 holds an atom, read from Value2, and goes
                            // to MultiMatchAtom.
                            case 1:
                                //AST Node
                                res = SequenceDataPropMatcher.Matcher.MultiMatchCompound(_.SequenceData.Value1, currBindings, ctxt);
                                break;
                            case 2:
                                //Atom
                                res = SequenceDataPropMatcher.Matcher.MultiMatchAtom(_.SequenceData.Value2, currBindings, ctxt);
                                break;
                            // If the two Kinds agree but are neither 1 nor 2, the enumeration ends
                            // without any result.
                            default:
                                yield break;
                        }
                        // Each binding set from the inner matcher is passed on unchanged. Because
                        // this is an iterator, the inner matcher only runs as the caller
                        // enumerates.
                        foreach (var bindingResult in res)
                        {
                            currBindings = bindingResult;
                            yield return currBindings;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits "(TdCollectColumnSequenceData _: ((@`_.SequenceData` :" followed by the choice
            /// matcher's own pattern text. It then writes three closing parentheses to balance the
            /// three opened here.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCollectColumnSequenceData _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SequenceData` :");
                SequenceDataPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdCollectColumnSingleData node on two properties: the SingleData choice, which
        /// must match, and the optional AsStatistic, whose presence must agree with the pattern.
        /// </summary>
        public class TdCollectColumnSingleDataMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Its Kind selects which alternative of SingleData the node must hold, and its Matcher
            /// is applied to that alternative's value.
            /// </summary>
            ChoiceMatcher SingleDataPropMatcher;
            /// <summary>
            /// Specified tells whether the pattern expects AsStatistic to be present. Matching
            /// requires this to equal the node's HasValue.
            /// </summary>
            OptionMatcher AsStatisticPropMatcher;
            public TdCollectColumnSingleDataMatcher(ChoiceMatcher SingleDataPropMatcher, OptionMatcher AsStatisticPropMatcher)
            {
                this.SingleDataPropMatcher = SingleDataPropMatcher;
                this.AsStatisticPropMatcher = AsStatisticPropMatcher;
            }

            /// <summary>
            /// Starts from a successful empty result and merges in each property's result with
            /// Combine. A compound of any other type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = null;

                if (compound is TdCollectColumnSingleData)
                {
                    IMatchResult bndsPropMatch = null;

                    TdCollectColumnSingleData _ = (TdCollectColumnSingleData)compound;

                    // Match the SingleData property

                    result = new MatchResult(true);
                    // A node whose SingleData Kind differs from the matcher's Kind fails without
                    // trying the inner matcher.
                    if (_.SingleData.Kind == SingleDataPropMatcher.Kind)
                    {
                        // Both alternatives, Value1 and Value2, are matched as compounds through
                        // MatchCompound.
                        if (_.SingleData.Kind == 1)
                        {
                            bndsPropMatch = SingleDataPropMatcher.Matcher.MatchCompound(_.SingleData.Value1);
                        }
                        else if (_.SingleData.Kind == 2)
                        {
                            bndsPropMatch = SingleDataPropMatcher.Matcher.MatchCompound(_.SingleData.Value2);
                        }
                        else
                        {
                            // Kinds that agree but lie outside 1 and 2 fail.
                            bndsPropMatch = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        bndsPropMatch = MatchResult.Fail;
                    }

                    // The failed result itself is returned, and AsStatistic is not examined.
                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);


                    // Match the AsStatistic property

                    if (_.AsStatistic.HasValue && AsStatisticPropMatcher.Specified)
                    {
                        // Reached only when the node has an AsStatistic and the pattern specifies
                        // one, so only then is the inner matcher consulted.
                        bndsPropMatch = AsStatisticPropMatcher.Matcher.MatchCompound(_.AsStatistic.Value);
                    }
                    else if (!_.AsStatistic.HasValue && !AsStatisticPropMatcher.Specified)
                    {
                        // Absent on both sides counts as success and adds no bindings.
                        bndsPropMatch = new MatchResult(true);
                    }
                    else
                    {
                        // A presence mismatch fails. For example, a node with AsStatistic fails
                        // here against a pattern that left AsStatistic unspecified, and so does
                        // the reverse.
                        bndsPropMatch = MatchResult.Fail;
                    }

                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Enumerates every binding set for SingleData. For each one, it then enumerates
            /// AsStatistic starting from that set. If SingleData yields 2 sets and AsStatistic
            /// yields 3 for each, up to 6 results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBindings = currBs;

                if (compound is TdCollectColumnSingleData)
                {
                    TdCollectColumnSingleData _ = (TdCollectColumnSingleData)compound;

                    // Match the SingleData property
                    if (_.SingleData.Kind == SingleDataPropMatcher.Kind)
                    {
                        // Kind 1 reads Value1 and Kind 2 reads Value2. Both alternatives go
                        // through MultiMatchCompound, unlike the sequence-data matcher, which
                        // treats Kind 2 as an atom.
                        IEnumerable<IMatchResult> nextBindingsSeq;
                        switch (_.SingleData.Kind)
                        {
                            case 1:
                                // AST Node
                                nextBindingsSeq = SingleDataPropMatcher.Matcher.MultiMatchCompound(_.SingleData.Value1, currBindings, ctxt);
                                break;
                            case 2:
                                // AST Node
                                nextBindingsSeq = SingleDataPropMatcher.Matcher.MultiMatchCompound(_.SingleData.Value2, currBindings, ctxt);
                                break;
                            default:
                                // Kinds other than 1 and 2 end the enumeration with no results.
                                yield break;
                        }
                        foreach (IMatchResult currBindings0 in nextBindingsSeq)
                        {
                            // The binding set from SingleData becomes the starting point for
                            // AsStatistic, so bindings made by one property are visible to the
                            // next.
                            currBindings = currBindings0;

                            // Match the AsStatistic property

                            IEnumerable<IMatchResult> nextBindingsSeqAux;

                            if (_.AsStatistic.HasValue && AsStatisticPropMatcher.Specified)
                            {
                                nextBindingsSeqAux = AsStatisticPropMatcher.Matcher.MultiMatchCompound(_.AsStatistic.Value, currBindings, ctxt);
                            }
                            else if (!_.AsStatistic.HasValue && !AsStatisticPropMatcher.Specified)
                            {
                                // Wraps the current bindings in a one-element sequence so that the
                                // inner loop below still yields them when neither side has
                                // AsStatistic.
                                nextBindingsSeqAux = MatchResult.SingleElementSequence(currBindings);
                            }
                            else
                            {
                                // Ends the whole enumeration, not only this iteration. The
                                // presence test does not depend on the bindings, so it would fail
                                // the same way for every later SingleData result.
                                yield break;
                            }
                            foreach (IMatchResult bndgs in nextBindingsSeqAux)
                            {
                                currBindings = bndgs;
                                yield return currBindings;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the node type and binding name, then the two property patterns joined by
            /// "&amp;". The output looks like "(TdCollectColumnSingleData _: ((@`_.SingleData`
            /// :…)&amp;(@`_.AsStatistic` :…)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCollectColumnSingleData _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SingleData` :");
                SingleDataPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsStatistic` :");
                AsStatisticPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdCollectColumnStatistics node on its one required property, SatisticsName,
        /// which it hands directly to a plain IMatcher with no presence check.
        /// </summary>
        public class TdCollectColumnStatisticsMatcher : BaseTypeMatcher
        {
            IMatcher SatisticsNamePropMatcher;
            public TdCollectColumnStatisticsMatcher(IMatcher SatisticsNamePropMatcher)
            {
                this.SatisticsNamePropMatcher = SatisticsNamePropMatcher;
            }

            /// <summary>
            /// Returns Fail for other compound types. Otherwise it returns either the property's
            /// failed result or that result combined into an initially successful one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = null;

                if (compound is TdCollectColumnStatistics)
                {
                    IMatchResult bndsPropMatch = null;

                    TdCollectColumnStatistics _ = (TdCollectColumnStatistics)compound;

                    // Match the SatisticsName property

                    result = new MatchResult(true);
                    bndsPropMatch = SatisticsNamePropMatcher.MatchCompound(_.SatisticsName);
                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields exactly the binding sets the SatisticsName matcher produces from the incoming
            /// bindings. The sequence is empty for any other compound type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBindings = currBs;

                if (compound is TdCollectColumnStatistics)
                {
                    TdCollectColumnStatistics _ = (TdCollectColumnStatistics)compound;

                    foreach (IMatchResult bindingsResult in SatisticsNamePropMatcher.MultiMatchCompound(_.SatisticsName, currBindings, ctxt))
                    {
                        currBindings = bindingsResult;
                        yield return currBindings;
                    }
                }
            }

            /// <summary>
            /// Pattern text has a single property group, so no "&amp;" appears.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCollectColumnStatistics _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SatisticsName` :");
                SatisticsNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdCollectFromOption node: TableOrIndex must match, and Column is optional,
        /// with its presence required to agree with the pattern.
        /// </summary>
        public class TdCollectFromOptionMatcher : BaseTypeMatcher
        {
            IMatcher TableOrIndexPropMatcher;
            OptionMatcher ColumnPropMatcher;
            public TdCollectFromOptionMatcher(IMatcher TableOrIndexPropMatcher, OptionMatcher ColumnPropMatcher)
            {
                this.TableOrIndexPropMatcher = TableOrIndexPropMatcher;
                this.ColumnPropMatcher = ColumnPropMatcher;
            }

            /// <summary>
            /// Checks TableOrIndex first and returns its failure directly. Column is matched only
            /// after TableOrIndex has succeeded.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = null;

                if (compound is TdCollectFromOption)
                {
                    IMatchResult bndsPropMatch = null;

                    TdCollectFromOption _ = (TdCollectFromOption)compound;

                    // Match the TableOrIndex property

                    result = new MatchResult(true);
                    // Required property, delegated straight to the child matcher with no presence
                    // check.
                    bndsPropMatch = TableOrIndexPropMatcher.MatchCompound(_.TableOrIndex);
                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);

                    // Match the Column property

                    if (_.Column.HasValue && ColumnPropMatcher.Specified)
                    {
                        // Column is a compound, matched only when both the node and the pattern
                        // have it.
                        bndsPropMatch = ColumnPropMatcher.Matcher.MatchCompound(_.Column.Value);
                    }
                    else if (!_.Column.HasValue && !ColumnPropMatcher.Specified)
                    {
                        // Neither side has Column, so the match succeeds with no bindings added.
                        bndsPropMatch = new MatchResult(true);
                    }
                    else
                    {
                        // Exactly one side has Column, so the match fails.
                        bndsPropMatch = MatchResult.Fail;
                    }

                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// For each binding set from TableOrIndex, tries Column starting from that set. Results
            /// come out lazily, in the order the TableOrIndex matcher produces them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBindings = currBs;

                if (compound is TdCollectFromOption)
                {
                    TdCollectFromOption _ = (TdCollectFromOption)compound;

                    foreach (IMatchResult currBindings0 in TableOrIndexPropMatcher.MultiMatchCompound(_.TableOrIndex, currBindings, ctxt))
                    {
                        currBindings = currBindings0;

                        // Match the Column property

                        IEnumerable<IMatchResult> nextBindingsSeqAux;

                        if (_.Column.HasValue && ColumnPropMatcher.Specified)
                        {
                            nextBindingsSeqAux = ColumnPropMatcher.Matcher.MultiMatchCompound(_.Column.Value, currBindings, ctxt);
                        }
                        else if (!_.Column.HasValue && !ColumnPropMatcher.Specified)
                        {
                            // Passes the TableOrIndex bindings through unchanged when Column is
                            // absent on both sides.
                            nextBindingsSeqAux = MatchResult.SingleElementSequence(currBindings);
                        }
                        else
                        {
                            // A Column presence mismatch stops all further results. The first
                            // TableOrIndex result has already been computed by this point.
                            yield break;
                        }
                        foreach (IMatchResult bndgs in nextBindingsSeqAux)
                        {
                            currBindings = bndgs;
                            yield return currBindings;
                        }
                    }
                }
            }

            /// <summary>
            /// Same shape as the other two-property patterns, with TableOrIndex before Column.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCollectFromOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableOrIndex` :");
                TableOrIndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdCollectIndex node on an optional Unique value, matched as an atom, and a
        /// required IndexName compound.
        /// </summary>
        public class TdCollectIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Unique is optional. Its Matcher works on atoms, through MatchAtom and
            /// MultiMatchAtom, not on compounds.
            /// </summary>
            OptionMatcher UniquePropMatcher;
            IMatcher IndexNamePropMatcher;
            public TdCollectIndexMatcher(OptionMatcher UniquePropMatcher, IMatcher IndexNamePropMatcher)
            {
                this.UniquePropMatcher = UniquePropMatcher;
                this.IndexNamePropMatcher = IndexNamePropMatcher;
            }

            /// <summary>
            /// Checks Unique before IndexName. A Unique presence mismatch fails without calling the
            /// IndexName matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = null;

                if (compound is TdCollectIndex)
                {
                    IMatchResult bndsPropMatch = null;

                    TdCollectIndex _ = (TdCollectIndex)compound;

                    // Match the Unique property

                    result = new MatchResult(true);
                    if (_.Unique.HasValue && UniquePropMatcher.Specified)
                    {
                        // Unique is present on both sides, so its value is matched as an atom.
                        bndsPropMatch = UniquePropMatcher.Matcher.MatchAtom(_.Unique.Value);
                    }
                    else if (!_.Unique.HasValue && !UniquePropMatcher.Specified)
                    {
                        bndsPropMatch = new MatchResult(true);
                    }
                    else
                    {
                        // One side has Unique and the other does not, so the match fails.
                        bndsPropMatch = MatchResult.Fail;
                    }

                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    // The Unique bindings are merged before IndexName is matched.
                    result = result.Combine(bndsPropMatch);

                    // Match the IndexName property

                    bndsPropMatch = IndexNamePropMatcher.MatchCompound(_.IndexName);
                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Resolves Unique before enumerating anything. A presence mismatch therefore yields an
            /// empty sequence without calling the IndexName matcher at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBindings = currBs;

                if (compound is TdCollectIndex)
                {
                    TdCollectIndex _ = (TdCollectIndex)compound;

                    IEnumerable<IMatchResult> nextBindingsSeq;
                    if (_.Unique.HasValue && UniquePropMatcher.Specified)
                    {
                        nextBindingsSeq = UniquePropMatcher.Matcher.MultiMatchAtom(_.Unique.Value, currBindings, ctxt);
                    }
                    else if (!_.Unique.HasValue && !UniquePropMatcher.Specified)
                    {
                        // Unique is absent on both sides, so the incoming bindings are wrapped as
                        // a single result and IndexName still runs once.
                        nextBindingsSeq = MatchResult.SingleElementSequence(currBindings);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (IMatchResult currBindings0 in nextBindingsSeq)
                    {
                        currBindings = currBindings0;
                        // IndexName is matched against each Unique binding set, so every result
                        // carries the bindings of both properties.
                        foreach (IMatchResult bindingsResult in IndexNamePropMatcher.MultiMatchCompound(_.IndexName, currBindings, ctxt))
                        {
                            currBindings = bindingsResult;
                            yield return currBindings;
                        }
                    }
                }
            }

            /// <summary>
            /// Unique comes first and IndexName second in the pattern text, the same order used
            /// during matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCollectIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Unique` :");
                UniquePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexName` :");
                IndexNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdCollectIndexDefinition node through its one required property,
        /// IndexDefinition.
        /// </summary>
        public class TdCollectIndexDefinitionMatcher : BaseTypeMatcher
        {
            IMatcher IndexDefinitionPropMatcher;
            public TdCollectIndexDefinitionMatcher(IMatcher IndexDefinitionPropMatcher)
            {
                this.IndexDefinitionPropMatcher = IndexDefinitionPropMatcher;
            }
            /// <summary>
            /// Fails for other compound types. Otherwise it returns the IndexDefinition result,
            /// combined into an initially successful result when it succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = null;

                if (compound is TdCollectIndexDefinition)
                {
                    IMatchResult bndsPropMatch = null;

                    TdCollectIndexDefinition _ = (TdCollectIndexDefinition)compound;

                    // Match the IndexDefinition property

                    result = new MatchResult(true);
                    bndsPropMatch = IndexDefinitionPropMatcher.MatchCompound(_.IndexDefinition);
                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Passes through every binding set the IndexDefinition matcher yields, starting from
            /// the caller's bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBindings = currBs;

                if (compound is TdCollectIndexDefinition)
                {
                    TdCollectIndexDefinition _ = (TdCollectIndexDefinition)compound;

                    foreach (IMatchResult bindingsResult in IndexDefinitionPropMatcher.MultiMatchCompound(_.IndexDefinition, currBindings, ctxt))
                    {
                        currBindings = bindingsResult;
                        yield return currBindings;
                    }
                }
            }

            /// <summary>
            /// Emits a single property group for IndexDefinition inside the type header.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCollectIndexDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IndexDefinition` :");
                IndexDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdCollectStatisticsAlternateOptimizerFormMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matchers for the eight properties, in the order Match checks them. Statistics
            /// and TableOrIndexName are required. The other six are OptionMatchers whose Specified
            /// must agree with the node's HasValue.
            /// </summary>
            OptionMatcher SummaryPropMatcher;
            IMatcher StatisticsPropMatcher;
            OptionMatcher CollectUsingPropMatcher;
            OptionMatcher OnPropMatcher;
            OptionMatcher TemporaryOrVolatilePropMatcher;
            IMatcher TableOrIndexNamePropMatcher;
            OptionMatcher ColumnOrIndexPropMatcher;
            OptionMatcher FromOptionPropMatcher;

            /// <summary>
            /// Arguments are stored by position. Several share the OptionMatcher type, so passing
            /// them in a different order still compiles but matches the wrong properties.
            /// </summary>
            public TdCollectStatisticsAlternateOptimizerFormMatcher(OptionMatcher SummaryPropMatcher, IMatcher StatisticsPropMatcher, OptionMatcher CollectUsingPropMatcher, OptionMatcher OnPropMatcher, OptionMatcher TemporaryOrVolatilePropMatcher, IMatcher TableOrIndexNamePropMatcher, OptionMatcher ColumnOrIndexPropMatcher, OptionMatcher FromOptionPropMatcher)
            {
                this.SummaryPropMatcher = SummaryPropMatcher;
                this.StatisticsPropMatcher = StatisticsPropMatcher;
                this.CollectUsingPropMatcher = CollectUsingPropMatcher;
                this.OnPropMatcher = OnPropMatcher;
                this.TemporaryOrVolatilePropMatcher = TemporaryOrVolatilePropMatcher;
                this.TableOrIndexNamePropMatcher = TableOrIndexNamePropMatcher;
                this.ColumnOrIndexPropMatcher = ColumnOrIndexPropMatcher;
                this.FromOptionPropMatcher = FromOptionPropMatcher;
            }

            /// <summary>
            /// Walks the eight properties in field order, merging each success into the running
            /// result. It returns the first failing property's result, so properties after it are
            /// never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = null;

                if (compound is TdCollectStatisticsAlternateOptimizerForm)
                {
                    IMatchResult bndsPropMatch = null;

                    TdCollectStatisticsAlternateOptimizerForm _ = (TdCollectStatisticsAlternateOptimizerForm)compound;

                    // Match the Summary property

                    result = new MatchResult(true);
                    if (_.Summary.HasValue && SummaryPropMatcher.Specified)
                    {
                        // Summary is matched as an atom, not a compound.
                        bndsPropMatch = SummaryPropMatcher.Matcher.MatchAtom(_.Summary.Value);
                    }
                    else if (!_.Summary.HasValue && !SummaryPropMatcher.Specified)
                    {
                        // No Summary on the node and none in the pattern counts as success.
                        bndsPropMatch = new MatchResult(true);
                    }
                    else
                    {
                        bndsPropMatch = MatchResult.Fail;
                    }

                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);

                    // Match the Statistics property

                    bndsPropMatch = StatisticsPropMatcher.MatchCompound(_.Statistics);
                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);

                    // Match the CollectUsing property

                    if (_.CollectUsing.HasValue && CollectUsingPropMatcher.Specified)
                    {
                        // CollectUsing is matched as a compound, and only when both the node and
                        // the pattern have it.
                        bndsPropMatch = CollectUsingPropMatcher.Matcher.MatchCompound(_.CollectUsing.Value);
                    }
                    else if (!_.CollectUsing.HasValue && !CollectUsingPropMatcher.Specified)
                    {
                        bndsPropMatch = new MatchResult(true);
                    }
                    else
                    {
                        bndsPropMatch = MatchResult.Fail;
                    }

                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);

                    // Match the On property

                    if (_.On.HasValue && OnPropMatcher.Specified)
                    {
                        // On is matched as an atom.
                        bndsPropMatch = OnPropMatcher.Matcher.MatchAtom(_.On.Value);
                    }
                    else if (!_.On.HasValue && !OnPropMatcher.Specified)
                    {
                        bndsPropMatch = new MatchResult(true);
                    }
                    else
                    {
                        bndsPropMatch = MatchResult.Fail;
                    }

                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);

                    // Match the TemporaryOrVolatile property

                    if (_.TemporaryOrVolatile.HasValue && TemporaryOrVolatilePropMatcher.Specified)
                    {
                        // TemporaryOrVolatile is an atom as well. A mismatch on its presence fails
                        // below.
                        bndsPropMatch = TemporaryOrVolatilePropMatcher.Matcher.MatchAtom(_.TemporaryOrVolatile.Value);
                    }
                    else if (!_.TemporaryOrVolatile.HasValue && !TemporaryOrVolatilePropMatcher.Specified)
                    {
                        bndsPropMatch = new MatchResult(true);
                    }
                    else
                    {
                        bndsPropMatch = MatchResult.Fail;
                    }

                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);

                    // Match the TableOrIndexName property

                    bndsPropMatch = TableOrIndexNamePropMatcher.MatchCompound(_.TableOrIndexName);
                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);

                    // Match the ColumnOrIndex property

                    if (_.ColumnOrIndex.HasValue && ColumnOrIndexPropMatcher.Specified)
                    {
                        // ColumnOrIndex is a compound, so it goes through MatchCompound.
                        bndsPropMatch = ColumnOrIndexPropMatcher.Matcher.MatchCompound(_.ColumnOrIndex.Value);
                    }
                    else if (!_.ColumnOrIndex.HasValue && !ColumnOrIndexPropMatcher.Specified)
                    {
                        bndsPropMatch = new MatchResult(true);
                    }
                    else
                    {
                        bndsPropMatch = MatchResult.Fail;
                    }

                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);

                    // Match the FromOption property

                    if (_.FromOption.HasValue && FromOptionPropMatcher.Specified)
                    {
                        // FromOption is a compound, matched when both sides have one.
                        bndsPropMatch = FromOptionPropMatcher.Matcher.MatchCompound(_.FromOption.Value);
                    }
                    else if (!_.FromOption.HasValue && !FromOptionPropMatcher.Specified)
                    {
                        bndsPropMatch = new MatchResult(true);
                    }
                    else
                    {
                        // A FromOption present on only one side fails the whole match, even after
                        // the seven properties before it have succeeded.
                        bndsPropMatch = MatchResult.Fail;
                    }

                    if (!bndsPropMatch.Success)
                    {
                        return bndsPropMatch;
                    }

                    result = result.Combine(bndsPropMatch);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                // Holds either Fail for a compound of another type, or the results of all eight
                // properties combined.
                return result;
            }
        }
    }

}
