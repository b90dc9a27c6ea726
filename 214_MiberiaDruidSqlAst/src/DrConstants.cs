/*
 * Assigns each syntax node kind in this namespace a small integer id and publishes the ids in two
 * forms. DrConstants holds the raw ids, first as internal compile-time constants and then as
 * public static readonly copies of them. DrTaggedConstants derives a second set by OR-ing each
 * public id with one fixed high bit. The ids run in blocks: compound kinds 0 to 37, a single
 * keyword leaf at 38, then the kinds 39 to 43. Internal marker constants record where each block
 * ends.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
namespace Miberia.Druid.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class DrConstants
	{		
		/// <summary>
		/// Ids rise by one without gaps from 0 to 37. Inserting a kind here moves every later
		/// number, including the end markers below. The public and tagged copies read these
		/// constants, so they shift with them.
		/// </summary>
		internal const int _ClusteredBy = 0;
		internal const int _InsertIntoBody = 1;
		internal const int _PartitionedBy = 2;
		internal const int _AndFilter = 3;
		internal const int _AnyValueAggregation = 4;
		internal const int _ApproxCountDistinctAggregation = 5;
		internal const int _ContainsFilter = 6;
		internal const int _CountAggregation = 7;
		internal const int _Dimension = 8;
		internal const int _EarliestAggregation = 9;
		internal const int _FilteredAggregation = 10;
		internal const int _Granularity = 11;
		internal const int _GreaterThanFilter = 12;
		internal const int _InFilter = 13;
		internal const int _InsensitiveContainsFilter = 14;
		internal const int _Interval = 15;
		internal const int _JavascriptAggregation = 16;
		internal const int _LatestAggregation = 17;
		internal const int _LessThanFilter = 18;
		internal const int _LikeFilter = 19;
		internal const int _LimitSpec = 20;
		internal const int _MaxAggregation = 21;
		internal const int _MinAggregation = 22;
		internal const int _NativeAggregationQuery = 23;
		internal const int _NativeScanQuery = 24;
		internal const int _NativeSearchQuery = 25;
		internal const int _NativeUnsupportedQuery = 26;
		internal const int _NotFilter = 27;
		internal const int _OrderByAsc = 28;
		internal const int _OrderByDesc = 29;
		internal const int _OrFilter = 30;
		internal const int _PostAggregation = 31;
		internal const int _RegexFilter = 32;
		internal const int _SelectorFilter = 33;
		internal const int _SumAggregation = 34;
		internal const int _OverwriteClause = 35;
		internal const int _ReplaceStatement = 36;
		internal const int _SetVariableStatement = 37;
		/// <summary>
		/// _SetVariableStatement is the last compound id, so LastCompoundValue repeats its value
		/// 37. Adding a compound kind after it means raising this marker as well.
		/// </summary>
		internal const int LastCompoundValue = 37;
		/// <summary>
		/// _Keyword shares 38 with _LastLeafValue, so the leaf block holds just this one id, placed
		/// directly after the compound block.
		/// </summary>
		internal const int _Keyword = 38;
		internal const int _LastLeafValue = 38;
		/// <summary>
		/// The kinds 39 to 43 (Compound, Stat, Aggregation, Filter, OrderByColumn) come after the
		/// leaf block, so they are numbered above every compound and leaf id.
		/// </summary>
		internal const int _Compound = 39;
		internal const int _Stat = 40;
		internal const int _Aggregation = 41;
		internal const int _Filter = 42;
		internal const int _OrderByColumn = 43;
        /// <summary>
        /// _LastValue equals _OrderByColumn, the highest id defined here. Like LastCompoundValue
        /// and _LastLeafValue, it has no public or tagged copy, so the end markers stay internal to
        /// this assembly.
        /// </summary>
        internal const int _LastValue = 43;
		
		/// <summary>
		/// The public copies are static readonly rather than const, so code in other assemblies
		/// reads the numbers at run time instead of compiling them in. Inside this assembly the
		/// internal const names stay usable wherever a compile-time constant is required, such as
		/// case labels.
		/// </summary>
		public static readonly int ClusteredBy = _ClusteredBy;
		public static readonly int InsertIntoBody = _InsertIntoBody;
		public static readonly int PartitionedBy = _PartitionedBy;
		public static readonly int AndFilter = _AndFilter;
		public static readonly int AnyValueAggregation = _AnyValueAggregation;
		public static readonly int ApproxCountDistinctAggregation = _ApproxCountDistinctAggregation;
		public static readonly int ContainsFilter = _ContainsFilter;
		public static readonly int CountAggregation = _CountAggregation;
		public static readonly int Dimension = _Dimension;
		public static readonly int EarliestAggregation = _EarliestAggregation;
		public static readonly int FilteredAggregation = _FilteredAggregation;
		public static readonly int Granularity = _Granularity;
		public static readonly int GreaterThanFilter = _GreaterThanFilter;
		public static readonly int InFilter = _InFilter;
		public static readonly int InsensitiveContainsFilter = _InsensitiveContainsFilter;
		public static readonly int Interval = _Interval;
		public static readonly int JavascriptAggregation = _JavascriptAggregation;
		public static readonly int LatestAggregation = _LatestAggregation;
		public static readonly int LessThanFilter = _LessThanFilter;
		public static readonly int LikeFilter = _LikeFilter;
		public static readonly int LimitSpec = _LimitSpec;
		public static readonly int MaxAggregation = _MaxAggregation;
		public static readonly int MinAggregation = _MinAggregation;
		public static readonly int NativeAggregationQuery = _NativeAggregationQuery;
		public static readonly int NativeScanQuery = _NativeScanQuery;
		public static readonly int NativeSearchQuery = _NativeSearchQuery;
		public static readonly int NativeUnsupportedQuery = _NativeUnsupportedQuery;
		public static readonly int NotFilter = _NotFilter;
		public static readonly int OrderByAsc = _OrderByAsc;
		public static readonly int OrderByDesc = _OrderByDesc;
		public static readonly int OrFilter = _OrFilter;
		public static readonly int PostAggregation = _PostAggregation;
		public static readonly int RegexFilter = _RegexFilter;
		public static readonly int SelectorFilter = _SelectorFilter;
		public static readonly int SumAggregation = _SumAggregation;
		public static readonly int OverwriteClause = _OverwriteClause;
		public static readonly int ReplaceStatement = _ReplaceStatement;
		public static readonly int SetVariableStatement = _SetVariableStatement;
		public static readonly int Keyword = _Keyword;
		public static readonly int Compound = _Compound;
		public static readonly int Stat = _Stat;
		public static readonly int Aggregation = _Aggregation;
		public static readonly int Filter = _Filter;
		public static readonly int OrderByColumn = _OrderByColumn;
	}
	
	/// <summary>
	/// Constants extending <see cref="DrConstants"/> with 
	/// the type extent mask.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class DrTaggedConstants
	{
		/// <summary>
		/// ExtentMask is 65536, bit 16 alone. Every id above is below 65536, so OR-ing adds exactly
		/// 65536 and the low 16 bits still give the plain id. For example, ClusteredBy 0 becomes
		/// 65536, SetVariableStatement 37 becomes 65573 and OrderByColumn 43 becomes 65579.
		/// </summary>
		private const int ExtentMask = 65536;
		
		/// <summary>
		/// Each tagged value reads the public readonly field of DrConstants rather than its
		/// internal const. DrConstants' static fields are therefore initialized before these values
		/// are computed, and the tagged set follows any renumbering there.
		/// </summary>
		public static readonly int ClusteredBy = ExtentMask | DrConstants.ClusteredBy;
		public static readonly int InsertIntoBody = ExtentMask | DrConstants.InsertIntoBody;
		public static readonly int PartitionedBy = ExtentMask | DrConstants.PartitionedBy;
		public static readonly int AndFilter = ExtentMask | DrConstants.AndFilter;
		public static readonly int AnyValueAggregation = ExtentMask | DrConstants.AnyValueAggregation;
		public static readonly int ApproxCountDistinctAggregation = ExtentMask | DrConstants.ApproxCountDistinctAggregation;
		public static readonly int ContainsFilter = ExtentMask | DrConstants.ContainsFilter;
		public static readonly int CountAggregation = ExtentMask | DrConstants.CountAggregation;
		public static readonly int Dimension = ExtentMask | DrConstants.Dimension;
		public static readonly int EarliestAggregation = ExtentMask | DrConstants.EarliestAggregation;
		public static readonly int FilteredAggregation = ExtentMask | DrConstants.FilteredAggregation;
		public static readonly int Granularity = ExtentMask | DrConstants.Granularity;
		public static readonly int GreaterThanFilter = ExtentMask | DrConstants.GreaterThanFilter;
		public static readonly int InFilter = ExtentMask | DrConstants.InFilter;
		public static readonly int InsensitiveContainsFilter = ExtentMask | DrConstants.InsensitiveContainsFilter;
		public static readonly int Interval = ExtentMask | DrConstants.Interval;
		public static readonly int JavascriptAggregation = ExtentMask | DrConstants.JavascriptAggregation;
		public static readonly int LatestAggregation = ExtentMask | DrConstants.LatestAggregation;
		public static readonly int LessThanFilter = ExtentMask | DrConstants.LessThanFilter;
		public static readonly int LikeFilter = ExtentMask | DrConstants.LikeFilter;
		public static readonly int LimitSpec = ExtentMask | DrConstants.LimitSpec;
		public static readonly int MaxAggregation = ExtentMask | DrConstants.MaxAggregation;
		public static readonly int MinAggregation = ExtentMask | DrConstants.MinAggregation;
		public static readonly int NativeAggregationQuery = ExtentMask | DrConstants.NativeAggregationQuery;
		public static readonly int NativeScanQuery = ExtentMask | DrConstants.NativeScanQuery;
		public static readonly int NativeSearchQuery = ExtentMask | DrConstants.NativeSearchQuery;
		public static readonly int NativeUnsupportedQuery = ExtentMask | DrConstants.NativeUnsupportedQuery;
		public static readonly int NotFilter = ExtentMask | DrConstants.NotFilter;
		public static readonly int OrderByAsc = ExtentMask | DrConstants.OrderByAsc;
		public static readonly int OrderByDesc = ExtentMask | DrConstants.OrderByDesc;
		public static readonly int OrFilter = ExtentMask | DrConstants.OrFilter;
		public static readonly int PostAggregation = ExtentMask | DrConstants.PostAggregation;
		public static readonly int RegexFilter = ExtentMask | DrConstants.RegexFilter;
		public static readonly int SelectorFilter = ExtentMask | DrConstants.SelectorFilter;
		public static readonly int SumAggregation = ExtentMask | DrConstants.SumAggregation;
		public static readonly int OverwriteClause = ExtentMask | DrConstants.OverwriteClause;
		public static readonly int ReplaceStatement = ExtentMask | DrConstants.ReplaceStatement;
		public static readonly int SetVariableStatement = ExtentMask | DrConstants.SetVariableStatement;
		/// <summary>
		/// Keyword and the kinds after it receive the same bit as the compound kinds, so the tagged
		/// values do not separate the blocks.
		/// </summary>
		public static readonly int Keyword = ExtentMask | DrConstants.Keyword;
		public static readonly int Compound = ExtentMask | DrConstants.Compound;
		public static readonly int Stat = ExtentMask | DrConstants.Stat;
		public static readonly int Aggregation = ExtentMask | DrConstants.Aggregation;
		public static readonly int Filter = ExtentMask | DrConstants.Filter;
		public static readonly int OrderByColumn = ExtentMask | DrConstants.OrderByColumn;
	}
}
