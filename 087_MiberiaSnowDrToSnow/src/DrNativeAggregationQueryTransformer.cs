/*
 * Turns a native aggregation query AST into a single SQL SELECT statement and appends it to the
 * target statement sequence. Transform first sets per-query state fields (column renaming,
 * time-column helper, output-name set, data source name), and every Build and Lower helper reads
 * that state, so none of them may run before it. BuildSelect puts the columns, FROM, WHERE, GROUP
 * BY and an optional HAVING into one query. When post aggregations exist, that query becomes a
 * derived table with an outer query around it that adds the post aggregations, the trailing
 * clauses and, where needed, the having filter. Filters, aggregations and time buckets are lowered
 * recursively into SQL expression nodes, and issue comments are attached for constructs that
 * cannot be carried over exactly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Cal.Script.Ast;
using Miberia.Druid.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.DrToSnow;

/// <summary>
/// Exported under the contract name "DrNativeQuery-&gt;Snow" as an IExtensibleAstDelegate, so
/// composition finds this transformer through that name. The fields below hold per-query state that
/// each Transform call overwrites.
/// </summary>
[Export("DrNativeQuery->Snow", typeof(IExtensibleAstDelegate))]
public class DrNativeAggregationQueryTransformer : BaseTransformAstDelegate<DrNativeAggregationQuery, DrNativeQueryToSqlContext>
{
    /// <summary>
    /// Alias of the time-bucket column. Outer queries and ORDER BY refer to the bucket by this name
    /// instead of repeating its expression.
    /// </summary>
    private const string TimeBucketAlias = "__time_bucket";

    private static SqlEmit Sql => SqlEmit.Instance;
    private static CalsEmit Cals => CalsEmit.Instance;

    private readonly IEwiFormatter ewiFormatter;
    private DrNativeColumnRenaming? columnRenaming;
    /// <summary>
    /// Default helper used until Transform replaces it with one built for the current query's
    /// context and renaming.
    /// </summary>
    private DrNativeTimeColumn timeColumn = new(false, DrNativeColumnRenaming.QuoteOnly);
    /// <summary>
    /// True when the query has no intervals. Only then are MIN/MAX over __time read as an instant.
    /// </summary>
    private bool isTimeMetadataQuery;
    /// <summary>
    /// Output names of all aggregations, compared case-insensitively. AggregateFieldReference uses
    /// it to spot fields that clash with an aggregation alias.
    /// </summary>
    private HashSet<string> aggregationOutputNames = new();
    private SqlName? aggregateDataSourceName;

    [ImportingConstructor]
    public DrNativeAggregationQueryTransformer(IEwiFormatter ewiFormatter)
    {
        this.ewiFormatter = ewiFormatter;
    }

    protected override void Transform(DrNativeAggregationQuery node, IBuilderSlot target, DrNativeQueryToSqlContext ctx)
    {
        // The renaming must be set before the time column and the data source name, because both
        // are derived from it.
        columnRenaming = DrNativeColumnRenaming.For(node.DataSource, ctx);
        timeColumn = DrNativeTimeColumn.For(ctx, columnRenaming);
        isTimeMetadataQuery = !node.Intervals.Any();
        aggregationOutputNames = new HashSet<string>(
            ByOutputName(node.Aggregations, aggregation => aggregation.OutputName).Keys,
            StringComparer.OrdinalIgnoreCase);
        aggregateDataSourceName = ToDataSourceName(node.DataSource);
        // This is a direct cast, so the target slot must be a statement sequence builder or the
        // cast throws.
        var stats = (ISequenceBuilder<IScriptStat>)target;

        var select = BuildSelect(node);
        if (node.Granularity.HasValue && node.Granularity.Value.TimeZone.HasValue)
        {
            // A time zone on the granularity makes TimeBucket emit CONVERT_TIMEZONE, so the
            // statement carries a left-side issue comment about it.
            select = AddRenderedNorvevex(select, IssueName.UseConvertTimezoneInsteadOfTimeSliceWithOrigin, ctx);
        }

        if (node.Aggregations.Any(aggregation => aggregation is DrJavascriptAggregation))
        {
            // The issue is recorded once per query, however many JavaScript aggregations there
            // are. Each one still gets its own inline comment in LowerJavascriptAggregation.
            EwiProcessor.ProcessEWI(IssueName.AggregationMarkedAsNullBecauseItRequiresCustomResolution, ctx.ReplacerContext?.CurrentFileName ?? string.Empty);
        }

        if (node.Dimensions.Any(dimension => timeColumn.IsTimestampStringDimension(dimension.Expression)))
        {
            select = AddRenderedNorvevex(select, IssueName.TimeDimensionReplacedWithInstant, ctx);
        }

        // The finished SELECT is appended as one statement with termination turned on.
        stats.Add(Cals.StatWithTermination(select, true));
    }

    /// <summary>
    /// Returns a new select with the formatted issue comment placed on its left, preceded by a
    /// space. It also records the issue against the current file name, or against an empty name
    /// when there is no replacer context. Callers must use the returned node.
    /// </summary>
    private SqlSelect AddRenderedNorvevex(SqlSelect select, IssueName issue, DrNativeQueryToSqlContext ctx)
    {
        var comment = ewiFormatter.CreateEwiComment(issue);
        var result = NodeCommentsUtils.AddCommentInPosition(
            select,
            CommentPos.Left,
            " " + comment,
            Sql,
            ctx.ItemInstance);
        EwiProcessor.ProcessEWI(issue, ctx.ReplacerContext?.CurrentFileName ?? string.Empty);
        return result;
    }

    // --- Top-level assembly ---

    private SqlSelect BuildSelect(DrNativeAggregationQuery node)
    {
        var columns = BuildAggregationColumns(node);
        var clauses = BuildFromWhereGroupBy(node);
        // Only true when there are post aggregations, because ReferencesPostAggregation matches
        // against their output names. Without them, any having filter stays in the inner query as
        // HAVING.
        var havingOnPostAggregation = node.Having.HasValue && ReferencesPostAggregation(node);

        if (node.Having.HasValue && !havingOnPostAggregation)
        {
            clauses.Add(BuildHaving(node));
        }

        // With post aggregations, the aggregation becomes a derived table and the post aggregations
        // (and Having, when it references a post-aggregation output name) are applied on the outer query.
        if (!node.PostAggregations.Any())
        {
            // No derived table is needed, so ordering, QUALIFY and LIMIT go straight onto the
            // single query.
            clauses.AddRange(BuildTrailingClauses(node));
            return Select(columns, clauses);
        }

        var inner = Select(columns, clauses);
        // The star keeps every inner column, including the time bucket and the aggregation
        // aliases, and the post-aggregation expressions are added after it.
        var outerColumns = new List<SqlExpr> { Sql.SingleNameExpr("*") };
        foreach (var postAggregation in node.PostAggregations)
        {
            outerColumns.Add(Sql.ExprAlias(
                QuoteReservedNamesDeep(postAggregation.Expression),
                Sql.AsClause(ToName(postAggregation.OutputName))));
        }

        var outerClauses = new List<SqlSelectBodyClause>();
        outerClauses.Add(Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(new List<SqlFromElement>
        {
            Sql.DerivedTableFactor(Sql.SubQuery(inner, true, true))
        }, null)));

        if (havingOnPostAggregation)
        {
            // A having filter that mentions a post aggregation becomes an outer WHERE. It is
            // lowered without the metric resolver, so names stay plain column references to the
            // derived table and are not turned back into aggregate calls.
            outerClauses.Add(Sql.WhereClause(LowerFilter(node.Having.Value)));
        }

        // Trailing clauses go on the outer query, where the bucket can only be reached through its
        // alias.
        outerClauses.AddRange(BuildTrailingClauses(node));
        return Select(outerColumns, outerClauses);
    }

    /// <summary>
    /// Wraps the columns and body clauses into a SELECT with no start options.
    /// </summary>
    private SqlSelect Select(List<SqlExpr> columns, List<SqlSelectBodyClause> clauses)
    {
        return Sql.Select(Sql.SelectBody(
            startOptions: null,
            columns: Sequence.Create<SqlExpr, SqlComma>(columns, null),
            selectBodyClauses: Sequence.Create(clauses)));
    }

    /// <summary>
    /// Builds the column list in this order: the aliased time bucket, then the dimensions, then the
    /// aggregations. With none of these it falls back to a star so the SELECT stays valid.
    /// </summary>
    private List<SqlExpr> BuildAggregationColumns(DrNativeAggregationQuery node)
    {
        var columns = new List<SqlExpr>();

        if (node.Granularity.HasValue)
        {
            columns.Add(Sql.ExprAlias(TimeBucket(node.Granularity.Value), Sql.AsClause(Sql.SimpleName(TimeBucketAlias))));
        }

        foreach (var dimension in node.Dimensions)
        {
            columns.Add(LowerDimension(dimension));
        }

        foreach (var aggregation in node.Aggregations)
        {
            columns.Add(LowerAggregation(aggregation));
        }

        if (columns.Count == 0)
        {
            columns.Add(Sql.SingleNameExpr("*"));
        }

        return columns;
    }

    private List<SqlSelectBodyClause> BuildFromWhereGroupBy(DrNativeAggregationQuery node)
    {
        var clauses = new List<SqlSelectBodyClause>();

        // The data source name comes from the renaming chosen in Transform.
        clauses.Add(Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(new List<SqlFromElement>
        {
            Sql.TableOrQueryFactor(ToDataSourceName(node.DataSource))
        }, null)));

        var where = BuildWhere(node);
        if (where is not null)
        {
            clauses.Add(Sql.WhereClause(where));
        }

        var groupingElements = new List<SqlGroupingElement>();
        if (node.Granularity.HasValue)
        {
            var bucket = TimeBucket(node.Granularity.Value);
            // With a grand total, ROLLUP adds a super-aggregate row whose bucket is NULL.
            // BuildBucketOrderBy sorts NULLS LAST so that row comes at the end. The bucket
            // expression is rebuilt here rather than referenced by alias.
            groupingElements.Add(Sql.GroupingExpr(node.HasGrandTotal ? DrFunctionCallBuilder.Call("ROLLUP", Sql.Argument(bucket)) : bucket));
        }
        foreach (var dimension in node.Dimensions)
        {
            // Groups by the dimension's source expression, not by its output alias.
            groupingElements.Add(Sql.GroupingExpr(QuoteReservedName(dimension.Expression)));
        }

        // A query with no granularity and no dimensions gets no GROUP BY, so its aggregates fold
        // into a single row.
        if (groupingElements.Count > 0)
        {
            clauses.Add(Sql.GroupBy(Sequence.Create<SqlGroupingElement, SqlComma>(groupingElements, null)));
        }

        return clauses;
    }

    private SqlHavingClause BuildHaving(DrNativeAggregationQuery node)
    {
        // HAVING holds one expression. The resolver swaps aggregation output names for their
        // aggregate calls.
        return Sql.HavingClause(Sequence.Create<SqlExpr, SqlComma>(new List<SqlExpr> { LowerFilter(node.Having.Value, InnerMetricResolver(node)) }, null));
    }

    /// <summary>
    /// Chooses the trailing clauses in this order of preference: per-bucket limit, else limit spec,
    /// else nothing. A bucket-only ORDER BY comes first when BuildBucketOrderBy allows it.
    /// </summary>
    private List<SqlSelectBodyClause> BuildTrailingClauses(DrNativeAggregationQuery node)
    {
        var postAggregation = node.PostAggregations.Any();
        var clauses = new List<SqlSelectBodyClause>();

        var bucketOrderBy = BuildBucketOrderBy(node);
        if (bucketOrderBy is not null)
        {
            clauses.Add(bucketOrderBy);
        }

        if (node.PerBucketLimit.HasValue && node.LimitSpec.HasValue)
        {
            // Inside the derived-table case the bucket is only reachable by its alias. In the
            // single-query case the bucket expression is rebuilt instead.
            var partition = postAggregation ? Sql.SingleNameExpr(TimeBucketAlias) : TimeBucket(node.Granularity.Value);
            // The per-bucket limit is enforced with QUALIFY, and the result is then ordered by
            // bucket ascending. The limit spec's own Limit is not emitted on this path.
            clauses.Add(BuildPerBucketQualify(node, partition, node.LimitSpec.Value, node.PerBucketLimit.Value));
            clauses.Add(Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(new List<SqlOrderByValue>
            {
                Sql.OrderDirection(Sql.SingleNameExpr(TimeBucketAlias), Sql.AscDescDirection(Sql.DirectionKeyword(Direction.Asc)))
            }, null)));
        }
        else if (node.LimitSpec.HasValue)
        {
            var limitSpec = node.LimitSpec.Value;
            var orderBy = BuildOrderBy(node, limitSpec);
            if (orderBy is not null)
            {
                clauses.Add(orderBy);
            }

            if (limitSpec.Limit.HasValue)
            {
                clauses.Add(Sql.LimitClause(limitSpec.Limit.Value));
            }
        }

        return clauses;
    }

    /// <summary>
    /// Emits QUALIFY ROW_NUMBER() OVER (PARTITION BY partition ORDER BY limit-spec columns) &lt;=
    /// threshold. For example, a threshold of 3 keeps the top three rows of each bucket. If the
    /// limit spec has no columns, the window has no ORDER BY.
    /// </summary>
    private SqlQualify BuildPerBucketQualify(DrNativeAggregationQuery node, SqlExpr partition, DrLimitSpec limitSpec, SqlExpr threshold)
    {
        var windowSpec = Sql.WindowSpecification(
            existingWindowName: null,
            partitionClause: Sql.WindowPartitionClause(
                false,
                Sequence.Create<SqlExpr, SqlComma>(new List<SqlExpr> { partition }, null),
                rpar: false),
            orderByClause: BuildOrderBy(node, limitSpec),
            frameClause: null);

        var rowNumber = Sql.CompositeFunction(
            Sql.SingleNameExpr("ROW_NUMBER"),
            Sql.ArgumentList(null),
            Sequence.Create(new List<ISqlPostFunction>
            {
                Sql.OverExpression(Sql.WindowNameOrSpecification(windowSpec))
            }));

        return Sql.Qualify(Sql.LtEq(rowNumber, threshold));
    }

    private SqlOrderBy? BuildBucketOrderBy(DrNativeAggregationQuery node)
    {
        // Bucket ordering is added only for a pure time series: a granularity with no dimensions,
        // no limit spec and no per-bucket limit. Any of those cases is ordered elsewhere or not at
        // all.
        if (!node.Granularity.HasValue || node.Dimensions.Count > 0 || node.LimitSpec.HasValue || node.PerBucketLimit.HasValue)
        {
            return null;
        }

        return Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(new List<SqlOrderByValue>
        {
            Sql.OrderDirection(
                Sql.SingleNameExpr(TimeBucketAlias),
                Sql.AscDescDirection(Sql.DirectionKeyword(node.IsDescending ? Direction.Desc : Direction.Asc)),
                Sql.NullsFirstLast(NullDirection.Last))
        }, null));
    }

    /// <summary>
    /// Returns null when the limit spec lists no columns, so no empty ORDER BY is emitted.
    /// </summary>
    private SqlOrderBy? BuildOrderBy(DrNativeAggregationQuery node, DrLimitSpec limitSpec)
    {
        var aggregations = ByOutputName(node.Aggregations, a => a.OutputName);

        var values = new List<SqlOrderByValue>();
        foreach (var column in limitSpec.Columns)
        {
            var direction = Sql.AscDescDirection(Sql.DirectionKeyword(column is DrOrderByDesc ? Direction.Desc : Direction.Asc));
            SqlExpr reference;
            // If the order column names an aggregation (the lookup here is case-sensitive), it
            // refers to the select alias and is only quoted. Other names go through the
            // time-column helper like any dimension. For example, ordering by "count" with an
            // aggregation named "count" yields a quoted "count".
            if (NameText(column.Dimension) is { } orderName && aggregations.ContainsKey(orderName))
            {
                reference = DrNativeColumnRenaming.QuoteOnly(column.Dimension);
            }
            else
            {
                reference = QuoteReservedName(column.Dimension);
            }
            values.Add(Sql.OrderDirection(reference, direction));
        }

        return values.Count == 0 ? null : Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(values, null));
    }

    /// <summary>
    /// DRUID allows having clauses to refer to output column aliases, it gets translated to function
    /// calls instead so that they can be lowered back to snowflake mathematical expressions
    /// </summary>
    private Func<SqlExpr, SqlExpr> InnerMetricResolver(DrNativeAggregationQuery node)
    {
        var aggregations = ByOutputName(node.Aggregations, a => a.OutputName);
        // Both lookups are built once and captured by the returned closure, which is then applied
        // to every reference in the having filter.
        var dimensions = DimensionsByOutputName(node);
        return reference => ResolveHavingReference(reference, aggregations, dimensions);
    }

    /// <summary>
    /// Only dimensions whose output name is a simple name are indexed. A later dimension with the
    /// same name replaces an earlier one.
    /// </summary>
    private static Dictionary<string, DrDimension> DimensionsByOutputName(DrNativeAggregationQuery node)
    {
        var result = new Dictionary<string, DrDimension>();
        foreach (var dimension in node.Dimensions)
        {
            if (dimension.OutputName.HasValue && NameText(dimension.OutputName.Value) is { } key)
            {
                result[key] = dimension;
            }
        }

        return result;
    }

    private SqlExpr ResolveHavingReference(
        SqlExpr reference,
        Dictionary<string, DrAggregation> aggregations,
        Dictionary<string, DrDimension> dimensions)
    {
        // Anything that is not a simple name is passed through the usual quoting.
        if (NameText(reference) is not { } name)
        {
            return QuoteReservedName(reference);
        }

        // JavaScript aggregations are skipped here because their column is only a NULL placeholder
        // with no call to inline.
        if (aggregations.TryGetValue(name, out var aggregation) && aggregation is not DrJavascriptAggregation)
        {
            return AggregateCall(aggregation);
        }

        // A dimension alias is replaced by its expression only when that expression has a
        // different name. Otherwise the plain reference is already correct.
        if (dimensions.TryGetValue(name, out var dimension) &&
            !string.Equals(NameText(dimension.Expression), name, StringComparison.Ordinal))
        {
            return QuoteReservedName(dimension.Expression);
        }

        return QuoteReservedName(reference);
    }

    /// <summary>
    /// Reports whether any name read by the having filter equals a post-aggregation output name.
    /// The comparison is case-sensitive.
    /// </summary>
    private static bool ReferencesPostAggregation(DrNativeAggregationQuery node)
    {
        var referenced = new HashSet<string>();
        CollectMetricNames(node.Having.Value, referenced);

        return node.PostAggregations.Any(postAggregation =>
            NameText(postAggregation.OutputName) is { } name && referenced.Contains(name));
    }

    /// <summary>
    /// Collects the column or metric names that the having filter reads. Comparison filters
    /// contribute their aggregation, other leaf filters their dimension, and And/Or/Not recurse.
    /// Any other filter type contributes nothing.
    /// </summary>
    private static void CollectMetricNames(DrFilter filter, HashSet<string> names)
    {
        switch (filter)
        {
            case DrGreaterThanFilter f:
                CollectName(f.Aggregation, names);
                break;
            case DrLessThanFilter f:
                CollectName(f.Aggregation, names);
                break;
            case DrSelectorFilter f:
                CollectName(f.Dimension, names);
                break;
            case DrInFilter f:
                CollectName(f.Dimension, names);
                break;
            case DrContainsFilter f:
                CollectName(f.Dimension, names);
                break;
            case DrInsensitiveContainsFilter f:
                CollectName(f.Dimension, names);
                break;
            case DrRegexFilter f:
                CollectName(f.Dimension, names);
                break;
            case DrLikeFilter f:
                CollectName(f.Dimension, names);
                break;
            case DrAndFilter f:
                CollectNames(f.Fields, names);
                break;
            case DrOrFilter f:
                CollectNames(f.Fields, names);
                break;
            case DrNotFilter f:
                CollectMetricNames(f.Field, names);
                break;
        }
    }

    private static void CollectName(SqlExpr reference, HashSet<string> names)
    {
        if (NameText(reference) is { } name)
        {
            names.Add(name);
        }
    }

    private static void CollectNames(Sequence<DrFilter> fields, HashSet<string> names)
    {
        foreach (var field in fields)
        {
            CollectMetricNames(field, names);
        }
    }

    /// <summary>
    /// Indexes nodes by output name. Nodes whose output name is not a simple name are skipped, and
    /// when two nodes share a name the later one wins. Keys are compared case-sensitively.
    /// </summary>
    private static Dictionary<string, T> ByOutputName<T>(Sequence<T> nodes, Func<T, SqlExpr> outputName) where T : class, IAst
    {
        var result = new Dictionary<string, T>();
        foreach (var node in nodes)
        {
            if (NameText(outputName(node)) is { } name)
            {
                result[name] = node;
            }
        }

        return result;
    }

    private SqlExpr LowerDimension(DrDimension dimension)
    {
        var expression = QuoteReservedName(dimension.Expression);
        return dimension.OutputName.HasValue
            ? Sql.ExprAlias(expression, Sql.AsClause(ToName(dimension.OutputName.Value)))
            : expression;
    }

    /// <summary>
    /// JavaScript aggregations become a NULL placeholder. Every other aggregation becomes its
    /// aggregate call aliased to its output name.
    /// </summary>
    private SqlExpr LowerAggregation(DrAggregation aggregation)
    {
        if (aggregation is DrJavascriptAggregation)
        {
            return LowerJavascriptAggregation(aggregation);
        }

        var call = AggregateCall(aggregation);
        return Sql.ExprAlias(call, Sql.AsClause(ToName(aggregation.OutputName)));
    }

    /// <summary>
    /// Earliest and latest take the value at the smallest or largest time instant using
    /// MIN_BY/MAX_BY. Filtered aggregations wrap their inner aggregator, and everything else
    /// becomes a plain function call.
    /// </summary>
    private SqlExpr AggregateCall(DrAggregation aggregation) => aggregation switch
    {
        DrEarliestAggregation => TimeOrderedCall("MIN_BY", aggregation),
        DrLatestAggregation => TimeOrderedCall("MAX_BY", aggregation),
        DrFilteredAggregation filtered => FilteredCall(filtered),
        _ => SimpleAggregateCall(aggregation)
    };

    /// <summary>
    /// Keeps the output column so later references still resolve, but gives it the value NULL with
    /// an issue comment placed on its right.
    /// </summary>
    private SqlExpr LowerJavascriptAggregation(DrAggregation aggregation)
    {
        var value = Sql.ExprAlias(Sql.SingleNameExpr("NULL"), Sql.AsClause(ToName(aggregation.OutputName)));
        var comment = ewiFormatter.CreateEwiComment(IssueName.AggregationMarkedAsNullBecauseItRequiresCustomResolution);
        return NodeCommentsUtils.AddCommentInPosition(value, CommentPos.Right, comment);
    }

    /// <summary>
    /// Any aggregation type not listed falls back to COUNT.
    /// </summary>
    private static string FunctionNameFor(DrAggregation aggregation) => aggregation switch
    {
        DrCountAggregation => "COUNT",
        DrSumAggregation => "SUM",
        DrMinAggregation => "MIN",
        DrMaxAggregation => "MAX",
        DrApproxCountDistinctAggregation => "APPROX_COUNT_DISTINCT",
        DrAnyValueAggregation => "ANY_VALUE",
        _ => "COUNT"
    };

    private SqlExpr SimpleAggregateCall(DrAggregation aggregation)
    {
        // With no field name the argument is a star, as in COUNT(*).
        var argument = aggregation.FieldName.HasValue
            ? AggregateFieldReference(aggregation.FieldName.Value, aggregation.OutputName)
            : Sql.SingleNameExpr("*");
        argument = ToTimeFieldArgument(aggregation, argument);

        return Sql.FunctionExpr(Sql.SingleNameExpr(FunctionNameFor(aggregation)), Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>
        {
            Sql.Argument(argument)
        }, null)));
    }

    /// <summary>
    /// SUM over the time column is taken in epoch milliseconds (unless the column already holds them);
    /// MIN/MAX over it are read as an instant, but only in time metadata queries (no intervals).
    /// </summary>
    private SqlExpr ToTimeFieldArgument(DrAggregation aggregation, SqlExpr argument)
    {
        // Only fields named __time, in any letter case, are adjusted. All other arguments are
        // returned unchanged.
        if (!aggregation.FieldName.HasValue ||
            !string.Equals(NameText(aggregation.FieldName.Value), "__time", StringComparison.OrdinalIgnoreCase))
        {
            return argument;
        }

        switch (aggregation)
        {
            case DrSumAggregation:
                // For example, SUM over __time becomes SUM(DATE_PART('EPOCH_MILLISECOND', time)).
                // It stays a plain SUM when the column already holds epoch milliseconds.
                return timeColumn.IsEpochMillis
                    ? argument
                    : Sql.FunctionExpr(Sql.SingleNameExpr("DATE_PART"), Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>
                    {
                        Sql.Argument(Sql.LiteralExpr("EPOCH_MILLISECOND")),
                        Sql.Argument(argument)
                    }, null)));

            case DrMinAggregation or DrMaxAggregation when isTimeMetadataQuery:
                return timeColumn.AsInstant(argument);
        }

        return argument;
    }

    private SqlExpr TimeOrderedCall(string function, DrAggregation aggregation)
    {
        var valueExpr = aggregation.FieldName.HasValue
            ? AggregateFieldReference(aggregation.FieldName.Value, aggregation.OutputName)
            : Sql.SingleNameExpr("*");
        // The second argument is the time instant, so the chosen value belongs to the row with the
        // minimum or maximum time.
        return Sql.FunctionExpr(Sql.SingleNameExpr(function), Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>
        {
            Sql.Argument(valueExpr),
            Sql.Argument(timeColumn.Instant())
        }, null)));
    }

    private SqlExpr FilteredCall(DrFilteredAggregation filtered)
    {
        // The filter is lowered without a resolver, so its names refer to source columns.
        var condition = LowerFilter(filtered.Filter);
        var aggregator = filtered.Aggregator;

        // An unfielded COUNT under a filter becomes COUNT_IF(condition), which counts only the
        // matching rows.
        if (aggregator is DrCountAggregation && !aggregator.FieldName.HasValue)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("COUNT_IF"),
                Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase> { Sql.Argument(condition) }, null)));
        }

        var argument = aggregator.FieldName.HasValue
            ? AggregateFieldReference(aggregator.FieldName.Value, filtered.OutputName)
            : Sql.SingleNameExpr("*");
        argument = ToTimeFieldArgument(aggregator, argument);

        // Rows that fail the condition give NULL from the CASE, and the outer SUM, MIN, MAX or
        // COUNT ignores them. For example, this yields SUM(CASE WHEN cond THEN x END). The time
        // adjustment above is applied inside the CASE.
        var caseExpr = Sql.CaseExpr(null, Sequence.Create(new List<SqlCaseOption>
        {
            Sql.CaseWhen(condition, argument)
        }));

        return Sql.FunctionExpr(Sql.SingleNameExpr(FunctionNameFor(aggregator)), Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>
        {
            Sql.Argument(caseExpr)
        }, null)));
    }

    /// <summary>
    /// If a field has the same name as another aggregation's output (case-insensitive), it is
    /// qualified with the data source name so it points at the source column and not at the select
    /// alias. A field equal to the aggregation's own output name stays unqualified. Qualification
    /// also needs the quoted field to be a plain name node.
    /// </summary>
    private SqlExpr AggregateFieldReference(SqlExpr field, SqlExpr currentOutputName)
    {
        var expression = QuoteReservedName(field);
        var fieldText = NameText(field);
        if (fieldText is not null &&
            aggregationOutputNames.Contains(fieldText) &&
            !string.Equals(fieldText, NameText(currentOutputName), StringComparison.OrdinalIgnoreCase) &&
            aggregateDataSourceName is not null &&
            expression is SqlExprName columnName)
        {
            return Sql.QualifiedNameExpr(
                aggregateDataSourceName.ToNameExpr(),
                columnName);
        }

        return expression;
    }

    private SqlExpr? BuildWhere(DrNativeAggregationQuery node)
    {
        var predicates = new List<SqlExpr>();

        // Each interval becomes a half-open range: instant >= start AND instant < end.
        var intervalPredicates = node.Intervals.Select(interval => (SqlExpr)Sql.And(
            Sql.GtEq(timeColumn.Instant(), interval.Start),
            Sql.Lt(timeColumn.Instant(), interval.End))).ToList();
        if (intervalPredicates.Count > 0)
        {
            if (intervalPredicates.Count > 1)
            {
                for (var i = 0; i < intervalPredicates.Count; i++)
                {
                    // With several intervals, each range is put in parentheses before the ranges
                    // are ORed, so the AND inside each range stays intact.
                    intervalPredicates[i] = Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(new List<SqlExpr> { intervalPredicates[i] }, null));
                }
            }

            predicates.Add(GroupIfMulti(intervalPredicates, or: true));
        }

        if (node.Filter.HasValue)
        {
            predicates.Add(LowerFilter(node.Filter.Value));
        }

        // Intervals and filter are joined with AND. Null means no WHERE clause, for example when
        // there are no intervals and no filter. Two intervals plus a filter give ((r1) OR (r2))
        // AND filter.
        return predicates.Count == 0 ? null : Fold(predicates, false);
    }

    private SqlExpr LowerFilter(DrFilter filter, Func<SqlExpr, SqlExpr>? resolveMetric = null)
    {
        // With no resolver, names only go through the time-column helper. With one, the having
        // rules in ResolveHavingReference apply.
        SqlExpr ResolveMetricRef(SqlExpr expr) => resolveMetric != null ? resolveMetric(expr) : QuoteReservedName(expr);

        return filter switch
        {
            DrSelectorFilter f => Sql.Eql(ResolveMetricRef(f.Dimension), f.Value),
            DrInFilter f => Sql.InPredicate(ResolveMetricRef(f.Dimension), Sql.ParenthesizedExpr(f.Values)),
            DrLikeFilter f => DrNativeQueryLowering.LowerLike(f, ResolveMetricRef(f.Dimension)),
            DrGreaterThanFilter f => Sql.Gt(ResolveMetricRef(f.Aggregation), f.Value),
            DrLessThanFilter f => Sql.Lt(ResolveMetricRef(f.Aggregation), f.Value),
            DrAndFilter f => GroupIfMulti(LowerChildren(f.Fields, resolveMetric), or: false),
            DrOrFilter f => GroupIfMulti(LowerChildren(f.Fields, resolveMetric), or: true),
            DrNotFilter f => Sql.Not(LowerFilter(f.Field, resolveMetric)),
            DrContainsFilter f => DrNativeQueryLowering.ContainsPredicate(f, ResolveMetricRef(f.Dimension)),
            DrInsensitiveContainsFilter f => DrNativeQueryLowering.InsensitiveContainsPredicate(f, ResolveMetricRef(f.Dimension)),
            DrRegexFilter f => DrNativeQueryLowering.RegexPredicate(f, ResolveMetricRef(f.Dimension)),
            _ => Sql.Eql(Sql.LiteralExpr("1"), Sql.LiteralExpr("1"))
        };
    }

    private List<SqlExpr> LowerChildren(Sequence<DrFilter> fields, Func<SqlExpr, SqlExpr>? resolveMetric = null)
    {
        var predicates = new List<SqlExpr>();
        foreach (var field in fields)
        {
            predicates.Add(LowerFilter(field, resolveMetric));
        }

        return predicates;
    }

    /// <summary>
    /// An empty list folds to the identity of the operator: 1 = 0 for OR and 1 = 1 for AND.
    /// Otherwise the fold runs left to right, so a, b, c becomes (a AND b) AND c.
    /// </summary>
    private SqlExpr Fold(List<SqlExpr> predicates, bool or)
    {
        if (predicates.Count == 0)
        {
            return or ? Sql.Eql(Sql.LiteralExpr("1"), Sql.LiteralExpr("0"))
                      : Sql.Eql(Sql.LiteralExpr("1"), Sql.LiteralExpr("1"));
        }

        if (predicates.Count == 1)
        {
            return predicates[0];
        }

        return predicates.Aggregate((left, right) => or ? Sql.Or(left, right) : Sql.And(left, right));
    }

    /// <summary>
    /// Parentheses are added only when more than one predicate was combined, so the combined group
    /// keeps its precedence when nested inside another operator.
    /// </summary>
    private SqlExpr GroupIfMulti(List<SqlExpr> predicates, bool or)
    {
        var expression = Fold(predicates, or);
        return predicates.Count > 1
            ? Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(new List<SqlExpr> { expression }, null))
            : expression;
    }

    private SqlExpr TimeBucket(DrGranularity granularity)
    {
        // Without a time zone the bucket is taken from the UTC instant. With one, the instant is
        // first converted from UTC into that zone.
        var truncInstant = !granularity.TimeZone.HasValue
            ? timeColumn.Instant()
            : DrFunctionCallBuilder.Call(
                "CONVERT_TIMEZONE",
                Sql.Argument(Sql.LiteralExpr("UTC")),
                Sql.Argument(granularity.TimeZone.Value),
                Sql.Argument(timeColumn.Instant()));

        var periodLiteral = granularity.Period as ISqlExpressionWithValue;
        // Surrounding single or double quotes are removed from a literal period before parsing. A
        // non-literal period is parsed as an empty string.
        if (!DrTimePeriod.TryParse(periodLiteral != null ? periodLiteral.GetValue().Trim('\'', '"') : string.Empty, out var count, out var unit))
        {
            // A period that cannot be parsed is passed through unchanged to TIME_FLOOR.
            return DrFunctionCallBuilder.Call(
                "TIME_FLOOR",
                Sql.Argument(truncInstant),
                Sql.Argument(granularity.Period));
        }

        if (count != 1)
        {
            // A count greater than one needs fixed-width slices. For example, count 15 gives
            // TIME_SLICE(instant, 15, unit).
            return DrFunctionCallBuilder.Call(
                "TIME_SLICE",
                Sql.Argument(truncInstant),
                Sql.Argument(Sql.LiteralExpr(count)),
                Sql.Argument(Sql.LiteralExpr(unit)));
        }

        // A count of one truncates to the start of the unit with DATE_TRUNC(unit, instant).
        return DrFunctionCallBuilder.Call(
            "DATE_TRUNC",
            Sql.Argument(Sql.LiteralExpr(unit)),
            Sql.Argument(truncInstant));
    }

    private SqlName ToDataSourceName(SqlExpr expr)
        => columnRenaming is null ? ToName(expr) : columnRenaming.RemapDataSource(expr);

    /// <summary>
    /// Only simple names are accepted, and reserved keywords are quoted. Any other expression type
    /// throws InvalidOperationException.
    /// </summary>
    private static SqlName ToName(SqlExpr expr)
    {
        if (expr is SqlSingleNameExpr name)
        {
            return Sql.SimpleName(Common.CommonUtils.QuoteIfReservedKeyword(name.Name.Text));
        }

        throw new InvalidOperationException($"Expected a simple-name expression but found '{expr?.GetType().Name}'.");
    }

    /// <summary>
    /// Every dimension, filter and field reference goes through the current query's time-column
    /// helper, which is why Transform must rebuild it before anything else is lowered.
    /// </summary>
    private SqlExpr QuoteReservedName(SqlExpr expr) => timeColumn.Expression(expr);

    /// <summary>
    /// Post-aggregation expressions are quoted throughout their whole tree with the quote-only
    /// renaming, without the time-column helper.
    /// </summary>
    private static SqlExpr QuoteReservedNamesDeep(SqlExpr expr) => DrNativeColumnRenaming.QuoteOnlyDeep(expr);

    /// <summary>
    /// Returns null for anything that is not a single name, which makes every name lookup in this
    /// class skip that reference.
    /// </summary>
    private static string? NameText(SqlExpr expr) => expr is SqlSingleNameExpr name ? name.Name.Text : null;
}
