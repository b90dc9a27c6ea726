using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcAggregatorToSnowflakeTranslator
    : AggregatorTranslatorBase, IEtlIrElementToSnowflakeSqlTranslator
{
    private const string ResultsWithLocalsName = "results_with_locals";
    private const string SnowflakeTimestamp = "TIMESTAMP";
    private const string SnowflakeTimestampNtz3 = "TIMESTAMP_NTZ(3)";
    private const string AggregationInnerCteName = "aggregation";
    private const string RowNumberAlias = "rn";
    private const string CaseSqlKeyword = "CASE ";
    private const string WithinGroupSqlKeyword = "WITHIN GROUP";

    private readonly IInfPcReusableTransformationTracker tracker;
    private readonly ISfCreateProcedureEmitter procedureEmitter;

    [ImportingConstructor]
    public InfPcAggregatorToSnowflakeTranslator(
        IInfPcReusableTransformationTracker tracker,
        ISfCreateProcedureEmitter procedureEmitter)
    {
        this.tracker = tracker;
        this.procedureEmitter = procedureEmitter;
    }

    public override string TypeNameToApplyTo =>
        typeof(AggregatorTransformation).FullName!;

    protected override ITranslationResult[] Translate(
        AggregatorTransformation transformation,
        IEtlIrToDbtContext ctx) =>
        throw new NotSupportedException(
            "InfPcAggregatorToSnowflakeTranslator is a Snowflake Scripting translator; invoke it through the IEtlIrToSnowflakeContext overload.");

    /// <summary>
    /// <c>AGGREGATOR_TRANSFORMATION</c> → one Snowflake CTE, or a shared procedure for a
    /// reusable aggregator.
    /// </summary>
    /// <param name="transformation">The transformation. Dispatch is by
    /// <c>Type</c>, so anything else is a wiring error, not an expected case.</param>
    /// <param name="context">The SQL-generation context; expected to be an
    /// <see cref="IInfPcEtlIrToSnowflakeContext"/>.</param>
    /// <returns>A single-sub-unit result wrapping the aggregating CTE.</returns>
    public virtual SnowflakeTranslationResult Translate(
        Transformation transformation,
        IEtlIrToSnowflakeContext context)
    {
        if (transformation is not AggregatorTransformation agg)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcAggregatorToSnowflakeTranslator)} received {transformation.GetType().Name}; dispatch by {nameof(TypeNameToApplyTo)} should prevent this.");
        }

        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcAggregatorToSnowflakeTranslator)} requires an {nameof(IInfPcEtlIrToSnowflakeContext)}; got {context?.GetType().Name ?? "null"}.");
        }

        var upstreamCteName = infPcContext.GetUpstreamCteName(agg);
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            throw new InvalidOperationException(
                $"AggregatorTransformation '{agg.Name}' has no upstream CTE; cannot build inline SQL.");
        }

        var (orderKeys, pickNames, orderFound) = ResolveOrderInfo(agg, infPcContext);

        // A reusable aggregator maps to ONE shared procedure, applied from any consuming
        // mapping with the source temp table as the first argument.
        if (TryBuildSharedAggregatorProcedure(agg, infPcContext, upstreamCteName, orderKeys, orderFound,
                out var sharedResult))
        {
            return sharedResult;
        }

        var hasNonGroupByPassthroughColumns = HasNonGroupByPassthrough(agg);

        if (hasNonGroupByPassthroughColumns)
        {
            // The last-row shape is used whenever there is a non-group-by passthrough. Without a
            // resolved order the picked row is arbitrary, so the CTE is flagged.
            var lastRowCte = BuildLastRowPickCte(agg, infPcContext, upstreamCteName, orderKeys);
            if (!orderFound)
            {
                lastRowCte = infPcContext.AddIssueToElementForId(
                    lastRowCte, agg.Id, IssueName.AggregatorResultNondeterministic);
            }
            return SnowflakeTranslationResult.FromCte(lastRowCte);
        }

        var routerGroupCondition = InfPcRouterGroupConditionResolver.ResolveFor(
            agg,
            infPcContext);

        var fromClauseNode = Sql.FromClause(true,
            [
                Sql.TableOrQueryFactor(Sql.SimpleName(upstreamCteName))
            ]);

        var sourceCte = EtlSourceDataCteBuilder.BuildSourceDataCte(
            infPcContext,
            agg,
            fromClauseNode,
            aliasWithInputColumnNames: true,
            pickNames.Select(name => Sql.SingleNameExpr(name)),
            incomingEntity: null,
            whereCondition: routerGroupCondition);

        var (fromCteName, ctes) = BuildCtesWithOptionalLocals(agg, infPcContext, sourceCte);
        var sel = BuildAggregatingSelect(agg, infPcContext, fromCteName, orderKeys);
        var withCte = Sql.WithCte(
            sel,
            cTEs: ctes);
        var selectCte = infPcContext.GenerateCteName(agg);
        var result = Sql.CommonTableExpression(
            Sql.SimpleName(selectCte),
            withCte,
            aas: true);

        // Without an order, only FIRST/LAST and passthrough picks are nondeterministic; plain
        // aggregates are not flagged.
        if (!orderFound && RequiresRowOrder(agg))
        {
            result = infPcContext.AddIssueToElementForId(
                result, agg.Id, IssueName.AggregatorResultNondeterministic);
        }

        return SnowflakeTranslationResult.FromCte(result);
    }

    // ------------------------------------------------------------------
    // Reusable aggregator as a shared procedure
    // ------------------------------------------------------------------

    /// <summary>
    /// Maps a reusable (<c>IsReusable</c>) aggregator to ONE shared procedure built from
    /// its ordered outputs, applied from any consuming mapping with the source temp table as
    /// the first argument. Returns <c>false</c> when the shape is not shareable, falling back
    /// to inline generation.
    /// </summary>
    private bool TryBuildSharedAggregatorProcedure(
        AggregatorTransformation agg,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        string upstreamCteName,
        IReadOnlyList<OrderSpecifier> orderKeys,
        bool orderFound,
        out SnowflakeTranslationResult? result)
    {
        result = null;
        if (!agg.IsReusable)
        {
            return false;
        }

        // Non-group-by passthrough columns need the ROW_NUMBER last-row shape, which the shared
        // procedure body does not build, so those aggregators stay inline whenever an order is
        // known.
        if (orderFound && HasNonGroupByPassthrough(agg))
        {
            return false;
        }

        // The procedure's body reads every input port from the argument table, so a single
        // unconnected input makes the shape unshareable.
        if (agg.InputColumns.Any(column => !infPcContext.IsInputColumnConnected(agg, column)))
        {
            return false;
        }

        var defName = ResolveSharedProcedureName(agg);
        if (string.IsNullOrEmpty(defName))
        {
            return false;
        }

        var orderedOutputs = ResolveOrderedNonLocalOutputs(agg);

        SnowflakeAstStatUnit[]? extraUnits = null;
        // Only the first aggregator to claim the name emits the CREATE PROCEDURE unit. Later
        // consumers only populate the input table, call the procedure and read its result.
        if (tracker.TryClaimMacroGeneration(defName))
        {
            var definition = BuildSharedAggregatorDefinition(agg, infPcContext, defName, orderedOutputs, orderKeys);
            extraUnits = new[] { new SnowflakeAstStatUnit(defName, defName, new ISqlStatement[] { definition }) };
        }

        // Temp tables are named per instance so instances sharing one definition keep their rows apart.
        var instanceTableName = $"{defName}_{infPcContext.GenerateCteName(agg)}";
        var inputTableName = InfPcInlineNamingConventions.ReusableAggregatorInputTableName(instanceTableName);
        var outputTableName = InfPcInlineNamingConventions.ReusableAggregatorOutputTableName(instanceTableName);

        var sourceCte = EtlSourceDataCteBuilder.BuildSourceDataCte(
            infPcContext,
            agg,
            Sql.FromClause(true,
                [
                    Sql.TableOrQueryFactor(Sql.SimpleName(upstreamCteName))
                ]),
            aliasWithInputColumnNames: true,
            additionalCols: null,
            incomingEntity: null,
            whereCondition: InfPcRouterGroupConditionResolver.ResolveFor(
                agg,
                infPcContext));
        var populateTable = InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(
            inputTableName,
            (ISqlQuery)sourceCte.Query!);

        var callStatement = BuildAggregatorCall(defName, inputTableName);

        var projections = new List<SqlExpr>();
        foreach (var column in orderedOutputs)
        {
            // Aggregators that are not reusable are returned unchanged as the same instance, so
            // reference equality is what decides whether a cast is needed.
            var castColumn = ResolveCastColumn(agg, column, infPcContext);
            SqlExpr expr =
                ReferenceEquals(castColumn, column)
                ? Sql.SingleNameExpr(column.Name)
                : Cast(Sql.SingleNameExpr(column.Name), castColumn);
            projections.Add(Alias(expr, column.Name));
        }

        // The procedure returns a table, so its output is read back through the result-scan table
        // function right after the CALL. This relies on the pre-hooks running populate first, then
        // call, immediately before this statement.
        var read = Sql.Select(Sql.SelectBody(
                null,
                projections.ToArray(),
                [Sql.FromClause(true, [BuildResultScanTableFunctionFactor()])]
            ));

        var materialize = InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(
            outputTableName,
            read);

        if (!orderFound && RequiresRowOrder(agg))
        {
            materialize = infPcContext.AddIssueToElementForId(
                materialize, agg.Id, IssueName.AggregatorResultNondeterministic);
        }

        // Pre-hook order matters: the input temp table must exist before the CALL that reads it.
        result = SnowflakeTranslationResult.FromTempTableStatement(materialize, outputTableName) with
        {
            PreHookStatements = [populateTable, callStatement],
            ExtraUnits = extraUnits,
        };

        return true;
    }

    /// <summary>
    /// Resolves the shared procedure name from the declaring folder and the definition name,
    /// or null when either half is unresolved (the caller then keeps inline generation).
    /// Exposed <c>internal static</c> so that other components can key on the exact name
    /// an aggregator resolves to here.
    /// </summary>
    internal static string? ResolveSharedProcedureName(AggregatorTransformation agg)
    {
        var folder = InfPcSharedObjectNaming.ResolveDeclaringFolder(
            agg.DeclaringFolderName ?? agg.OwningPackage,
            agg.ContainingFolderName);
        var definition = InfPcSharedObjectNaming.ResolveDefinitionName(
            agg.DeclaringDefinitionName,
            agg.Name);
        // Either half missing yields null, and the caller then keeps inline generation.
        if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(definition))
        {
            return null;
        }

        return InfPcSharedObjectNaming.BuildName(folder, definition);
    }

    /// <summary>
    /// Ordered non-local output columns — the shared procedure's result contract. Group-by
    /// outputs lead, then the rest in declaration order.
    /// </summary>
    private static List<Column> ResolveOrderedNonLocalOutputs(AggregatorTransformation agg)
    {
        var groupByNames = agg.GroupByColumns
            .Select(c => c.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var nonLocal = NonLocalOutputColumns(agg);
        // Group-by outputs come first, in the same order as in BuildAggregatingSelect, so the
        // RETURNS TABLE columns line up with the procedure's SELECT.
        return nonLocal.Where(col => groupByNames.Contains(col.Name))
            .Concat(nonLocal.Where(col => !groupByNames.Contains(col.Name)))
            .ToList();
    }

    /// <summary>
    /// Builds the standalone <c>CREATE PROCEDURE &lt;defName&gt; (source_table VARCHAR) RETURNS
    /// TABLE (...)</c> wrapping the aggregating <c>CTE → SELECT</c> as a resultset-return body.
    /// </summary>
    private ISqlStatement BuildSharedAggregatorDefinition(
        AggregatorTransformation agg,
        IInfPcEtlIrToSnowflakeContext ctx,
        string defName,
        IReadOnlyList<Column> orderedOutputs,
        IReadOnlyList<OrderSpecifier> orderKeys)
    {
        // RETURNS TABLE built from the ordered non-local outputs and their cast types.
        var returnsClause = InfPcReusableDefProcSqlHelper.BuildTypedReturnsClause(
            orderedOutputs.Select(col => (col.Name, BuildCastType(col))).ToList());
        var parameters = new List<SqlParameterDeclaration>
        {
            InfPcReusableDefProcSqlHelper.BuildVarcharParameter("source_table"),
        };

        var sourceCte = BuildIdentifierSourceDataCte();
        var (fromCteName, ctes) = BuildCtesWithOptionalLocals(agg, ctx, sourceCte);
        // Retyping is turned off inside the shared definition, because target-based retyping
        // depends on a single consuming mapping's downstream target and the procedure is shared
        // across mappings.
        var sel = BuildAggregatingSelect(agg, ctx, fromCteName, orderKeys, false);
        var inner = Sql.WithCte(sel, cTEs: ctes);
        var body = InfPcReusableDefProcSqlHelper.BuildResultsetReturnCompound(inner);
        return procedureEmitter.EmitReusablePackageProcedureStatement(
            defName,
            new ISqlStatement[] { body },
            parameters,
            returnsClause);
    }

    /// <summary>
    /// Source CTE standing in for the argument temp table: <c>SELECT * FROM
    /// TABLE(IDENTIFIER(:source_table))</c>.
    /// </summary>
    private static SqlCommonTableExpression BuildIdentifierSourceDataCte() =>
        Sql.CommonTableExpression(
            Sql.SimpleName(SourceDataName),
            Sql.Select(
                Sql.SelectBody(
                    null,
                    [Sql.SingleNameExpr("*")],
                    [Sql.FromClause(true, [Sql.TableValuedFunctionCall(
                        Sql.SimpleName("IDENTIFIER"),
                        Sql.ArgumentList([Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr("source_table")))]))])])),
            aas: true);

    /// <summary>
    /// The input table name is passed as a string literal. The procedure resolves it at run time
    /// through IDENTIFIER(:source_table).
    /// </summary>
    private static ISqlStatement BuildAggregatorCall(string defName, string inputTableName) =>
        Sql.Call(Sql.RoutineInvocation(
            Sql.DotName(Sql.SimpleName("public"), Sql.SimpleName(defName)),
            Sql.ArgumentList([Sql.Argument(Sql.LiteralExpr(Sql.Literal(inputTableName)))])));

    private static SqlTableFunctionFactor BuildResultScanTableFunctionFactor() =>
        InfPcReusableDefProcSqlHelper.BuildResultScanTableFunctionFactor();

    private static bool HasNonGroupByPassthrough(AggregatorTransformation agg) =>
        BuildColumnPlan(agg).Any(p => p.Kind == AggregatorColumnKind.PassthroughLastValue);

    /// <summary>
    /// Keeps one row per connected group-by key set through <c>ROW_NUMBER()</c>, projecting
    /// windowed aggregates and passthrough columns in an inner CTE filtered on <c>rn = 1</c>.
    /// </summary>
    protected SqlCommonTableExpression BuildLastRowPickCte(
        AggregatorTransformation agg,
        IInfPcEtlIrToSnowflakeContext ctx,
        string upstreamCteName,
        IReadOnlyList<OrderSpecifier> orderKeys)
    {
        var connectedGroupByColumns = ConnectedGroupByColumns(agg, ctx).ToList();
        var connectedGroupByNames = string.Join(
            ", ",
            connectedGroupByColumns.Select(c => c.Name));

        // Only outputs with a downstream consumer are projected; when none are known,
        // every non-local output is.
        var connectedOutputs = GetDownstreamConnectedOutputs(agg, ctx);

        var projections = new List<SqlExpr>();
        // When no connected outputs are known, every non-local output is projected.
        var projectableColumns = NonLocalOutputColumns(agg)
            .Where(col => connectedOutputs.Count == 0 || connectedOutputs.Contains(col.Name))
            .ToList();

        foreach (var col in projectableColumns)
        {
            if (col is ColumnExpression colExpr)
            {
                projections.Add(Alias(
                    BuildWindowedExpression(colExpr, agg, ctx, connectedGroupByColumns,
                        orderKeys),
                    colExpr.Name));
            }
            else if (IsOrphanedPassthrough(agg, col, ctx))
            {
                var nullExpr = InfPcTranslationHelpers.BuildNullColumnProjection(col);
                projections.Add(ctx.AddIssueToElementForId(nullExpr, agg.Id,
                    IssueName.RoutedColumnIssueReadDownstreamFailed, col.Name));
            }
            else
            {
                projections.Add(
                    Sql.SingleNameExpr(col.Name));
            }
        }

        var rnExpr = BuildRowNumberPick(
            connectedGroupByColumns,
            connectedGroupByNames,
            orderKeys);
        // rn is only in the inner CTE; the outer SELECT lists projectableColumns by name, so rn is
        // filtered on but never emitted.
        projections.Add(Alias(rnExpr, RowNumberAlias));

        var innerFromNode = Sql.FromClause(true,
            [
                Sql.TableOrQueryFactor(Sql.SimpleName(upstreamCteName))
            ]);

        var routerGroupCondition = InfPcRouterGroupConditionResolver.ResolveFor(
            agg,
            ctx);

        var sourceCte = EtlSourceDataCteBuilder.BuildSourceDataCte(
            ctx,
            agg,
            innerFromNode,
            aliasWithInputColumnNames: true,
            additionalCols: null,
            incomingEntity: null,
            whereCondition: routerGroupCondition);

        var innerSelect = Sql.Select(Sql.SelectBody(
            null,
            [.. projections],
            [Sql.FromClause(true, [Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName))])]
        ));

        var innerCte = Sql.CommonTableExpression(
            Sql.SimpleName(AggregationInnerCteName),
            innerSelect,
            aas: true);

        var outerColumns = projectableColumns.Select(col => Sql.SingleNameExpr(col.Name)).ToArray();
        var outerSelect = Sql.Select(Sql.SelectBody(
            null,
            outerColumns,
            [
                Sql.FromClause(true, [Sql.TableOrQueryFactor(Sql.SimpleName(AggregationInnerCteName))]),
                Sql.WhereClause(Sql.Eql(Sql.SingleNameExpr(RowNumberAlias), Sql.LiteralExpr(Sql.Literal(1))))
            ]
        ));

        var withCte = Sql.WithCte(
            outerSelect,
            cTEs: [sourceCte, innerCte]);

        var selectCte = ctx.GenerateCteName(agg);
        return Sql.CommonTableExpression(
            Sql.SimpleName(selectCte),
            withCte,
            aas: true);
    }

    /// <summary>
    /// Output port names of <paramref name="agg"/> that feed a downstream edge. Empty when
    /// no edge names a produced output, or when any edge names something that is not one,
    /// which callers treat as no filter.
    /// </summary>
    protected static HashSet<string> GetDownstreamConnectedOutputs(AggregatorTransformation agg,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        // Prefer the column-projection view; falls back to the raw DAG when absent.
        var pipeline = ctx.ColumnProjectionDagPipeline ?? ctx.DagPipeline;
        var connectedToTargets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var edge in pipeline.Edges)
        {
            if (!ReferenceEquals(edge.From.Element, agg))
            {
                continue;
            }

            // Edges with a missing or empty SOURCEFIELD are ignored rather than treated as a
            // consumer.
            if (edge.TryGetMetadata("SOURCEFIELD", out var sourceField) && !string.IsNullOrEmpty(sourceField))
            {
                connectedToTargets.Add(sourceField);
            }
        }

        var producedOutputs = agg.OutputColumns
            .Select(col => col.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // An edge SOURCEFIELD that names no produced output is not evidence of a consumer.
        if (!connectedToTargets.IsSubsetOf(producedOutputs))
        {
            connectedToTargets.Clear();
        }

        return connectedToTargets;
    }

    /// <summary>
    /// Single-argument <c>FIRST</c>/<c>LAST</c> become <c>FIRST_VALUE</c>/<c>LAST_VALUE</c>
    /// <c>IGNORE NULLS</c> over the partition ordered by the sort keys; any other expression
    /// has its aggregate calls wrapped in <c>OVER (PARTITION BY …)</c>.
    /// </summary>
    private SqlExpr BuildWindowedExpression(
        ColumnExpression colExpr,
        AggregatorTransformation agg,
        IInfPcEtlIrToSnowflakeContext ctx,
        IReadOnlyList<Column> partitionColumns,
        IReadOnlyList<OrderSpecifier> orderKeys)
    {
        ISqlWindowPartitioning? partitioning = null;
        if (partitionColumns.Count > 0)
        {
            var partitionArgs = partitionColumns
                .Select(column => Sql.SingleNameExpr(column.Name))
                .ToArray();
            partitioning = Sql.WindowPartitionClause(default, partitionArgs);
        }

        var pickName = TryGetOrderedPickName(colExpr.Expression);
        if (pickName is not null)
        {
            var orderArgs = orderKeys
                .Select(key =>
                {
                    var direction = key.Direction == OrderDirection.Descending ? Direction.Desc : Direction.Asc;
                    // Unlike the ROW_NUMBER pick, this keeps the original direction, so nulls go
                    // first exactly when "low" and "ascending" agree. For example, ascending with
                    // nulls low gives NULLS FIRST, and descending with nulls low gives NULLS LAST.
                    var nulls = key.NullTreatedLow == (direction == Direction.Asc)
                        ? NullDirection.First
                        : NullDirection.Last;
                    return Sql.OrderDirection(
                        Sql.SingleNameExpr(key.ColumnName),
                        Sql.AscDescDirection(direction),
                        Sql.NullsFirstLast(nulls));
                })
                .ToArray();

            // The frame spans the whole partition so that FIRST_VALUE and LAST_VALUE see every
            // row. With the default frame, LAST_VALUE would stop at the current row.
            var frame = Sql.WindowFrameClause(
                Sql.RowsUnit(),
                Sql.WindowFrameExtent(
                    Sql.WindowFrameBetween(
                        Sql.UnboundedPreceding(),
                        Sql.UnboundedFollowing())));

            var overClause = Sql.OverExpression(Sql.WindowNameOrSpecification(
                Sql.WindowSpecification(null, partitioning, Sql.OrderBy(orderArgs), frame)));

            // IGNORE NULLS and the OVER clause are post-functions of the pick call.
            return Sql.CompositeFunction(Sql.SingleNameExpr(pickName),
                postFunctions: [Sql.IgnoreNulls(), overClause], argumentList: Sql.ArgumentList(Sql.Argument(TranslateInner(colExpr.Expression, agg, ctx))));
        }

        var windowSpec = Sql.WindowNameOrSpecification(
            Sql.WindowSpecification(null, partitioning, null, null));

        var wholeExpr = TranslateWhole(colExpr.Expression, agg, ctx);
        var windowReplacer = new ReplaceSearcher();
        windowReplacer.Spec = RSpec.New<SqlFunctionExpr, SqlExpr>(function =>
        {
            // Aggregate calls, including those detected by name here, get the partition window.
            var name = function.GetName()?.GetName();
            // These names are checked alongside PureAggregateFunctionNames; any aggregate matched
            // here is given the partition-only window, with no ORDER BY.
            if (name is not null &&
                (PureAggregateFunctionNames.Contains(name) ||
                 name.Equals("MEDIAN", StringComparison.OrdinalIgnoreCase) ||
                 name.Equals("ANY_VALUE", StringComparison.OrdinalIgnoreCase) ||
                 name.Equals("PERCENTILE_CONT", StringComparison.OrdinalIgnoreCase) ||
                 name.Equals("STDDEV_SAMP", StringComparison.OrdinalIgnoreCase) ||
                 name.Equals("STDDEV_POP", StringComparison.OrdinalIgnoreCase) ||
                 name.Equals("VAR_SAMP", StringComparison.OrdinalIgnoreCase) ||
                 name.Equals("VAR_POP", StringComparison.OrdinalIgnoreCase) ||
                 name.Equals("VARIANCE_SAMP", StringComparison.OrdinalIgnoreCase) ||
                 name.Equals("VARIANCE_POP", StringComparison.OrdinalIgnoreCase)))
            {
                return Sql.WindowFunctionExpr(function, windowSpec);
            }
            return function;
        });
        windowReplacer.Execute(ref wholeExpr);
        return wholeExpr;
    }

    /// <summary>
    /// <c>FIRST</c> with a single argument → Snowflake <c>FIRST_VALUE</c>; <c>LAST</c> with a
    /// single argument → Snowflake <c>LAST_VALUE</c>. Every other expression returns
    /// <c>null</c>. Parsed from the expression so it never over-matches a column named
    /// <c>FIRSTNAME</c>.
    /// </summary>
    private static string? TryGetOrderedPickName(string expression)
    {
        try
        {
            // Parsing rather than string matching avoids false hits on columns such as FIRSTNAME.
            // Any parse failure is treated as "not a pick".
            var call = new InfExprParser().ParseExpr(expression) as InfExprCall;
            if (call?.Args is not { Count: 1 })
            {
                return null;
            }

            var fn = call.FunctionName.Text;
            if (fn.Equals(InformaticaFirstFunction, StringComparison.OrdinalIgnoreCase))
            {
                return "FIRST_VALUE";
            }

            if (fn.Equals(InformaticaLastFunction, StringComparison.OrdinalIgnoreCase))
            {
                return "LAST_VALUE";
            }
        }
        catch (Exception)
        {
            // Unparseable expression — not an ordered pick.
        }

        return null;
    }

    /// <summary>
    /// Picks one row per group-by key set. Partitioning reflects the connected
    /// group-by columns; ordering reflects all resolved sort keys.
    /// </summary>
    private static SqlExpr BuildRowNumberPick(
        IReadOnlyList<Column> connectedGroupByColumns,
        string partitionByText,
        IReadOnlyList<OrderSpecifier> orderKeys)
    {
        // Every sort key is inverted, so rn = 1 is the sort order's last row. Connected
        // group-by columns that are not sort keys follow, using the first key's direction
        // and null treatment.
        var orderTerms = new List<string>();
        foreach (var k in orderKeys)
        {
            // Each key is inverted so that rn = 1 lands on the last row of the original sort
            // order, matching the LAST semantics of a passthrough column. For a key "d ASC" with
            // nulls low the term becomes "d DESC NULLS LAST".
            orderTerms.Add(BuildInvertedOrderTermText(k.ColumnName, k.Direction, k.NullTreatedLow));
        }

        var sortKeyNames = orderKeys.Select(k => k.ColumnName)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        // With no resolved sort key, tie-breakers fall back to ascending with nulls not low.
        var hasSortKey = orderKeys.Count > 0;
        foreach (var col in connectedGroupByColumns)
        {
            if (!sortKeyNames.Contains(col.Name))
            {
                // Group-by columns that are not already sort keys are appended only as
                // tie-breakers; they reuse the first key's direction and null treatment so the
                // whole ORDER BY inverts consistently.
                orderTerms.Add(BuildInvertedOrderTermText(
                    col.Name,
                    hasSortKey ? orderKeys[0].Direction : null,
                    hasSortKey && orderKeys[0].NullTreatedLow));
            }
        }

        var overExpr = "ORDER BY " + (orderTerms.Count > 0 ? string.Join(", ", orderTerms) : "NULL");
        // With no connected group-by columns the window spans the whole input, and rn = 1 then
        // keeps a single row for the entire source.
        if (partitionByText.Length > 0)
        {
            overExpr = "PARTITION BY " + partitionByText + " " + overExpr;
        }

        return Verbatim("ROW_NUMBER() OVER (" + overExpr + ")");
    }

    /// <summary>
    /// One inverted sort term: the direction is flipped (ASC↔DESC) and the null placement
    /// follows <c>nulltreatedlow</c> under the original direction.
    /// </summary>
    private static string BuildInvertedOrderTermText(string columnName, OrderDirection? direction, bool nullTreatedLow)
    {
        // A null direction counts as ascending. Nulls that sort low come first under ascending
        // order, so after inversion they must go last; nulls that sort high go first instead.
        // Example: ASC with nullTreatedLow gives "DESC NULLS LAST", and DESC with nullTreatedLow
        // gives "ASC NULLS FIRST".
        var ascending = direction != OrderDirection.Descending;
        var nullsLast = nullTreatedLow ? ascending : !ascending;
        var invertedDirection = ascending ? "DESC" : "ASC";
        var nullPlacement = nullsLast ? "NULLS LAST" : "NULLS FIRST";
        return $"{columnName} {invertedDirection} {nullPlacement}";
    }

    /// <summary>
    /// The aggregating SELECT over <paramref name="fromCteName"/>: group-by outputs first,
    /// then the rest, grouped by the connected group-by columns.
    /// </summary>
    private SqlSelect BuildAggregatingSelect(AggregatorTransformation agg, IInfPcEtlIrToSnowflakeContext ctx, string fromCteName,
        IReadOnlyList<OrderSpecifier> orderKeys, bool allowTargetRetype = true)
    {
        var groupByNames = agg.GroupByColumns
            .Select(c => c.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        var nonLocalOutputColumns = NonLocalOutputColumns(agg);
        var orderedOutputColumns = nonLocalOutputColumns
            .Where(col => groupByNames.Contains(col.Name))
            .Concat(nonLocalOutputColumns.Where(col => !groupByNames.Contains(col.Name)));
        var projections = new List<SqlExpr>();

        foreach (var col in orderedOutputColumns)
        {
            if (IsOrphanedPassthrough(agg, col, ctx))
            {
                var nullExpr = InfPcTranslationHelpers.BuildNullColumnProjection(col);
                projections.Add(ctx.AddIssueToElementForId(nullExpr, agg.Id,
                    IssueName.RoutedColumnIssueReadDownstreamFailed, col.Name));
            }
            else
            {
                projections.Add(BuildProjectedColumn(
                    agg,
                    col,
                    ctx,
                    orderKeys,
                    allowTargetRetype));
            }
        }

        var fromElement = Sql.TableOrQueryFactor(Sql.SimpleName(fromCteName));
        var from = Sql.FromClause(true, [fromElement]);

        var orderedGroupByColumns = ConnectedGroupByColumns(agg, ctx)
            .Select(c => c.Name)
            .ToList();

        var selectClausesList = new List<SqlSelectBodyClause> { from };

        if (orderedGroupByColumns.Count > 0)
        {
            // Group-by columns are emitted as verbatim text in their connected order. With none
            // connected, there is no GROUP BY and the whole input collapses to one row.
            var groupByText = string.Join(", ", orderedGroupByColumns);
            var groupByClause = Sql.GroupBy([Sql.GroupingExpr(Verbatim(groupByText))]);
            selectClausesList.Add(groupByClause);
        }

        var selectBody = Sql.SelectBody(
            null,
            [.. projections],
            selectClausesList.ToArray());

        return Sql.Select(selectBody);
    }

    /// <summary>
    /// Builds one projected output column of the aggregating SELECT.
    /// FIRST/LAST picks and passthrough columns become ordered picks (MIN_BY/MAX_BY for a
    /// single sort key, GET(ARRAY_AGG(…) WITHIN GROUP (ORDER BY …), 0) otherwise).
    /// </summary>
    protected SqlExpr BuildProjectedColumn(
        AggregatorTransformation agg, Column col, IInfPcEtlIrToSnowflakeContext ctx,
        IReadOnlyList<OrderSpecifier> orderKeys, bool allowTargetRetype = true)
    {
        var plan = ClassifyColumn(col, agg);

        switch (plan.Kind)
        {
            case AggregatorColumnKind.BareExpression:
            {
                var column = (ColumnExpression)col;
                return Alias(TranslateWhole(column.Expression, agg, ctx), column.Name);
            }

            case AggregatorColumnKind.FirstPick:
            {
                var column = (ColumnExpression)col;
                var value = TranslateInner(column.Expression, agg, ctx);
                var pick = BuildOrderedPick(value, first: true, orderKeys);
                return Alias(Cast(pick, ResolveCastColumn(agg, column, ctx, allowTargetRetype)), column.Name);
            }

            case AggregatorColumnKind.LastPick:
            {
                var column = (ColumnExpression)col;
                var value = TranslateInner(column.Expression, agg, ctx);
                var pick = BuildOrderedPick(value, first: false, orderKeys);
                return Alias(Cast(pick, ResolveCastColumn(agg, column, ctx, allowTargetRetype)), column.Name);
            }

            case AggregatorColumnKind.Aggregate:
                return BuildAggregateColumn((ColumnExpression)col, agg, ctx, allowTargetRetype);

            case AggregatorColumnKind.GroupByKey:
                return Alias(Sql.SingleNameExpr(col.Name), col.Name);

            case AggregatorColumnKind.PassthroughLastValue:
                return
                    Alias(
                        Cast(BuildOrderedPick(Sql.SingleNameExpr(col.Name), first: false, orderKeys), ResolveCastColumn(agg, col, ctx, allowTargetRetype)),
                        col.Name);

            default:
                // Local variables reach this point only through results_with_locals, so any other
                // kind is a programming error.
                throw new InvalidOperationException(
                    $"{nameof(InfPcAggregatorToSnowflakeTranslator)} cannot project a {plan.Kind} column; " +
                    "local variables are materialised in " + ResultsWithLocalsName + ", not the aggregating SELECT.");
        }
    }

    /// <summary>
    /// Builds an aggregate output column, cast to its resolved type. Columns carrying the
    /// coalesce-zero marker get the zero guard of <see cref="BuildSampleAggregateZeroGuard"/>.
    /// </summary>
    protected SqlExpr BuildAggregateColumn(
        ColumnExpression colExpr,
        AggregatorTransformation agg,
        IInfPcEtlIrToSnowflakeContext ctx,
        bool allowTargetRetype = true)
    {
        // Under the coalesce-zero marker the translation does not report the two
        // sample-aggregate issues, since the guard handles them.
        var hasCoalesceZeroMarker = ClassifyColumn(colExpr, agg).CoalesceZero;
        // Under the marker, the reporter leaves out the two issues that the zero guard already
        // covers.
        var sample = TranslateWhole(
            colExpr.Expression,
            agg,
            ctx,
            hasCoalesceZeroMarker
                ? ctx.IssueReporterForExcept(agg.Id, IssueName.SampleAggregateZeroGuardNotEmitted,
                    IssueName.AggregateEmptyGroupNull)
                : ctx.IssueReporterFor(agg.Id));
        if (hasCoalesceZeroMarker)
        {
            return Alias(
                Cast(
                    BuildSampleAggregateZeroGuard(sample),
                    ResolveCastColumn(agg, colExpr, ctx, allowTargetRetype)),
                colExpr.Name);
        }

        return Alias(
            Cast(
                InlineIfPrinterBreaks(sample),
                ResolveCastColumn(agg, colExpr, ctx, allowTargetRetype)),
            colExpr.Name);
    }

    /// <summary>
    /// Zero guard over a sample-based aggregate: a function call becomes
    /// <c>IFF(COUNT(args) = 1, 0, aggregate)</c>; any other expression becomes
    /// <c>COALESCE(expr, 0)</c>.
    /// </summary>
    private static SqlExpr BuildSampleAggregateZeroGuard(SqlExpr sampleAggregate)
    {
        if (sampleAggregate is not SqlFunctionExpr sv)
        {
            // An expression that is not a single function call cannot expose its arguments for
            // COUNT, so it gets only a COALESCE to 0.
            return CustomCall("COALESCE", sampleAggregate, Zero());
        }

        // Example: STDDEV_SAMP(x) becomes IFF(COUNT(x) = 1, 0, STDDEV_SAMP(x)). A one-row group
        // yields 0 instead of the NULL that a sample statistic returns.
        var args = sv.ArgumentList.Arguments.Select(a => a.GetExpr()).ToArray();
        var countOfArg = CustomCall(
            "COUNT",
            args);

        return CustomCall("IFF",
            Sql.Eql(countOfArg, Sql.LiteralExpr(Sql.Literal(1))),
            Zero(),
            sampleAggregate);
    }

    /// <summary>
    /// Returns the name of the CTE the aggregating SELECT reads from and the CTEs to emit:
    /// the source CTE, plus <c>results_with_locals</c> when the aggregator has local variables.
    /// </summary>
    protected (string FromCteName, SqlCommonTableExpression[] Ctes) BuildCtesWithOptionalLocals(
        AggregatorTransformation agg,
        IInfPcEtlIrToSnowflakeContext ctx,
        SqlCommonTableExpression sourceCte)
    {
        var hasLocals = HasLocalColumns(agg);
        // When locals exist, the aggregating SELECT reads results_with_locals; otherwise it reads
        // the source CTE directly.
        var fromCteName = hasLocals ? ResultsWithLocalsName : SourceDataName;
        var ctes = hasLocals
            ? new[] { sourceCte, BuildResultsWithLocalsCte(agg, ctx) }
            : new[] { sourceCte };
        return (fromCteName, ctes);
    }

    /// <summary>
    /// Materialises the local variables over the source CTE. Input columns only consumed by
    /// locals are left out unless another output still needs them.
    /// </summary>
    private SqlCommonTableExpression BuildResultsWithLocalsCte(
        AggregatorTransformation agg,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        var localColumns = agg.OutputColumns
            .OfType<ColumnExpression>()
            .Where(c => c.IsLocal)
            .ToList();

        var referencedByLocals = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var local in localColumns)
        {
            foreach (var input in agg.InputColumns)
            {
                if (ExpressionReferencesToken(local.Expression, input.Name))
                {
                    referencedByLocals.Add(input.Name);
                }
            }
        }

        var neededByOutputs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var output in agg.OutputColumns)
        {
            if (output is ColumnExpression { IsLocal: true })
            {
                continue;
            }

            if (output is ColumnExpression outputExpr)
            {
                foreach (var input in agg.InputColumns)
                {
                    if (ExpressionReferencesToken(outputExpr.Expression, input.Name))
                    {
                        neededByOutputs.Add(input.Name);
                    }
                }
                continue;
            }

            // Non-expression outputs are passthroughs that read the input of the same name, so
            // that name must survive.
            neededByOutputs.Add(output.Name);
        }

        var projections = new List<SqlExpr>();
        foreach (var input in agg.InputColumns)
        {
            // An input is dropped only when locals use it and no non-local output needs it. Inputs
            // that locals never mention are always kept.
            if (!referencedByLocals.Contains(input.Name) || neededByOutputs.Contains(input.Name))
            {
                projections.Add(Alias(Sql.SingleNameExpr(input.Name), input.Name));
            }
        }

        foreach (var local in localColumns)
        {
            projections.Add(Alias(TranslateWhole(local.Expression, agg, ctx), local.Name));
        }

        var select = Sql.Select(Sql.SelectBody(
            null,
            [.. projections],
            [Sql.FromClause(true, [Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName))])]));

        return Sql.CommonTableExpression(
            Sql.SimpleName(ResultsWithLocalsName),
            select,
            aas: true);
    }

    private SqlExpr TranslateWhole(string expression, AggregatorTransformation agg,
        IInfPcEtlIrToSnowflakeContext ctx) =>
        TranslateWhole(expression, agg, ctx, ctx.IssueReporterFor(agg.Id));

    private SqlExpr TranslateWhole(string expression, AggregatorTransformation agg,
        IInfPcEtlIrToSnowflakeContext ctx, EtlIssueReporter issueReporter) =>
        ctx.TranslateExpression(expression, agg.OutputColumns, agg.VariableReferences, issueReporter)
        ?? Sql.SingleNameExpr(expression);

    /// <summary>Translates the inner argument of a single-argument call such as <c>FIRST(x)</c>.</summary>
    private SqlExpr TranslateInner(string expression, AggregatorTransformation agg,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        var inner = GetInnerArgumentText(expression);
        if (inner is null)
        {
            // A non-call expression has no inner argument, so the whole text is used as a name.
            return Sql.SingleNameExpr(expression);
        }

        return ctx.TranslateExpression(inner, agg.OutputColumns, agg.VariableReferences, ctx.IssueReporterFor(agg.Id))
            ?? Sql.SingleNameExpr(inner);
    }

    /// <summary>
    /// Expressions whose rendering holds a CASE or WITHIN GROUP are emitted as verbatim text,
    /// with the WITHIN GROUP spacing normalised.
    /// </summary>
    private static SqlExpr InlineIfPrinterBreaks(SqlExpr expr)
    {
        var rendered = expr.RenderInline();
        // Expressions that contain CASE or WITHIN GROUP are rendered once and emitted as raw text.
        // The only rewrite is normalising the "WITHIN GROUP( " spacing.
        if (rendered.IndexOf(CaseSqlKeyword, StringComparison.OrdinalIgnoreCase) < 0 &&
            rendered.IndexOf(WithinGroupSqlKeyword, StringComparison.OrdinalIgnoreCase) < 0)
        {
            return expr;
        }

        rendered = rendered.Replace("WITHIN GROUP( ", "WITHIN GROUP (", StringComparison.OrdinalIgnoreCase);
        return Verbatim(rendered);
    }

    private static SqlExpr Verbatim(string rawSql) =>
        Sql.LiteralExpr(Sql.Literal(rawSql, default(Miberia.AnsiSql.AST.LiteralKind)));

    protected static SqlExpr CustomCall(string functionName, params SqlExpr[] args) =>
        Sql.CompositeFunction(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(args.Select(arg => Sql.Argument(arg)).ToArray()),
            null);

    private static SqlExpr Cast(SqlExpr expr, Column col) =>
        Sql.CastSpecification(
            Sql.CastOperand(expr),
            Sql.CastTargetType(BuildValueCastType(col)));

    /// <summary>
    /// For a reusable aggregator whose port is not NUMBER, adopts the NUMBER type of the
    /// downstream target column fed by the same port, keeping the port's own precision and
    /// scale. Otherwise the column is returned unchanged.
    /// </summary>
    private static Column ResolveCastColumn(
        AggregatorTransformation agg,
        Column col,
        IInfPcEtlIrToSnowflakeContext ctx,
        bool allowTargetRetype = true)
    {
        if (!agg.IsReusable || !allowTargetRetype)
        {
            return col;
        }

        var declaredSnowflake = InfPcToSnowflakeTypeMapper.Instance.MapToSnowflakeType(col.DataType);
        // A port that already maps to NUMBER keeps its own type; only non-NUMBER ports can adopt a
        // downstream NUMBER.
        if (declaredSnowflake == "NUMBER")
        {
            return col;
        }

        var target = FindDownstreamTargetColumn(agg, col.Name, ctx);
        if (target is null || InfPcToSnowflakeTypeMapper.Instance.MapToSnowflakeType(target.DataType) != "NUMBER")
        {
            return col;
        }

        // Clone the column (leaving the walked model unmutated) carrying the downstream
        // type but the aggregator's own declared precision/scale.
        return new Column
        {
            Name = col.Name,
            DataType = target.DataType,
            Precision = col.Precision,
            Scale = col.Scale,
        };
    }

    /// <summary>
    /// The column of a directly connected target whose edge maps <paramref name="portName"/>
    /// to it, or null when there is none.
    /// </summary>
    private static Column? FindDownstreamTargetColumn(
        AggregatorTransformation agg,
        string portName,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        // The first matching target edge wins. This scans the raw DAG, not the column-projection
        // view.
        foreach (var edge in ctx.DagPipeline.Edges)
        {
            if (!ReferenceEquals(edge.From?.Element, agg))
            {
                continue;
            }

            if (edge.To?.Element is not TargetTransformation target)
            {
                continue;
            }

            if (!edge.TryGetMetadata("SOURCEFIELD", out var sourceField) ||
                !string.Equals(sourceField, portName, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            if (!edge.TryGetMetadata("TARGETFIELD", out var targetField) || string.IsNullOrEmpty(targetField))
            {
                continue;
            }

            var candidate = target.Columns.FirstOrDefault(c =>
                string.Equals(c.Name, targetField, StringComparison.OrdinalIgnoreCase));
            if (candidate is not null)
            {
                return candidate;
            }
        }

        return null;
    }

    /// <summary>
    /// Cast type for a projected value: VARCHAR columns cast to an unsized VARCHAR, everything
    /// else uses <see cref="BuildCastType"/>.
    /// </summary>
    private static Miberia.AnsiSql.AST.SqlDataType BuildValueCastType(Column col)
    {
        if (InfPcToSnowflakeTypeMapper.Instance.MapToSnowflakeType(col.DataType) == "VARCHAR")
        {
            // VARCHAR is cast unsized so that values are not truncated to a port length.
            return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
        }

        return BuildCastType(col);
    }

    /// <summary>
    /// Produces a Snowflake type spec: NUMBER carries the port precision and scale,
    /// TIMESTAMP becomes <c>TIMESTAMP_NTZ(3)</c>, other types are sized from the port.
    /// </summary>
    private static SqlDataType BuildCastType(Column col)
    {
        var mapped = col.DataType;
        var snowflakeType = InfPcToSnowflakeTypeMapper.Instance.MapToSnowflakeType(mapped);

        if (snowflakeType == "NUMBER")
        {
            // Example: precision 10 with scale 2 yields a NUMBER sized from those two values.
            return InfPcDataTypeMapping.BuildTightNumberType(col.Precision, col.Scale);
        }

        if (snowflakeType == SnowflakeTimestamp)
        {
            // Every TIMESTAMP cast is pinned to millisecond precision without a time zone.
            return Sql.UserDefinedType(Sql.SimpleName(SnowflakeTimestampNtz3));
        }

        return InfPcDataTypeMapping.BuildSizedSnowflakeType(mapped, col.Precision, col.Scale);
    }

    private static bool RequiresRowOrder(AggregatorTransformation agg) =>
        BuildColumnPlan(agg).Any(plan => plan.Kind is
            AggregatorColumnKind.PassthroughLastValue or AggregatorColumnKind.FirstPick or
            AggregatorColumnKind.LastPick);

    /// <summary>
    /// Ordered pick over a group: a single sort key uses MIN_BY/MAX_BY, two or more use
    /// GET(ARRAY_AGG(...) WITHIN GROUP (ORDER BY ...), 0).
    /// </summary>
    /// <param name="value">The already-translated value expression to pick over.</param>
    /// <param name="first">
    /// <c>true</c> for the Informatica <c>FIRST</c> form, <c>false</c> for <c>LAST</c>.
    /// </param>
    /// <param name="orderKeys">Resolved sort keys, each carrying its direction.</param>
    private static SqlExpr BuildOrderedPick(SqlExpr value, bool first, IReadOnlyList<OrderSpecifier> orderKeys)
    {
        // FIRST keeps the key order; LAST inverts each key's direction and, for a single key,
        // swaps to the opposite MIN_BY/MAX_BY primitive.
        if (orderKeys.Count == 1)
        {
            // With one key, FIRST on an ascending key takes the row with the smallest key (MIN_BY)
            // and LAST takes the largest (MAX_BY); a descending key swaps the two.
            var descending = orderKeys[0].Direction == OrderDirection.Descending;
            var functionName = (first ? descending : !descending) ? "MAX_BY" : "MIN_BY";
            return CustomCall(functionName, value, Sql.SingleNameExpr(orderKeys[0].ColumnName));
        }

        // Two or more keys cannot be expressed with MIN_BY/MAX_BY, so the rows are sorted inside
        // ARRAY_AGG and element 0 is taken. LAST reverses every key so that its last row becomes
        // element 0.
        if (orderKeys.Count == 0)
        {
            // No resolved order: the picked element is arbitrary, so no WITHIN GROUP is emitted.
            return Verbatim($"GET(ARRAY_AGG({value.RenderInline()}), 0)");
        }

        var list = first ? orderKeys : orderKeys.Select(ReverseDirection);
        var orderTerms = string.Join(", ", list.Select(RenderOrderTerm));
        // WITHIN GROUP (ORDER BY ...) is emitted as text.
        return Verbatim(
            $"GET(ARRAY_AGG({value.RenderInline()}) " +
            $"WITHIN GROUP (ORDER BY {orderTerms}), 0)");
    }

    /// <summary>Flips a sort key's direction.</summary>
    private static OrderSpecifier ReverseDirection(OrderSpecifier o) =>
        new(o.ColumnName,
            o.Direction == OrderDirection.Descending ? OrderDirection.Ascending : OrderDirection.Descending,
            false,
            false);

    /// <summary>
    /// Null placement is not rendered here, so the ARRAY_AGG path falls back to Snowflake's default
    /// null ordering. ReverseDirection also drops the null-treatment flags.
    /// </summary>
    private static string RenderOrderTerm(OrderSpecifier o) =>
        o.Direction == OrderDirection.Descending ? o.ColumnName + " DESC" : o.ColumnName;

    private static SqlExpr Zero() => Sql.LiteralExpr(Sql.Literal(0));

    protected static SqlExpr Alias(SqlExpr expr, string aliasName) =>
        Sql.ExprAlias(expr,
            Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(aliasName))));

    private static bool ExpressionReferencesToken(string expression, string token)
    {
        // Quoted string literals are blanked first, so a token that appears only inside quotes
        // does not count as a reference. Word boundaries stop "ID" from matching "ORDER_ID".
        var withoutStringLiterals = Regex.Replace(expression, @"'[^']*'", " ");
        var boundaryPattern = @"\b" + Regex.Escape(token) + @"\b";
        return Regex.IsMatch(withoutStringLiterals, boundaryPattern, RegexOptions.IgnoreCase);
    }
}
