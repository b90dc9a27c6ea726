using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Zenletia.Common.AST;
using System;
using Miberia.AnsiSql.AST;
using Miberia.Cal.Script.Ast;
using Miberia.Druid.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System.Text;
using System.Text.RegularExpressions;

namespace Miberia.Druid.Script.Parser
{
    /// <summary>
    /// Converts a Druid native query JSON payload into a script unit whose single top-level
    /// statement is a native query node (aggregation, scan, search, or unsupported).
    /// </summary>
    public static class DruidJsonModelBuilder
    {
        /// <summary>
        /// Druid's time column. It is refused as a search or like filter target and read by the
        /// time-boundary aggregates, by the scan order and by dimension casts.
        /// </summary>
        private const string TimeColumn = "__time";
        /// <summary>
        /// LikeSubstringPattern puts this character before every %, _ and itself, and
        /// SubstringFilter passes the same character as the LIKE escape, so the two uses must stay
        /// the same character.
        /// </summary>
        private const char LikeEscape = '\\';
        /// <summary>
        /// Output name that NameScopes adds to the filter scope's refused set whenever a
        /// granularity buckets the result.
        /// </summary>
        private const string TimeBucketAlias = "__time_bucket";

        /// <summary>
        /// Shorthands for the emitter singletons that build SQL nodes, Druid-specific nodes and
        /// script-level nodes.
        /// </summary>
        private static SqlEmit Sql => SqlEmit.Instance;
        private static DrEmit Dr => DrEmit.Instance;
        private static CalsEmit Cals => CalsEmit.Instance;

        /// <summary>Converts a Druid native query document into a parsed item.</summary>
        public static CalsSource BuildSource(string itemName, JsonElement query)
        {
            // Rejects arrays, strings and other kinds before any property is read, because the
            // helpers below call TryGetProperty, which throws on a non-object element.
            if (query.ValueKind != JsonValueKind.Object)
            {
                throw new DruidConversionException("Query payload must be a JSON object.");
            }

            // This is null when queryType is missing or not a string. A null value falls through
            // to the default arm, where BuildGroupBy refuses it.
            var queryType = GetString(query, "queryType");
            // segmentMetadata becomes an unsupported-query node instead of an error. The default
            // arm receives groupBy, timeseries and every unknown type, and BuildGroupBy sorts them
            // out.
            IScriptTopLevelElement statement = queryType switch
            {
                "topN" => BuildTopN(query),
                "scan" => BuildScan(query),
                "search" => BuildSearch(query),
                "timeBoundary" => BuildTimeBoundary(query),
                "dataSourceMetadata" => BuildDataSourceMetadata(query),
                "segmentMetadata" => BuildUnsupported(query),
                _ => BuildGroupBy(query)
            };
            return Wrap(itemName, statement);
        }

        /// <summary>Placeholder unit for a native query that could not be converted.</summary>
        public static CalsSource PlaceholderSource(string itemName, string reason = null)
        {
            // The placeholder statement is built with termination false, while Wrap passes true
            // for a converted statement.
            var statement = Cals.StatWithTermination(Dr.NativeUnsupportedQuery(null), false);
            // With no usable reason, meaning null, empty or whitespace, the unit holds only the
            // placeholder statement.
            if (string.IsNullOrWhiteSpace(reason))
            {
                return new CalsSource(itemName, Cals.Unit(Sequence.Create<IScriptStat>(statement)));
            }

            // The reason is appended after a fixed message prefix. The resulting line comment is
            // attached to an empty statement placed after the placeholder.
            var error = LineComment
                .Emit(" SSC-EWI-DR0009: Native query could not be converted: " + reason,
                    CalsLanguageServices.Instance);
            var errorEmpty = Cals.EmptyStat(
                true,
                Cals.Comments(Sequence.Create<IComment>(error), null, null, null));
            return new CalsSource(itemName,
                Cals.Unit(Sequence.Create<IScriptStat>(statement, errorEmpty)));
        }

        private static CalsSource Wrap(string itemName, IScriptTopLevelElement statement)
        {
            // Wraps the single converted statement, with termination, as the only statement of the
            // unit.
            var unit = Cals.Unit(Sequence.Create<IScriptStat>(
                Cals.StatWithTermination(statement, true)));
            return new CalsSource(itemName, unit);
        }

        #region queryTypes

        /// <summary>groupBy, timeseries: the SELECT...GROUP BY subset.</summary>
        private static DrNativeAggregationQuery BuildGroupBy(JsonElement query)
        {
            // The type is read again because BuildSource routes every unmatched queryType here.
            // Only groupBy and timeseries pass the check.
            var queryType = GetString(query, "queryType");
            bool isTimeseries = queryType == "timeseries";
            if (queryType != "groupBy" && !isTimeseries)
            {
                throw new DruidConversionException("Unsupported queryType: " + (queryType ?? "(none)"));
            }

            // Name to native expression map. Dimensions use it directly, and the filter and
            // aggregation scopes use it through NameScopes.
            Dictionary<string, string> virtualColumns =
                VirtualColumnMap(GetProperty(query, "virtualColumns"));

            var dataSource = DataSourceExpr(GetRequired(query, "dataSource"));
            var intervals = Intervals(GetProperty(query, "intervals"));
            DrGranularity granularity = GranularityOrNull(GetProperty(query, "granularity"));

            // A timeseries query has no dimensions, so its name scopes see an empty list and
            // refuse at most the bucket alias.
            IEnumerable<JsonElement> dimensionElements = isTimeseries
                ? Enumerable.Empty<JsonElement>()
                : EnumerateArray(query, "dimensions");
            // The first scope serves the filter and aggregations. The second serves the having
            // spec, which sees the grouped outputs rather than the stored columns.
            var (scope, having) = NameScopes(dimensionElements, virtualColumns,
                bucketed: granularity != null);

            // The filter resolves names through the filter scope, and the having spec resolves
            // them through the having scope. A missing or non-object spec yields null.
            DrFilter filter = FilterOrNull(GetProperty(query, "filter"), scope);
            DrFilter havingFilter = HavingOrNull(GetProperty(query, "having"), having);
            // A limitSpec on a timeseries query is ignored, not refused.
            DrLimitSpec limitSpec = isTimeseries ? null : LimitSpecOrNull(GetProperty(query, "limitSpec"));
            var aggregations = Aggregations(query, scope);
            var postAggregations = PostAggregations(query);
            // Timeseries gets an empty dimension sequence, not null, unlike the timeBoundary and
            // dataSourceMetadata builders.
            var dimensions = isTimeseries
                ? Sequence.Create(new List<DrDimension>())
                : Dimensions(query, virtualColumns);
            // Each flag is a literal with the text true when set and null otherwise. descending
            // must be JSON true, and grandTotal must be JSON true inside context.
            SqlExpr descFlag = isTimeseries && IsTrue(query, "descending") ? Flag() : null;
            SqlExpr grandTotalFlag = isTimeseries && GrandTotalRequested(query) ? Flag() : null;

            // The ninth argument stays null here. BuildTopN puts its per-bucket threshold in that
            // slot.
            return Dr.NativeAggregationQuery(
                dataSource, intervals, filter, dimensions, aggregations,
                postAggregations, granularity, limitSpec, null, havingFilter,
                descFlag, grandTotalFlag);
        }

        /// <summary>timeBoundary: a bounded scan of the minTime/maxTime aggregates.</summary>
        private static DrNativeAggregationQuery BuildTimeBoundary(JsonElement query)
        {
            // timeBoundary has no dimensions, so its filter uses the unrestricted scope with no
            // virtual columns.
            var dataSource = DataSourceExpr(GetRequired(query, "dataSource"));
            DrFilter filter = FilterOrNull(GetProperty(query, "filter"), NameScope.AnyColumn);
            var bound = GetString(query, "bound");
            var aggregations = new List<DrAggregation>();
            // A bound of maxTime gives only the max aggregate, and minTime gives only the min
            // aggregate. Any other value, including a missing bound, gives both. The comparison is
            // ordinal, so MaxTime gives both.
            if (!string.Equals(bound, "maxTime", StringComparison.Ordinal))
            {
                aggregations.Add(Dr.MinAggregation(
                    Sql.SingleNameExpr((SqlIdent)"minTime"),
                    Sql.SingleNameExpr((SqlIdent)TimeColumn)));
            }
            if (!string.Equals(bound, "minTime", StringComparison.Ordinal))
            {
                aggregations.Add(Dr.MaxAggregation(
                    Sql.SingleNameExpr((SqlIdent)"maxTime"),
                    Sql.SingleNameExpr((SqlIdent)TimeColumn)));
            }

            // Intervals, dimensions, granularity and limit are all null, so the node carries only
            // the source, the optional filter and the aggregates.
            return Dr.NativeAggregationQuery(
                dataSource, null, filter, null, Sequence.Create(aggregations),
                null, null, null, null, null, null, null);
        }

        /// <summary>dataSourceMetadata: the source's latest ingested event time.</summary>
        private static DrNativeAggregationQuery BuildDataSourceMetadata(JsonElement query)
        {
            // The metadata query becomes a single max aggregation over __time named
            // maxIngestedEventTime. Any filter or interval in the payload is not read.
            var dataSource = DataSourceExpr(GetRequired(query, "dataSource"));
            var aggregations = new List<DrAggregation>
            {
                Dr.MaxAggregation(
                    Sql.SingleNameExpr((SqlIdent)"maxIngestedEventTime"),
                    Sql.SingleNameExpr((SqlIdent)TimeColumn))
            };

            return Dr.NativeAggregationQuery(
                dataSource, null, null, null, Sequence.Create(aggregations),
                null, null, null, null, null, null, null);
        }

        /// <summary>search: a scan of the rows matching the search spec.</summary>
        private static DrNativeSearchQuery BuildSearch(JsonElement query)
        {
            // A search query with any filter that is not null or an empty array is refused before
            // anything else is read.
            RejectOutOfScope(query, "filter");

            SqlExpr dataSource = DataSourceExpr(GetRequired(query, "dataSource"));
            var intervals = Intervals(GetProperty(query, "intervals"));
            Sequence<SqlExpr, SqlComma> dimensions = SearchDimensions(query);
            // Null means match-all. Otherwise the predicate ORs one match per listed dimension.
            SqlExpr predicate = SearchPredicate(GetProperty(query, "query"), dimensions);
            // A limit that is missing or not a 32-bit integer leaves the search unlimited.
            SqlExpr limit = SearchLimit(query);

            return Dr.NativeSearchQuery(dataSource, intervals, dimensions, predicate, limit);
        }

        /// <summary>An unsupported native query node naming its query type.</summary>
        private static DrNativeUnsupportedQuery BuildUnsupported(JsonElement query)
        {
            // The node names the query type, or the text native query when queryType is missing.
            return Dr.NativeUnsupportedQuery(
                Sql.LiteralExpr((SqlLiteral)(GetString(query, "queryType") ?? "native query")));
        }

        /// <summary>The searchDimensions list, which must be given explicitly.</summary>
        private static Sequence<SqlExpr, SqlComma> SearchDimensions(JsonElement query)
        {
            // A missing property, a non-array value or an empty array all throw, so the dimension
            // list is never empty after this point.
            if ((GetProperty(query, "searchDimensions") is not { ValueKind: JsonValueKind.Array } dimensions)
                || dimensions.GetArrayLength() == 0)
            {
                throw new DruidConversionException("search requires explicit searchDimensions.");
            }

            var names = new List<SqlExpr>();
            foreach (var dimension in dimensions.EnumerateArray())
            {
                // An entry is either a bare string or an object with a dimension property. Any
                // other shape gives null, and RequireName then throws.
                var name = dimension.ValueKind == JsonValueKind.String
                    ? dimension.GetString() : GetString(dimension, "dimension");
                names.Add(Sql.SingleNameExpr((SqlIdent)RequireName(name, "search dimension")));
            }

            return Sequence.Create<SqlExpr, SqlComma>(names, null, false);
        }

