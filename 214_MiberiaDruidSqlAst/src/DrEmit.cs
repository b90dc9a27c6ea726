/*
 * Builds syntax-tree nodes for a SQL dialect through one shared instance. Each public factory
 * takes plain arguments and turns a null sequence into that sequence's Empty value. It wraps a
 * null optional node with Option.New and makes keyword tokens that carry the caller's Comments. It
 * then hands the parts to an internal Create method, which only calls the node constructor.
 * Dialect keywords come from this class's Keyword method and standard ones from SqlEmit.Instance.
 * InsertIntoBody and ReplaceStatement call PartitionedBy and OverwriteClause on Instance to fill
 * in clauses the caller left out.
 */
namespace Miberia.Druid.Sql.Ast
{

	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;
	

/// <summary>
/// Derives from Emit, whose CreateEmitMetadata the Keyword method relies on. The internal Create
/// methods take finished tokens and Option values directly and skip the defaulting done by the
/// public factories.
/// </summary>
public class DrEmit : Emit
{
	/// <summary>
	/// singleton style instance.
	/// </summary>
	public static readonly DrEmit Instance = new DrEmit();

	/// <summary>
	/// Used by InsertIntoBody only when its into flag is null: true adds the INTO keyword and false
	/// leaves it out. Declared without an initializer, it starts false, so a null flag omits INTO.
	/// </summary>
	private bool insertIntoBodyIntoDefaultValue;
	/// <summary>
	/// Fallback for a null all flag in PartitionedBy; it is false as declared, so ALL is then left
	/// out.
	/// </summary>
	private bool partitionedByAllDefaultValue;
	/// <summary>
	/// Fallback for a null time flag in PartitionedBy; it is false as declared, so TIME is then
	/// left out.
	/// </summary>
	private bool partitionedByTimeDefaultValue;
	/// <summary>
	/// Fallback for a null day flag in PartitionedBy; it is false as declared, so DAY is then left
	/// out.
	/// </summary>
	private bool partitionedByDayDefaultValue;
	/// <summary>
	/// Fallback for a null all flag in OverwriteClause; it is false as declared, so ALL is then
	/// left out.
	/// </summary>
	private bool overwriteClauseAllDefaultValue;
	/// <summary>
	/// Fallback for a null where flag in OverwriteClause; it is false as declared, so WHERE is then
	/// left out.
	/// </summary>
	private bool overwriteClauseWhereDefaultValue;

	/// <summary>
	/// Emit initializer.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private DrEmit()
	{
		// Runs once, when the static Instance field is initialised on first use of DrEmit. It
		// replaces the static NewSeparator delegate of SeparatorFactory<SqlComma> with one that
		// returns SqlEmit.Instance.Comma(). Because the delegate is static, the change reaches
		// every user of that generic type, not only this class.
		SeparatorFactory<SqlComma>.NewSeparator = () => SqlEmit.Instance.Comma();
	}

        /// <summary>
        /// The same comments value is attached to both CLUSTERED, a dialect keyword from Keyword,
        /// and BY, a standard keyword from SqlEmit. A null exprs becomes the empty sequence, so
        /// ClusteredBy() yields CLUSTERED BY with no expressions.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrClusteredBy ClusteredBy(Sequence<SqlExpr, SqlComma> exprs = null, Comments comments = default)
        => CreateClusteredBy(Instance.Keyword(Miberia.Druid.Sql.Ast.Keyword.Clustered, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), exprs == null ? Sequence<SqlExpr, SqlComma>.Empty : exprs);


        /// <summary>
        /// Internal counterpart to ClusteredBy that applies no defaults: the tokens and sequence it
        /// receives go into the node as given.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrClusteredBy CreateClusteredBy(DrKeyword clustered, SqlKeyword by, Sequence<SqlExpr, SqlComma> exprs)
        => new DrClusteredBy(clustered, by, exprs);


