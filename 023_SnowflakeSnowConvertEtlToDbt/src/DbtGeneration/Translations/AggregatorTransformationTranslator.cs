/*
 * Translates an aggregator transformation into a single dbt model query built from a chain of
 * CTEs. In pure aggregate mode it emits one GROUP BY select over the source CTE. Otherwise it
 * emulates grouping with window functions. It builds a source CTE that also carries any order
 * columns, then an optional CTE that computes local columns, then an aggregation CTE, then a final
 * select. In the aggregation CTE, each output column is windowed over the group-by partition, and
 * QUALIFY ROW_NUMBER() = 1 keeps one row per group. Order criteria are resolved once and shared by
 * ROW_NUMBER, FIRST_VALUE/LAST_VALUE and passthrough columns, and missing order criteria attach
 * issues to the generated SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// The MEF Export attribute publishes this class under the translator interface, so composition
    /// can discover it without any direct reference.
    /// </summary>
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class AggregatorTransformationTranslator : AggregatorTranslatorBase
    {
        /// <summary>
        /// LAST_VALUE serves both plain passthrough columns and last-pick columns, and it is always
        /// paired with an unbounded frame so it sees the whole group.
        /// </summary>
        const string WindowFunctionToGetGroupPassthroughValue = "LAST_VALUE";
        /// <summary>
        /// The same name is used to define the aggregation CTE and as the FROM target of the final
        /// select, so the two always match.
        /// </summary>
        const string AggregationCteVariableName = "aggregation";
        /// <summary>
        /// When local columns exist, this CTE replaces the source CTE as the input of the
        /// aggregation CTE.
        /// </summary>
        const string WithLocalVarsCteVariableName = "with_local_vars";
        const string RowNumberFunctionName = "ROW_NUMBER";

        /// <summary>
        /// Wraps the computed columns in a select that keeps one row per group: QUALIFY
        /// ROW_NUMBER() OVER (PARTITION BY group-by ORDER BY order criteria) = 1. Windowed columns
        /// already carry group-level values, and row-level expressions come from the surviving row,
        /// so the order criteria decide which row that is.
        /// </summary>
        SqlSelect GetSelectPerformingAggregation(List<SqlExpr> columns, SqlFromClause fromClause, SqlExpr[] groupByCols, SqlOrderDirection[] orderByColumns, bool orderByColumnsFound, IEtlIrToDbtContext ctx)
        {
            SqlCompositeFunction rowNumberFunction = Sql
                .CompositeFunction(
                    Sql.SingleNameExpr(RowNumberFunctionName),
                    Sql.ArgumentList(),
                    new ISqlPostFunction[] { Sql.OverExpression(
                        Sql.WindowNameOrSpecification(
                            Sql.WindowSpecification(
                                partitionClause: Sql.WindowPartitionClause(
                                    partitionReference: groupByCols
                                    ),
                                orderByClause:
                                        Sql.OrderBy(
                                            orderByColumns))
                            )
                    ) }
                );

            // Without order criteria, the row ROW_NUMBER ranks first is arbitrary, so an issue is
            // attached. AddIssueToElement returns the annotated node, and that node must replace
            // the original for the issue to reach the output.
            if (!orderByColumnsFound)
            {
                rowNumberFunction = ctx.AddIssueToElement(rowNumberFunction, IssueName.MissingRecoveryStrategyOrderCriteria);
            }

            SqlSelect aggSelect = Sql.Select(Sql
                .SelectBody(
                    columns: columns.ToArray(),
                    selectBodyClauses: new SqlSelectBodyClause[]
                    {
                        fromClause,
                        Sql.Qualify(
                            Sql.Eql(rowNumberFunction, Sql.LiteralExpr(Sql.Literal(1))))
                    }
                ));

            return aggSelect;
        }

        /// <summary>
        /// The caller passes bare names of non-local output columns only, so local helper columns
        /// computed in earlier CTEs never appear in the model's output.
        /// </summary>
        static SqlSelect GetFinalSelectStatement(List<SqlExpr> columns)
        {
            return Sql.Select(Sql
                .SelectBody(
                    columns: columns.ToArray(),
                    selectBodyClauses: new SqlSelectBodyClause[]
                    {
                        Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(AggregationCteVariableName)) })
                    }
                ));
        }

        /// <summary>
        /// Builds functionName(args) [IGNORE NULLS] OVER (PARTITION BY groupByColumns [ORDER BY
        /// ...] [ROWS BETWEEN UNBOUNDED PRECEDING AND UNBOUNDED FOLLOWING]). An empty
        /// groupByColumns array yields an empty partition list, which treats the whole input as one
        /// group.
        /// </summary>
        private static SqlExpr CallWindowFunction(string functionName, SqlExpr[] args, SqlExpr[] groupByColumns, SqlOrderDirection[] orderDirections = null, bool ignoreNulls = false, bool unboundedFrame = false)
        {
            // A null or empty direction array produces no ORDER BY, and the window then spans the
            // entire partition, which is what plain aggregates such as SUM or COUNT need.
            var orderBy = orderDirections is { Length: > 0 }
                ? Sql.OrderBy(orderDirections)
                : null;

            SqlWindowFrameClause? frameClause = null;
            // With an ORDER BY, SQL's default frame ends at the current row, so LAST_VALUE would
            // return each row's own value instead of the group's last one. The explicit
            // full-partition frame prevents that.
            if (unboundedFrame)
            {
                frameClause = Sql.WindowFrameClause(
                    Sql.RowsUnit(),
                    Sql.WindowFrameExtent(
                        Sql.WindowFrameBetween(
                            Sql.UnboundedPreceding(),
                            Sql.UnboundedFollowing()
                        )
                    )
                );
            }

            var over = Sql.OverExpression(
                Sql.WindowNameOrSpecification(
                    Sql.WindowSpecification(
                        partitionClause: Sql.WindowPartitionClause(
                            partitionReference: groupByColumns),
                        orderByClause: orderBy,
                        frameClause: frameClause
                    )
                )
            );

            // IGNORE NULLS is listed before OVER, so it is emitted between the call and its window
            // specification.
            var callPostFunctions = ignoreNulls
                ? new ISqlPostFunction[] { Sql.IgnoreNulls(), over }
                : new ISqlPostFunction[] { over };

            return Sql.CompositeFunction(
                Sql.SingleNameExpr(functionName),
                Sql.ArgumentList(args.Select(e => Sql.Argument(e)).ToArray()),
                callPostFunctions);
        }

        /// <summary>
        /// Produces the model for one aggregator, either through the GROUP BY path or through the
        /// window-and-QUALIFY path below, and always returns a single IntermediateQueryForDbt.
        /// </summary>
        protected override ITranslationResult[] Translate(AggregatorTransformation aggTransformation, IEtlIrToDbtContext ctx)
        {
            // Pure aggregate transformations need no row selection, so they take the simpler GROUP
            // BY translation and skip every CTE built below.
            if (IsPureAggregateMode(aggTransformation))
            {
                return TranslateWithGroupBy(aggTransformation, ctx);
            }

            List<SqlExpr> columns = new List<SqlExpr>();

            // The incoming entity is used to check that each group-by column can be traced to an
            // upstream origin column.
            var fromEntity = ctx.GetIncomingEntity(aggTransformation);

            // Order information is resolved once here. Its extra source columns go into the source
            // CTE, so ORDER BY can reference columns that are not among the aggregator's outputs.
            var (orderSpecifiers, extraColumnsRequiredFromSource, orderCriteraWasFound) = GetOrderColumnInformation(aggTransformation, ctx);
            SqlCommonTableExpression fromClauseInnerCte = CreateCteFromInput(
                aggTransformation,
                ctx,
                extraColumnsRequiredFromSource
            );
            // Group-by columns with no resolvable origin are dropped from the partition. If all of
            // them are dropped, every window covers the full input, and QUALIFY leaves a single
            // row.
            SqlExpr[] groupByCols = aggTransformation.GroupByColumns
                .Where(col => ctx.GetOriginColumnName(fromEntity.Element, aggTransformation, col.Name) != null)
                .Select(col => Sql.SingleNameExpr(col.Name))
                .ToArray();

            var hasLocalColumns = HasLocalColumns(aggTransformation);
            var localVarsCte = hasLocalColumns ? CreateLocalVariablesCte(aggTransformation, ctx) : null;
            // Aggregation reads from the local-variables CTE when it exists, so aggregate and pick
            // expressions can name local columns directly.
            var cteSourceName = hasLocalColumns ? WithLocalVarsCteVariableName : SourceDataName;

            foreach (Column outColumn in NonLocalOutputColumns(aggTransformation))
            {
                // Expression columns are classified into aggregates, first/last picks or plain
                // expressions, and each kind gets its own windowing.
                if (outColumn is ColumnExpression colExpr)
                {
                    SqlExprAlias exprAlias = GetTranslatedColumnExpression(aggTransformation, ctx, colExpr, groupByCols, orderSpecifiers, orderCriteraWasFound);
                    columns.Add(exprAlias);
                }
                else if (IsOrphanedPassthrough(aggTransformation, outColumn, ctx))
                {
                    // Known unsupported: ignored widget emits NULL preserving output contract and a
                    // diagnostic rather than falling through to a SingleNameExpr that would
                    // bind to a same-named column on the actual inbound pipe and produce silent semantic drift.
                    var nullProjection = InfPcTranslationHelpers.BuildNullColumnProjection(outColumn);
                    var annotated = ctx.AddIssueToElement(
                        nullProjection,
                        IssueName.IgnoredWidgetPassthroughProjectedAsNull,
                        outColumn.Name);
                    columns.Add(annotated);
                }
                else
                {
                    // A plain passthrough takes the value from the group's last row under the
                    // order criteria. For example, a group ordered by date with city values A, B,
                    // C yields C. Nulls are not ignored here, so a null in the last row yields
                    // null.
                    var call = CallWindowFunction(
                        WindowFunctionToGetGroupPassthroughValue,
                        [Sql.SingleNameExpr(outColumn.Name)],
                        groupByCols,
                        orderSpecifiers,
                        ignoreNulls: false,
                        unboundedFrame: true
                    );
                    var exprAlias = Sql.ExprAlias(
                        call,
                        Sql.AsClause(
                            Sql.SimpleName(outColumn.Name)));
                    columns.Add(exprAlias);
                }

            }
            // Aggregation reads from either the source CTE or the local-variables CTE, depending
            // on whether local columns exist.
            var aggregateSource = Sql.TableOrQueryFactor(Sql.SimpleName(cteSourceName));

            SqlCommonTableExpression aggregationCte = Sql
                .CommonTableExpression(
                    Sql.SimpleName(AggregationCteVariableName),
                    GetSelectPerformingAggregation(columns, Sql.FromClause(true, new SqlFromElement[] { aggregateSource }), groupByCols, orderSpecifiers, orderCriteraWasFound, ctx),
                    null,
                    null,
                    true
                );

            // The final projection repeats the non-local output names in their declared order,
            // dropping anything else the aggregation CTE carries.
            var finalSelect = GetFinalSelectStatement(NonLocalOutputColumns(aggTransformation).Select(col => (SqlExpr)Sql.SingleNameExpr(col.Name)).ToList());

            // The CTEs must appear in dependency order, because each one reads the name defined
            // before it: source, then with_local_vars, then aggregation.
            SqlCommonTableExpression[] allCtes = (hasLocalColumns && localVarsCte is not null)
                ? [fromClauseInnerCte, localVarsCte, aggregationCte]
                : [fromClauseInnerCte, aggregationCte];

            var wrappedSelect = Sql.WithCte(
                finalSelect,
                cTEs: allCtes
            );

            // The model name comes from the context, so downstream models can reference this query
            // by that name.
            var modelName = ctx.GetModelName(aggTransformation);
            var metadata = new DbtArtifactMetadata();
            IntermediateQueryForDbt intermediateQueryForDbt = new(wrappedSelect, modelName, aggTransformation, metadata);

            return [intermediateQueryForDbt];
        }

        /// <summary>
        /// Emits a CTE that projects every source column followed by every local column expression
        /// from the aggregator. Local columns are computed once per row in this CTE, so the outer
        /// aggregation CTE can reference them by name in expressions such as aggregate inner args
        /// or pick first/last inner args.
        /// </summary>
        SqlCommonTableExpression CreateLocalVariablesCte(AggregatorTransformation aggTransformation, IEtlIrToDbtContext ctx)
        {
            // Builds SELECT *, local expressions FROM the source CTE.
            List<SqlExpr> localProjections = [];

            // The leading star keeps every source column available, so the aggregation CTE can
            // still reference group-by, order and passthrough columns after this CTE is inserted.
            localProjections.Add(Sql.SingleNameExpr("*"));

            foreach (Column outColumn in aggTransformation.OutputColumns)
            {
                // Only expression columns marked local are computed here. Non-local expressions
                // are evaluated later in the aggregation CTE.
                if (outColumn is not ColumnExpression colExpr || !colExpr.IsLocal)
                {
                    continue;
                }

                // Locals are translated with the full output column list and variable references,
                // so a local can refer to other columns by name.
                SqlExprAlias exprAlias = GetColumnExpressionAlias(
                    colExpr.Expression,
                    colExpr.Name,
                    ctx,
                    aggTransformation.OutputColumns,
                    aggTransformation.VariableReferences);
                localProjections.Add(exprAlias);
            }

            // This CTE always reads the raw source CTE, never another local CTE, so locals are
            // computed row by row before any windowing.
            var localSource = Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName));
            var localSelect = Sql.SelectBody(
                columns: localProjections.ToArray(),
                selectBodyClauses: new SqlSelectBodyClause[] { Sql.FromClause(true, new SqlFromElement[] { localSource }) });

            return Sql.CommonTableExpression(
                Sql.SimpleName(WithLocalVarsCteVariableName),
                Sql.Select(localSelect),
                null,
                null,
                true);
        }

        /// <summary>
        /// Turns one output expression column into its windowed form according to its
        /// classification. First and last picks return early, aggregates are wrapped in OVER
        /// (PARTITION BY ...), and other expressions pass through as translated row-level
        /// expressions.
        /// </summary>
        SqlExprAlias GetTranslatedColumnExpression(AggregatorTransformation aggTransformation, IEtlIrToDbtContext ctx, ColumnExpression colExpr, SqlExpr[] groupByCols, SqlOrderDirection[] orderByColumns, bool orderWasFound)
        {
            AggregatorColumnPlan plan = AggregatorTranslatorBase.ClassifyColumn(colExpr, aggTransformation);

            SqlExprAlias exprAlias;
            // First picks use FIRST_VALUE and last picks use LAST_VALUE, both with IGNORE NULLS.
            // Only LAST needs the unbounded frame, because the default ordered frame already
            // starts at the first row of the partition.
            if (plan.Kind is AggregatorColumnKind.FirstPick or AggregatorColumnKind.LastPick)
            {
                bool isLast = plan.Kind == AggregatorColumnKind.LastPick;
                string windowFunction = isLast ? WindowFunctionToGetGroupPassthroughValue : "FIRST_VALUE";
                // The pick's inner argument text is translated on its own, so only the argument,
                // not the original pick call, ends up inside the window function.
                SqlExpr innerExpr = BaseEtlElementTranslator.TranslateExpression(plan.InnerArgText, ctx, aggTransformation.OutputColumns, aggTransformation.VariableReferences);
                SqlExpr windowFunctionCall = CallWindowFunction(windowFunction, [innerExpr], groupByCols, orderByColumns, ignoreNulls: true, unboundedFrame: isLast);
                // Without order criteria, "first" and "last" are arbitrary rows, so each gets a
                // distinct issue describing which pick was approximated.
                if (!orderWasFound)
                {
                    windowFunctionCall = ctx.AddIssueToElement(
                        windowFunctionCall,
                        isLast ? IssueName.UnorderedWindowFunctionUsedToRecoverLastRowFromGroupFromUpstreamBlock : IssueName.ArbitraryFirstRowOfGroupChosenFromUpstreamBlock);
                }
                return Sql.ExprAlias(windowFunctionCall, Sql.AsClause(Sql.SimpleName(colExpr.Name)));
            }

            // Coalesce-zero columns are translated plainly in contexts that are not
            // Informatica-specific. The Informatica context takes the branch that suppresses two
            // expression issues during translation.
            if (plan.CoalesceZero && ctx is not InformaticaSpecificDbtGenerationContext)
            {
                exprAlias = GetColumnExpressionAlias(
                    colExpr.Expression,
                    colExpr.Name,
                    ctx,
                    aggTransformation.OutputColumns,
                    aggTransformation.VariableReferences);
            }
            else if (plan.CoalesceZero)
            {
                exprAlias = TranslateAggregateColumnSuppressingSingleRecordAdvisory(aggTransformation, (InformaticaSpecificDbtGenerationContext)ctx, colExpr);
            }
            else
            {
                exprAlias = GetColumnExpressionAlias(
                    colExpr.Expression,
                    colExpr.Name,
                    ctx,
                    aggTransformation.OutputColumns,
                    aggTransformation.VariableReferences);
            }

            // Only aggregate columns whose translated expression is a call with a simple name are
            // rewritten as window functions. For example, SUM(amount) becomes SUM(amount) OVER
            // (PARTITION BY region).
            if (plan.Kind == AggregatorColumnKind.Aggregate && exprAlias.Expr is SqlFunctionExpr funcExpr && funcExpr.Name is SqlSingleNameExpr funcName)
            {
                // PERCENTILE_CONT keeps its existing post-function clauses and gets an OVER
                // appended. Other functions are rebuilt from their name and argument expressions
                // through CallWindowFunction, with a partition but no ordering.
                SqlExpr aggregateExpr = string.Equals(funcName.Name.Text, "PERCENTILE_CONT", StringComparison.OrdinalIgnoreCase) && funcExpr is SqlCompositeFunction percentileCompositeExpr
                    ? Sql.CompositeFunction(
                        percentileCompositeExpr.Name,
                        percentileCompositeExpr.ArgumentList,
                        percentileCompositeExpr.PostFunctions
                            .Append<ISqlPostFunction>(
                                Sql.OverExpression(
                                    Sql.WindowNameOrSpecification(
                                        Sql.WindowSpecification(
                                            partitionClause: Sql.WindowPartitionClause(
                                                partitionReference: groupByCols)
                                        )
                                    )
                                ))
                            .ToArray())
                    : CallWindowFunction(
                        funcName.Name.Text,
                        funcExpr.ArgumentList.Arguments.Select(arg => arg.GetExpr()).ToArray(),
                        groupByCols
                    );
                if (plan.CoalesceZero)
                {
                    // Native Informatica data type aggregation functions return 0 in the case of NULL input, but these
                    // have been mapped to SQL aggregate functions that return NULL. Here we wrap them in an IFF over
                    // the windowed COUNT of the aggregated arguments.
                    SqlExpr[] countArgs = [.. funcExpr.ArgumentList.Arguments.Select(arg => arg.GetExpr())];
                    SqlExpr countFunctionCall = CallWindowFunction("COUNT", countArgs, groupByCols);
                    SqlExpr ifNullZeroFuncCall = Sql.FunctionExpr(
                        Sql.SingleNameExpr("IFF"),
                        Sql.ArgumentList(
                            new SqlArgument[]
                            {
                            Sql.Argument(Sql.Eql(countFunctionCall, Sql.LiteralExpr(Sql.Literal(1)))),
                            Sql.Argument(Sql.LiteralExpr(Sql.Literal(0))),
                            Sql.Argument(aggregateExpr)
                            }
                        )
                    );
                    aggregateExpr = ifNullZeroFuncCall;
                }
                // Copy keeps the existing alias and swaps in the windowed expression, so the
                // output column name is unchanged.
                exprAlias = exprAlias.Copy(aggregateExpr);
            }

            return exprAlias;
        }

        /// <summary>
        /// The suppression scope lasts only until this method returns, because the using
        /// declaration disposes it. The listed issues are therefore silenced for this one column's
        /// translation, not for later columns.
        /// </summary>
        SqlExprAlias TranslateAggregateColumnSuppressingSingleRecordAdvisory(AggregatorTransformation aggTransformation, InformaticaSpecificDbtGenerationContext ctx, ColumnExpression colExpr)
        {
            using var suppressedScope = ctx.SuppressExpressionIssues(
                IssueName.NativeAggregationFunctionReturnsNullRatherThanZero,
                IssueName.AggregationArgumentReferencesNondeterministicFunction);
            return GetColumnExpressionAlias(
                colExpr.Expression,
                colExpr.Name,
                ctx,
                aggTransformation.OutputColumns,
                aggTransformation.VariableReferences);
        }

        /// <summary>
        /// Carries the order criteria as SQL ORDER BY items, the extra source columns they require
        /// and whether any criteria were found.
        /// </summary>
        record ColumnOrderInformation(SqlOrderDirection[] orderCriteria, IEnumerable<SqlExpr> extraColumnsRequiredFromSource, bool orderCriteraWasFound);

        ColumnOrderInformation GetOrderColumnInformation(AggregatorTransformation aggTransformation, IEtlIrToDbtContext ctx)
        {
            // The base class resolves column names and directions. Here they become ORDER BY
            // items, and the extra column names become name expressions for the source CTE.
            var (orderSpecifiers, extraColumnNames, orderCriteraWasFound) = ResolveOrderInfo(aggTransformation, ctx);
            return new ColumnOrderInformation(
                orderSpecifiers
                    .Select(orderSpecifier => Sql.OrderDirection(
                        Sql.SingleNameExpr(orderSpecifier.ColumnName),
                        GetSqlDirection(orderSpecifier.Direction)))
                    .ToArray(),
                extraColumnNames.Select(name => Sql.SingleNameExpr(name)),
                orderCriteraWasFound
            );
        }

        /// <summary>
        /// A null or unrecognised direction maps to null, which emits no ASC/DESC keyword for that
        /// column.
        /// </summary>
        SqlDirection GetSqlDirection(OrderDirection? detectedDirection)
        {
            return detectedDirection switch
            {
                Models.Order.OrderDirection.Ascending => Sql.AscDescDirection(Direction.Asc),
                Models.Order.OrderDirection.Descending => Sql.AscDescDirection(Direction.Desc),
                _ => null
            };
        }

        /// <summary>
        /// Builds a single select with an optional GROUP BY over the source CTE. No ROW_NUMBER,
        /// QUALIFY, local-variables CTE or aggregation CTE is involved.
        /// </summary>
        ITranslationResult[] TranslateWithGroupBy(AggregatorTransformation aggTransformation, IEtlIrToDbtContext ctx)
        {
            List<SqlExpr> columns = new List<SqlExpr>();

            // No extra order columns are passed, since nothing in this path orders rows.
            SqlCommonTableExpression childCte = CreateCteFromInput(aggTransformation, ctx, null, true);

            foreach (Column outColumn in NonLocalOutputColumns(aggTransformation))
            {
                if (outColumn is ColumnExpression colExpr)
                {
                    // Expressions are translated as written, because a real GROUP BY lets
                    // aggregate calls work without any OVER clause.
                    SqlExprAlias exprAlias = GetColumnExpressionAlias(
                        colExpr.Expression,
                        colExpr.Name,
                        ctx,
                        aggTransformation.OutputColumns,
                        aggTransformation.VariableReferences);
                    columns.Add(exprAlias);
                }
                else if (IsOrphanedPassthrough(aggTransformation, outColumn, ctx))
                {
                    // See note above in the mixed-mode passthrough branch: NULL projection plus diagnostic.
                    var nullProjection = InfPcTranslationHelpers.BuildNullColumnProjection(outColumn);
                    var annotated = ctx.AddIssueToElement(
                        nullProjection,
                        IssueName.IgnoredWidgetPassthroughProjectedAsNull,
                        outColumn.Name);
                    columns.Add(annotated);
                }
                else
                {
                    // Plain passthrough columns are projected by bare name next to the aggregates
                    // in this grouped select.
                    columns.Add(Sql.SingleNameExpr(outColumn.Name));
                }

            }

            // The group-by list comes from the base class's connected group-by columns, in the
            // order that method yields them.
            List<SqlGroupingElement> groupByElems = AggregatorTranslatorBase.ConnectedGroupByColumns(aggTransformation, ctx)
                .Select(col => (SqlGroupingElement)Sql.GroupingExpr(Sql.SingleNameExpr(col.Name)))
                .ToList();

            var aggregateSource = Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName));

            List<SqlSelectBodyClause> bodyClauses = new List<SqlSelectBodyClause>()
            {
                Sql.FromClause(true, new SqlFromElement[] { aggregateSource })
            };
            // With no group-by columns, the GROUP BY clause is omitted, so the aggregates run over
            // the entire input and produce one row.
            if (groupByElems.Count > 0)
            {
                bodyClauses.Add(Sql.GroupBy(groupByElems));
            }

            SqlSelectBody bodyWithGroupBy = Sql.SelectBody(
                columns: columns.ToArray(),
                selectBodyClauses: bodyClauses.ToArray()
            );
            SqlSelect finalSelect = Sql.Select(bodyWithGroupBy);

            // Only the source CTE wraps this select, because it is the only intermediate step this
            // path needs.
            var wrappedSelect = Sql.WithCte(
                finalSelect,
                cTEs: new SqlCommonTableExpression[] { childCte }
            );

            var modelName = ctx.GetModelName(aggTransformation);
            var metadata = new DbtArtifactMetadata();
            return [new IntermediateQueryForDbt(wrappedSelect, modelName, aggTransformation, metadata)];
        }
    }
}