        /// <summary>
        /// Null for match-all; otherwise an OR of the substring matches over the listed
        /// dimensions.
        /// </summary>
        private static SqlExpr SearchPredicate(
            JsonElement? queryElement, Sequence<SqlExpr, SqlComma> dimensions)
        {
            // A missing or non-object query spec means match-all, the same as type all.
            if (queryElement is not { ValueKind: JsonValueKind.Object } search)
            {
                return null;
            }

            var type = GetString(search, "type");
            if (type == "all")
            {
                return null;
            }

            // Each dimension gets the same spec, so one unsupported type throws on the first
            // dimension.
            var matches = new List<SqlExpr>();
            foreach (var dimension in dimensions)
            {
                matches.Add(DimensionMatch(dimension, search, type));
            }
            // One dimension returns its match unparenthesized. Several are folded into a
            // parenthesized OR by GroupPredicate.
            return matches.Count == 0 ? null : GroupPredicate(matches, or: true);
        }

        /// <summary>The match of one dimension against the search spec.</summary>
        private static SqlExpr DimensionMatch(SqlExpr dimension, JsonElement spec, string type)
        {
            // contains follows the spec's caseSensitive flag, which defaults to insensitive.
            // insensitive_contains is always insensitive. fragment ANDs its values. Any other type
            // throws.
            switch (type)
            {
                case "contains":
                    return Contains(dimension, ValueText(GetProperty(spec, "value")),
                        caseSensitive: CaseSensitive(spec));
                case "insensitive_contains":
                    return Contains(dimension, ValueText(GetProperty(spec, "value")),
                        caseSensitive: false);
                case "fragment":
                    return Fragment(dimension, spec);
            }

            throw new DruidConversionException(
                "Unsupported search query type: " + (type ?? "(none)"));
        }

        /// <summary>
        /// The value goes into the literal unchanged. Unlike StringLiteral, this path does not
        /// escape backslashes or quotes.
        /// </summary>
        private static SqlExpr Contains(SqlExpr dimension, string value, bool caseSensitive)
        {
            // CONTAINS matches the value as a literal substring, so % or _ inside it are plain
            // characters.
            var literal = Sql.LiteralExpr((SqlLiteral)value);
            // For the insensitive case, both sides are wrapped in LOWER, giving
            // CONTAINS(LOWER(dim), LOWER('v')).
            return caseSensitive
                ? Call("CONTAINS", dimension, literal)
                : Call("CONTAINS", Call("LOWER", dimension), Call("LOWER", literal));
        }

        /// <summary>
        /// Druid's fragment search: every fragment must be contained in the dimension.
        /// </summary>
        private static SqlExpr Fragment(SqlExpr dimension, JsonElement spec)
        {
            // One Contains per entry in values, all sharing the spec's case sensitivity, then
            // ANDed together. Values that are not strings contribute their raw JSON text.
            bool caseSensitive = CaseSensitive(spec);
            var parts = new List<SqlExpr>();
            foreach (var value in EnumerateArray(spec, "values"))
            {
                parts.Add(Contains(dimension, ValueText(value), caseSensitive));
            }

            if (parts.Count == 0)
            {
                throw new DruidConversionException("fragment search has no values.");
            }
            return GroupPredicate(parts, or: false);
        }

        private static bool CaseSensitive(JsonElement spec)
        {
            // Only a JSON true counts. A missing flag, false, or the string "true" all mean
            // case-insensitive.
            return GetProperty(spec, "caseSensitive") is { ValueKind: JsonValueKind.True };
        }

        private static SqlExpr GroupPredicate(List<SqlExpr> parts, bool or)
        {
            // A single part is returned as is, without parentheses.
            if (parts.Count == 1)
            {
                return parts[0];
            }

            // Left fold: for parts a, b, c with or set, this gives (a OR b) OR c, and the whole is
            // then wrapped in one pair of parentheses.
            var combined = parts.Aggregate((left, right) =>
                or ? Sql.Or(left, right) : Sql.And(left, right));
            return Sql.ParenthesizedExpr((Sequence<SqlExpr, SqlComma>)new List<SqlExpr> { combined });
        }

        /// <summary>Null when no integer limit is given.</summary>
        private static SqlExpr SearchLimit(JsonElement query)
        {
            // Non-numbers, fractions, and numbers outside the 32-bit range all yield null, meaning
            // no limit, rather than an error.
            if (GetProperty(query, "limit") is { ValueKind: JsonValueKind.Number } limit
                && limit.TryGetInt32(out var rows))
            {
                return Sql.LiteralExpr((SqlLiteral)rows);
            }
            return null;
        }

        /// <summary>
        /// topN: the single-dimension SELECT ... GROUP BY ORDER BY metric LIMIT subset; a having
        /// clause is refused.
        /// </summary>
        private static DrNativeAggregationQuery BuildTopN(JsonElement query)
        {
            // A non-empty having throws here. An empty array or null is accepted and ignored.
            RejectOutOfScope(query, "having");

            Dictionary<string, string> virtualColumns =
                VirtualColumnMap(GetProperty(query, "virtualColumns"));

            var dataSource = DataSourceExpr(GetRequired(query, "dataSource"));
            var intervals = Intervals(GetProperty(query, "intervals"));
            DrGranularity granularity = GranularityOrNull(GetProperty(query, "granularity"));

            // topN has exactly one dimension, given by the required dimension property as a string
            // or a dimension object.
            var dimensionElement = GetRequired(query, "dimension");
            // Only the filter scope is kept, since having has already been refused.
            var (scope, _) = NameScopes(new[] { dimensionElement }, virtualColumns,
                bucketed: granularity != null);

            DrFilter filter = FilterOrNull(GetProperty(query, "filter"), scope);
            var aggregations = Aggregations(query, scope);
            var postAggregations = PostAggregations(query);
            // The dimension is built by the same path as groupBy dimensions, so extraction and
            // filtered types work here too.
            var dimension = DimensionFromElement(dimensionElement, virtualColumns);

            // A null metric is treated as missing. Any other JSON kind is checked later by
            // MetricOrderColumn.
            var metric = RequireMetric(query);
            // The dimension's output name is passed so that a dimension-typed metric can order by
            // it.
            var order = MetricOrderColumn(metric, DimensionOrderName(dimensionElement),
                inverted: false);
            // The threshold must be a 32-bit integer. Unlike the scan and search limits, a missing
            // or non-integer value throws.
            var threshold = ThresholdLiteral(query);
            // With a granularity the threshold applies per time bucket instead of as a limit.
            var bucketed = granularity != null;
            // When bucketed, the limitSpec carries only the order, and the threshold goes into the
            // per-bucket slot instead.
            var limitSpec = Dr.LimitSpec(
                Sequence.Create(order),
                bucketed ? null : threshold);

            // Exactly one of the limitSpec limit and this slot receives the threshold, depending
            // on whether a granularity is set.
            return Dr.NativeAggregationQuery(
                dataSource, intervals, filter,
                Sequence.Create(dimension), aggregations, postAggregations,
                granularity, limitSpec,
                bucketed ? threshold : null, null, null, null);
        }

        /// <summary>
        /// scan: the requested columns of the matching rows, optionally ordered by __time and
        /// limited.
        /// </summary>
        private static DrNativeScanQuery BuildScan(JsonElement query)
        {
            // scan has no grouping, so its scope refuses no names and admits all of them, but it
            // does resolve virtual columns.
            var dataSource = DataSourceExpr(GetRequired(query, "dataSource"));
            var intervals = Intervals(GetProperty(query, "intervals"));
            // A scope copy that keeps AnyColumn's empty refused set and null admitted set but adds
            // the query's virtual columns.
            NameScope scope = NameScope.AnyColumn
                with { VirtualColumns = VirtualColumnMap(GetProperty(query, "virtualColumns")) };
            DrFilter filter = FilterOrNull(GetProperty(query, "filter"), scope);
            // The column list, the order and the limit are independent. A missing columns array
            // gives an empty list.
            var columns = ScanColumns(query, scope);
            var order = ScanOrder(query);
            var limit = ScanLimit(query);

            return Dr.NativeScanQuery(dataSource, intervals, filter, columns, order, limit);
        }

        /// <summary>
        /// The scan columns; a virtual column is aliased with its output name.
        /// </summary>
        private static Sequence<SqlExpr, SqlComma> ScanColumns(JsonElement query, NameScope scope)
        {
            // Each entry must be a JSON string, or RequireString throws. A virtual column becomes
            // its parsed expression and passes NameScope.Column's checks.
            var expressions = new List<SqlExpr>();
            foreach (var column in EnumerateArray(query, "columns"))
            {
                var name = RequireString(column, "scan column");
                var expression = scope.Column(name);
                // The alias keeps the virtual column's name as the output column name. A stored
                // column needs no alias.
                if (scope.VirtualColumns.ContainsKey(name))
                {
                    expression = Sql.ExprAlias(expression,
                        Sql.AsClause(Sql.SimpleName((SqlIdent)name), true, default));
                }

                expressions.Add(expression);
            }

            return Sequence.Create<SqlExpr, SqlComma>(expressions, null, false);
        }

        /// <summary>
        /// Orders by __time in the requested direction; a missing order or "none" yields no
        /// ordering.
        /// </summary>
        private static Sequence<DrOrderByColumn> ScanOrder(JsonElement query)
        {
            // A missing order, an empty string, or none in any letter case yields an empty order
            // list, not null.
            var order = GetString(query, "order");
            if (string.IsNullOrEmpty(order)
                || string.Equals(order, "none", StringComparison.OrdinalIgnoreCase))
            {
                return Sequence.Create(new List<DrOrderByColumn>());
            }

            // Any value that starts with desc, in any case, orders descending. Every other value,
            // such as ascending, orders ascending on __time.
            var descending = order.StartsWith("desc", StringComparison.OrdinalIgnoreCase);
            var column = Ordered(
                Sql.SingleNameExpr((SqlIdent)TimeColumn), descending: descending);
            return Sequence.Create(column);
        }

        private static SqlExpr ScanLimit(JsonElement query)
        {
            // Same rule as SearchLimit: a value that is not a 32-bit integer means no limit, not
            // an error.
            if (GetProperty(query, "limit") is { ValueKind: JsonValueKind.Number } limit
                && limit.TryGetInt32(out var rows))
            {
                return Sql.LiteralExpr((SqlLiteral)rows);
            }
            return null;
        }

        /// <summary>The output name of a topN dimension.</summary>
        private static string DimensionOrderName(JsonElement dimension)
        {
            // For an object, outputName wins over dimension. Any other kind reaches GetString,
            // which returns null for a non-object, so the name can be null here.
            return dimension.ValueKind switch
            {
                JsonValueKind.String => dimension.GetString(),
                _ => GetString(dimension, "outputName") ?? GetString(dimension, "dimension")
            };
        }

        private static JsonElement RequireMetric(JsonElement query)
        {
            // Present and not null is enough. Whether the value is a string or an object is
            // checked by MetricOrderColumn.
            if (GetProperty(query, "metric") is { ValueKind: not JsonValueKind.Null } metric)
            {
                return metric;
            }
            throw new DruidConversionException("topN requires a metric.");
        }

