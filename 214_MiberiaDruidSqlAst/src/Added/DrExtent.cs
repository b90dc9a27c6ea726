// Added: DrDelegateProvider names the Druid node kinds and its language id through DrExtent and
// DrDelegateProviderIdentifiers ([DelegateProviderRoot(DrDelegateProviderIdentifiers.RootDelegateProviderId,
// (int)DrExtent.DrCompound)], case (int)DrExtent.DrKeyword ...), which the first commit does not hold;
// written from those callers with the values of DrConstants and the extent of DrLanguageServices (1).
namespace Miberia.Druid.Sql.Ast
{
	/// <summary>The node kinds of the Druid grammar (the values of <see cref="DrConstants"/>).</summary>
	public enum DrExtent
	{
		DrClusteredBy = DrConstants._ClusteredBy,
		DrInsertIntoBody = DrConstants._InsertIntoBody,
		DrPartitionedBy = DrConstants._PartitionedBy,
		DrAndFilter = DrConstants._AndFilter,
		DrAnyValueAggregation = DrConstants._AnyValueAggregation,
		DrApproxCountDistinctAggregation = DrConstants._ApproxCountDistinctAggregation,
		DrContainsFilter = DrConstants._ContainsFilter,
		DrCountAggregation = DrConstants._CountAggregation,
		DrDimension = DrConstants._Dimension,
		DrEarliestAggregation = DrConstants._EarliestAggregation,
		DrFilteredAggregation = DrConstants._FilteredAggregation,
		DrGranularity = DrConstants._Granularity,
		DrGreaterThanFilter = DrConstants._GreaterThanFilter,
		DrInFilter = DrConstants._InFilter,
		DrInsensitiveContainsFilter = DrConstants._InsensitiveContainsFilter,
		DrInterval = DrConstants._Interval,
		DrJavascriptAggregation = DrConstants._JavascriptAggregation,
		DrLatestAggregation = DrConstants._LatestAggregation,
		DrLessThanFilter = DrConstants._LessThanFilter,
		DrLikeFilter = DrConstants._LikeFilter,
		DrLimitSpec = DrConstants._LimitSpec,
		DrMaxAggregation = DrConstants._MaxAggregation,
		DrMinAggregation = DrConstants._MinAggregation,
		DrNativeAggregationQuery = DrConstants._NativeAggregationQuery,
		DrNativeScanQuery = DrConstants._NativeScanQuery,
		DrNativeSearchQuery = DrConstants._NativeSearchQuery,
		DrNativeUnsupportedQuery = DrConstants._NativeUnsupportedQuery,
		DrNotFilter = DrConstants._NotFilter,
		DrOrderByAsc = DrConstants._OrderByAsc,
		DrOrderByDesc = DrConstants._OrderByDesc,
		DrOrFilter = DrConstants._OrFilter,
		DrPostAggregation = DrConstants._PostAggregation,
		DrRegexFilter = DrConstants._RegexFilter,
		DrSelectorFilter = DrConstants._SelectorFilter,
		DrSumAggregation = DrConstants._SumAggregation,
		DrOverwriteClause = DrConstants._OverwriteClause,
		DrReplaceStatement = DrConstants._ReplaceStatement,
		DrSetVariableStatement = DrConstants._SetVariableStatement,
		DrKeyword = DrConstants._Keyword,
		/// <summary>The first category kind; it is also the number of concrete node kinds.</summary>
		DrCompound = DrConstants._Compound,
		DrStat = DrConstants._Stat,
		DrAggregation = DrConstants._Aggregation,
		DrFilter = DrConstants._Filter,
		DrOrderByColumn = DrConstants._OrderByColumn,
	}

	/// <summary>The ids the Druid delegate provider registers under.</summary>
	public static class DrDelegateProviderIdentifiers
	{
		/// <summary>The language extent of the Druid nodes (DrLanguageServices' setup.Extent).</summary>
		public const int Language = 1;

		/// <summary>The language extent the root provider serves.</summary>
		public const int RootDelegateProviderId = Language;
	}
}
