/*
 * Matches Druid native query and NOT-filter AST nodes against structural patterns, one matcher
 * class per node type, each holding one sub-matcher per property of that node. Every matcher first
 * checks the runtime type of the compound, then checks the properties in a fixed order. Match
 * stops at the first failing property. MultiMatchCompound instead enumerates every way all
 * properties can match, threading the accumulated result from one property's matcher into the
 * next. Optional properties go through an OptionMatcher: they match only when the node value and
 * the pattern are both present or both absent. GenerateMatchinePattern renders the same property
 * list as pattern text.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Druid.Sql.Ast;


namespace Miberia.Druid.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class DrNativeAggregationQueryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every complete match of an aggregation query as nested loops over its
            /// properties, checked in this order: DataSource, Intervals, Filter, Dimensions,
            /// Aggregations, PostAggregations, Granularity, LimitSpec, PerBucketLimit, Having,
            /// Descending, GrandTotal. Each loop passes the result produced by the previous level
            /// into the next matcher, so bindings build up along one path. A result is yielded only
            /// when all twelve levels succeed on that path. Results are produced lazily, so callers
            /// see later alternatives only as they iterate.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Holds the result reached on the current path; it starts as the caller's currBs
                // and is reassigned at each nesting level before the next matcher is called.
                IMatchResult cont = currBs;
                // Any other compound type falls through this check, so the sequence ends empty.
                if (compound is DrNativeAggregationQuery)
                {
                    DrNativeAggregationQuery c = (DrNativeAggregationQuery)compound;
                    // Each alternative way the data source can match starts its own branch; the
                    // inner levels are explored in full for one alternative before the next is
                    // tried.
                    foreach (var cont2 in DataSourcePropMatcher.MultiMatchCompound(c.DataSource, cont, ctxt))
                    {
                        cont = cont2;
                        // The list matcher receives 0 as its first argument, the first position of
                        // the list, and may itself return several alternatives.
                        foreach (var cont3 in IntervalsPropMatcher.MultiMatch(0, c.Intervals, cont, ctxt))
                        {
                            cont = cont3;
                            IEnumerable<IMatchResult> cont4;
                            // The optional rule: when both the value and the pattern are present,
                            // matching is delegated; when both are absent, the current result
                            // passes through unchanged as a one-element sequence; when only one is
                            // present, the match fails. yield break ends the whole enumeration,
                            // not just this branch. Nothing has been yielded at that point, and
                            // the mismatch depends only on the node and the pattern, so every
                            // branch would fail the same way.
                            if (c.Filter.HasValue && FilterPropMatcher.Specified)
                                cont4 = FilterPropMatcher.Matcher.MultiMatchCompound(c.Filter.Value, cont, ctxt);
                            else if (!c.Filter.HasValue && !FilterPropMatcher.Specified)
                                cont4 = MatchResult.SingleElementSequence(cont);
                            else
                                yield break;
                            foreach (var cont5 in cont4)
                            {
                                cont = cont5;
                                // Dimensions, aggregations and post-aggregations are lists and use
                                // the same index-0 sequence matching as Intervals.
                                foreach (var cont6 in DimensionsPropMatcher.MultiMatch(0, c.Dimensions, cont, ctxt))
                                {
                                    cont = cont6;
                                    foreach (var cont7 in AggregationsPropMatcher.MultiMatch(0, c.Aggregations, cont, ctxt))
                                    {
                                        cont = cont7;
                                        foreach (var cont8 in PostAggregationsPropMatcher.MultiMatch(0, c.PostAggregations, cont, ctxt))
                                        {
                                            cont = cont8;
                                            IEnumerable<IMatchResult> final;
                                            // Granularity follows the same present/absent rule as
                                            // Filter. For example, a query with a Granularity
                                            // value against a pattern that leaves Granularity
                                            // unspecified ends the enumeration here with no
                                            // results.
                                            if (c.Granularity.HasValue && GranularityPropMatcher.Specified)
                                                final = GranularityPropMatcher.Matcher.MultiMatchCompound(c.Granularity.Value, cont, ctxt);
                                            else if (!c.Granularity.HasValue && !GranularityPropMatcher.Specified)
                                                final = MatchResult.SingleElementSequence(cont);
                                            else
                                                yield break;
                                            foreach (var cont9 in final)
                                            {
                                                cont = cont9;
                                                IEnumerable<IMatchResult> cont10;
                                                // LimitSpec, PerBucketLimit, Having, Descending and
                                                // GrandTotal below repeat the same rule, each one
                                                // nested inside the previous level.
                                                if (c.LimitSpec.HasValue && LimitSpecPropMatcher.Specified)
                                                    cont10 = LimitSpecPropMatcher.Matcher.MultiMatchCompound(c.LimitSpec.Value, cont, ctxt);
                                                else if (!c.LimitSpec.HasValue && !LimitSpecPropMatcher.Specified)
                                                    cont10 = MatchResult.SingleElementSequence(cont);
                                                else
                                                    yield break;
                                                foreach (var cont11 in cont10)
                                                {
                                                    cont = cont11;
                                                    IEnumerable<IMatchResult> cont12;
                                                    if (c.PerBucketLimit.HasValue && PerBucketLimitPropMatcher.Specified)
                                                        cont12 = PerBucketLimitPropMatcher.Matcher.MultiMatchCompound(c.PerBucketLimit.Value, cont, ctxt);
                                                    else if (!c.PerBucketLimit.HasValue && !PerBucketLimitPropMatcher.Specified)
                                                        cont12 = MatchResult.SingleElementSequence(cont);
                                                    else
                                                        yield break;
                                                    foreach (var cont13 in cont12)
                                                    {
                                                        cont = cont13;
                                                        IEnumerable<IMatchResult> cont14;
                                                        if (c.Having.HasValue && HavingPropMatcher.Specified)
                                                            cont14 = HavingPropMatcher.Matcher.MultiMatchCompound(c.Having.Value, cont, ctxt);
                                                        else if (!c.Having.HasValue && !HavingPropMatcher.Specified)
                                                            cont14 = MatchResult.SingleElementSequence(cont);
                                                        else
                                                            yield break;
                                                        foreach (var cont15 in cont14)
                                                        {
                                                            cont = cont15;
                                                            IEnumerable<IMatchResult> cont16;
                                                            if (c.Descending.HasValue && DescendingPropMatcher.Specified)
                                                                cont16 = DescendingPropMatcher.Matcher.MultiMatchCompound(c.Descending.Value, cont, ctxt);
                                                            else if (!c.Descending.HasValue && !DescendingPropMatcher.Specified)
                                                                cont16 = MatchResult.SingleElementSequence(cont);
                                                            else
                                                                yield break;
                                                            foreach (var cont17 in cont16)
                                                            {
                                                                cont = cont17;
                                                                IEnumerable<IMatchResult> cont18;
                                                                if (c.GrandTotal.HasValue && GrandTotalPropMatcher.Specified)
                                                                    cont18 = GrandTotalPropMatcher.Matcher.MultiMatchCompound(c.GrandTotal.Value, cont, ctxt);
                                                                else if (!c.GrandTotal.HasValue && !GrandTotalPropMatcher.Specified)
                                                                    cont18 = MatchResult.SingleElementSequence(cont);
                                                                else
                                                                    yield break;
                                                                // The innermost loop is the only place that yields,
                                                                // so each yielded result carries the bindings of all
                                                                // twelve properties for one path.
                                                                foreach (var cont19 in cont18)
                                                                {
                                                                    cont = cont19;
                                                                    yield return cont;
                                                                }
                            
                            
                                                            }
                            
                                                        }
                                                    }
                                                }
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
            /// Writes the pattern as a type header followed by one parenthesised clause per
            /// property, in the same order that MultiMatchCompound checks them. Each sub-matcher
            /// appends its own text into the shared builder, so the append order defines the
            /// output.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // The underscore names the matched node; each property clause below refers back to
                // it as @`_.Name`.
                builder.Append("DrNativeAggregationQuery _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataSource` :");
                this.DataSourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Property clauses are separated by "&"; no separator follows the last clause.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Intervals` :");
                this.IntervalsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Filter` :");
                this.FilterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Dimensions` :");
                this.DimensionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Aggregations` :");
                this.AggregationsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PostAggregations` :");
                this.PostAggregationsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Granularity` :");
                this.GranularityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LimitSpec` :");
                this.LimitSpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PerBucketLimit` :");
                this.PerBucketLimitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Having` :");
                this.HavingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Descending` :");
                this.DescendingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.GrandTotal` :");
                this.GrandTotalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses balance the ": (" opened after the type name and
                // the outer "(" at the start.
                builder.Append(")");
                builder.Append(")");
            
            }
        }
        /// <summary>
        /// Matches a scan query on DataSource, Intervals, Filter, Columns, OrderBy and Limit, in
        /// that order, in all three operations.
        /// </summary>
        public class DrNativeScanQueryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Single compound matcher for the data source; it is called directly and is never
            /// optional.
            /// </summary>
            private IMatcher DataSourcePropMatcher;
            /// <summary>
            /// Sequence matchers such as this one and the column and order-by matchers take a start
            /// position and a list.
            /// </summary>
            private ISeqMatcher<DrInterval> IntervalsPropMatcher;
            /// <summary>
            /// Optional properties such as Filter and Limit hold an OptionMatcher; its Specified
            /// flag says whether the pattern expects a value, and its Matcher is used only when
            /// both sides are present.
            /// </summary>
            private OptionMatcher FilterPropMatcher;
            private ISeqMatcher<SqlExpr> ColumnsPropMatcher;
            private ISeqMatcher<DrOrderByColumn> OrderByPropMatcher;
            private OptionMatcher LimitPropMatcher;

            /// <summary>
            /// Only stores the sub-matchers, which are used by Match, MultiMatchCompound and
            /// GenerateMatchinePattern.
            /// </summary>
            public DrNativeScanQueryMatcher(IMatcher DataSourcePropMatcher, ISeqMatcher<DrInterval> IntervalsPropMatcher, OptionMatcher FilterPropMatcher, ISeqMatcher<SqlExpr> ColumnsPropMatcher, ISeqMatcher<DrOrderByColumn> OrderByPropMatcher, OptionMatcher LimitPropMatcher)
            {
                this.DataSourcePropMatcher = DataSourcePropMatcher;
                this.IntervalsPropMatcher = IntervalsPropMatcher;
                this.FilterPropMatcher = FilterPropMatcher;
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.OrderByPropMatcher = OrderByPropMatcher;
                this.LimitPropMatcher = LimitPropMatcher;
            }
            /// <summary>
            /// Single-result match. It starts from an empty success and combines each property's
            /// result in order. The first property that fails is returned as is, not combined, so
            /// the caller gets that sub-matcher's failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult cont;
                if (compound is DrNativeScanQuery)
                {
                    DrNativeScanQuery c = (DrNativeScanQuery)compound;
                    // Starts from a bare success so that the first Combine has something to merge
                    // into.
                    cont = new MatchResult(true);
                    var cont1 = DataSourcePropMatcher.MatchCompound(c.DataSource);
                    // Returns before the later properties are evaluated, so nothing after a failed
                    // property runs.
                    if (!cont1.Success) return cont1;
                    cont = cont.Combine(cont1);
                    var cont2 = IntervalsPropMatcher.Match(0, c.Intervals);
                    if (!cont2.Success) return cont2;
                    cont = cont.Combine(cont2);
                    IMatchResult cont3;
                    // Present value with a specified pattern is delegated. Absent with unspecified
                    // counts as success. A mismatch, such as a scan query without a Filter against
                    // a pattern that requires one, becomes MatchResult.Fail.
                    if (c.Filter.HasValue && FilterPropMatcher.Specified)
                        cont3 = FilterPropMatcher.Matcher.MatchCompound(c.Filter.Value);
                    else if (!c.Filter.HasValue && !FilterPropMatcher.Specified)
                        cont3 = new MatchResult(true);
                    else
                        cont3 = MatchResult.Fail;
                    if (!cont3.Success) return cont3;
                    cont = cont.Combine(cont3);
                    // Columns and OrderBy are matched as lists starting at element 0; an empty
                    // list still goes through the sequence matcher.
                    var cont4 = ColumnsPropMatcher.Match(0, c.Columns);
                    if (!cont4.Success) return cont4;
                    cont = cont.Combine(cont4);
                    var cont5 = OrderByPropMatcher.Match(0, c.OrderBy);
                    if (!cont5.Success) return cont5;
                    cont = cont.Combine(cont5);
                    IMatchResult cont6;
                    // Limit follows the same three-way rule as Filter.
                    if (c.Limit.HasValue && LimitPropMatcher.Specified)
                        cont6 = LimitPropMatcher.Matcher.MatchCompound(c.Limit.Value);
                    else if (!c.Limit.HasValue && !LimitPropMatcher.Specified)
                        cont6 = new MatchResult(true);
                    else
                        cont6 = MatchResult.Fail;
                    if (!cont6.Success) return cont6;
                    cont = cont.Combine(cont6);
                }
                else
                    cont = MatchResult.Fail;
                // A compound of another type reaches here as MatchResult.Fail; a matching node
                // reaches here as the combination of all six property results.
                return cont;
            }

            /// <summary>
            /// Enumerates all full matches of a scan query. The levels nest in the same property
            /// order as Match, and each level passes the current result into the next matcher. A
            /// result is yielded only from the innermost level.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cont = currBs;
                if (compound is DrNativeScanQuery)
                {
                    DrNativeScanQuery c = (DrNativeScanQuery)compound;
                    foreach (var cont2 in DataSourcePropMatcher.MultiMatchCompound(c.DataSource, cont, ctxt))
                    {
                        cont = cont2;
                        foreach (var cont3 in IntervalsPropMatcher.MultiMatch(0, c.Intervals, cont, ctxt))
                        {
                            cont = cont3;
                            IEnumerable<IMatchResult> cont4;
                            // When only one of Filter value and Filter pattern is present, the
                            // enumeration stops. This happens before anything could be yielded, so
                            // the sequence is empty.
                            if (c.Filter.HasValue && FilterPropMatcher.Specified)
                                cont4 = FilterPropMatcher.Matcher.MultiMatchCompound(c.Filter.Value, cont, ctxt);
                            else if (!c.Filter.HasValue && !FilterPropMatcher.Specified)
                                cont4 = MatchResult.SingleElementSequence(cont);
                            else
                                yield break;
                            foreach (var cont5 in cont4)
                            {
                                cont = cont5;
                                foreach (var cont6 in ColumnsPropMatcher.MultiMatch(0, c.Columns, cont, ctxt))
                                {
                                    cont = cont6;
                                    foreach (var cont7 in OrderByPropMatcher.MultiMatch(0, c.OrderBy, cont, ctxt))
                                    {
                                        cont = cont7;
                                        IEnumerable<IMatchResult> final;
                                        // The last level is the optional Limit; its results are
                                        // the complete matches.
                                        if (c.Limit.HasValue && LimitPropMatcher.Specified)
                                            final = LimitPropMatcher.Matcher.MultiMatchCompound(c.Limit.Value, cont, ctxt);
                                        else if (!c.Limit.HasValue && !LimitPropMatcher.Specified)
                                            final = MatchResult.SingleElementSequence(cont);
                                        else
                                            yield break;
                                        foreach (var cont8 in final)
                                        {
                                            cont = cont8;
                                            yield return cont;
                                        }
                    
                    
                                    }
                    
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Builds "(DrNativeScanQuery _: (" followed by six "&amp;"-separated property clauses
            /// and two closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DrNativeScanQuery _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataSource` :");
                this.DataSourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Intervals` :");
                this.IntervalsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Filter` :");
                this.FilterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OrderBy` :");
                this.OrderByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Limit` :");
                this.LimitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            
            }
        }
        /// <summary>
        /// Matches a search query on DataSource, Intervals, Dimensions, SearchPredicate and Limit;
        /// the last two are optional.
        /// </summary>
        public class DrNativeSearchQueryMatcher : BaseTypeMatcher
        {
            private IMatcher DataSourcePropMatcher;
            private ISeqMatcher<DrInterval> IntervalsPropMatcher;
            private ISeqMatcher<SqlExpr> DimensionsPropMatcher;
            /// <summary>
            /// Both optional properties use the present/absent rule in Match and
            /// MultiMatchCompound.
            /// </summary>
            private OptionMatcher SearchPredicatePropMatcher;
            private OptionMatcher LimitPropMatcher;

            /// <summary>
            /// Stores the five sub-matchers, which are used by the three operations below.
            /// </summary>
            public DrNativeSearchQueryMatcher(IMatcher DataSourcePropMatcher, ISeqMatcher<DrInterval> IntervalsPropMatcher, ISeqMatcher<SqlExpr> DimensionsPropMatcher, OptionMatcher SearchPredicatePropMatcher, OptionMatcher LimitPropMatcher)
            {
                this.DataSourcePropMatcher = DataSourcePropMatcher;
                this.IntervalsPropMatcher = IntervalsPropMatcher;
                this.DimensionsPropMatcher = DimensionsPropMatcher;
                this.SearchPredicatePropMatcher = SearchPredicatePropMatcher;
                this.LimitPropMatcher = LimitPropMatcher;
            }
            /// <summary>
            /// Checks the type, then runs each property's matcher in order. Combine merges each
            /// successful result into the running one, and the first failing result is returned
            /// directly.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult cont;
                if (compound is DrNativeSearchQuery)
                {
                    DrNativeSearchQuery c = (DrNativeSearchQuery)compound;
                    cont = new MatchResult(true);
                    var cont1 = DataSourcePropMatcher.MatchCompound(c.DataSource);
                    if (!cont1.Success) return cont1;
                    cont = cont.Combine(cont1);
                    var cont2 = IntervalsPropMatcher.Match(0, c.Intervals);
                    if (!cont2.Success) return cont2;
                    cont = cont.Combine(cont2);
                    // Dimensions is matched as a list starting at element 0.
                    var cont3 = DimensionsPropMatcher.Match(0, c.Dimensions);
                    if (!cont3.Success) return cont3;
                    cont = cont.Combine(cont3);
                    IMatchResult cont4;
                    // SearchPredicate present on the node but unspecified in the pattern, or the
                    // other way round, gives MatchResult.Fail and stops the match at the next
                    // check.
                    if (c.SearchPredicate.HasValue && SearchPredicatePropMatcher.Specified)
                        cont4 = SearchPredicatePropMatcher.Matcher.MatchCompound(c.SearchPredicate.Value);
                    else if (!c.SearchPredicate.HasValue && !SearchPredicatePropMatcher.Specified)
                        cont4 = new MatchResult(true);
                    else
                        cont4 = MatchResult.Fail;
                    if (!cont4.Success) return cont4;
                    cont = cont.Combine(cont4);
                    IMatchResult cont5;
                    if (c.Limit.HasValue && LimitPropMatcher.Specified)
                        cont5 = LimitPropMatcher.Matcher.MatchCompound(c.Limit.Value);
                    else if (!c.Limit.HasValue && !LimitPropMatcher.Specified)
                        cont5 = new MatchResult(true);
                    else
                        cont5 = MatchResult.Fail;
                    // Limit is the last check; passing it means the combined result covers all
                    // five properties.
                    if (!cont5.Success) return cont5;
                    cont = cont.Combine(cont5);
                }
                else
                    cont = MatchResult.Fail;
                // Other compound types return MatchResult.Fail without any property being
                // examined.
                return cont;
            }

            /// <summary>
            /// Lazily yields every combination of property matches for a search query. The nested
            /// loops reuse cont as the path result, and only the innermost level yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cont = currBs;
                if (compound is DrNativeSearchQuery)
                {
                    DrNativeSearchQuery c = (DrNativeSearchQuery)compound;
                    foreach (var cont2 in DataSourcePropMatcher.MultiMatchCompound(c.DataSource, cont, ctxt))
                    {
                        cont = cont2;
                        foreach (var cont3 in IntervalsPropMatcher.MultiMatch(0, c.Intervals, cont, ctxt))
                        {
                            cont = cont3;
                            foreach (var cont4 in DimensionsPropMatcher.MultiMatch(0, c.Dimensions, cont, ctxt))
                            {
                                cont = cont4;
                                IEnumerable<IMatchResult> cont5;
                                // A presence mismatch ends the whole enumeration with no results,
                                // as in the other matchers, since it does not depend on which
                                // branch reached it.
                                if (c.SearchPredicate.HasValue && SearchPredicatePropMatcher.Specified)
                                    cont5 = SearchPredicatePropMatcher.Matcher.MultiMatchCompound(c.SearchPredicate.Value, cont, ctxt);
                                else if (!c.SearchPredicate.HasValue && !SearchPredicatePropMatcher.Specified)
                                    cont5 = MatchResult.SingleElementSequence(cont);
                                else
                                    yield break;
                                foreach (var cont6 in cont5)
                                {
                                    cont = cont6;
                                    IEnumerable<IMatchResult> final;
                                    // Limit is matched last; each of its results is yielded as one
                                    // complete match.
                                    if (c.Limit.HasValue && LimitPropMatcher.Specified)
                                        final = LimitPropMatcher.Matcher.MultiMatchCompound(c.Limit.Value, cont, ctxt);
                                    else if (!c.Limit.HasValue && !LimitPropMatcher.Specified)
                                        final = MatchResult.SingleElementSequence(cont);
                                    else
                                        yield break;
                                    foreach (var cont7 in final)
                                    {
                                        cont = cont7;
                                        yield return cont;
                                    }
                
                
                                }
                
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the type header and five property clauses in the same order as the matching
            /// code, so pattern text and matching stay aligned.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DrNativeSearchQuery _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataSource` :");
                this.DataSourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Intervals` :");
                this.IntervalsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Dimensions` :");
                this.DimensionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SearchPredicate` :");
                this.SearchPredicatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Limit` :");
                this.LimitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            
            }
        }
        /// <summary>
        /// Matches an unsupported query by its single optional QueryType property only.
        /// </summary>
        public class DrNativeUnsupportedQueryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified decides whether the pattern requires a QueryType value; Matcher is
            /// consulted only when the node also has one.
            /// </summary>
            private OptionMatcher QueryTypePropMatcher;

            public DrNativeUnsupportedQueryMatcher(OptionMatcher QueryTypePropMatcher)
            {
                this.QueryTypePropMatcher = QueryTypePropMatcher;
            }
            /// <summary>
            /// Result cases: a node of another type gives Fail; QueryType present on both sides
            /// gives the sub-matcher's result; absent on both sides gives a plain success; present
            /// on only one side gives Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult cont;
                if (compound is DrNativeUnsupportedQuery)
                {
                    DrNativeUnsupportedQuery c = (DrNativeUnsupportedQuery)compound;
                    // The empty success is combined with the QueryType result so the returned
                    // value carries its bindings.
                    cont = new MatchResult(true);
                    IMatchResult cont1;
                    if (c.QueryType.HasValue && QueryTypePropMatcher.Specified)
                        cont1 = QueryTypePropMatcher.Matcher.MatchCompound(c.QueryType.Value);
                    else if (!c.QueryType.HasValue && !QueryTypePropMatcher.Specified)
                        cont1 = new MatchResult(true);
                    else
                        cont1 = MatchResult.Fail;
                    if (!cont1.Success) return cont1;
                    cont = cont.Combine(cont1);
                }
                else
                    cont = MatchResult.Fail;
                return cont;
            }

            /// <summary>
            /// Yields one result per way QueryType matches. When QueryType is absent on both sides,
            /// it yields the incoming currBs unchanged exactly once. A presence mismatch or another
            /// node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cont = currBs;
                if (compound is DrNativeUnsupportedQuery)
                {
                    DrNativeUnsupportedQuery c = (DrNativeUnsupportedQuery)compound;
                    IEnumerable<IMatchResult> final;
                    if (c.QueryType.HasValue && QueryTypePropMatcher.Specified)
                        final = QueryTypePropMatcher.Matcher.MultiMatchCompound(c.QueryType.Value, cont, ctxt);
                    else if (!c.QueryType.HasValue && !QueryTypePropMatcher.Specified)
                        final = MatchResult.SingleElementSequence(cont);
                    else
                        yield break;
                    foreach (var cont1 in final)
                    {
                        cont = cont1;
                        yield return cont;
                    }
                
                
                }
            }

            /// <summary>
            /// With a sub-pattern P the output is "(DrNativeUnsupportedQuery _: ((@`_.QueryType`
            /// :P)))": three opening and three closing parentheses around the single clause.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DrNativeUnsupportedQuery _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.QueryType` :");
                this.QueryTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            
            }
        }
        public partial class DrNotFilterMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the node's Field property, which is required and never optional.
            /// </summary>
            private IMatcher FieldPropMatcher;

            /// <summary>
            /// Stores the field matcher that Match uses.
            /// </summary>
            public DrNotFilterMatcher(IMatcher FieldPropMatcher)
            {
                this.FieldPropMatcher = FieldPropMatcher;
            }
            /// <summary>
            /// Succeeds only for a DrNotFilter whose Field matches. The field's failing result is
            /// returned as is; on success it is combined into a fresh success so its bindings are
            /// kept.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult cont;
                if (compound is DrNotFilter)
                {
                    DrNotFilter c = (DrNotFilter)compound;
                    cont = new MatchResult(true);
                    var cont1 = FieldPropMatcher.MatchCompound(c.Field);
                    if (!cont1.Success) return cont1;
                    cont = cont.Combine(cont1);
                }
                else
                    cont = MatchResult.Fail;
                return cont;
            }
        }
    }
}