        private static SqlExpr ThresholdLiteral(JsonElement query)
        {
            // Same parsing as the limits, but a missing, fractional or oversized threshold throws.
            if (GetProperty(query, "threshold") is { ValueKind: JsonValueKind.Number } threshold
                && threshold.TryGetInt32(out var rows))
            {
                return Sql.LiteralExpr((SqlLiteral)rows);
            }
            throw new DruidConversionException("topN requires an integer threshold.");
        }

        /// <summary>
        /// Maps a topN metric to its order column: a numeric metric sorts descending, the
        /// dimension ascending, and each inverted level flips the direction.
        /// </summary>
        private static DrOrderByColumn MetricOrderColumn(JsonElement metric, string dimensionName,
            bool inverted)
        {
            // A bare metric name orders by that output descending, or ascending when an odd number
            // of inverted levels wraps it.
            if (metric.ValueKind == JsonValueKind.String)
            {
                return Ordered(Sql.SingleNameExpr(
                        (SqlIdent)RequireName(metric.GetString(), "topN metric")),
                    descending: !inverted);
            }

            // Numbers, arrays and booleans are refused, and the exception carries their raw JSON
            // text.
            if (metric.ValueKind != JsonValueKind.Object)
            {
                throw new DruidConversionException("Unsupported topN metric: " + metric.GetRawText());
            }

            var type = GetString(metric, "type");
            switch (type)
            {
                case "numeric":
                    return Ordered(Sql.SingleNameExpr(
                            (SqlIdent)RequireName(GetString(metric, "metric"), "numeric metric")),
                        descending: !inverted);
                // Recursion flips the direction at each level. An inverted spec around count sorts
                // count ascending, and an inverted spec inside another inverted one sorts it
                // descending again.
                case "inverted":
                    // Any present inner value passes this test, even null. A null inner then fails
                    // the kind check in the recursive call.
                    if (GetProperty(metric, "metric") is not { } inner)
                    {
                        throw new DruidConversionException(
                            "inverted metric has no inner metric.");
                    }

                    return MetricOrderColumn(inner, dimensionName, inverted: !inverted);
                // A dimension ordering sorts by the topN dimension's output name, ascending unless
                // inverted. It ignores any ordering property the metric object has.
                case "dimension":
                    return Ordered(Sql.SingleNameExpr(
                            (SqlIdent)RequireName(dimensionName, "dimension")),
                        descending: inverted);
            }

            throw new DruidConversionException("Unsupported topN metric type: " + (type ?? "(none)"));
        }

        /// <summary>
        /// Maps the descending flag to a DESC or ASC order node.
        /// </summary>
        private static DrOrderByColumn Ordered(SqlExpr column, bool descending)
        {
            return descending
                ? Dr.OrderByDesc(column)
                : Dr.OrderByAsc(column);
        }

        /// <summary>
        /// Marker literal with the text true, used for the timeseries descending and grandTotal
        /// flags.
        /// </summary>
        private static SqlExpr Flag()
        {
            return Sql.LiteralExpr((SqlLiteral)"true");
        }

        private static bool IsTrue(JsonElement obj, string name)
        {
            return GetProperty(obj, name) is { ValueKind: JsonValueKind.True };
        }

        /// <summary>Whether the query context asks for a grand total row.</summary>
        private static bool GrandTotalRequested(JsonElement query)
        {
            // grandTotal is read only from inside a context object, and it must be JSON true.
            return GetProperty(query, "context") is { ValueKind: JsonValueKind.Object } context
                && IsTrue(context, "grandTotal");
        }

        private static DrLimitSpec LimitSpecOrNull(JsonElement? limitSpecElement)
        {
            // A missing or non-object limitSpec gives null, so no ordering or limit is applied.
            if (limitSpecElement is not { ValueKind: JsonValueKind.Object } limitSpec)
            {
                return null;
            }

            var orderByColumns = new List<DrOrderByColumn>();
            foreach (var column in EnumerateArray(limitSpec, "columns"))
            {
                // Each column entry must be an object with a dimension property. A bare string
                // entry makes GetString return null, and RequireName throws.
                SqlExpr columnExpr = Sql.SingleNameExpr(
                    (SqlIdent)RequireName(GetString(column, "dimension"), "limitSpec column"));
                // The direction defaults to ascending. Upper-casing makes the prefix test ignore
                // case, so descending and DESC both sort descending.
                var direction = (GetString(column, "direction") ?? "ascending").ToUpperInvariant();
                orderByColumns.Add(Ordered(columnExpr,
                    direction.StartsWith("DESC", StringComparison.Ordinal)));
            }

            // A missing limit gives null. A number outside the 32-bit range, or a fraction, throws
            // instead of being ignored.
            SqlExpr limit = GetProperty(limitSpec, "limit") is { ValueKind: JsonValueKind.Number } limitNumber
                ? Sql.LiteralExpr((SqlLiteral)(limitNumber.TryGetInt32(out var rows)
                    ? rows
                    : throw new DruidConversionException("limitSpec requires an integer limit.")))
                : null;

            return Dr.LimitSpec(Sequence.Create(orderByColumns), limit);
        }

        #endregion queryTypes

        #region dataSource and intervals

        /// <summary>A table dataSource, given by name or as a table object.</summary>
        private static SqlExpr DataSourceExpr(JsonElement dataSource)
        {
            // A bare string names the table directly and is not checked for emptiness.
            if (dataSource.ValueKind == JsonValueKind.String)
            {
                return Sql.SingleNameExpr((SqlIdent)dataSource.GetString());
            }

            // Only table objects are supported, and their name must be non-empty. Other dataSource
            // types, such as query or join, fall through and throw.
            if (dataSource.ValueKind == JsonValueKind.Object
                && GetString(dataSource, "type") == "table")
            {
                return Sql.SingleNameExpr(
                    (SqlIdent)RequireName(GetString(dataSource, "name"), "dataSource name"));
            }

            throw new DruidConversionException("Unsupported dataSource: " + dataSource.GetRawText());
        }

        /// <summary>
        /// The query intervals whose start and end both begin with a date.
        /// </summary>
        private static Sequence<DrInterval> Intervals(JsonElement? intervalsElement)
        {
            // Intervals whose endpoints do not start with a yyyy-MM-dd date, such as period-based
            // ones, are skipped rather than refused.
            var intervals = new List<DrInterval>();
            foreach (var intervalString in IntervalStrings(intervalsElement))
            {
                // ParseInterval throws for an entry without a slash, so a malformed interval
                // string stops the conversion.
                var (startTimestamp, endTimestamp) = ParseInterval(intervalString);
                // Both ends must pass the check. Otherwise the whole interval is dropped silently.
                if (IsConvertibleTimestamp(startTimestamp) && IsConvertibleTimestamp(endTimestamp))
                {
                    intervals.Add(Dr.Interval(TimestampLiteral(startTimestamp),
                        TimestampLiteral(endTimestamp)));
                }
            }

            return Sequence.Create(intervals);
        }

