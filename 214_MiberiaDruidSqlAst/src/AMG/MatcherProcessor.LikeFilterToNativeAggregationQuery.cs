/*
 * Structural matchers check whether an AST node is one particular Druid query node type and
 * whether each of its properties satisfies a sub-matcher supplied for that property. Each matcher
 * first tests the runtime type, then visits the properties in a fixed order. A single-valued
 * property goes to an IMatcher, a list goes to an ISeqMatcher starting at index 0, and an optional
 * property goes through an OptionMatcher whose Specified flag must agree with whether the value is
 * present. Match folds the property results into one and stops at the first failure, while
 * MultiMatchCompound threads a binding state through nested enumerations and yields every
 * combination the sub-matchers allow. GenerateMatchinePattern renders the same structure as text
 * by recursing into the sub-matchers.
 */
namespace Miberia.Druid.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using SnowFlake.Common.Script.Ast;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        
        public partial class DrLikeFilterMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// The type is checked first, then Dimension, Pattern and Escape in that order. A
            /// failing step returns its own sub-result at once, so later sub-matchers never run and
            /// the caller receives the first property that did not match rather than a generic
            /// failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is DrLikeFilter))
                {
                    IMatchResult propMatchResult;
                    DrLikeFilter typedCompound = ((DrLikeFilter)(compound));
                    // Seeding with a success lets each later Combine fold one property's result
                    // into the running result, so the final value reflects all three properties.
                    result = new MatchResult(true);
                    propMatchResult = DimensionPropMatcher.MatchCompound(typedCompound.Dimension);
                    if ((propMatchResult.Success == false))
                    {
                        // The failing sub-result is returned as is instead of MatchResult.Fail, so
                        // anything it carries reaches the caller unchanged.
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    propMatchResult = PatternPropMatcher.MatchCompound(typedCompound.Pattern);
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // Escape is optional, and the three branches form a truth table on whether a
                    // value is present and whether the matcher is Specified. If both hold, the
                    // call goes to the inner matcher; if neither holds, the step succeeds; any
                    // mismatch fails. For example, a filter without an escape checked against a
                    // matcher that specifies one lands in the else branch and fails.
                    if ((typedCompound.Escape.HasValue && EscapePropMatcher.Specified))
                    {
                        propMatchResult = EscapePropMatcher.Matcher.MatchCompound(((ICompound)(typedCompound.Escape.Value)));
                    }
                    else if (((typedCompound.Escape.HasValue == false) 
                                && (EscapePropMatcher.Specified == false)))
                    {
                        // Absence on both sides counts as a positive result rather than a skip, so
                        // the Combine below still receives a success.
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                }
                else
                {
                    // A node of any other type fails without consulting the property matchers.
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// This is the backtracking form. Each nested loop takes one binding state produced for
            /// the previous property and asks the next property's matcher for all ways to extend
            /// it. The yielded sequence is therefore the cross product of the alternatives, in
            /// Dimension, then Pattern, then Escape order. As an iterator it does nothing until
            /// enumerated, and a node of another type yields an empty sequence; ctxt is passed down
            /// unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is DrLikeFilter))
                {
                    DrLikeFilter typedCompound = ((DrLikeFilter)(compound));
                    foreach (IMatchResult bs1 in DimensionPropMatcher.MultiMatchCompound(typedCompound.Dimension, bs, ctxt))
                    {
                        IEnumerable<IMatchResult> __compVar0;
                        // bs is reassigned before the deeper call so that the inner matcher
                        // extends the state chosen on this branch and not the original currBs.
                        bs = bs1;
                        foreach (IMatchResult bs2 in PatternPropMatcher.MultiMatchCompound(typedCompound.Pattern, bs, ctxt))
                        {
                            bs = bs2;
                            if ((typedCompound.Escape.HasValue && EscapePropMatcher.Specified))
                            {
                                __compVar0 = EscapePropMatcher.Matcher.MultiMatchCompound(typedCompound.Escape.Value, bs, ctxt);
                            }
                            else if (((typedCompound.Escape.HasValue == false) 
                                        && (EscapePropMatcher.Specified == false)))
                            {
                                // With neither an escape value nor an escape matcher, the current
                                // state passes through as the only continuation.
                                __compVar0 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // The mismatch depends only on the node and the matcher, not on
                                // bs, so it would fail on every branch. yield break ends the whole
                                // sequence, including outer alternatives not yet tried.
                                yield break;
                            }
                            foreach (IMatchResult bs5 in __compVar0)
                            {
                                bs = bs5;
                                // Only states that have passed all three properties are yielded.
                                yield return bs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(DrLikeFilter _: ((@`_.Dimension` :D)&amp;(@`_.Pattern` :P)&amp;(@`_.Escape`
            /// :E)))", where D, P and E are whatever the three sub-matchers append. The opening "("
            /// and the one after ": " are closed by the last two appends, so the text stays
            /// balanced as long as each sub-matcher writes balanced text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The node is written as _, and each property clause below refers to it as _.Name
                // inside a backquoted @ reference.
                builder.Append("DrLikeFilter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Dimension` :");
                this.DimensionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property clauses, mirroring Match, which requires every property
                // to succeed.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Pattern` :");
                this.PatternPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Escape` :");
                this.EscapePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a DrLimitSpec by its ordered list of columns and its optional limit.
        /// </summary>
        public class DrLimitSpecMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// A sequence matcher applied to the whole Columns list from position 0.
            /// </summary>
            private ISeqMatcher<DrOrderByColumn> ColumnsPropMatcher;
            
            /// <summary>
            /// Its Specified flag must equal whether Limit has a value, and only when both are true
            /// does its inner Matcher check the value.
            /// </summary>
            private OptionMatcher LimitPropMatcher;
            
            /// <summary>
            /// The sub-matchers are stored without checks, so a null argument only surfaces when a
            /// matching method reaches that property.
            /// </summary>
            public DrLimitSpecMatcher(ISeqMatcher<DrOrderByColumn> ColumnsPropMatcher, OptionMatcher LimitPropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.LimitPropMatcher = LimitPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is DrLimitSpec))
                {
                    IMatchResult propMatchResult;
                    DrLimitSpec typedCompound = ((DrLimitSpec)(compound));
                    result = new MatchResult(true);
                    // Index 0 makes the sequence matcher start at the first column; an empty
                    // Columns list is passed on as is, and whether it matches is up to the
                    // sequence matcher.
                    propMatchResult = ColumnsPropMatcher.Match(0, typedCompound.Columns);
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // Same presence rule as elsewhere: a set Limit with a specified matcher
                    // delegates, a set Limit with an unspecified matcher fails, and an unset Limit
                    // with an unspecified matcher succeeds.
                    if ((typedCompound.Limit.HasValue && LimitPropMatcher.Specified))
                    {
                        propMatchResult = LimitPropMatcher.Matcher.MatchCompound(typedCompound.Limit.Value);
                    }
                    else if (((typedCompound.Limit.HasValue == false) 
                                && (LimitPropMatcher.Specified == false)))
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if ((propMatchResult.Success == false))
                    {
                        // Returning here leaves result without the limit's contribution, since the
                        // node does not match anyway.
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                }
                else
                {
                    // Any node that is not a DrLimitSpec fails outright.
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// For each way the Columns sequence matcher can consume the list, enumerates each
            /// continuation the limit check allows, so one node may yield several states.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is DrLimitSpec))
                {
                    DrLimitSpec typedCompound = ((DrLimitSpec)(compound));
                    // MultiMatch may yield more than one state when the sequence pattern can cover
                    // the list in more than one way; each state is tried in turn.
                    foreach (IMatchResult bs1 in ColumnsPropMatcher.MultiMatch(0, typedCompound.Columns, bs, ctxt))
                    {
                        IEnumerable<IMatchResult> __compVar0;
                        bs = bs1;
                        if ((typedCompound.Limit.HasValue && LimitPropMatcher.Specified))
                        {
                            __compVar0 = LimitPropMatcher.Matcher.MultiMatchCompound(typedCompound.Limit.Value, bs, ctxt);
                        }
                        else if (((typedCompound.Limit.HasValue == false) 
                                    && (LimitPropMatcher.Specified == false)))
                        {
                            // Neither a limit nor a limit matcher: the state chosen for the
                            // columns is the single continuation.
                            __compVar0 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // The presence mismatch holds for every column alternative, so the
                            // enumeration ends here rather than moving to the next one.
                            yield break;
                        }
                        foreach (IMatchResult bs2 in __compVar0)
                        {
                            bs = bs2;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(DrLimitSpec _: ((@`_.Columns` :C)&amp;(@`_.Limit` :L)))", with C and L
            /// supplied by the sequence and option matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DrLimitSpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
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
        /// Matches a DrMaxAggregation with a required OutputName and an optional FieldName.
        /// </summary>
        public class DrMaxAggregationMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Applied to OutputName without any presence check, so that property is treated as
            /// always present.
            /// </summary>
            private IMatcher OutputNamePropMatcher;
            
            /// <summary>
            /// Its Specified flag has to agree with FieldName.HasValue for the node to match.
            /// </summary>
            private OptionMatcher FieldNamePropMatcher;
            
            public DrMaxAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher)
            {
                this.OutputNamePropMatcher = OutputNamePropMatcher;
                this.FieldNamePropMatcher = FieldNamePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is DrMaxAggregation))
                {
                    IMatchResult propMatchResult;
                    DrMaxAggregation typedCompound = ((DrMaxAggregation)(compound));
                    result = new MatchResult(true);
                    // OutputName is checked first, so a wrong name fails before FieldName is
                    // looked at.
                    propMatchResult = OutputNamePropMatcher.MatchCompound(typedCompound.OutputName);
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // For example, an aggregation with no field name against an unspecified
                    // FieldName matcher takes the middle branch and succeeds; against a specified
                    // one it fails.
                    if ((typedCompound.FieldName.HasValue && FieldNamePropMatcher.Specified))
                    {
                        propMatchResult = FieldNamePropMatcher.Matcher.MatchCompound(typedCompound.FieldName.Value);
                    }
                    else if (((typedCompound.FieldName.HasValue == false) 
                                && (FieldNamePropMatcher.Specified == false)))
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                }
                else
                {
                    // Nodes of other types fail, including other aggregation types.
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Yields one state for each OutputName alternative combined with each FieldName
            /// alternative, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is DrMaxAggregation))
                {
                    DrMaxAggregation typedCompound = ((DrMaxAggregation)(compound));
                    foreach (IMatchResult bs1 in OutputNamePropMatcher.MultiMatchCompound(typedCompound.OutputName, bs, ctxt))
                    {
                        IEnumerable<IMatchResult> __compVar0;
                        bs = bs1;
                        if ((typedCompound.FieldName.HasValue && FieldNamePropMatcher.Specified))
                        {
                            __compVar0 = FieldNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.FieldName.Value, bs, ctxt);
                        }
                        else if (((typedCompound.FieldName.HasValue == false) 
                                    && (FieldNamePropMatcher.Specified == false)))
                        {
                            __compVar0 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // A presence mismatch fails every OutputName alternative alike, so the
                            // whole enumeration stops.
                            yield break;
                        }
                        foreach (IMatchResult bs2 in __compVar0)
                        {
                            bs = bs2;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(DrMaxAggregation _: ((@`_.OutputName` :O)&amp;(@`_.FieldName` :F)))" using
            /// the two sub-matchers' output.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DrMaxAggregation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OutputName` :");
                this.OutputNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldName` :");
                this.FieldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// The same logic as the max matcher, but it accepts only DrMinAggregation, so a max
        /// aggregation node fails the type test.
        /// </summary>
        public class DrMinAggregationMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Always consulted, because OutputName is matched without a presence test.
            /// </summary>
            private IMatcher OutputNamePropMatcher;
            
            /// <summary>
            /// Checked against FieldName.HasValue before its inner Matcher is used.
            /// </summary>
            private OptionMatcher FieldNamePropMatcher;
            
            public DrMinAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher)
            {
                this.OutputNamePropMatcher = OutputNamePropMatcher;
                this.FieldNamePropMatcher = FieldNamePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is DrMinAggregation))
                {
                    IMatchResult propMatchResult;
                    DrMinAggregation typedCompound = ((DrMinAggregation)(compound));
                    result = new MatchResult(true);
                    // A failure on OutputName returns before the optional field is considered.
                    propMatchResult = OutputNamePropMatcher.MatchCompound(typedCompound.OutputName);
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // Present with a specified matcher delegates, absent with an unspecified
                    // matcher succeeds, and any other combination yields MatchResult.Fail.
                    if ((typedCompound.FieldName.HasValue && FieldNamePropMatcher.Specified))
                    {
                        propMatchResult = FieldNamePropMatcher.Matcher.MatchCompound(typedCompound.FieldName.Value);
                    }
                    else if (((typedCompound.FieldName.HasValue == false) 
                                && (FieldNamePropMatcher.Specified == false)))
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                }
                else
                {
                    // A node that is not a DrMinAggregation fails with no property checks.
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Nested enumeration: each OutputName state is extended by the FieldName step, and the
            /// extended states are yielded lazily.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if ((compound is DrMinAggregation))
                {
                    DrMinAggregation typedCompound = ((DrMinAggregation)(compound));
                    foreach (IMatchResult bs1 in OutputNamePropMatcher.MultiMatchCompound(typedCompound.OutputName, bs, ctxt))
                    {
                        IEnumerable<IMatchResult> __compVar0;
                        bs = bs1;
                        if ((typedCompound.FieldName.HasValue && FieldNamePropMatcher.Specified))
                        {
                            __compVar0 = FieldNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.FieldName.Value, bs, ctxt);
                        }
                        else if (((typedCompound.FieldName.HasValue == false) 
                                    && (FieldNamePropMatcher.Specified == false)))
                        {
                            __compVar0 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // The mismatch does not depend on the state, so enumeration ends for
                            // all remaining alternatives.
                            yield break;
                        }
                        foreach (IMatchResult bs2 in __compVar0)
                        {
                            bs = bs2;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// The pattern text matches the max matcher's, apart from the type name written after
            /// the first "(".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DrMinAggregation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OutputName` :");
                this.OutputNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldName` :");
                this.FieldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class DrNativeAggregationQueryMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// The only required single-valued property; the query also has four list properties
            /// with sequence matchers and seven optional properties with option matchers.
            /// </summary>
            private IMatcher DataSourcePropMatcher;
            
            private ISeqMatcher<DrInterval> IntervalsPropMatcher;
            
            private OptionMatcher FilterPropMatcher;
            
            private ISeqMatcher<DrDimension> DimensionsPropMatcher;
            
            private ISeqMatcher<DrAggregation> AggregationsPropMatcher;
            
            private ISeqMatcher<DrPostAggregation> PostAggregationsPropMatcher;
            
            private OptionMatcher GranularityPropMatcher;
            
            private OptionMatcher LimitSpecPropMatcher;
            
            private OptionMatcher PerBucketLimitPropMatcher;
            
            private OptionMatcher HavingPropMatcher;
            
            private OptionMatcher DescendingPropMatcher;
            
            private OptionMatcher GrandTotalPropMatcher;
            
            /// <summary>
            /// The arguments are stored in the same order as the fields; nothing is validated here.
            /// </summary>
            public DrNativeAggregationQueryMatcher(IMatcher DataSourcePropMatcher, ISeqMatcher<DrInterval> IntervalsPropMatcher, OptionMatcher FilterPropMatcher, ISeqMatcher<DrDimension> DimensionsPropMatcher, ISeqMatcher<DrAggregation> AggregationsPropMatcher, ISeqMatcher<DrPostAggregation> PostAggregationsPropMatcher, OptionMatcher GranularityPropMatcher, OptionMatcher LimitSpecPropMatcher, OptionMatcher PerBucketLimitPropMatcher, OptionMatcher HavingPropMatcher, OptionMatcher DescendingPropMatcher, OptionMatcher GrandTotalPropMatcher)
            {
                this.DataSourcePropMatcher = DataSourcePropMatcher;
                this.IntervalsPropMatcher = IntervalsPropMatcher;
                this.FilterPropMatcher = FilterPropMatcher;
                this.DimensionsPropMatcher = DimensionsPropMatcher;
                this.AggregationsPropMatcher = AggregationsPropMatcher;
                this.PostAggregationsPropMatcher = PostAggregationsPropMatcher;
                this.GranularityPropMatcher = GranularityPropMatcher;
                this.LimitSpecPropMatcher = LimitSpecPropMatcher;
                this.PerBucketLimitPropMatcher = PerBucketLimitPropMatcher;
                this.HavingPropMatcher = HavingPropMatcher;
                this.DescendingPropMatcher = DescendingPropMatcher;
                this.GrandTotalPropMatcher = GrandTotalPropMatcher;
            }
            
            /// <summary>
            /// Runs twelve checks in a fixed order: DataSource, Intervals, Filter, Dimensions,
            /// Aggregations, PostAggregations, then the optional Granularity, LimitSpec,
            /// PerBucketLimit, Having, Descending and GrandTotal. The first failure is returned as
            /// it stands. For example, a query whose Filter is absent while FilterPropMatcher is
            /// specified fails at the third check, and its dimensions are never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is DrNativeAggregationQuery))
                {
                    IMatchResult propMatchResult;
                    DrNativeAggregationQuery typedCompound = ((DrNativeAggregationQuery)(compound));
                    result = new MatchResult(true);
                    propMatchResult = DataSourcePropMatcher.MatchCompound(typedCompound.DataSource);
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // Intervals are matched from index 0 as a whole list, so the sequence matcher
                    // decides how an empty or longer list is handled.
                    propMatchResult = IntervalsPropMatcher.Match(0, typedCompound.Intervals);
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // Filter uses the presence rule: a set filter needs a specified matcher and is
                    // then checked by its inner Matcher, while an unset filter needs an
                    // unspecified one.
                    if ((typedCompound.Filter.HasValue && FilterPropMatcher.Specified))
                    {
                        propMatchResult = FilterPropMatcher.Matcher.MatchCompound(typedCompound.Filter.Value);
                    }
                    else if (((typedCompound.Filter.HasValue == false) 
                                && (FilterPropMatcher.Specified == false)))
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // The three list properties that follow are matched from index 0, one after
                    // another, each adding to result only if it succeeds.
                    propMatchResult = DimensionsPropMatcher.Match(0, typedCompound.Dimensions);
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    propMatchResult = AggregationsPropMatcher.Match(0, typedCompound.Aggregations);
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    propMatchResult = PostAggregationsPropMatcher.Match(0, typedCompound.PostAggregations);
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // From here on, each optional property goes through the same three-way test.
                    // Each one can fail on presence alone, even when its value would otherwise
                    // satisfy the inner matcher.
                    if ((typedCompound.Granularity.HasValue && GranularityPropMatcher.Specified))
                    {
                        propMatchResult = GranularityPropMatcher.Matcher.MatchCompound(typedCompound.Granularity.Value);
                    }
                    else if (((typedCompound.Granularity.HasValue == false) 
                                && (GranularityPropMatcher.Specified == false)))
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // A set LimitSpec is handed to the inner matcher as a compound, which may
                    // itself be a DrLimitSpecMatcher.
                    if ((typedCompound.LimitSpec.HasValue && LimitSpecPropMatcher.Specified))
                    {
                        propMatchResult = LimitSpecPropMatcher.Matcher.MatchCompound(typedCompound.LimitSpec.Value);
                    }
                    else if (((typedCompound.LimitSpec.HasValue == false) 
                                && (LimitSpecPropMatcher.Specified == false)))
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    if ((typedCompound.PerBucketLimit.HasValue && PerBucketLimitPropMatcher.Specified))
                    {
                        propMatchResult = PerBucketLimitPropMatcher.Matcher.MatchCompound(typedCompound.PerBucketLimit.Value);
                    }
                    else if (((typedCompound.PerBucketLimit.HasValue == false) 
                                && (PerBucketLimitPropMatcher.Specified == false)))
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    if ((typedCompound.Having.HasValue && HavingPropMatcher.Specified))
                    {
                        propMatchResult = HavingPropMatcher.Matcher.MatchCompound(typedCompound.Having.Value);
                    }
                    else if (((typedCompound.Having.HasValue == false) 
                                && (HavingPropMatcher.Specified == false)))
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    // For Descending and GrandTotal too, absent on both sides counts as a match,
                    // not as a skipped check.
                    if ((typedCompound.Descending.HasValue && DescendingPropMatcher.Specified))
                    {
                        propMatchResult = DescendingPropMatcher.Matcher.MatchCompound(typedCompound.Descending.Value);
                    }
                    else if (((typedCompound.Descending.HasValue == false) 
                                && (DescendingPropMatcher.Specified == false)))
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    if ((typedCompound.GrandTotal.HasValue && GrandTotalPropMatcher.Specified))
                    {
                        propMatchResult = GrandTotalPropMatcher.Matcher.MatchCompound(typedCompound.GrandTotal.Value);
                    }
                    else if (((typedCompound.GrandTotal.HasValue == false) 
                                && (GrandTotalPropMatcher.Specified == false)))
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if ((propMatchResult.Success == false))
                    {
                        return propMatchResult;
                    }
                    // Reached only after all twelve properties have succeeded, so result then
                    // holds every combined sub-result.
                    result = result.Combine(propMatchResult);
                }
                else
                {
                    // Any node that is not a DrNativeAggregationQuery fails before any property
                    // matcher runs.
                    result = MatchResult.Fail;
                }
                return result;
            }
        }
    }
}