        /// <summary>
        /// The into flag is three-way. With null, insertIntoBodyIntoDefaultValue decides (false as
        /// declared, so no INTO); true adds an INTO token carrying comments; false gives
        /// Option.Empty. A null partitionedBy is replaced by Instance.PartitionedBy(), so the body
        /// always holds a PARTITIONED BY clause node, built with default Comments rather than the
        /// caller's. A null clusteredBy or insertBody becomes an empty Option.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrInsertIntoBody InsertIntoBody(SqlInsertionTarget insertionTarget, bool? into = default, SqlInsertIntoValues insertBody = null, DrPartitionedBy partitionedBy = null, DrClusteredBy clusteredBy = null, Comments comments = default)
        => CreateInsertIntoBody(into == null ? (insertIntoBodyIntoDefaultValue == true) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments) : Option<SqlKeyword>.Empty : into == true ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments) : Option<SqlKeyword>.Empty, insertionTarget, Option.New(insertBody), partitionedBy ?? Instance.PartitionedBy(), Option.New(clusteredBy));


        /// <summary>
        /// Unlike clusteredBy and insertBody, partitionedBy is not an Option here, which matches
        /// the public factory always supplying one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrInsertIntoBody CreateInsertIntoBody(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlInsertIntoValues> insertBody, DrPartitionedBy partitionedBy, Option<DrClusteredBy> clusteredBy)
        => new DrInsertIntoBody(into, insertionTarget, insertBody, partitionedBy, clusteredBy);


        /// <summary>
        /// PARTITIONED and BY are always created, and the same comments value goes onto every
        /// keyword this call makes. Each of all, time and day is resolved on its own: null uses its
        /// DefaultValue field, true adds the keyword and false omits it. Example:
        /// PartitionedBy(time: true) gives PARTITIONED BY TIME with no ALL, no DAY and an empty
        /// expr. The flags do not exclude each other, so all: true, day: true yields both ALL and
        /// DAY.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrPartitionedBy PartitionedBy(bool? all = default, bool? time = default, bool? day = default, SqlExpr expr = null, Comments comments = default)
        => CreatePartitionedBy(Instance.Keyword(Miberia.Druid.Sql.Ast.Keyword.Partitioned, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), all == null ? (partitionedByAllDefaultValue == true) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments) : Option<SqlKeyword>.Empty : all == true ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments) : Option<SqlKeyword>.Empty, time == null ? (partitionedByTimeDefaultValue == true) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Time, comments) : Option<SqlKeyword>.Empty : time == true ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Time, comments) : Option<SqlKeyword>.Empty, day == null ? (partitionedByDayDefaultValue == true) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Day, comments) : Option<SqlKeyword>.Empty : day == true ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Day, comments) : Option<SqlKeyword>.Empty, Option.New(expr));


        /// <summary>
        /// Takes the resolved Options and passes them to the constructor in the same order.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrPartitionedBy CreatePartitionedBy(DrKeyword partitioned, SqlKeyword by, Option<SqlKeyword> all, Option<SqlKeyword> time, Option<SqlKeyword> day, Option<SqlExpr> expr)
        => new DrPartitionedBy(partitioned, by, all, time, day, expr);


        /// <summary>
        /// A null fields sequence becomes Sequence&lt;DrFilter&gt;.Empty, so AndFilter() builds an
        /// AND filter with no members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrAndFilter AndFilter(Sequence<DrFilter> fields = null)
        => CreateAndFilter(fields == null ? Sequence<DrFilter>.Empty : fields);


        /// <summary>
        /// Chooses the constructor by content. An empty fields sequence goes to the overload that
        /// takes a LocationInfo by reference, given a default value; any non-empty sequence uses
        /// the single-argument constructor. The same split appears in CreateLimitSpec,
        /// CreateNativeUnsupportedQuery and CreateOrFilter.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrAndFilter CreateAndFilter(Sequence<DrFilter> fields)
        { if(fields.IsEmpty) { LocationInfo location = default; return new DrAndFilter(fields, ref location); } return new DrAndFilter(fields); }


        /// <summary>
        /// outputName is required and fieldName is optional; null becomes an empty Option through
        /// Option.New. The other single-field aggregation factories below follow this same shape.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrAnyValueAggregation AnyValueAggregation(SqlExpr outputName, SqlExpr fieldName = null)
        => CreateAnyValueAggregation(outputName, Option.New(fieldName));


        /// <summary>
        /// Passes outputName and the already-wrapped fieldName straight to the node constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrAnyValueAggregation CreateAnyValueAggregation(SqlExpr outputName, Option<SqlExpr> fieldName)
        => new DrAnyValueAggregation(outputName, fieldName);


        /// <summary>
        /// Same outputName plus optional fieldName shape as AnyValueAggregation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrApproxCountDistinctAggregation ApproxCountDistinctAggregation(SqlExpr outputName, SqlExpr fieldName = null)
        => CreateApproxCountDistinctAggregation(outputName, Option.New(fieldName));


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrApproxCountDistinctAggregation CreateApproxCountDistinctAggregation(SqlExpr outputName, Option<SqlExpr> fieldName)
        => new DrApproxCountDistinctAggregation(outputName, fieldName);


        /// <summary>
        /// Both operands are required and pass through unchanged; no Option wrapping or defaulting
        /// happens here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrContainsFilter ContainsFilter(SqlExpr dimension, SqlExpr value)
        => CreateContainsFilter(dimension, value);


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrContainsFilter CreateContainsFilter(SqlExpr dimension, SqlExpr value)
        => new DrContainsFilter(dimension, value);


        /// <summary>
        /// Same outputName plus optional fieldName shape as AnyValueAggregation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrCountAggregation CountAggregation(SqlExpr outputName, SqlExpr fieldName = null)
        => CreateCountAggregation(outputName, Option.New(fieldName));


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrCountAggregation CreateCountAggregation(SqlExpr outputName, Option<SqlExpr> fieldName)
        => new DrCountAggregation(outputName, fieldName);


        /// <summary>
        /// expression is required; outputName is optional and wrapped with Option.New, so
        /// Dimension(e) has no output name.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrDimension Dimension(SqlExpr expression, SqlExpr outputName = null)
        => CreateDimension(expression, Option.New(outputName));


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrDimension CreateDimension(SqlExpr expression, Option<SqlExpr> outputName)
        => new DrDimension(expression, outputName);


        /// <summary>
        /// Same outputName plus optional fieldName shape as AnyValueAggregation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrEarliestAggregation EarliestAggregation(SqlExpr outputName, SqlExpr fieldName = null)
        => CreateEarliestAggregation(outputName, Option.New(fieldName));


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrEarliestAggregation CreateEarliestAggregation(SqlExpr outputName, Option<SqlExpr> fieldName)
        => new DrEarliestAggregation(outputName, fieldName);


        /// <summary>
        /// Parameter order differs between the two layers. Here fieldName comes last so it can
        /// default to null, while CreateFilteredAggregation takes it second, right after
        /// outputName. Both the inner aggregator and filter are required.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrFilteredAggregation FilteredAggregation(SqlExpr outputName, DrAggregation aggregator, DrFilter filter, SqlExpr fieldName = null)
        => CreateFilteredAggregation(outputName, Option.New(fieldName), aggregator, filter);


        /// <summary>
        /// The argument order here (outputName, fieldName, aggregator, filter) is the order the
        /// node constructor receives.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrFilteredAggregation CreateFilteredAggregation(SqlExpr outputName, Option<SqlExpr> fieldName, DrAggregation aggregator, DrFilter filter)
        => new DrFilteredAggregation(outputName, fieldName, aggregator, filter);


        /// <summary>
        /// period is required; a null timeZone becomes an empty Option.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrGranularity Granularity(SqlExpr period, SqlExpr timeZone = null)
        => CreateGranularity(period, Option.New(timeZone));


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrGranularity CreateGranularity(SqlExpr period, Option<SqlExpr> timeZone)
        => new DrGranularity(period, timeZone);


        /// <summary>
        /// Both the aggregation operand and the value are required and pass through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrGreaterThanFilter GreaterThanFilter(SqlExpr aggregation, SqlExpr value)
        => CreateGreaterThanFilter(aggregation, value);


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrGreaterThanFilter CreateGreaterThanFilter(SqlExpr aggregation, SqlExpr value)
        => new DrGreaterThanFilter(aggregation, value);


        /// <summary>
        /// A null values sequence becomes the comma-separated Empty sequence, so an IN filter with
        /// no listed values can still be built.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrInFilter InFilter(SqlExpr dimension, Sequence<SqlExpr, SqlComma> values = null)
        => CreateInFilter(dimension, values == null ? Sequence<SqlExpr, SqlComma>.Empty : values);


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrInFilter CreateInFilter(SqlExpr dimension, Sequence<SqlExpr, SqlComma> values)
        => new DrInFilter(dimension, values);


        /// <summary>
        /// All three operands are required, escape included, unlike LikeFilter, where escape is
        /// optional.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrInsensitiveContainsFilter InsensitiveContainsFilter(SqlExpr dimension, SqlExpr pattern, SqlExpr escape)
        => CreateInsensitiveContainsFilter(dimension, pattern, escape);


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrInsensitiveContainsFilter CreateInsensitiveContainsFilter(SqlExpr dimension, SqlExpr pattern, SqlExpr escape)
        => new DrInsensitiveContainsFilter(dimension, pattern, escape);


        /// <summary>
        /// Both bounds are required and pass through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrInterval Interval(SqlExpr start, SqlExpr end)
        => CreateInterval(start, end);


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrInterval CreateInterval(SqlExpr start, SqlExpr end)
        => new DrInterval(start, end);


        /// <summary>
        /// Same outputName plus optional fieldName shape as AnyValueAggregation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrJavascriptAggregation JavascriptAggregation(SqlExpr outputName, SqlExpr fieldName = null)
        => CreateJavascriptAggregation(outputName, Option.New(fieldName));


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrJavascriptAggregation CreateJavascriptAggregation(SqlExpr outputName, Option<SqlExpr> fieldName)
        => new DrJavascriptAggregation(outputName, fieldName);


        /// <summary>
        /// Same outputName plus optional fieldName shape as AnyValueAggregation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrLatestAggregation LatestAggregation(SqlExpr outputName, SqlExpr fieldName = null)
        => CreateLatestAggregation(outputName, Option.New(fieldName));


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrLatestAggregation CreateLatestAggregation(SqlExpr outputName, Option<SqlExpr> fieldName)
        => new DrLatestAggregation(outputName, fieldName);


        /// <summary>
        /// Same two-operand pass-through as GreaterThanFilter.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrLessThanFilter LessThanFilter(SqlExpr aggregation, SqlExpr value)
        => CreateLessThanFilter(aggregation, value);


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrLessThanFilter CreateLessThanFilter(SqlExpr aggregation, SqlExpr value)
        => new DrLessThanFilter(aggregation, value);


        /// <summary>
        /// dimension and pattern are required; a null escape becomes an empty Option.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrLikeFilter LikeFilter(SqlExpr dimension, SqlExpr pattern, SqlExpr escape = null)
        => CreateLikeFilter(dimension, pattern, Option.New(escape));


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrLikeFilter CreateLikeFilter(SqlExpr dimension, SqlExpr pattern, Option<SqlExpr> escape)
        => new DrLikeFilter(dimension, pattern, escape);


        /// <summary>
        /// Both parts are optional: a null columns becomes the empty sequence and a null limit
        /// becomes an empty Option.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrLimitSpec LimitSpec(Sequence<DrOrderByColumn> columns = null, SqlExpr limit = null)
        => CreateLimitSpec(columns == null ? Sequence<DrOrderByColumn>.Empty : columns, Option.New(limit));


        /// <summary>
        /// The LocationInfo overload is used only when both parts are absent. LimitSpec() takes
        /// that path, while LimitSpec(limit: x) or a non-empty columns list uses the two-argument
        /// constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrLimitSpec CreateLimitSpec(Sequence<DrOrderByColumn> columns, Option<SqlExpr> limit)
        { if(columns.IsEmpty && !limit.HasValue) { LocationInfo location = default; return new DrLimitSpec(columns, limit, ref location); } return new DrLimitSpec(columns, limit); }


        /// <summary>
        /// Same outputName plus optional fieldName shape as AnyValueAggregation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrMaxAggregation MaxAggregation(SqlExpr outputName, SqlExpr fieldName = null)
        => CreateMaxAggregation(outputName, Option.New(fieldName));


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrMaxAggregation CreateMaxAggregation(SqlExpr outputName, Option<SqlExpr> fieldName)
        => new DrMaxAggregation(outputName, fieldName);


        /// <summary>
        /// Same outputName plus optional fieldName shape as AnyValueAggregation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrMinAggregation MinAggregation(SqlExpr outputName, SqlExpr fieldName = null)
        => CreateMinAggregation(outputName, Option.New(fieldName));


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrMinAggregation CreateMinAggregation(SqlExpr outputName, Option<SqlExpr> fieldName)
        => new DrMinAggregation(outputName, fieldName);


        /// <summary>
        /// Only dataSource is required. The four sequence arguments default to their Empty values
        /// and the seven single-node arguments become Options, so NativeAggregationQuery(src)
        /// yields a query with every list empty and every Option unset. having is typed as a
        /// DrFilter, like filter.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrNativeAggregationQuery NativeAggregationQuery(SqlExpr dataSource, Sequence<DrInterval> intervals = null, DrFilter filter = null, Sequence<DrDimension> dimensions = null, Sequence<DrAggregation> aggregations = null, Sequence<DrPostAggregation> postAggregations = null, DrGranularity granularity = null, DrLimitSpec limitSpec = null, SqlExpr perBucketLimit = null, DrFilter having = null, SqlExpr descending = null, SqlExpr grandTotal = null)
        => CreateNativeAggregationQuery(dataSource, intervals == null ? Sequence<DrInterval>.Empty : intervals, Option.New(filter), dimensions == null ? Sequence<DrDimension>.Empty : dimensions, aggregations == null ? Sequence<DrAggregation>.Empty : aggregations, postAggregations == null ? Sequence<DrPostAggregation>.Empty : postAggregations, Option.New(granularity), Option.New(limitSpec), Option.New(perBucketLimit), Option.New(having), Option.New(descending), Option.New(grandTotal));


        /// <summary>
        /// Argument order here matches the public factory one for one, so both signatures must
        /// change together.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrNativeAggregationQuery CreateNativeAggregationQuery(SqlExpr dataSource, Sequence<DrInterval> intervals, Option<DrFilter> filter, Sequence<DrDimension> dimensions, Sequence<DrAggregation> aggregations, Sequence<DrPostAggregation> postAggregations, Option<DrGranularity> granularity, Option<DrLimitSpec> limitSpec, Option<SqlExpr> perBucketLimit, Option<DrFilter> having, Option<SqlExpr> descending, Option<SqlExpr> grandTotal)
        => new DrNativeAggregationQuery(dataSource, intervals, filter, dimensions, aggregations, postAggregations, granularity, limitSpec, perBucketLimit, having, descending, grandTotal);


        /// <summary>
        /// columns is a comma-separated sequence whose separators come from the factory set in the
        /// constructor, while orderBy is a plain sequence; both default to empty when null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrNativeScanQuery NativeScanQuery(SqlExpr dataSource, Sequence<DrInterval> intervals = null, DrFilter filter = null, Sequence<SqlExpr, SqlComma> columns = null, Sequence<DrOrderByColumn> orderBy = null, SqlExpr limit = null)
        => CreateNativeScanQuery(dataSource, intervals == null ? Sequence<DrInterval>.Empty : intervals, Option.New(filter), columns == null ? Sequence<SqlExpr, SqlComma>.Empty : columns, orderBy == null ? Sequence<DrOrderByColumn>.Empty : orderBy, Option.New(limit));


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrNativeScanQuery CreateNativeScanQuery(SqlExpr dataSource, Sequence<DrInterval> intervals, Option<DrFilter> filter, Sequence<SqlExpr, SqlComma> columns, Sequence<DrOrderByColumn> orderBy, Option<SqlExpr> limit)
        => new DrNativeScanQuery(dataSource, intervals, filter, columns, orderBy, limit);


        /// <summary>
        /// dataSource is required; intervals and dimensions default to empty, and searchPredicate
        /// and limit become Options.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrNativeSearchQuery NativeSearchQuery(SqlExpr dataSource, Sequence<DrInterval> intervals = null, Sequence<SqlExpr, SqlComma> dimensions = null, SqlExpr searchPredicate = null, SqlExpr limit = null)
        => CreateNativeSearchQuery(dataSource, intervals == null ? Sequence<DrInterval>.Empty : intervals, dimensions == null ? Sequence<SqlExpr, SqlComma>.Empty : dimensions, Option.New(searchPredicate), Option.New(limit));


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrNativeSearchQuery CreateNativeSearchQuery(SqlExpr dataSource, Sequence<DrInterval> intervals, Sequence<SqlExpr, SqlComma> dimensions, Option<SqlExpr> searchPredicate, Option<SqlExpr> limit)
        => new DrNativeSearchQuery(dataSource, intervals, dimensions, searchPredicate, limit);


        /// <summary>
        /// queryType is the only argument and is optional; a null value becomes an empty Option.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrNativeUnsupportedQuery NativeUnsupportedQuery(SqlExpr queryType = null)
        => CreateNativeUnsupportedQuery(Option.New(queryType));


        /// <summary>
        /// An absent queryType uses the LocationInfo overload with a default location; a present
        /// one uses the one-argument constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrNativeUnsupportedQuery CreateNativeUnsupportedQuery(Option<SqlExpr> queryType)
        { if(!queryType.HasValue) { LocationInfo location = default; return new DrNativeUnsupportedQuery(queryType, ref location); } return new DrNativeUnsupportedQuery(queryType); }


        /// <summary>
        /// Wraps a single required filter; nesting NotFilter calls builds multiple negations.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrNotFilter NotFilter(DrFilter field)
        => CreateNotFilter(field);


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrNotFilter CreateNotFilter(DrFilter field)
        => new DrNotFilter(field);


        /// <summary>
        /// The dimension is required and passed through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrOrderByAsc OrderByAsc(SqlExpr dimension)
        => CreateOrderByAsc(dimension);


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrOrderByAsc CreateOrderByAsc(SqlExpr dimension)
        => new DrOrderByAsc(dimension);


        /// <summary>
        /// The dimension is required and passed through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrOrderByDesc OrderByDesc(SqlExpr dimension)
        => CreateOrderByDesc(dimension);


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrOrderByDesc CreateOrderByDesc(SqlExpr dimension)
        => new DrOrderByDesc(dimension);


        /// <summary>
        /// Same null-to-empty handling as AndFilter.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrOrFilter OrFilter(Sequence<DrFilter> fields = null)
        => CreateOrFilter(fields == null ? Sequence<DrFilter>.Empty : fields);


        /// <summary>
        /// Same empty-versus-non-empty constructor choice as CreateAndFilter.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrOrFilter CreateOrFilter(Sequence<DrFilter> fields)
        { if(fields.IsEmpty) { LocationInfo location = default; return new DrOrFilter(fields, ref location); } return new DrOrFilter(fields); }


        /// <summary>
        /// Both outputName and expression are required and pass through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrPostAggregation PostAggregation(SqlExpr outputName, SqlExpr expression)
        => CreatePostAggregation(outputName, expression);


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrPostAggregation CreatePostAggregation(SqlExpr outputName, SqlExpr expression)
        => new DrPostAggregation(outputName, expression);


        /// <summary>
        /// Both dimension and pattern are required and pass through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrRegexFilter RegexFilter(SqlExpr dimension, SqlExpr pattern)
        => CreateRegexFilter(dimension, pattern);


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrRegexFilter CreateRegexFilter(SqlExpr dimension, SqlExpr pattern)
        => new DrRegexFilter(dimension, pattern);


        /// <summary>
        /// Both dimension and value are required and pass through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrSelectorFilter SelectorFilter(SqlExpr dimension, SqlExpr value)
        => CreateSelectorFilter(dimension, value);


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrSelectorFilter CreateSelectorFilter(SqlExpr dimension, SqlExpr value)
        => new DrSelectorFilter(dimension, value);


        /// <summary>
        /// Same outputName plus optional fieldName shape as AnyValueAggregation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrSumAggregation SumAggregation(SqlExpr outputName, SqlExpr fieldName = null)
        => CreateSumAggregation(outputName, Option.New(fieldName));


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrSumAggregation CreateSumAggregation(SqlExpr outputName, Option<SqlExpr> fieldName)
        => new DrSumAggregation(outputName, fieldName);


        /// <summary>
        /// OVERWRITE is always created. ALL and WHERE are resolved independently, each using the
        /// three-way rule with its DefaultValue field when null. The flags are not tied to
        /// predicate: OverwriteClause(where: true) gives a WHERE token with an empty predicate, and
        /// a predicate without where: true has no WHERE token. The same comments value goes onto
        /// each keyword made.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrOverwriteClause OverwriteClause(bool? all = default, bool? where = default, SqlExpr predicate = null, Comments comments = default)
        => CreateOverwriteClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Overwrite, comments), all == null ? (overwriteClauseAllDefaultValue == true) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments) : Option<SqlKeyword>.Empty : all == true ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments) : Option<SqlKeyword>.Empty, where == null ? (overwriteClauseWhereDefaultValue == true) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Where, comments) : Option<SqlKeyword>.Empty : where == true ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Where, comments) : Option<SqlKeyword>.Empty, Option.New(predicate));


        /// <summary>
        /// Receives the resolved tokens and Options and passes them to the constructor unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrOverwriteClause CreateOverwriteClause(SqlKeyword overwrite, Option<SqlKeyword> all, Option<SqlKeyword> where, Option<SqlExpr> predicate)
        => new DrOverwriteClause(overwrite, all, where, predicate);


        /// <summary>
        /// REPLACE and INTO are always created with the caller's comments. A null overwrite becomes
        /// Instance.OverwriteClause(), which still holds an OVERWRITE token, and a null
        /// partitionedBy becomes Instance.PartitionedBy(). Those default clauses get default
        /// Comments, not the caller's. values is required and passes through; clusteredBy becomes
        /// an Option.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrReplaceStatement ReplaceStatement(SqlInsertionTarget insertionTarget, SqlInsertIntoValues values, DrOverwriteClause overwrite = null, DrPartitionedBy partitionedBy = null, DrClusteredBy clusteredBy = null, Comments comments = default)
        => CreateReplaceStatement(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.REPLACE, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments), insertionTarget, overwrite ?? Instance.OverwriteClause(), values, partitionedBy ?? Instance.PartitionedBy(), Option.New(clusteredBy));


        /// <summary>
        /// rEPLACE is the REPLACE keyword token. overwrite and partitionedBy are plain nodes rather
        /// than Options, matching the defaults supplied by ReplaceStatement.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrReplaceStatement CreateReplaceStatement(SqlKeyword rEPLACE, SqlKeyword into, SqlInsertionTarget insertionTarget, DrOverwriteClause overwrite, SqlInsertIntoValues values, DrPartitionedBy partitionedBy, Option<DrClusteredBy> clusteredBy)
        => new DrReplaceStatement(rEPLACE, into, insertionTarget, overwrite, values, partitionedBy, clusteredBy);


        /// <summary>
        /// Builds SET, the key, an equals operator and the literal value in that order. comments is
        /// attached to both the SET keyword and the equals operator.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrSetVariableStatement SetVariableStatement(SqlName key, SqlLiteralExpr value, Comments comments = default)
        => CreateSetVariableStatement(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), key, SqlEmit.Instance.Operator(Operator.Equals, comments), value);


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrSetVariableStatement CreateSetVariableStatement(SqlKeyword set, SqlName key, SqlOperator equals, SqlLiteralExpr value)
        => new DrSetVariableStatement(set, key, equals, value);


		/// <summary>
		/// Add <param name="above"/> trivia to AST.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null) => default(Comments).Add(above, left, right, below);

		/// <summary>
		/// Create an atom which incorporates commentary.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Comments Comments(string atomText, Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null) => default(Comments).Add(atomText, above, left, right, below);

		/// <summary>
		/// Every dialect keyword made by this class comes through here, including the ones in
		/// ClusteredBy and PartitionedBy.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public DrKeyword Keyword(Miberia.Druid.Sql.Ast.Keyword kind, Comments comments = default(Comments))
		{
			// Starts as a default value and is filled in place by CreateEmitMetadata, which
			// receives it by reference.
			EmitMetadata metadata = default;
			// The reference returned by CreateEmitMetadata, built from DrLanguageServices.Instance
			// and the given comments, goes straight into the DrKeyword constructor without an
			// extra local.
			return new DrKeyword(kind, ref CreateEmitMetadata(DrLanguageServices.Instance, comments, ref metadata));
		}
}
}