        private static IEnumerable<string> IntervalStrings(JsonElement? intervalsElement)
        {
            // A missing element, a plain array, or an object holding an intervals array are all
            // accepted. Non-string entries are skipped.
            if (intervalsElement is { } intervals)
            {
                var source = intervals;
                if (source.ValueKind == JsonValueKind.Object
                    && source.TryGetProperty("intervals", out var inner))
                {
                    source = inner;
                }

                if (source.ValueKind == JsonValueKind.Array)
                {
                    foreach (var interval in source.EnumerateArray())
                    {
                        if (interval.ValueKind == JsonValueKind.String)
                        {
                            yield return interval.GetString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A timestamp that starts with a yyyy-MM-dd date.
        /// </summary>
        private static readonly Regex ConvertibleTimestamp = new(@"^\d{4}-\d{2}-\d{2}", RegexOptions.Compiled);

        /// <summary>
        /// Only the leading date shape is matched, so anything may follow it, such as a time and a
        /// zone suffix.
        /// </summary>
        private static bool IsConvertibleTimestamp(string timestamp)
        {
            return !string.IsNullOrEmpty(timestamp) && ConvertibleTimestamp.IsMatch(timestamp);
        }

        #endregion dataSource and intervals

        #region filters

        /// <summary>
        /// The property names LikeFilter accepts. Any other property with a non-null value makes
        /// the like filter throw.
        /// </summary>
        private static readonly HashSet<string> LikeFilterProperties = new(StringComparer.Ordinal)
        {
            "type", "dimension", "pattern", "escape", "filterTuning"
        };

        /// <summary>
        /// Returns null for a missing or non-object filter, so callers and FilterList treat such a
        /// value as no filter.
        /// </summary>
        private static DrFilter FilterOrNull(JsonElement? filterElement, NameScope scope)
        {
            if (filterElement is not { ValueKind: JsonValueKind.Object } filter)
            {
                return null;
            }

            var type = GetString(filter, "type");
            switch (type)
            {
                case "and":
                    return Dr.AndFilter(FilterList(filter, scope));
                case "or":
                    // An or made only of selectors on one dimension becomes an IN filter. Any
                    // other or keeps its fields as an OR filter.
                    var asIn = CollapseOrToIn(filter, scope);
                    return asIn ?? Dr.OrFilter(FilterList(filter, scope));
                case "not":
                    // A not whose field is missing or not an object throws, rather than becoming
                    // NOT of nothing.
                    return Dr.NotFilter(FilterOrNull(GetProperty(filter, "field"), scope)
                        ?? throw new DruidConversionException("'not' filter has no field."));
                // The value is ValueText, so a missing value compares against an empty string and
                // a number against its raw text.
                case "selector":
                    return Dr.SelectorFilter(
                        scope.Column(RequireName(GetString(filter, "dimension"), "selector dimension")),
                        Sql.LiteralExpr((SqlLiteral)ValueText(GetProperty(filter, "value"))));
                // The dimension goes through the scope, so a virtual column becomes its checked
                // expression.
                case "in":
                    return Dr.InFilter(
                        scope.Column(RequireName(GetString(filter, "dimension"), "in dimension")),
                        InValues(filter));
                case "search":
                    return SearchFilter(filter, scope);
                case "like":
                    return LikeFilter(filter, scope);
            }

            throw new DruidConversionException("Unsupported filter type: " + (type ?? "(none)"));
        }

        /// <summary>
        /// Druid's search filter: contains, insensitive_contains, fragment and regex specs over
        /// one stored dimension.
        /// </summary>
        private static DrFilter SearchFilter(JsonElement filter, NameScope scope)
        {
            // An extraction function makes Druid match the extracted value, which is not the
            // stored column.
            if (GetProperty(filter, "extractionFn") is { } extraction
                && extraction.ValueKind != JsonValueKind.Null)
            {
                // A non-null extractionFn is refused before the dimension is read.
                throw new DruidConversionException(
                    "search filter with an extractionFn is not supported.");
            }

            // The dimension is resolved through the scope only when a subfilter is built, after
            // the __time and query checks.
            var dimension = RequireName(GetString(filter, "dimension"), "search dimension");
            if (dimension == TimeColumn)
            {
                throw new DruidConversionException(
                    "search filter on __time is not supported.");
            }

            // The search spec must be an object. Its type picks the substring, fragment or regex
            // translation.
            if (GetProperty(filter, "query") is not { ValueKind: JsonValueKind.Object } searchSpec)
            {
                throw new DruidConversionException("search filter has no query.");
            }

            var type = GetString(searchSpec, "type");
            switch (type)
            {
                case "insensitive_contains":
                    return SubstringFilter(scope.Column(dimension),
                        SearchValue(searchSpec, "value"), caseSensitive: false);
                case "contains":
                    // contains is case-insensitive unless caseSensitive is JSON true, because that
                    // is how CaseSensitive reads the flag.
                    return SubstringFilter(scope.Column(dimension),
                        SearchValue(searchSpec, "value"), CaseSensitive(searchSpec));
                case "fragment":
                    return FragmentFilter(dimension, scope, searchSpec);
                case "regex":
                    return RegexFilter(scope.Column(dimension), searchSpec);
            }

            throw new DruidConversionException(
                "Unsupported search filter query type: " + (type ?? "(none)"));
        }

        /// <summary>
        /// A substring containment test: a contains filter when case-sensitive, else a
        /// case-insensitive LIKE pattern with the LIKE special characters escaped.
        /// </summary>
        private static DrFilter SubstringFilter(SqlExpr dimension, string value, bool caseSensitive)
        {
            // For the case-insensitive path, a value of 50%_off becomes the pattern %50\%\_off%,
            // with a backslash as the escape, and StringLiteral then doubles each backslash.
            return caseSensitive
                ? Dr.ContainsFilter(dimension, StringLiteral(value))
                : Dr.InsensitiveContainsFilter(dimension,
                    StringLiteral(LikeSubstringPattern(value)), StringLiteral(LikeEscape.ToString()));
        }

        /// <summary>
        /// Druid's fragment match: every value must appear as a substring of the row, under the
        /// spec's case sensitivity.
        /// </summary>
        private static DrFilter FragmentFilter(string dimension, NameScope scope, JsonElement query)
        {
            // Values must be JSON strings, or RequireString throws. An empty or missing values
            // array also throws rather than matching everything.
            var caseSensitive = CaseSensitive(query);
            var checks = new List<DrFilter>();
            foreach (var value in EnumerateArray(query, "values"))
            {
                checks.Add(SubstringFilter(scope.Column(dimension),
                    RequireString(value, "fragment value"), caseSensitive));
            }
            if (checks.Count == 0)
            {
                throw new DruidConversionException("fragment search has no values.");
            }

            // Every value must match, so the subfilters are ANDed.
            return Dr.AndFilter(Sequence.Create(checks));
        }

        /// <summary>
        /// A regex search filter. The pattern is rewritten to Snowflake's syntax when an
        /// equivalent exists, else the query is refused.
        /// </summary>
        private static DrFilter RegexFilter(SqlExpr dimension, JsonElement query)
        {
            var raw = SearchValue(query, "pattern");
            // The rewriter returns null when it has no equivalent pattern, and that turns into an
            // exception here.
            var pattern = DruidRegexRewriter.ToSnowflakeOrNull(raw)
                ?? throw new DruidConversionException(
                    "search regex pattern has no equivalent Snowflake regular expression.");
            return Dr.RegexFilter(dimension, StringLiteral(pattern));
        }

        private static string SearchValue(JsonElement query, string propertyName)
        {
            // The property is required and must be a string. The message names search plus the
            // property name.
            return RequireString(GetRequired(query, propertyName), "search " + propertyName);
        }

        /// <summary>
        /// The value wrapped in % wildcards, with %, _ and the escape character escaped.
        /// </summary>
        private static string LikeSubstringPattern(string value)
        {
            // The capacity covers the value plus the two wildcards. Escapes may grow the builder
            // beyond that.
            var sb = new StringBuilder("%", value.Length + 2);
            foreach (var ch in value)
            {
                // The escape character is itself escaped, so a backslash in the value matches a
                // literal backslash.
                if (ch == '%' || ch == LikeEscape || ch == '_')
                {
                    sb.Append(LikeEscape);
                }
                sb.Append(ch);
            }

            return sb.Append('%').ToString();
        }

        private static DrFilter LikeFilter(JsonElement filter, NameScope scope)
        {
            // The allowed-property check runs first, so a like filter with an extractionFn or
            // another unknown property throws before its dimension is checked.
            foreach (var property in filter.EnumerateObject())
            {
                if (!LikeFilterProperties.Contains(property.Name)
                    && property.Value.ValueKind != JsonValueKind.Null)
                {
                    throw new DruidConversionException(
                        "Unsupported like filter property: " + property.Name);
                }
            }

            // A missing dimension throws here. A dimension of __time is refused just below.
            var dimension = RequireName(GetString(filter, "dimension"), "like dimension");
            if (dimension == TimeColumn)
            {
                throw new DruidConversionException(
                    "like filter on __time is not supported.");
            }

            // A virtual column is always accepted; any other name must not be refused and,
            // when the scope admits only some names, must be one of them.
            var virtualColumn = scope.VirtualColumns.ContainsKey(dimension);
            // The filter scope refuses names the grouped outputs write. The having scope refuses
            // ambiguous outputs.
            if (!virtualColumn && scope.Refused.Contains(dimension))
            {
                throw new DruidConversionException(
                    "like filter on output name " + dimension + " is not supported.");
            }

            // Only the having scope sets Admitted, so this check applies to like filters inside a
            // having spec.
            if (!virtualColumn && scope.Admitted is { } admitted && !admitted.Contains(dimension))
            {
                throw new DruidConversionException(
                    "like having on " + dimension + " is not supported; it must name a string dimension output.");
            }

            var column = scope.Column(dimension);
            // A pattern that is missing or not a string throws. Its LIKE syntax is passed through
            // unchanged.
            var pattern = GetString(filter, "pattern")
                ?? throw new DruidConversionException("like filter requires a string pattern.");
            // An escape that is missing or null means no escape clause.
            if (GetProperty(filter, "escape") is not { ValueKind: not JsonValueKind.Null } escapeElement)
            {
                return Dr.LikeFilter(column, StringLiteral(pattern), null);
            }
            var escape = GetString(filter, "escape");
            // A non-string escape makes GetString return null, so it fails the same
            // single-character check as a longer string.
            if (escape == null || escape.Length != 1)
            {
                throw new DruidConversionException(
                    "like filter escape must be a single character.");
            }

            // An escape character at the very end would escape nothing, so such a pattern is
            // refused.
            if (EndsWithUnpairedEscape(pattern, escape[0]))
            {
                throw new DruidConversionException(
                    "like filter pattern ends with an unpaired escape character.");
            }

            return Dr.LikeFilter(column, StringLiteral(pattern), StringLiteral(escape));
        }

        /// <summary>
        /// An escape character skips the next character. For a\ with backslash as the escape, this
        /// returns true. For a\\ it returns false, and for a\% it returns false.
        /// </summary>
        private static bool EndsWithUnpairedEscape(string pattern, char escape)
        {
            for (var i = 0; i < pattern.Length; i++)
            {
                if (pattern[i] == escape)
                {
                    if (i == pattern.Length - 1)
                    {
                        return true;
                    }
                    i++;
                }
            }

            return false;
        }

        /// <summary>
        /// A string literal with both backslashes and quotes escaped.
        /// </summary>
        private static SqlExpr StringLiteral(string text)
        {
            // Backslashes are doubled first, then single quotes. For it's\ the literal text
            // becomes it''s\\.
            return Sql.LiteralExpr((SqlLiteral)
                text.Replace("\\", "\\\\", StringComparison.Ordinal)
                    .Replace("'", "''", StringComparison.Ordinal));
        }

        /// <summary>
        /// The filter scope and the having scope of a dimension list. The filter scope refuses
        /// the names the dimensions write. The having scope admits the outputs whose text agrees
        /// with the stored value and refuses those of them that also name another source.
        /// </summary>
        private static (NameScope Scope, NameScope Having) NameScopes(
            IEnumerable<JsonElement> dimensions, IReadOnlyDictionary<string, string> virtualColumns, bool bucketed)
        {
            // written refuses names in the filter scope. referenced collects source columns and
            // virtual-column inputs, and ignores case when checking membership.
            var written = new HashSet<string>(StringComparer.Ordinal);
            var referenced = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // The source columns that outputs pass through unchanged.
            var agreeingColumns = new HashSet<string>(StringComparer.Ordinal);
            // Outputs whose text agrees with the stored value.
            var agreeingOutputs = new HashSet<string>(StringComparer.Ordinal);
            // Outputs whose text may differ from the stored value.
            var disagreeingOutputs = new HashSet<string>(StringComparer.Ordinal);
            // Both names point to the same set, so adding through either one changes the returned
            // filter scope.
            var namesWritten = written;
            if (bucketed)
            {
                namesWritten.Add(TimeBucketAlias);
            }

            foreach (var dimension in dimensions)
            {
                // Dimension shapes with no plain output, such as an unknown type or one without a
                // dimension property, are left out of every set.
                var output = LikeOutputOf(dimension);
                if (output == null)
                {
                    continue;
                }

                // A column passed through unchanged is collected as an agreeing source. Any other
                // column counts as referenced, so an output with that name is refused in having.
                if (output.PassesColumn)
                {
                    agreeingColumns.Add(output.Column);
                }
                else
                {
                    referenced.Add(output.Column);
                }
                // The columns that a virtual column's expression reads count as referenced too,
                // when the parser can report them.
                if (virtualColumns.TryGetValue(output.Column, out var definition))
                {
                    if (DruidNativeExpressionParser.ReferencedColumnsOrNull(definition) is { } columns)
                    {
                        referenced.UnionWith(columns);
                    }
                }

                // A stored column output under its own name is not written. A renamed output, or
                // any virtual-column output, is written and refused in the filter scope.
                var defaultView = !virtualColumns.ContainsKey(output.Column);
                if (!defaultView || !string.Equals(output.Name, output.Column, StringComparison.Ordinal))
                {
                    namesWritten.Add(output.Name);
                }

                // If any dimension makes a name disagree, that name is removed from the admitted
                // outputs below.
                if (defaultView && output.TextAgrees)
                {
                    agreeingOutputs.Add(output.Name);
                }
                else
                {
                    disagreeingOutputs.Add(output.Name);
                }
            }

            // Example: dimensions x renamed to y, and y renamed to z. y is in referenced, so a
            // having like on y is refused, while z stays admitted.
            agreeingOutputs.ExceptWith(disagreeingOutputs);
            var refused = new HashSet<string>(StringComparer.Ordinal);
            foreach (var output in agreeingOutputs)
            {
                // An output is also refused when a passed-through column differs from it only in
                // letter case.
                var sources = agreeingColumns.Where(column => string.Equals(column, output, StringComparison.OrdinalIgnoreCase));
                if (referenced.Contains(output)
                    || sources.Any(column => column != output))
                {
                    refused.Add(output);
                }
            }

            // The filter scope keeps the virtual columns. The having scope resolves names only as
            // plain columns, refusing and admitting as computed here.
            return (new NameScope(namesWritten, null, virtualColumns),
                NameScope.AnyColumn with { Refused = refused, Admitted = agreeingOutputs });
        }

        /// <summary>
        /// The output a dimension writes, whether its text agrees with the stored value, and
        /// whether it passes its column through unchanged; null for a dimension shape that has
        /// no such output.
        /// </summary>
        private static LikeOutput LikeOutputOf(JsonElement dimension)
        {
            // A bare string passes its column through. Its text agrees unless it is __time, whose
            // stored value is not text.
            if (dimension.ValueKind == JsonValueKind.String)
            {
                var column = dimension.GetString();
                return new LikeOutput(column, column, column != TimeColumn, true);
            }
            if (dimension.ValueKind != JsonValueKind.Object)
            {
                return null;
            }

            var type = GetString(dimension, "type") ?? "default";
            // A filtered dimension inherits its delegate's output but never passes the column
            // through. A missing or unusable delegate gives null.
            if (type is "listFiltered" or "regexFiltered")
            {
                return GetProperty(dimension, "delegate") is { } inner && LikeOutputOf(inner) is { } output
                    ? output with
                    {
                        // Filtered dimensions only retain rows, not columns.
                        PassesColumn = false
                    }
                    : null;
            }

            // Only default and extraction dimensions with a non-empty dimension property produce
            // an output.
            var column2 = GetString(dimension, "dimension");
            if ((type != "default" && type != "extraction") || string.IsNullOrEmpty(column2))
            {
                return null;
            }
            // A timeFormat extraction turns __time into text, so such an output counts as
            // agreeing.
            var byTime = type == "extraction"
                && GetProperty(dimension, "extractionFn") is { ValueKind: JsonValueKind.Object } timeFunction
                && GetString(timeFunction, "type") == "timeFormat";
            // Any column other than __time counts as agreeing, whatever extraction is applied to
            // it.
            var text = column2 != TimeColumn || byTime;
            var name = GetString(dimension, "outputName") ?? column2;
            // The column passes through only for a default dimension whose output name equals its
            // column.
            return new LikeOutput(name, column2, text, type == "default" && name == column2);
        }

        /// <summary>
        /// One dimension's output name and source column, whether its text matches the stored
        /// value, and whether it exposes that column unchanged.
        /// </summary>
        private sealed record LikeOutput(string Name, string Column, bool TextAgrees, bool PassesColumn);

        /// <summary>
        /// The having filter over a groupBy result; null when there is none.
        /// </summary>
        private static DrFilter HavingOrNull(JsonElement? havingElement, NameScope scope)
        {
            // Returns null for a missing or non-object having, which HavingList drops.
            if (havingElement is not { ValueKind: JsonValueKind.Object } having)
            {
                return null;
            }

            switch (GetString(having, "type"))
            {
                // The comparisons name an aggregation output and need an integer value. equalTo
                // reuses the selector node.
                case "greaterThan":
                    return Dr.GreaterThanFilter(HavingAggregation(having), HavingValue(having));
                case "lessThan":
                    return Dr.LessThanFilter(HavingAggregation(having), HavingValue(having));
                case "equalTo":
                    return Dr.SelectorFilter(HavingAggregation(having), HavingValue(having));
                // The having dimSelector names its dimension directly, without any scope, and
                // compares it against the value's text.
                case "dimSelector":
                    return Dr.SelectorFilter(
                        Sql.SingleNameExpr(
                            (SqlIdent)RequireName(GetString(having, "dimension"), "dimSelector dimension")),
                        Sql.LiteralExpr((SqlLiteral)ValueText(GetProperty(having, "value"))));
                case "and":
                    return Dr.AndFilter(HavingList(having, scope));
                case "or":
                    return Dr.OrFilter(HavingList(having, scope));
                case "not":
                    // A not without a convertible havingSpec throws.
                    return Dr.NotFilter(HavingOrNull(GetProperty(having, "havingSpec"), scope)
                        ?? throw new DruidConversionException("'not' having has no havingSpec."));
                // A filter having reuses the filter translation with the having scope, so like
                // filters there must name an admitted output.
                case "filter":
                    return FilterOrNull(GetProperty(having, "filter"), scope)
                        ?? throw new DruidConversionException("'filter' having has no filter.");
            }

            throw new DruidConversionException(
                "Unsupported having type: " + (GetString(having, "type") ?? "(none)"));
        }

        /// <summary>
        /// The aggregation name is required and used as a plain column name.
        /// </summary>
        private static SqlExpr HavingAggregation(JsonElement having)
        {
            return Sql.SingleNameExpr(
                (SqlIdent)RequireName(GetString(having, "aggregation"), "having aggregation"));
        }

        private static SqlExpr HavingValue(JsonElement having)
        {
            // Only 32-bit integers are accepted. A fractional threshold such as 2.5 throws.
            if (GetProperty(having, "value") is { ValueKind: JsonValueKind.Number } value
                && value.TryGetInt32(out var number))
            {
                return Sql.LiteralExpr((SqlLiteral)number);
            }
            throw new DruidConversionException("having requires an integer value.");
        }

        /// <summary>
        /// Non-object entries yield null and are skipped, so an and or or over only such entries
        /// has no members.
        /// </summary>
        private static Sequence<DrFilter> HavingList(JsonElement having, NameScope scope)
        {
            var filters = new List<DrFilter>();
            foreach (var spec in EnumerateArray(having, "havingSpecs"))
            {
                var filter = HavingOrNull(spec, scope);
                if (filter != null)
                {
                    filters.Add(filter);
                }
            }
            return Sequence.Create(filters);
        }

        /// <summary>
        /// An or of two or more selector filters on one dimension, as an IN filter; null for
        /// any other or.
        /// </summary>
        private static DrFilter CollapseOrToIn(JsonElement orFilter, NameScope scope)
        {
            // Example: an or of country=A and country=B gives IN(country, 'A', 'B'). Mixed
            // dimensions, a non-selector field or a missing dimension give null.
            string dimension = null;
            var values = new List<SqlExpr>();
            foreach (var field in EnumerateArray(orFilter, "fields"))
            {
                if (field.ValueKind != JsonValueKind.Object
                    || GetString(field, "type") != "selector")
                {
                    return null;
                }

                var fieldDimension = GetString(field, "dimension");
                if (string.IsNullOrEmpty(fieldDimension))
                {
                    return null;
                }

                // The first selector fixes the dimension, and every later selector must match it
                // exactly, including letter case.
                if (dimension == null)
                {
                    dimension = fieldDimension;
                }
                else if (!string.Equals(dimension, fieldDimension, StringComparison.Ordinal))
                {
                    return null;
                }

                // A selector without a value contributes an empty string, the same as in the
                // selector translation.
                values.Add(Sql.LiteralExpr((SqlLiteral)ValueText(GetProperty(field, "value"))));
            }

            // A single selector stays an OR with one member, and an empty fields list gives an
            // empty OR.
            if (values.Count <= 1)
            {
                return null;
            }
            return Dr.InFilter(scope.Column(dimension), Sequence.Create<SqlExpr, SqlComma>(values, null, false));
        }

        /// <summary>
        /// Fields that are not objects are dropped. Unsupported filter types inside still throw.
        /// </summary>
        private static Sequence<DrFilter> FilterList(JsonElement filter, NameScope scope)
        {
            var filters = new List<DrFilter>();
            foreach (var field in EnumerateArray(filter, "fields"))
            {
                var built = FilterOrNull(field, scope);
                if (built != null)
                {
                    filters.Add(built);
                }
            }
            return Sequence.Create(filters);
        }

        /// <summary>
        /// Each value becomes a literal of its text. Null entries become empty strings.
        /// </summary>
        private static Sequence<SqlExpr, SqlComma> InValues(JsonElement filter)
        {
            var values = new List<SqlExpr>();
            foreach (var value in EnumerateArray(filter, "values"))
            {
                values.Add(Sql.LiteralExpr((SqlLiteral)ValueText(value)));
            }
            return Sequence.Create<SqlExpr, SqlComma>(values, null, false);
        }

        #endregion filters

        #region aggregations and post-aggregations

        /// <summary>
        /// Aggregations resolve field names through the scope, so virtual-column inputs pass
        /// NameScope.Column's checks.
        /// </summary>
        private static Sequence<DrAggregation> Aggregations(JsonElement query, NameScope scope)
        {
            var aggregations = new List<DrAggregation>();
            foreach (var aggregation in EnumerateArray(query, "aggregations"))
            {
                aggregations.Add(BuildAggregation(aggregation, scope));
            }
            return Sequence.Create(aggregations);
        }

        /// <summary>
        /// Each post-aggregation needs a name. Its expression refers to other outputs by plain
        /// name, without a scope.
        /// </summary>
        private static Sequence<DrPostAggregation> PostAggregations(JsonElement query)
        {
            var postAggregations = new List<DrPostAggregation>();
            foreach (var postAggregation in EnumerateArray(query, "postAggregations"))
            {
                var name = Sql.SingleNameExpr(
                    (SqlIdent)RequireName(GetString(postAggregation, "name"), "postAggregation name"));
                postAggregations.Add(Dr.PostAggregation(name, PostAggregationExpr(postAggregation)));
            }
            return Sequence.Create(postAggregations);
        }

        /// <summary>
        /// Value expressions for the supported post-aggregator types: field access, constant,
        /// arithmetic, and greatest/least.
        /// </summary>
        private static SqlExpr PostAggregationExpr(JsonElement postAggregation)
        {
            // Any other type, or a missing type, throws with the type in the message.
            var type = GetString(postAggregation, "type");
            switch (type)
            {
                case "fieldAccess":
                // Both field-access variants become a plain reference to the named output.
                case "finalizingFieldAccess":
                    return Sql.SingleNameExpr(
                        (SqlIdent)RequireName(GetString(postAggregation, "fieldName"), "fieldAccess fieldName"));
                case "constant":
                    return ConstantPostAggExpr(postAggregation);
                case "arithmetic":
                    return ArithmeticPostAggExpr(postAggregation);
                case "doubleGreatest":
                case "longGreatest":
                    return ReducerPostAggExpr("GREATEST", postAggregation);
                case "doubleLeast":
                case "longLeast":
                    return ReducerPostAggExpr("LEAST", postAggregation);
            }

            throw new DruidConversionException("Unsupported postAggregation type: " + (type ?? "(none)"));
        }

        /// <summary>An arithmetic post-aggregation: left-fold over the fields in order.</summary>
        private static SqlExpr ArithmeticPostAggExpr(JsonElement postAggregation)
        {
            // The fn is checked only while folding, so with a single operand the operand is
            // returned and fn is never read.
            var fn = GetString(postAggregation, "fn");
            var operands = new List<SqlExpr>();
            foreach (var field in EnumerateArray(postAggregation, "fields"))
            {
                operands.Add(OperandPostAggExpr(field));
            }

            if (operands.Count == 0)
            {
                throw new DruidConversionException(
                    "arithmetic postAggregation '" + (fn ?? "(none)") + "' has no operand fields.");
            }

            // Example: fields a, b, c with fn minus give (a - b) - c.
            return operands.Aggregate((left, right) => ArithmeticOperator(fn, left, right));
        }

        /// <summary>
        /// Only the four basic operators are supported.
        /// </summary>
        private static SqlExpr ArithmeticOperator(string fn, SqlExpr left, SqlExpr right)
        {
            switch (fn)
            {
                case "+":
                    return Sql.Plus(left, right);
                case "-":
                    return Sql.Minus(left, right);
                case "*":
                    return Sql.Mult(left, right);
                case "/":
                    return Sql.Div(left, right);
            }

            throw new DruidConversionException(
                "Unsupported arithmetic postAggregation fn: " + (fn ?? "(none)"));
        }

        /// <summary>
        /// An operand that is itself an arithmetic post-aggregation is emitted inside its own
        /// parentheses, so the fold order and mixed +/* precedence both survive.
        /// </summary>
        private static SqlExpr OperandPostAggExpr(JsonElement field)
        {
            // Example: an outer multiply over an inner sum of a and b, times c, gives (a + b) * c.
            // Without the parentheses it would read a + b * c.
            var expr = PostAggregationExpr(field);
            return GetString(field, "type") == "arithmetic"
                ? Sql.ParenthesizedExpr((Sequence<SqlExpr, SqlComma>)new List<SqlExpr> { expr })
                : expr;
        }

        /// <summary>doubleGreatest/longGreatest/doubleLeast/longLeast: the maximum or minimum over the fields.</summary>
        private static SqlExpr ReducerPostAggExpr(string function, JsonElement postAggregation)
        {
            // Each field becomes one argument. For doubleGreatest over a and b this gives
            // GREATEST(a, b).
            var arguments = new List<SqlArgumentBase>();
            foreach (var field in EnumerateArray(postAggregation, "fields"))
            {
                arguments.Add(Sql.Argument(PostAggregationExpr(field)));
            }
            if (arguments.Count == 0)
            {
                throw new DruidConversionException(
                    function + " postAggregation has no operand fields.");
            }
            return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)function),
                Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)arguments));
        }

