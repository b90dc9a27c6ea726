/*
 * Turns a parsed Druid SQL syntax node into a matcher tree. Each Prepare...Matcher method casts
 * its ICompound argument to one concrete Dr node type, builds a child matcher for every field of
 * that node, and passes the children to the matching Factory.Create...Matcher call in the node's
 * field order. Plain fields go through PrepareTypeMatcher, list fields through
 * PrepareCompoundSequenceTypeMatcher, and optional fields through PrepareOptionTypeMatcher, which
 * receives null when the option has no value. The same IPrepareContext is passed down every nested
 * call, so one context serves a whole subtree. Every method is virtual, so a subclass can change
 * how one node type is matched and keep the rest.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Druid.Sql.Ast.AMG
{
	[ExcludeFromCodeCoverage]
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		/// <summary>
		/// The direct cast throws InvalidCastException when xP is any other node type, so callers
		/// must pick this method from the node's real type; the same holds for every method below.
		/// </summary>
		public virtual IMatcher PrepareClusteredByMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrClusteredBy)xP;
			return Factory.CreateDrClusteredByMatcher(PrepareCompoundSequenceTypeMatcher(x.Exprs, ctxt));
		}

		public virtual IMatcher PrepareInsertIntoBodyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrInsertIntoBody)xP;
			// Atom-valued options such as Into use flag false with PrepareAtomValueMatcher, and
			// node-valued options use flag true with PrepareTypeMatcher. An INSERT with no Into
			// value gives PrepareOptionTypeMatcher(false, null). C# evaluates arguments left to
			// right, so children are prepared in field order.
			return Factory.CreateDrInsertIntoBodyMatcher(PrepareOptionTypeMatcher(false, x.Into.HasValue ? PrepareAtomValueMatcher(x.Into.Value, ctxt) : null), PrepareTypeMatcher(x.InsertionTarget, ctxt), PrepareOptionTypeMatcher(true, x.InsertBody.HasValue ? PrepareTypeMatcher(x.InsertBody.Value, ctxt) : null), PrepareTypeMatcher(x.PartitionedBy, ctxt), PrepareOptionTypeMatcher(true, x.ClusteredBy.HasValue ? PrepareTypeMatcher(x.ClusteredBy.Value, ctxt) : null));
		}

		public virtual IMatcher PreparePartitionedByMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrPartitionedBy)xP;
			// All, Time and Day are atom options and take flag false. Expr is a node option and
			// takes flag true. Each option with no value is passed as null, so a node holding only
			// Day yields three null options plus one built matcher.
			return Factory.CreateDrPartitionedByMatcher(PrepareOptionTypeMatcher(false, x.All.HasValue ? PrepareAtomValueMatcher(x.All.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.Time.HasValue ? PrepareAtomValueMatcher(x.Time.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.Day.HasValue ? PrepareAtomValueMatcher(x.Day.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Expr.HasValue ? PrepareTypeMatcher(x.Expr.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareAndFilterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrAndFilter)xP;
			// The whole Fields list goes to a single sequence matcher, so the sub-filter order
			// stays as parsed.
			return Factory.CreateDrAndFilterMatcher(PrepareCompoundSequenceTypeMatcher(x.Fields, ctxt));
		}

		public virtual IMatcher PrepareAnyValueAggregationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrAnyValueAggregation)xP;
			// Aggregation nodes share one shape: OutputName is required, and FieldName is optional
			// and becomes null when it has no value. The count, earliest, JavaScript, latest, max,
			// min and sum methods below repeat this pattern for their own node types.
			return Factory.CreateDrAnyValueAggregationMatcher(PrepareTypeMatcher(x.OutputName, ctxt), PrepareOptionTypeMatcher(true, x.FieldName.HasValue ? PrepareTypeMatcher(x.FieldName.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareApproxCountDistinctAggregationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrApproxCountDistinctAggregation)xP;
			return Factory.CreateDrApproxCountDistinctAggregationMatcher(PrepareTypeMatcher(x.OutputName, ctxt), PrepareOptionTypeMatcher(true, x.FieldName.HasValue ? PrepareTypeMatcher(x.FieldName.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareContainsFilterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrContainsFilter)xP;
			return Factory.CreateDrContainsFilterMatcher(PrepareTypeMatcher(x.Dimension, ctxt), PrepareTypeMatcher(x.Value, ctxt));
		}

		public virtual IMatcher PrepareCountAggregationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrCountAggregation)xP;
			return Factory.CreateDrCountAggregationMatcher(PrepareTypeMatcher(x.OutputName, ctxt), PrepareOptionTypeMatcher(true, x.FieldName.HasValue ? PrepareTypeMatcher(x.FieldName.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareDimensionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrDimension)xP;
			return Factory.CreateDrDimensionMatcher(PrepareTypeMatcher(x.Expression, ctxt), PrepareOptionTypeMatcher(true, x.OutputName.HasValue ? PrepareTypeMatcher(x.OutputName.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareEarliestAggregationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrEarliestAggregation)xP;
			return Factory.CreateDrEarliestAggregationMatcher(PrepareTypeMatcher(x.OutputName, ctxt), PrepareOptionTypeMatcher(true, x.FieldName.HasValue ? PrepareTypeMatcher(x.FieldName.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareFilteredAggregationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrFilteredAggregation)xP;
			// Adds two required children after the usual OutputName and optional FieldName: the
			// wrapped Aggregator, then the Filter. These are passed by position, so their order
			// must match the factory's parameters.
			return Factory.CreateDrFilteredAggregationMatcher(PrepareTypeMatcher(x.OutputName, ctxt), PrepareOptionTypeMatcher(true, x.FieldName.HasValue ? PrepareTypeMatcher(x.FieldName.Value, ctxt) : null), PrepareTypeMatcher(x.Aggregator, ctxt), PrepareTypeMatcher(x.Filter, ctxt));
		}

		public virtual IMatcher PrepareGranularityMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrGranularity)xP;
			// Period is required, and TimeZone is an optional node passed as null when it has no
			// value.
			return Factory.CreateDrGranularityMatcher(PrepareTypeMatcher(x.Period, ctxt), PrepareOptionTypeMatcher(true, x.TimeZone.HasValue ? PrepareTypeMatcher(x.TimeZone.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareGreaterThanFilterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrGreaterThanFilter)xP;
			// Pairs the aggregation being compared with the Value it is compared against. The
			// less-than method has the same two-child shape.
			return Factory.CreateDrGreaterThanFilterMatcher(PrepareTypeMatcher(x.Aggregation, ctxt), PrepareTypeMatcher(x.Value, ctxt));
		}

		public virtual IMatcher PrepareInFilterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrInFilter)xP;
			// One dimension matcher, plus a sequence matcher over the Values list in its parsed
			// order.
			return Factory.CreateDrInFilterMatcher(PrepareTypeMatcher(x.Dimension, ctxt), PrepareCompoundSequenceTypeMatcher(x.Values, ctxt));
		}

		public virtual IMatcher PrepareInsensitiveContainsFilterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrInsensitiveContainsFilter)xP;
			// All three children are required here, including Escape. The like filter below treats
			// Escape as optional instead.
			return Factory.CreateDrInsensitiveContainsFilterMatcher(PrepareTypeMatcher(x.Dimension, ctxt), PrepareTypeMatcher(x.Pattern, ctxt), PrepareTypeMatcher(x.Escape, ctxt));
		}

		public virtual IMatcher PrepareIntervalMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrInterval)xP;
			return Factory.CreateDrIntervalMatcher(PrepareTypeMatcher(x.Start, ctxt), PrepareTypeMatcher(x.End, ctxt));
		}

		public virtual IMatcher PrepareJavascriptAggregationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrJavascriptAggregation)xP;
			return Factory.CreateDrJavascriptAggregationMatcher(PrepareTypeMatcher(x.OutputName, ctxt), PrepareOptionTypeMatcher(true, x.FieldName.HasValue ? PrepareTypeMatcher(x.FieldName.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareLatestAggregationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrLatestAggregation)xP;
			return Factory.CreateDrLatestAggregationMatcher(PrepareTypeMatcher(x.OutputName, ctxt), PrepareOptionTypeMatcher(true, x.FieldName.HasValue ? PrepareTypeMatcher(x.FieldName.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareLessThanFilterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrLessThanFilter)xP;
			return Factory.CreateDrLessThanFilterMatcher(PrepareTypeMatcher(x.Aggregation, ctxt), PrepareTypeMatcher(x.Value, ctxt));
		}

		public virtual IMatcher PrepareLikeFilterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrLikeFilter)xP;
			// Escape goes through the option path, so a LIKE with no escape has null as its third
			// argument.
			return Factory.CreateDrLikeFilterMatcher(PrepareTypeMatcher(x.Dimension, ctxt), PrepareTypeMatcher(x.Pattern, ctxt), PrepareOptionTypeMatcher(true, x.Escape.HasValue ? PrepareTypeMatcher(x.Escape.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareLimitSpecMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrLimitSpec)xP;
			// The Columns list is always prepared as a sequence, and Limit is null when it has no
			// value.
			return Factory.CreateDrLimitSpecMatcher(PrepareCompoundSequenceTypeMatcher(x.Columns, ctxt), PrepareOptionTypeMatcher(true, x.Limit.HasValue ? PrepareTypeMatcher(x.Limit.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareMaxAggregationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrMaxAggregation)xP;
			return Factory.CreateDrMaxAggregationMatcher(PrepareTypeMatcher(x.OutputName, ctxt), PrepareOptionTypeMatcher(true, x.FieldName.HasValue ? PrepareTypeMatcher(x.FieldName.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareMinAggregationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrMinAggregation)xP;
			return Factory.CreateDrMinAggregationMatcher(PrepareTypeMatcher(x.OutputName, ctxt), PrepareOptionTypeMatcher(true, x.FieldName.HasValue ? PrepareTypeMatcher(x.FieldName.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareNativeAggregationQueryMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrNativeAggregationQuery)xP;
			// Twelve child matchers are passed by position in field order: DataSource, Intervals,
			// Filter, Dimensions, Aggregations, PostAggregations, Granularity, LimitSpec,
			// PerBucketLimit, Having, Descending and GrandTotal. List fields are always prepared.
			// The seven optional fields each become null when empty. Moving an argument would pair
			// a child with the wrong factory parameter.
			return Factory.CreateDrNativeAggregationQueryMatcher(PrepareTypeMatcher(x.DataSource, ctxt), PrepareCompoundSequenceTypeMatcher(x.Intervals, ctxt), PrepareOptionTypeMatcher(true, x.Filter.HasValue ? PrepareTypeMatcher(x.Filter.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(x.Dimensions, ctxt), PrepareCompoundSequenceTypeMatcher(x.Aggregations, ctxt), PrepareCompoundSequenceTypeMatcher(x.PostAggregations, ctxt), PrepareOptionTypeMatcher(true, x.Granularity.HasValue ? PrepareTypeMatcher(x.Granularity.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.LimitSpec.HasValue ? PrepareTypeMatcher(x.LimitSpec.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.PerBucketLimit.HasValue ? PrepareTypeMatcher(x.PerBucketLimit.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Having.HasValue ? PrepareTypeMatcher(x.Having.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Descending.HasValue ? PrepareTypeMatcher(x.Descending.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.GrandTotal.HasValue ? PrepareTypeMatcher(x.GrandTotal.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareNativeScanQueryMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrNativeScanQuery)xP;
			// Takes six positional children: DataSource, Intervals, the optional Filter, the
			// Columns and OrderBy lists, and the optional Limit.
			return Factory.CreateDrNativeScanQueryMatcher(PrepareTypeMatcher(x.DataSource, ctxt), PrepareCompoundSequenceTypeMatcher(x.Intervals, ctxt), PrepareOptionTypeMatcher(true, x.Filter.HasValue ? PrepareTypeMatcher(x.Filter.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(x.Columns, ctxt), PrepareCompoundSequenceTypeMatcher(x.OrderBy, ctxt), PrepareOptionTypeMatcher(true, x.Limit.HasValue ? PrepareTypeMatcher(x.Limit.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareNativeSearchQueryMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrNativeSearchQuery)xP;
			// Unlike the other native queries, this one has no filter child. The search predicate
			// and the limit are both optional.
			return Factory.CreateDrNativeSearchQueryMatcher(PrepareTypeMatcher(x.DataSource, ctxt), PrepareCompoundSequenceTypeMatcher(x.Intervals, ctxt), PrepareCompoundSequenceTypeMatcher(x.Dimensions, ctxt), PrepareOptionTypeMatcher(true, x.SearchPredicate.HasValue ? PrepareTypeMatcher(x.SearchPredicate.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Limit.HasValue ? PrepareTypeMatcher(x.Limit.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareNativeUnsupportedQueryMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrNativeUnsupportedQuery)xP;
			// QueryType is the only child, and it is optional. A node with no query type therefore
			// produces a matcher built from PrepareOptionTypeMatcher(true, null).
			return Factory.CreateDrNativeUnsupportedQueryMatcher(PrepareOptionTypeMatcher(true, x.QueryType.HasValue ? PrepareTypeMatcher(x.QueryType.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareNotFilterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrNotFilter)xP;
			// Wraps the matcher of the single negated filter.
			return Factory.CreateDrNotFilterMatcher(PrepareTypeMatcher(x.Field, ctxt));
		}

		public virtual IMatcher PrepareOrderByAscMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrOrderByAsc)xP;
			// Ascending and descending ordering use separate factory methods even though each has
			// one Dimension child.
			return Factory.CreateDrOrderByAscMatcher(PrepareTypeMatcher(x.Dimension, ctxt));
		}

		public virtual IMatcher PrepareOrderByDescMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrOrderByDesc)xP;
			return Factory.CreateDrOrderByDescMatcher(PrepareTypeMatcher(x.Dimension, ctxt));
		}

		public virtual IMatcher PrepareOrFilterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrOrFilter)xP;
			// Mirrors the AND filter: the Fields list becomes one sequence matcher, in parsed
			// order.
			return Factory.CreateDrOrFilterMatcher(PrepareCompoundSequenceTypeMatcher(x.Fields, ctxt));
		}

		public virtual IMatcher PreparePostAggregationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrPostAggregation)xP;
			// OutputName and Expression are both required.
			return Factory.CreateDrPostAggregationMatcher(PrepareTypeMatcher(x.OutputName, ctxt), PrepareTypeMatcher(x.Expression, ctxt));
		}

		public virtual IMatcher PrepareRegexFilterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrRegexFilter)xP;
			// Dimension and Pattern are both required, and there is no escape child.
			return Factory.CreateDrRegexFilterMatcher(PrepareTypeMatcher(x.Dimension, ctxt), PrepareTypeMatcher(x.Pattern, ctxt));
		}

		public virtual IMatcher PrepareSelectorFilterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrSelectorFilter)xP;
			// Pairs the Dimension with the exact Value it is compared against.
			return Factory.CreateDrSelectorFilterMatcher(PrepareTypeMatcher(x.Dimension, ctxt), PrepareTypeMatcher(x.Value, ctxt));
		}

		public virtual IMatcher PrepareSumAggregationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrSumAggregation)xP;
			return Factory.CreateDrSumAggregationMatcher(PrepareTypeMatcher(x.OutputName, ctxt), PrepareOptionTypeMatcher(true, x.FieldName.HasValue ? PrepareTypeMatcher(x.FieldName.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareOverwriteClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrOverwriteClause)xP;
			// All and Where are atom options and take flag false. Predicate is a node option and
			// takes flag true. An overwrite with only All set gives one atom matcher and two
			// nulls.
			return Factory.CreateDrOverwriteClauseMatcher(PrepareOptionTypeMatcher(false, x.All.HasValue ? PrepareAtomValueMatcher(x.All.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.Where.HasValue ? PrepareAtomValueMatcher(x.Where.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Predicate.HasValue ? PrepareTypeMatcher(x.Predicate.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareReplaceStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrReplaceStatement)xP;
			// InsertionTarget, Overwrite, Values and PartitionedBy are all required, and
			// ClusteredBy is the only optional child. Compare this with the insert body, which
			// makes its source and Into optional.
			return Factory.CreateDrReplaceStatementMatcher(PrepareTypeMatcher(x.InsertionTarget, ctxt), PrepareTypeMatcher(x.Overwrite, ctxt), PrepareTypeMatcher(x.Values, ctxt), PrepareTypeMatcher(x.PartitionedBy, ctxt), PrepareOptionTypeMatcher(true, x.ClusteredBy.HasValue ? PrepareTypeMatcher(x.ClusteredBy.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareSetVariableStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var x = (DrSetVariableStatement)xP;
			// Key and Value are prepared separately, Key first, and passed in that order.
			return Factory.CreateDrSetVariableStatementMatcher(PrepareTypeMatcher(x.Key, ctxt), PrepareTypeMatcher(x.Value, ctxt));
		}
	}
}
