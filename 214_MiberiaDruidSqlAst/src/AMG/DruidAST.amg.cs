/*
 * Builds and runs structural matchers over Druid SQL AST nodes. ASTMatcherFactory has one virtual
 * Create method per matcher type, and each passes its property matchers unchanged to a nested
 * class of MatcherProcessor, so a subclass can override any of them. Each matcher first checks the
 * runtime type of the compound, then matches its properties in declaration order. Match stops at
 * the first failing property and combines the rest. MultiMatchCompound enumerates every
 * combination of alternatives, threading the result of one property into the next.
 * GenerateMatchinePattern writes the same structure as a textual pattern.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Druid.Sql.Ast.AMG;

using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text;
using System.Diagnostics.CodeAnalysis;

#nullable enable

/// <summary>
/// Every method here only forwards its arguments, so nothing is validated at this level. Each
/// constructor receives exactly what the caller passed.
/// </summary>
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{
    /// <summary>
    /// List-valued properties take an ISeqMatcher over the element type. The OptionMatcher
    /// parameters pair with properties that may be absent, as the ClusteredBy handling in
    /// DrReplaceStatementMatcher shows.
    /// </summary>
    public virtual IMatcher CreateDrClusteredByMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ExprsPropMatcher)
    {
        return new MatcherProcessor.DrClusteredByMatcher(ExprsPropMatcher);
    }

    /// <summary>
    /// Arguments go to the constructor positionally in the same order. Several parameters share a
    /// type, so swapping two of them still compiles but matches the wrong properties.
    /// </summary>
    public virtual IMatcher CreateDrInsertIntoBodyMatcher(OptionMatcher IntoPropMatcher, IMatcher InsertionTargetPropMatcher, OptionMatcher InsertBodyPropMatcher, IMatcher PartitionedByPropMatcher, OptionMatcher ClusteredByPropMatcher)
    {
        return new MatcherProcessor.DrInsertIntoBodyMatcher(IntoPropMatcher, InsertionTargetPropMatcher, InsertBodyPropMatcher, PartitionedByPropMatcher, ClusteredByPropMatcher);
    }

    public virtual IMatcher CreateDrPartitionedByMatcher(OptionMatcher AllPropMatcher, OptionMatcher TimePropMatcher, OptionMatcher DayPropMatcher, OptionMatcher ExprPropMatcher)
    {
        return new MatcherProcessor.DrPartitionedByMatcher(AllPropMatcher, TimePropMatcher, DayPropMatcher, ExprPropMatcher);
    }

    public virtual IMatcher CreateDrAndFilterMatcher(ISeqMatcher<DrFilter> FieldsPropMatcher)
    {
        return new MatcherProcessor.DrAndFilterMatcher(FieldsPropMatcher);
    }

    public virtual IMatcher CreateDrAnyValueAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher)
    {
        return new MatcherProcessor.DrAnyValueAggregationMatcher(OutputNamePropMatcher, FieldNamePropMatcher);
    }

    public virtual IMatcher CreateDrApproxCountDistinctAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher)
    {
        return new MatcherProcessor.DrApproxCountDistinctAggregationMatcher(OutputNamePropMatcher, FieldNamePropMatcher);
    }

    public virtual IMatcher CreateDrContainsFilterMatcher(IMatcher DimensionPropMatcher, IMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.DrContainsFilterMatcher(DimensionPropMatcher, ValuePropMatcher);
    }

    public virtual IMatcher CreateDrCountAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher)
    {
        return new MatcherProcessor.DrCountAggregationMatcher(OutputNamePropMatcher, FieldNamePropMatcher);
    }

    public virtual IMatcher CreateDrDimensionMatcher(IMatcher ExpressionPropMatcher, OptionMatcher OutputNamePropMatcher)
    {
        return new MatcherProcessor.DrDimensionMatcher(ExpressionPropMatcher, OutputNamePropMatcher);
    }

    public virtual IMatcher CreateDrEarliestAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher)
    {
        return new MatcherProcessor.DrEarliestAggregationMatcher(OutputNamePropMatcher, FieldNamePropMatcher);
    }

    public virtual IMatcher CreateDrFilteredAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher, IMatcher AggregatorPropMatcher, IMatcher FilterPropMatcher)
    {
        return new MatcherProcessor.DrFilteredAggregationMatcher(OutputNamePropMatcher, FieldNamePropMatcher, AggregatorPropMatcher, FilterPropMatcher);
    }

    public virtual IMatcher CreateDrGranularityMatcher(IMatcher PeriodPropMatcher, OptionMatcher TimeZonePropMatcher)
    {
        return new MatcherProcessor.DrGranularityMatcher(PeriodPropMatcher, TimeZonePropMatcher);
    }

    public virtual IMatcher CreateDrGreaterThanFilterMatcher(IMatcher AggregationPropMatcher, IMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.DrGreaterThanFilterMatcher(AggregationPropMatcher, ValuePropMatcher);
    }

    public virtual IMatcher CreateDrInFilterMatcher(IMatcher DimensionPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ValuesPropMatcher)
    {
        return new MatcherProcessor.DrInFilterMatcher(DimensionPropMatcher, ValuesPropMatcher);
    }

    public virtual IMatcher CreateDrInsensitiveContainsFilterMatcher(IMatcher DimensionPropMatcher, IMatcher PatternPropMatcher, IMatcher EscapePropMatcher)
    {
        return new MatcherProcessor.DrInsensitiveContainsFilterMatcher(DimensionPropMatcher, PatternPropMatcher, EscapePropMatcher);
    }

    public virtual IMatcher CreateDrIntervalMatcher(IMatcher StartPropMatcher, IMatcher EndPropMatcher)
    {
        return new MatcherProcessor.DrIntervalMatcher(StartPropMatcher, EndPropMatcher);
    }

    public virtual IMatcher CreateDrJavascriptAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher)
    {
        return new MatcherProcessor.DrJavascriptAggregationMatcher(OutputNamePropMatcher, FieldNamePropMatcher);
    }

    public virtual IMatcher CreateDrLatestAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher)
    {
        return new MatcherProcessor.DrLatestAggregationMatcher(OutputNamePropMatcher, FieldNamePropMatcher);
    }

    public virtual IMatcher CreateDrLessThanFilterMatcher(IMatcher AggregationPropMatcher, IMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.DrLessThanFilterMatcher(AggregationPropMatcher, ValuePropMatcher);
    }

    /// <summary>
    /// Escape is an OptionMatcher here but a plain IMatcher in
    /// CreateDrInsensitiveContainsFilterMatcher, so callers must pass the matching kind for each
    /// filter.
    /// </summary>
    public virtual IMatcher CreateDrLikeFilterMatcher(IMatcher DimensionPropMatcher, IMatcher PatternPropMatcher, OptionMatcher EscapePropMatcher)
    {
        return new MatcherProcessor.DrLikeFilterMatcher(DimensionPropMatcher, PatternPropMatcher, EscapePropMatcher);
    }

    public virtual IMatcher CreateDrLimitSpecMatcher(ISeqMatcher<DrOrderByColumn> ColumnsPropMatcher, OptionMatcher LimitPropMatcher)
    {
        return new MatcherProcessor.DrLimitSpecMatcher(ColumnsPropMatcher, LimitPropMatcher);
    }

    public virtual IMatcher CreateDrMaxAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher)
    {
        return new MatcherProcessor.DrMaxAggregationMatcher(OutputNamePropMatcher, FieldNamePropMatcher);
    }

    public virtual IMatcher CreateDrMinAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher)
    {
        return new MatcherProcessor.DrMinAggregationMatcher(OutputNamePropMatcher, FieldNamePropMatcher);
    }

    /// <summary>
    /// This is the widest matcher: twelve property matchers, passed positionally in the order the
    /// constructor lists them.
    /// </summary>
    public virtual IMatcher CreateDrNativeAggregationQueryMatcher(IMatcher DataSourcePropMatcher, ISeqMatcher<DrInterval> IntervalsPropMatcher, OptionMatcher FilterPropMatcher, ISeqMatcher<DrDimension> DimensionsPropMatcher, ISeqMatcher<DrAggregation> AggregationsPropMatcher, ISeqMatcher<DrPostAggregation> PostAggregationsPropMatcher, OptionMatcher GranularityPropMatcher, OptionMatcher LimitSpecPropMatcher, OptionMatcher PerBucketLimitPropMatcher, OptionMatcher HavingPropMatcher, OptionMatcher DescendingPropMatcher, OptionMatcher GrandTotalPropMatcher)
    {
        return new MatcherProcessor.DrNativeAggregationQueryMatcher(DataSourcePropMatcher, IntervalsPropMatcher, FilterPropMatcher, DimensionsPropMatcher, AggregationsPropMatcher, PostAggregationsPropMatcher, GranularityPropMatcher, LimitSpecPropMatcher, PerBucketLimitPropMatcher, HavingPropMatcher, DescendingPropMatcher, GrandTotalPropMatcher);
    }

    public virtual IMatcher CreateDrNativeScanQueryMatcher(IMatcher DataSourcePropMatcher, ISeqMatcher<DrInterval> IntervalsPropMatcher, OptionMatcher FilterPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ColumnsPropMatcher, ISeqMatcher<DrOrderByColumn> OrderByPropMatcher, OptionMatcher LimitPropMatcher)
    {
        return new MatcherProcessor.DrNativeScanQueryMatcher(DataSourcePropMatcher, IntervalsPropMatcher, FilterPropMatcher, ColumnsPropMatcher, OrderByPropMatcher, LimitPropMatcher);
    }

    public virtual IMatcher CreateDrNativeSearchQueryMatcher(IMatcher DataSourcePropMatcher, ISeqMatcher<DrInterval> IntervalsPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> DimensionsPropMatcher, OptionMatcher SearchPredicatePropMatcher, OptionMatcher LimitPropMatcher)
    {
        return new MatcherProcessor.DrNativeSearchQueryMatcher(DataSourcePropMatcher, IntervalsPropMatcher, DimensionsPropMatcher, SearchPredicatePropMatcher, LimitPropMatcher);
    }

    public virtual IMatcher CreateDrNativeUnsupportedQueryMatcher(OptionMatcher QueryTypePropMatcher)
    {
        return new MatcherProcessor.DrNativeUnsupportedQueryMatcher(QueryTypePropMatcher);
    }

    public virtual IMatcher CreateDrNotFilterMatcher(IMatcher FieldPropMatcher)
    {
        return new MatcherProcessor.DrNotFilterMatcher(FieldPropMatcher);
    }

    public virtual IMatcher CreateDrOrderByAscMatcher(IMatcher DimensionPropMatcher)
    {
        return new MatcherProcessor.DrOrderByAscMatcher(DimensionPropMatcher);
    }

    public virtual IMatcher CreateDrOrderByDescMatcher(IMatcher DimensionPropMatcher)
    {
        return new MatcherProcessor.DrOrderByDescMatcher(DimensionPropMatcher);
    }

    public virtual IMatcher CreateDrOrFilterMatcher(ISeqMatcher<DrFilter> FieldsPropMatcher)
    {
        return new MatcherProcessor.DrOrFilterMatcher(FieldsPropMatcher);
    }

    public virtual IMatcher CreateDrPostAggregationMatcher(IMatcher OutputNamePropMatcher, IMatcher ExpressionPropMatcher)
    {
        return new MatcherProcessor.DrPostAggregationMatcher(OutputNamePropMatcher, ExpressionPropMatcher);
    }

    public virtual IMatcher CreateDrRegexFilterMatcher(IMatcher DimensionPropMatcher, IMatcher PatternPropMatcher)
    {
        return new MatcherProcessor.DrRegexFilterMatcher(DimensionPropMatcher, PatternPropMatcher);
    }

    public virtual IMatcher CreateDrSelectorFilterMatcher(IMatcher DimensionPropMatcher, IMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.DrSelectorFilterMatcher(DimensionPropMatcher, ValuePropMatcher);
    }

    public virtual IMatcher CreateDrSumAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher)
    {
        return new MatcherProcessor.DrSumAggregationMatcher(OutputNamePropMatcher, FieldNamePropMatcher);
    }

    public virtual IMatcher CreateDrOverwriteClauseMatcher(OptionMatcher AllPropMatcher, OptionMatcher WherePropMatcher, OptionMatcher PredicatePropMatcher)
    {
        return new MatcherProcessor.DrOverwriteClauseMatcher(AllPropMatcher, WherePropMatcher, PredicatePropMatcher);
    }

    /// <summary>
    /// InsertionTarget, Overwrite, Values and PartitionedBy are required matchers, and ClusteredBy
    /// alone is optional. DrReplaceStatementMatcher relies on that split below.
    /// </summary>
    public virtual IMatcher CreateDrReplaceStatementMatcher(IMatcher InsertionTargetPropMatcher, IMatcher OverwritePropMatcher, IMatcher ValuesPropMatcher, IMatcher PartitionedByPropMatcher, OptionMatcher ClusteredByPropMatcher)
    {
        return new MatcherProcessor.DrReplaceStatementMatcher(InsertionTargetPropMatcher, OverwritePropMatcher, ValuesPropMatcher, PartitionedByPropMatcher, ClusteredByPropMatcher);
    }

    public virtual IMatcher CreateDrSetVariableStatementMatcher(IMatcher KeyPropMatcher, IMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.DrSetVariableStatementMatcher(KeyPropMatcher, ValuePropMatcher);
    }
}

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class DrReplaceStatementMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Tests the node's type, then each property in the order InsertionTarget, Overwrite,
        /// Values, PartitionedBy, ClusteredBy. The first failing property's own result is returned
        /// as it is; otherwise all the successful results are combined into one.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DrReplaceStatement)
            {
                var item = (DrReplaceStatement)compound;
                // Starts from an empty success so that Combine can fold each property's result,
                // with whatever it carries, into a single result.
                var res = new MatchResult(true);
                var localMatch = InsertionTargetPropMatcher.MatchCompound(item.InsertionTarget);
                // Returning early here means later properties are never inspected once one has
                // failed.
                if(!localMatch.Success) return localMatch;
                res = res.Combine(localMatch);
                localMatch = OverwritePropMatcher.MatchCompound(item.Overwrite);
                if(!localMatch.Success) return localMatch;
                res = res.Combine(localMatch);
                localMatch = ValuesPropMatcher.MatchCompound(item.Values);
                if(!localMatch.Success) return localMatch;
                res = res.Combine(localMatch);
                localMatch = PartitionedByPropMatcher.MatchCompound(item.PartitionedBy);
                if(!localMatch.Success) return localMatch;
                res = res.Combine(localMatch);
                // ClusteredBy is optional on both sides. If the node has a value and the matcher
                // is specified, the inner matcher decides. If the value is absent and the matcher
                // is unspecified, the match succeeds. Any mismatch fails, for example a node with
                // ClusteredBy set against a pattern that leaves it unspecified.
                if (item.ClusteredBy.HasValue && ClusteredByPropMatcher.Specified)
                {
                    localMatch = ClusteredByPropMatcher.Matcher.MatchCompound(item.ClusteredBy.Value);
                }
                else if (!item.ClusteredBy.HasValue && !ClusteredByPropMatcher.Specified)
                {
                    localMatch = new MatchResult(true);
                }
                else
                {
                    // Node and pattern disagree on whether ClusteredBy exists.
                    localMatch = MatchResult.Fail;
                }
                if(!localMatch.Success) return localMatch;
                res = res.Combine(localMatch);
                return res;
            }
            // Any other compound type fails without any property matcher being called.
            return MatchResult.Fail;
        }

        /// <summary>
        /// Backtracking version of Match. It yields one result for each way all five properties can
        /// match together, with InsertionTarget varying slowest and ClusteredBy fastest. A
        /// non-matching type yields an empty sequence rather than a failure result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // b is reassigned at each level before descending, so each inner matcher receives the
            // current alternative of the level above it. What earlier properties matched therefore
            // accumulates along one path and never leaks between sibling alternatives.
            IMatchResult b = currBs;
            if (compound is DrReplaceStatement)
            {
                var item = (DrReplaceStatement)compound;
                foreach(var b1 in InsertionTargetPropMatcher.MultiMatchCompound(item.InsertionTarget, b, ctxt))
                {
                    b = b1;
                    foreach(var b2 in OverwritePropMatcher.MultiMatchCompound(item.Overwrite, b, ctxt))
                    {
                        b = b2;
                        foreach(var b3 in ValuesPropMatcher.MultiMatchCompound(item.Values, b, ctxt))
                        {
                            b = b3;
                            foreach(var b4 in PartitionedByPropMatcher.MultiMatchCompound(item.PartitionedBy, b, ctxt))
                            {
                                b = b4;
                                IEnumerable<IMatchResult> matches;
                                // Applies the same three-way optional rule as Match. The matched
                                // case and the both-absent case each produce a sequence, and the
                                // loop below yields from it.
                                if (item.ClusteredBy.HasValue && ClusteredByPropMatcher.Specified)
                                {
                                    matches = ClusteredByPropMatcher.Matcher.MultiMatchCompound(item.ClusteredBy.Value, b, ctxt);
                                }
                                else if (!item.ClusteredBy.HasValue && !ClusteredByPropMatcher.Specified)
                                {
                                    // Both absent: the current result passes through unchanged as
                                    // the only alternative.
                                    matches = MatchResult.SingleElementSequence(b);
                                }
                                else
                                {
                                    // The mismatch depends only on the node and the pattern, never
                                    // on b, so it would recur for every outer alternative. Ending
                                    // the whole enumeration here gives the same results as
                                    // skipping each branch.
                                    yield break;
                                }
                                foreach(var b5 in matches)
                                {
                                    b = b5;
                                    yield return b;
                                }
                            }
    
                        }
    
                    }  
                }
            }
        }

        /// <summary>
        /// Writes a textual form of this matcher: the node type bound to _, then one parenthesised
        /// clause per property, joined by &amp;. Each clause names the property path and is
        /// followed by that property matcher's own pattern. With inner patterns A to E the output
        /// is (DrReplaceStatement _: ((@`_.InsertionTarget` :A)&amp;(@`_.Overwrite`
        /// :B)&amp;(@`_.Values` :C)&amp;(@`_.PartitionedBy` :D)&amp;(@`_.ClusteredBy` :E))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DrReplaceStatement _");

            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.InsertionTarget` :");
            InsertionTargetPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            
            // The & separators appear only between clauses, so no & comes before the closing
            // parenthesis.
            builder.Append("&");
            
            builder.Append("(");
            builder.Append("@`_.Overwrite` :");
            OverwritePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            
            builder.Append("&");
            
            builder.Append("(");
            builder.Append("@`_.Values` :");
            ValuesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            
            builder.Append("&");
            
            builder.Append("(");
            builder.Append("@`_.PartitionedBy` :");
            PartitionedByPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            
            builder.Append("&");
            
            builder.Append("(");
            builder.Append("@`_.ClusteredBy` :");
            // ClusteredBy is rendered through the OptionMatcher itself, not its inner Matcher, so
            // rendering the unspecified case is left to OptionMatcher.
            ClusteredByPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            
            // Closes the group opened by ": (". The final Append closes the parenthesis opened
            // before the type name.
            builder.Append(")");

            builder.Append(")");
        }
    }

    /// <summary>
    /// Matcher for a statement whose Key and Value are both required, so no optional-property rule
    /// applies.
    /// </summary>
    public class DrSetVariableStatementMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Set once by the constructor and never reassigned. It is matched against item.Key in each
        /// method below.
        /// </summary>
        IMatcher KeyPropMatcher;

        IMatcher ValuePropMatcher;

        /// <summary>
        /// Stores both matchers as given, without null checks. A null one would only throw a
        /// NullReferenceException when a match method calls it.
        /// </summary>
        public DrSetVariableStatementMatcher(IMatcher KeyPropMatcher, IMatcher ValuePropMatcher)
        {
            this.KeyPropMatcher = KeyPropMatcher;
            this.ValuePropMatcher = ValuePropMatcher;
        }

        /// <summary>
        /// Checks the type, then Key before Value. If Key fails, its failing result is returned and
        /// Value is never matched.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DrSetVariableStatement)
            {
                var item = (DrSetVariableStatement)compound;
                var res = new MatchResult(true);
                var localMatch = KeyPropMatcher.MatchCompound(item.Key);
                if(!localMatch.Success) return localMatch;
                res = res.Combine(localMatch);
                localMatch = ValuePropMatcher.MatchCompound(item.Value);
                if(!localMatch.Success) return localMatch;
                res = res.Combine(localMatch);
                return res;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields every Key alternative paired with each Value alternative compatible with it, with
        /// Key varying slowest. If each of two Key results admits three Value results, six results
        /// are yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult b = currBs;
            if (compound is DrSetVariableStatement)
            {
                var item = (DrSetVariableStatement)compound;
                foreach(var b1 in KeyPropMatcher.MultiMatchCompound(item.Key, b, ctxt))
                {
                    b = b1;
                    foreach(var b2 in ValuePropMatcher.MultiMatchCompound(item.Value, b, ctxt))
                    {
                        b = b2;
                        yield return b;
                    }

                }
            }
        }

        /// <summary>
        /// For Key pattern K and Value pattern V this writes (DrSetVariableStatement _: ((@`_.Key`
        /// :K)&amp;(@`_.Value` :V))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DrSetVariableStatement _");

            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Key` :");
            KeyPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            
            builder.Append("&");
            
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            
            builder.Append(")");

            builder.Append(")");
        }
    }
}