        private static SqlExpr ConstantPostAggExpr(JsonElement postAggregation)
        {
            // A missing or non-numeric value throws.
            if (GetProperty(postAggregation, "value") is not { ValueKind: JsonValueKind.Number } value)
            {
                throw new DruidConversionException("constant postAggregation requires a numeric value.");
            }

            // A whole number in 32-bit range becomes an integer literal. Any other number, such as
            // 2.5 or one beyond 32-bit range, becomes a double.
            if (value.TryGetInt32(out var number))
            {
                return Sql.LiteralExpr((SqlLiteral)number);
            }
            return Sql.LiteralExpr((SqlLiteral)value.GetDouble());
        }

        private static DrAggregation BuildAggregation(JsonElement aggregation, NameScope scope)
        {
            // An empty or null name gives a null field instead of a column.
            SqlExpr Field(string name) => string.IsNullOrEmpty(name) ? null : scope.Column(name);

            var type = GetString(aggregation, "type");
            // A missing name defaults to agg.
            var name = Sql.SingleNameExpr(
                (SqlIdent)(GetString(aggregation, "name") ?? "agg"));
            var fieldName = GetString(aggregation, "fieldName");
            // Without fieldName, the aggregation reads a column named like its own output, so a
            // longSum named added sums the column added.
            var fieldOrName = string.IsNullOrEmpty(fieldName)
                ? GetString(aggregation, "name") : fieldName;

            switch (type)
            {
                case "count":
                    // count takes no field.
                    return Dr.CountAggregation(name);
                case "longSum":
                case "doubleSum":
                case "floatSum":
                    // Sum, min and max pass a null field through when neither fieldName nor name
                    // is set.
                    return Dr.SumAggregation(name, Field(fieldOrName));
                case "longMin":
                case "doubleMin":
                case "floatMin":
                    return Dr.MinAggregation(name, Field(fieldOrName));
                case "longMax":
                case "doubleMax":
                case "floatMax":
                    return Dr.MaxAggregation(name, Field(fieldOrName));
                case "hyperUnique":
                    // A hyperUnique over a virtual column is refused before RequireField is
                    // called.
                    if (scope.IsVirtual(fieldOrName))
                    {
                        throw new DruidConversionException(
                            "hyperUnique aggregation reads virtual column " + fieldOrName
                                + "; Druid reads a stored sketch metric and returns 0 for a computed column.");
                    }
                    return Dr.ApproxCountDistinctAggregation(
                        name, RequireField(Field(fieldOrName), type));
                case "cardinality":
                    return CardinalityAggregation(aggregation, name, scope);
                case "stringAny":
                    return Dr.AnyValueAggregation(name, RequireField(Field(fieldOrName), type));
                case "longFirst":
                case "doubleFirst":
                case "stringFirst":
                case "floatFirst":
                    return Dr.EarliestAggregation(name, RequireField(Field(fieldOrName), type));
                case "floatLast":
                case "longLast":
                case "doubleLast":
                case "stringLast":
                    return Dr.LatestAggregation(name, RequireField(Field(fieldOrName), type));
                case "filtered":
                    return FilteredAggregation(aggregation, scope);
                case "javascript":
                    // javascript becomes a named aggregation node with no expression.
                    return Dr.JavascriptAggregation(name, null);
            }

            throw new DruidConversionException("Unsupported aggregation type: " + (type ?? "(none)"));
        }

