/*
 * Supplies a fixed table that maps category names to arrays of integer codes from DrConstants,
 * through an override of SqlTemplateReader's Setup hook. A code may sit under several names: each
 * Aggregation, Filter and OrderByColumn code also appears under Compound.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Druid.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class DrTemplateReader : SqlTemplateReader
    {
        /// <summary>
        /// Builds a new dictionary on every call, so callers never share one instance between
        /// calls.
        /// </summary>
        protected override Dictionary<string, int[]> Setup()
        {
            // Dictionary.Add throws on a repeated key, so each category name below must be added
            // only once.
            var r = new Dictionary<string, int[]>();
            // Holds every Aggregation, Filter and OrderByColumn code, plus ClusteredBy,
            // PartitionedBy, Dimension, Granularity, Interval, LimitSpec, PostAggregation and
            // OverwriteClause.
            r.Add("Compound", new int[] {DrConstants.ClusteredBy,DrConstants.PartitionedBy,DrConstants.AndFilter,DrConstants.AnyValueAggregation,DrConstants.ApproxCountDistinctAggregation,DrConstants.ContainsFilter,DrConstants.CountAggregation,DrConstants.Dimension,DrConstants.EarliestAggregation,DrConstants.FilteredAggregation,DrConstants.Granularity,DrConstants.GreaterThanFilter,DrConstants.InFilter,DrConstants.InsensitiveContainsFilter,DrConstants.Interval,DrConstants.JavascriptAggregation,DrConstants.LatestAggregation,DrConstants.LessThanFilter,DrConstants.LikeFilter,DrConstants.LimitSpec,DrConstants.MaxAggregation,DrConstants.MinAggregation,DrConstants.NotFilter,DrConstants.OrderByAsc,DrConstants.OrderByDesc,DrConstants.OrFilter,DrConstants.PostAggregation,DrConstants.RegexFilter,DrConstants.SelectorFilter,DrConstants.SumAggregation,DrConstants.OverwriteClause});
            // None of these four codes appear under Compound.
            r.Add("Stat", new int[]{DrConstants.NativeAggregationQuery,DrConstants.NativeScanQuery,DrConstants.NativeSearchQuery,DrConstants.NativeUnsupportedQuery});
            r.Add("Aggregation", new int[]{DrConstants.AnyValueAggregation,DrConstants.ApproxCountDistinctAggregation,DrConstants.CountAggregation,DrConstants.EarliestAggregation,DrConstants.FilteredAggregation,DrConstants.JavascriptAggregation,DrConstants.LatestAggregation,DrConstants.MaxAggregation,DrConstants.MinAggregation,DrConstants.SumAggregation});
            r.Add("Filter", new int[]{DrConstants.AndFilter,DrConstants.ContainsFilter,DrConstants.GreaterThanFilter,DrConstants.InFilter,DrConstants.InsensitiveContainsFilter,DrConstants.LessThanFilter,DrConstants.LikeFilter,DrConstants.NotFilter,DrConstants.OrFilter,DrConstants.RegexFilter,DrConstants.SelectorFilter});
            r.Add("OrderByColumn", new int[]{DrConstants.OrderByAsc,DrConstants.OrderByDesc});
            return r;
        }

        /// <summary>
        /// Does nothing beyond the implicit base constructor call.
        /// </summary>
        public DrTemplateReader()
        {
        }
    }
}