        /// <summary>
        /// A cardinality aggregation as an approximate distinct count; only a single field is
        /// converted.
        /// </summary>
        private static DrAggregation CardinalityAggregation(JsonElement aggregation,
            SqlExpr outputName, NameScope scope)
        {
            // Entries may be strings or objects with a dimension property. Empty names are skipped
            // before counting.
            var names = new List<string>();
            foreach (var field in EnumerateArray(aggregation, "fields"))
            {
                var fieldName = field.ValueKind == JsonValueKind.String
                    ? field.GetString() : GetString(field, "dimension");
                if (!string.IsNullOrEmpty(fieldName))
                {
                    names.Add(fieldName);
                }
            }
            // Zero fields, or two or more, throw.
            if (names.Count != 1)
            {
                throw new DruidConversionException(
                    "cardinality aggregation is only supported over a single field.");
            }
            return Dr.ApproxCountDistinctAggregation(outputName, scope.Column(names[0]));
        }

        /// <summary>
        /// filtered wraps a count/sum/min/max and gates it on a filter.
        /// </summary>
        private static DrFilteredAggregation FilteredAggregation(JsonElement aggregation,
            NameScope scope)
        {
            // The inner filter uses the same scope, so the same naming rules apply as for the
            // query filter.
            var filter = FilterOrNull(GetProperty(aggregation, "filter"), scope)
                ?? throw new DruidConversionException("filtered aggregation requires a filter.");

            var inner = BuildAggregation(GetRequired(aggregation, "aggregator"), scope);
            // Nested filtered, distinct-count, first, last and other inner aggregators are refused
            // after they have been built.
            if (inner is not (DrCountAggregation or DrSumAggregation or DrMinAggregation or DrMaxAggregation))
            {
                throw new DruidConversionException(
                    "filtered aggregation supports only count/sum/min/max inner aggregators.");
            }

            // The filtered aggregation takes the inner aggregation's output name.
            return Dr.FilteredAggregation(inner.OutputName, inner, filter);
        }

        private static SqlExpr RequireField(SqlExpr fieldExpr, string type)
        {
            // Throws when the field resolved to null, meaning both fieldName and name were missing
            // or empty.
            return fieldExpr
                ?? throw new DruidConversionException(type + " aggregation requires a fieldName.");
        }

        #endregion aggregations and post-aggregations

        #region dimensions

        /// <summary>
        /// A missing dimensions array gives an empty sequence.
        /// </summary>
        private static Sequence<DrDimension> Dimensions(JsonElement query,
            IReadOnlyDictionary<string, string> virtualColumns)
        {
            var dimensions = new List<DrDimension>();
            foreach (var dimension in EnumerateArray(query, "dimensions"))
            {
                dimensions.Add(DimensionFromElement(dimension, virtualColumns));
            }
            return Sequence.Create(dimensions);
        }

        private static DrDimension DimensionFromElement(JsonElement dimension,
            IReadOnlyDictionary<string, string> virtualColumns)
        {
            // A bare string naming a virtual column becomes the translated expression aliased with
            // that name. Any other string is a plain column with no alias.
            if (dimension.ValueKind == JsonValueKind.String)
            {
                var dimName = dimension.GetString();
                // This path calls TranslateExpression directly and does not go through
                // NameScope.Column's checks.
                return virtualColumns.TryGetValue(dimName, out var expression)
                    ? Dr.Dimension(TranslateExpression(expression),
                        Sql.SingleNameExpr((SqlIdent)dimName))
                    : Dr.Dimension(Sql.SingleNameExpr((SqlIdent)dimName));
            }

            if (dimension.ValueKind != JsonValueKind.Object)
            {
                throw new DruidConversionException("Unsupported dimension: " + dimension.GetRawText());
            }

            // A missing type means default, and an unknown type throws.
            var type = GetString(dimension, "type") ?? "default";
            switch (type)
            {
                case "default":
                    return DefaultDimension(dimension, virtualColumns);
                case "extraction":
                    return ExtractionDimension(dimension, virtualColumns);
                case "listFiltered":
                    return ListFilteredDimension(dimension, virtualColumns);
                case "regexFiltered":
                    return RegexFilteredDimension(dimension, virtualColumns);
            }

            throw new DruidConversionException("Unsupported dimension type: " + type);
        }

        private static DrDimension DefaultDimension(JsonElement dimension,
            IReadOnlyDictionary<string, string> virtualColumns)
        {
            // The dimension name is required even when an output name is given.
            var dimName = RequireName(GetString(dimension, "dimension"), "dimension");
            var outputName = GetString(dimension, "outputName");
            // The output name wins over the dimension name. The dimension name is always required.
            SqlExpr nameExpr = Sql.SingleNameExpr((SqlIdent)(outputName ?? dimName));

            // __time is checked before the virtual columns, so a virtual column named __time is
            // not used here.
            if (dimName == TimeColumn)
            {
                // outputType STRING casts __time to VARCHAR. Any other outputType keeps the raw
                // column.
                SqlExpr timeExpr = GetString(dimension, "outputType") == "STRING"
                    ? CastToVarchar(Sql.SingleNameExpr((SqlIdent)TimeColumn))
                    : Sql.SingleNameExpr((SqlIdent)TimeColumn);
                return Dr.Dimension(timeExpr, nameExpr);
            }

            // A virtual column becomes its translated expression under the output name.
            if (virtualColumns.TryGetValue(dimName, out var expression))
            {
                return Dr.Dimension(TranslateExpression(expression), nameExpr);
            }

            return Dr.Dimension(Sql.SingleNameExpr((SqlIdent)dimName), nameExpr);
        }

        /// <summary>
        /// An extraction dimension: the extraction function applied to the dimension or
        /// expression value, emitted as an expression alias of the native output name.
        /// </summary>
        private static DrDimension ExtractionDimension(JsonElement dimension,
            IReadOnlyDictionary<string, string> virtualColumns)
        {
            // The output name falls back to the dimension name when it is missing.
            var dimName = RequireName(GetString(dimension, "dimension"), "extraction dimension");
            var outputName = GetString(dimension, "outputName");
            SqlExpr nameExpr = Sql.SingleNameExpr((SqlIdent)(outputName ?? dimName));

            // The operand is the translated virtual-column expression or the plain column, and the
            // extractionFn is applied on top of it.
            SqlExpr operand = DimensionColumnExpr(dimName, virtualColumns);
            SqlExpr extracted = ApplyExtractionFn(
                GetRequired(dimension, "extractionFn"), operand);
            return Dr.Dimension(extracted, nameExpr);
        }

        /// <summary>
        /// A listFiltered dimension: the inner dimension with null unless its value is on the
        /// list (inverted for a blacklist).
        /// </summary>
        private static DrDimension ListFilteredDimension(JsonElement dimension,
            IReadOnlyDictionary<string, string> virtualColumns)
        {
            // The delegate is built first, with any nesting. The list then filters its expression.
            var inner = DimensionFromElement(GetRequired(dimension, "delegate"), virtualColumns);
            var values = new List<SqlExpr>();
            foreach (var value in EnumerateArray(dimension, "values"))
            {
                values.Add(Sql.LiteralExpr((SqlLiteral)ValueText(value)));
            }

            // An empty or missing values list throws.
            if (values.Count == 0)
            {
                throw new DruidConversionException("listFiltered dimension requires values.");
            }

            // isWhitelist defaults to true. An explicit false negates the IN test.
            var whitelist = GetBool(dimension, "isWhitelist") ?? true;
            SqlExpr inMembership = Sql.InPredicate(inner.Expression,
                Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(values, null, false)));
            SqlExpr membership = whitelist ? inMembership : Sql.Not(inMembership);
            // Gives CASE WHEN inner IN (...) THEN inner END, which is null for a value off the
            // list.
            return WithSameAlias(inner, FilteredCase(membership, inner.Expression));
        }

        /// <summary>
        /// A regexFiltered dimension: the inner dimension with null unless some substring
        /// matches the pattern.
        /// </summary>
        private static DrDimension RegexFilteredDimension(JsonElement dimension,
            IReadOnlyDictionary<string, string> virtualColumns)
        {
            // The pattern is required and non-empty, and it is passed to REGEXP_INSTR unchanged.
            var inner = DimensionFromElement(GetRequired(dimension, "delegate"), virtualColumns);
            var rawPattern = RequireName(GetString(dimension, "pattern"), "regexFiltered pattern");
            // the dimension's row value if the pattern matches, else null (filter no-match)
            SqlExpr found = Sql.Gt(
                Call("REGEXP_INSTR", inner.Expression, Sql.LiteralExpr((SqlLiteral)rawPattern)),
                Sql.LiteralExpr((SqlLiteral)0));
            // The delegate's alias is kept, so the output name is the same as without the filter.
            return WithSameAlias(inner, FilteredCase(found, inner.Expression));
        }

        /// <summary>The column, or virtual-column expression, a dimension applies functions to.</summary>
        private static SqlExpr DimensionColumnExpr(string dimName,
            IReadOnlyDictionary<string, string> virtualColumns)
        {
            // Unlike NameScope.Column, this translates the expression without the refusal checks.
            return virtualColumns.TryGetValue(dimName, out var expression)
                ? TranslateExpression(expression)
                : Sql.SingleNameExpr((SqlIdent)dimName);
        }

        /// <summary>Applies one extraction function to a dimension operand expression, as a Snowflake scalar expression.</summary>
        private static SqlExpr ApplyExtractionFn(JsonElement extractionFn, SqlExpr operand)
        {
            // lookup and javascript are refused explicitly. Any other unknown or missing type is
            // refused after the switch.
            var type = GetString(extractionFn, "type");
            switch (type)
            {
                case "substring":
                    return SubstringExtraction(extractionFn, operand);
                case "strlen":
                    return Call("LENGTH", operand);
                case "regex":
                    return RegexExtraction(extractionFn, operand);
                case "timeFormat":
                    return TimeFormatExtraction(extractionFn, operand);
                case "lookup":
                case "javascript":
                    throw new DruidConversionException("Unsupported extractionFn type: " + type);
            }

            throw new DruidConversionException("Unsupported extractionFn type: " + (type ?? "(none)"));
        }

        private static SqlExpr SubstringExtraction(JsonElement extractionFn, SqlExpr operand)
        {
            // Druid's index is zero-based; SUBSTR's start is one-based.
            var index = GetInt(extractionFn, "index") ?? 0;
            // Example: index 2 with length 3 gives SUBSTR(x, 3, 3).
            SqlExpr start = Sql.LiteralExpr((SqlLiteral)(index + 1));
            // Without a 32-bit integer length, the substring runs to the end.
            if (GetInt(extractionFn, "length") is { } length)
            {
                return Call("SUBSTR", operand, start, Sql.LiteralExpr((SqlLiteral)length));
            }
            return Call("SUBSTR", operand, start);
        }

        private static SqlExpr RegexExtraction(JsonElement extractionFn, SqlExpr operand)
        {
            SqlExpr pattern = Sql.LiteralExpr(
                (SqlLiteral)RequireName(GetString(extractionFn, "expr"), "regex extractionFn expr"));
            // The default group is 1. A nonzero index gives REGEXP_SUBSTR(x, p, 1, 1, 'e', n), so
            // position 1 and first occurrence, extracting group n. Index 0 returns the whole
            // match.
            var groupIndex = GetInt(extractionFn, "index") ?? 1;
            if (groupIndex != 0)
            {
                return Call("REGEXP_SUBSTR", operand, pattern, Sql.LiteralExpr((SqlLiteral)1),
                    Sql.LiteralExpr((SqlLiteral)1), Sql.LiteralExpr((SqlLiteral)"e"),
                    Sql.LiteralExpr((SqlLiteral)groupIndex));
            }

            return Call("REGEXP_SUBSTR", operand, pattern);
        }

        private static SqlExpr TimeFormatExtraction(JsonElement extractionFn, SqlExpr operand)
        {
            // A format that is missing, not a string, or empty throws.
            var joda = GetString(extractionFn, "format");
            if (string.IsNullOrEmpty(joda))
            {
                throw new DruidConversionException("timeFormat extractionFn requires a format.");
            }

            // Any Joda letter without a mapping refuses the whole extraction, rather than emitting
            // a partly translated format.
            var snowflakeFormat = JodaToSnowflake(joda, out var hasUnsupported);
            if (hasUnsupported)
            {
                throw new DruidConversionException("Unsupported Joda format in timeFormat extractionFn: " + joda);
            }

            var timeZone = GetString(extractionFn, "timeZone");
            // A missing time zone, an empty one, or exactly UTC skips CONVERT_TIMEZONE. Any other
            // zone name is passed through as a literal.
            SqlExpr zoned = string.IsNullOrEmpty(timeZone) || timeZone == "UTC"
                ? operand
                : Call("CONVERT_TIMEZONE", Sql.LiteralExpr((SqlLiteral)timeZone), operand);
            // The result is text, formatted with the translated pattern.
            return Call("TO_CHAR", zoned, Sql.LiteralExpr((SqlLiteral)snowflakeFormat));
        }

        /// <summary>
        /// Keeps the inner dimension's output name, if it has one, for the new expression.
        /// </summary>
        private static DrDimension WithSameAlias(DrDimension inner, SqlExpr expression)
        {
            // A delegate without an output name gives a dimension without an alias.
            return inner.OutputName.HasValue
                ? Dr.Dimension(expression, inner.OutputName.Value)
                : Dr.Dimension(expression);
        }

        private static SqlExpr FilteredCase(SqlExpr predicate, SqlExpr value)
        {
            // A CASE with one WHEN and no ELSE, so rows that fail the predicate get null.
            return Sql.CaseExpr(null,
                Sequence.Create<SqlCaseOption>(Sql.CaseWhen(predicate, value)));
        }

        private static SqlExpr Call(string function, params SqlExpr[] arguments)
        {
            // Wraps each expression as an argument, so Call("LOWER", x) gives LOWER(x).
            var argumentList = new List<SqlArgumentBase>();
            foreach (var argument in arguments)
            {
                argumentList.Add(Sql.Argument(argument));
            }
            return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)function),
                Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)argumentList));
        }

        /// <summary>
        /// Translates Joda date/time format characters to the Snowflake date-format subset;
        /// <paramref name="hasUnsupported"/> is set when a pattern letter has no faithful mapping.
        /// </summary>
        private static string JodaToSnowflake(string joda, out bool hasUnsupported)
        {
            // Example: yyyy-MM-dd'T'HH gives YYYY-MM-DD"T"HH24. Characters that are not letters,
            // such as - and :, are copied unchanged.
            hasUnsupported = false;
            var sb = new StringBuilder(joda.Length + 8);
            int i = 0;
            while (i < joda.Length)
            {
                var ch = joda[i];
                // A quote starts a Joda literal. The helper returns the index just past it.
                if (ch == '\'')
                {
                    i = AppendJodaLiteral(joda, i, sb);
                    continue;
                }

                // A run of the same letter is one element, so MMM is read as a length of three and
                // mapped once.
                if (IsAsciiLetter(ch))
                {
                    var start = i;
                    while (i < joda.Length && joda[i] == ch)
                    {
                        i++;
                    }
                    var fragment = MapJodaElement(ch, i - start);
                    // An unmapped letter run is copied as is and flags the result, and the caller
                    // then throws.
                    if (fragment == null)
                    {
                        hasUnsupported = true;
                        sb.Append(ch, i - start);
                    }
                    else
                    {
                        sb.Append(fragment);
                    }
                    continue;
                }

                sb.Append(ch);
                i++;
            }

            return sb.ToString();
        }

        /// <summary>Returns the Snowflake fragment for a Joda pattern element, or null when there is no faithful mapping.</summary>
        private static string MapJodaElement(char letter, int runLength)
        {
            // Maps a letter and run length to a format fragment. Letters that are not listed
            // return null.
            switch (letter)
            {
                case 'Y':   // year of era
                case 'y':
                    // Two letters give YY. Every other length, including one or three, gives YYYY.
                    return runLength == 2 ? "YY" : "YYYY";
                case 'M':   // month of year: 2-digit, abbreviated name, full name
                    // One or two letters give MM, three give MON, four or more give MMMM.
                    return runLength <= 2 ? "MM" : runLength == 3 ? "MON" : "MMMM";
                case 'd':   // day of month
                    return "DD";
                case 'H':   // hour of day (0-23)
                    return "HH24";
                case 'h':   // clock hour of am/pm (1-12)
                    return "HH12";
                case 'm':   // minute of hour
                    return "MI";
                case 's':   // second of minute
                    return "SS";
                case 'S':   // fraction of second
                    // The run length sets the fraction digits, capped at 9, so SSS gives FF3.
                    return "FF" + Math.Min(runLength, 9).ToString(
                        System.Globalization.CultureInfo.InvariantCulture);
                case 'a':   // am/pm
                    return "AM";
                case 'E':   // day of week: abbreviated name (1-3); the full name has no mapping
                    // Up to three letters give DY. Four or more give null, so the format is
                    // refused.
                    return runLength <= 3 ? "DY" : null;
            }

            return null;
        }

        /// <summary>
        /// Letters outside A to Z and a to z, including accented ones, are copied as literal
        /// characters.
        /// </summary>
        private static bool IsAsciiLetter(char ch) => (ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z');

        /// <summary>Appends a Snowflake quoted literal for the Joda quoted literal starting at <paramref name="openQuote"/>; returns the index past it.</summary>
        private static int AppendJodaLiteral(string joda, int openQuote, StringBuilder output)
        {
            // Scans from just after the opening quote. A doubled quote inside is one literal
            // quote. An unterminated literal runs to the end of the string.
            int end = openQuote + 1;
            var content = new StringBuilder();
            while (end < joda.Length)
            {
                if (joda[end] == '\'')
                {
                    if (end + 1 < joda.Length && joda[end + 1] == '\'')
                    {
                        content.Append('\'');
                        end += 2;
                        continue;
                    }

                    end++;
                    break;
                }

                content.Append(joda[end]);
                end++;
            }

            // A bare pair of quotes in Joda stands for one quote, so it is emitted as a single
            // quote character.
            if (content.Length == 0)
            {
                output.Append('\'');
            }
            else
            {
                // Other literal text is wrapped in double quotes. For example, 'at' becomes "at".
                output.Append('\"').Append(content).Append('\"');
            }

            return end;
        }

        #region virtualColumn expressions

        /// <summary>
        /// Translates a Druid native expression into a SQL scalar expression.
        /// </summary>
        private static SqlExpr TranslateExpression(string expression)
        {
            // Parses the native expression into a SQL expression, without NameScope.Column's
            // refusals.
            return DruidNativeExpressionParser.Parse(expression);
        }

        #endregion virtualColumn expressions

        private static SqlExpr CastToVarchar(SqlExpr operand)
        {
            // Builds CAST(operand AS VARCHAR) with no length.
            SqlDataType varchar = Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), null);
            return Sql.CastSpecification(
                Sql.CastOperand(operand),
                Sql.CastTargetType(varchar));
        }

        private static SqlExpr TimestampLiteral(string isoTimestamp)
        {
            // The cleaned text is wrapped as a TIMESTAMP literal.
            return Sql.TimestampLiteral(Sql.Literal((LiteralValue)CleanTimestamp(isoTimestamp)));
        }

        private static string CleanTimestamp(string isoTimestamp)
        {
            // Every T becomes a space and every Z is removed, and the text is cut at the first
            // dot. An ISO value with milliseconds and a Z keeps only its date and whole seconds.
            var s = isoTimestamp.Replace("T", " ").Replace("Z", string.Empty);
            var dot = s.IndexOf('.');
            return dot >= 0 ? s.Substring(0, dot) : s;
        }

        /// <summary>Expression virtual columns keyed by name, preserving each native expression.</summary>
        private static Dictionary<string, string> VirtualColumnMap(JsonElement? virtualColumns)
        {
            // Ordinal keys, so virtual-column names are case-sensitive.
            var map = new Dictionary<string, string>(StringComparer.Ordinal);
            if (virtualColumns is { ValueKind: JsonValueKind.Array } columns)
            {
                foreach (var column in columns.EnumerateArray())
                {
                    // Only expression-type virtual columns with a non-empty name are kept.
                    if (GetString(column, "type") == "expression")
                    {
                        var name = GetString(column, "name");
                        if (!string.IsNullOrEmpty(name))
                        {
                            // A later column with the same name overwrites an earlier one. A
                            // missing expression is stored as an empty string.
                            map[name] = GetString(column, "expression") ?? string.Empty;
                        }
                    }
                }
            }
            return map;
        }

        #endregion dimensions

        /// <summary>
        /// The query granularity; null for a missing granularity or "all".
        /// </summary>
        private static DrGranularity GranularityOrNull(JsonElement? granularityElement)
        {
            // A missing or null granularity gives null, so no time bucketing is applied.
            if (granularityElement is not { ValueKind: not JsonValueKind.Null } granularity)
            {
                return null;
            }

            if (granularity.ValueKind == JsonValueKind.String)
            {
                var name = granularity.GetString();
                // A string name other than all is passed through as a literal with no time zone,
                // for example day.
                return name == "all" ? null : Dr.Granularity(Sql.LiteralExpr((SqlLiteral)name), null);
            }
            if (granularity.ValueKind == JsonValueKind.Object)
            {
                var timeZone = GetString(granularity, "timeZone");
                // An empty time zone is treated as absent.
                SqlExpr timeZoneLiteral = timeZone is { Length: > 0 }
                    ? Sql.LiteralExpr((SqlLiteral)timeZone) : null;
                switch (GetString(granularity, "type"))
                {
                    case "all":
                        return null;
                    case "period":
                        // A period object without a period defaults to P1D.
                        return Dr.Granularity(Sql.LiteralExpr(
                            (SqlLiteral)(GetString(granularity, "period") ?? "P1D")), timeZoneLiteral);
                    case "duration":
                        return Dr.Granularity(Sql.LiteralExpr(
                            (SqlLiteral)DurationToPeriod(GetProperty(granularity, "duration"))), timeZoneLiteral);
                }
            }

            // Object types other than all, period and duration, and kinds such as numbers or
            // arrays, throw.
            throw new DruidConversionException("Unsupported granularity: " + granularity.GetRawText());
        }

        /// <summary>
        /// A duration granularity of whole seconds as an ISO-8601 period in the largest unit of
        /// seconds, minutes, hours or days that divides it.
        /// </summary>
        private static string DurationToPeriod(JsonElement? durationElement)
        {
            // The value must be a 64-bit integer of whole seconds, at least 1000 milliseconds. A
            // value of 1500 throws.
            if (durationElement is not { ValueKind: JsonValueKind.Number } duration
                || !duration.TryGetInt64(out var milliseconds)
                || milliseconds < 1000
                || milliseconds % 1000 != 0)
            {
                throw new DruidConversionException(
                    "Unsupported duration granularity: " + ValueText(durationElement));
            }

            // Examples: 90000 ms gives PT90S, 5400000 ms gives PT90M, 7200000 ms gives PT2H, and
            // 172800000 ms gives P2D.
            var seconds = milliseconds / 1000;
            if (seconds % 60 != 0)
            {
                return $"PT{seconds}S";
            }
            if (seconds % 86400 == 0)
            {
                return $"P{seconds / 86400}D";
            }
            if (seconds % 3600 != 0)
            {
                return $"PT{seconds / 60}M";
            }

            return $"PT{seconds / 3600}H";
        }

        #region json helpers

        /// <summary>Refuses a property that is present, not null, and not an empty array.</summary>
        private static void RejectOutOfScope(JsonElement query, string propertyName)
        {
            // Accepts a missing property, a null, or an empty array. Any other value throws with
            // the property name.
            if (query.TryGetProperty(propertyName, out var value)
                && value.ValueKind != JsonValueKind.Null)
            {
                if (value.ValueKind != JsonValueKind.Array || value.GetArrayLength() != 0)
                {
                    throw new DruidConversionException("Unsupported construct: " + propertyName);
                }
            }
        }

        private static (string Start, string End) ParseInterval(string interval)
        {
            // Splits at the first slash. A null interval or one with no slash throws.
            var slash = interval?.IndexOf('/') ?? -1;
            if (slash < 0)
            {
                throw new DruidConversionException("Invalid interval: " + interval);
            }

            return (interval.Substring(0, slash), interval.Substring(slash + 1));
        }

        /// <summary>The text of a JSON value; empty for a missing or null value.</summary>
        private static string ValueText(JsonElement? element)
        {
            // A string gives its content. Any other kind gives its raw JSON, so 5 becomes "5" and
            // true becomes "true".
            if (element is not { ValueKind: not JsonValueKind.Null } value)
            {
                return string.Empty;
            }

            return value.ValueKind == JsonValueKind.String
                ? value.GetString()
                : value.GetRawText();
        }

        private static string RequireString(JsonElement element, string what)
        {
            // The message names the expected item and the JSON kind actually found.
            if (element.ValueKind != JsonValueKind.String)
            {
                throw new DruidConversionException($"Expected a string {what} but found {element.ValueKind}.");
            }
            return element.GetString();
        }

        private static string RequireName(string name, string what)
        {
            // Null and empty both count as missing. Whitespace-only names pass.
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            throw new DruidConversionException("Missing " + what + ".");
        }

        private static IEnumerable<JsonElement> EnumerateArray(JsonElement parent, string propertyName)
        {
            // A missing or non-array property yields nothing. Like GetProperty, this calls
            // TryGetProperty, which throws on a non-object parent.
            if (parent.TryGetProperty(propertyName, out var array)
                && array.ValueKind == JsonValueKind.Array)
            {
                foreach (var item in array.EnumerateArray())
                {
                    yield return item;
                }
            }
        }

        private static JsonElement? GetProperty(JsonElement parent, string propertyName)
        {
            // Returns null only for an absent property. A present JSON null comes back as an
            // element of kind Null.
            if (!parent.TryGetProperty(propertyName, out var value))
            {
                return null;
            }
            return value;
        }

        private static JsonElement GetRequired(JsonElement parent, string propertyName)
        {
            // A present null passes this check. Callers such as DataSourceExpr then refuse it by
            // its kind.
            if (!parent.TryGetProperty(propertyName, out var value))
            {
                throw new DruidConversionException("Missing required property: " + propertyName);
            }
            return value;
        }

        private static string GetString(JsonElement parent, string propertyName)
        {
            // Null when the parent is not an object, the property is absent, or the value is not a
            // string.
            if (parent.ValueKind != JsonValueKind.Object
                || !parent.TryGetProperty(propertyName, out var value)
                || value.ValueKind != JsonValueKind.String)
            {
                return null;
            }
            return value.GetString();
        }

        private static int? GetInt(JsonElement parent, string propertyName)
        {
            // Null for absent values, non-numbers, fractions, and numbers outside the 32-bit
            // range.
            if (parent.ValueKind != JsonValueKind.Object
                || !parent.TryGetProperty(propertyName, out var value)
                || value.ValueKind != JsonValueKind.Number
                || !value.TryGetInt32(out var number))
            {
                return null;
            }
            return number;
        }

        private static bool? GetBool(JsonElement parent, string propertyName)
        {
            // Only JSON true or false count. Anything else, including the string "true", gives
            // null.
            if (parent.ValueKind == JsonValueKind.Object
                && parent.TryGetProperty(propertyName, out var value))
            {
                if (value.ValueKind == JsonValueKind.True)
                {
                    return true;
                }
                if (value.ValueKind == JsonValueKind.False)
                {
                    return false;
                }
            }
            return null;
        }

        #endregion json helpers

        /// <summary>
        /// The names a filter may use: refused names, the admitted names (null for any), and the
        /// virtual columns that a name resolves to.
        /// </summary>
        private sealed record NameScope(
            IReadOnlySet<string> Refused,
            IReadOnlySet<string> Admitted,
            IReadOnlyDictionary<string, string> VirtualColumns)
        {
            /// <summary>
            /// Refuses no names, admits all of them, and has no virtual columns. Callers add
            /// virtual columns with a with-expression.
            /// </summary>
            public static NameScope AnyColumn { get; } =
                new NameScope(new HashSet<string>(), null, new Dictionary<string, string>());

            /// <summary>
            /// The column, or the parsed virtual column expression, a name refers to; refuses
            /// virtual columns whose value would differ between Druid and Snowflake.
            /// </summary>
            public SqlExpr Column(string name)
            {
                // A name that is not virtual becomes a plain column, with no check against Refused
                // or Admitted.
                if (!VirtualColumns.TryGetValue(name, out var expression))
                {
                    return Sql.SingleNameExpr((SqlIdent)name);
                }

                var parsed = DruidNativeExpressionParser.Parse(expression);
                // The referenced columns are checked only when the parser reports them. A null
                // report skips the self, chain and __time checks.
                foreach (var referenced in DruidNativeExpressionParser.ReferencedColumnsOrNull(expression)
                    ?? new HashSet<string>())
                {
                    if (string.Equals(referenced, name, StringComparison.Ordinal))
                    {
                        throw new DruidConversionException(
                            "Self-referential virtual column " + name + " is not supported.");
                    }
                    if (VirtualColumns.ContainsKey(referenced))
                    {
                        throw new DruidConversionException(
                            $"Virtual column {name} reads virtual column {referenced}; chained virtual columns are not supported.");
                    }
                    if (string.Equals(referenced, TimeColumn, StringComparison.Ordinal))
                    {
                        throw new DruidConversionException(
                            $"Virtual column {name} reads {TimeColumn}; Druid reads it as epoch milliseconds and Snowflake as a timestamp.");
                    }
                }

                // Division is refused with its own message. Any other type-dependent operator the
                // parser reports is refused with the general one.
                var typeDependent = DruidNativeExpressionParser.TypeDependentOperatorOrNull(expression);
                if (string.Equals(typeDependent, "/", StringComparison.Ordinal))
                {
                    throw new DruidConversionException(
                        "Virtual column " + name + " divides; Druid divides long operands as integers, and their types are unknown.");
                }
                if (typeDependent != null)
                {
                    throw new DruidConversionException(
                        $"Virtual column {name} uses {typeDependent} on an operand that is not a numeric literal; its type is unknown, and Druid and Snowflake do not agree on a string operand.");
                }
                // A comparison at the top of the expression is refused, because Druid yields a
                // number where Snowflake yields a boolean.
                if (parsed.GetExpr() is SqlComparisonOperation)
                {
                    throw new DruidConversionException(
                        "Virtual column " + name + " computes a comparison; Druid returns the number 1 or 0, and Snowflake returns a boolean.");
                }

                return parsed;
            }

            /// <summary>
            /// True when the name is a key of this scope's virtual-column map.
            /// </summary>
            public bool IsVirtual(string name)
            {
                return VirtualColumns.ContainsKey(name);
            }
        }
    }
}
