/*
 * Translates an Informatica PowerCenter Expression transformation into Snowflake Scripting SQL,
 * picking one output shape from the transformation's flags and its edges in the pipeline DAG.
 * Translate tries the shapes in a fixed order: a carrier for a folded Update Strategy, then a temp
 * table feeding a downstream Update Strategy target that dispatches on a port, then a shared table
 * function called laterally when the Expression is reusable, and finally an inline CTE rendered
 * from column plans over the upstream CTE. On the inline path, a constant stored-procedure lift
 * session and a row-error collector sit on the shared context only while columns are rendered, and
 * RenderColumn swaps that collector per port and restores it. Results may be promoted to temp
 * tables and may carry pre-hooks, a post-hook that raises when the abort condition is reached, or
 * an extra function unit.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using static Snowflake.SnowConvert.EtlToDbt.DbtGeneration.UpdateStrategyExpressionAnalyzer;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;
using System.Text.Json;
using StringComparer = System.StringComparer;
using static Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.BaseEtlElementTranslator;
using static Snowflake.SnowConvert.EtlToDbt.SqlHelpers.EtlSourceDataCteBuilder;
using static Snowflake.SnowConvert.EtlToDbt.SqlHelpers.EtlSourceDataCteInliner;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Exported under the "InfPcToDbtAndSnowflakeScripting" contract as an
/// IEtlIrElementToSnowflakeSqlTranslator, so MEF composition can supply this translator wherever
/// that contract and interface are imported.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcExpressionToSnowflakeTranslator : ExpressionTranslatorBase, IEtlIrElementToSnowflakeSqlTranslator
{
    // Snowflake Scripting twin of the dbt expression translator. Column planning
    // is shared with the dbt path through the base class; the Snowflake Scripting
    // output shape (CTE body, temp tables and reusable table functions) stays here.

    private const string InputTableAlias = "input";

    /// <summary>
    /// Handed to InfPcSharedObjectEmitter.TryClaimAndBuild together with the table function name;
    /// when that call returns no unit, the reusable result carries no extra unit.
    /// </summary>
    private readonly IInfPcReusableTransformationTracker tracker;

    /// <summary>
    /// MEF entry point for the Snowflake Scripting translator. The tracker is required to register
    /// the orchestrated function unit when an Expression is flagged reusable.
    /// </summary>
    [ImportingConstructor]
    public InfPcExpressionToSnowflakeTranslator(IInfPcReusableTransformationTracker tracker)
    {
        this.tracker = tracker;
    }

    /// <summary>
    /// Dispatch key: the translator applies to elements whose type full name is that of
    /// ExpressionTransformation, and Translate throws if anything else reaches it.
    /// </summary>
    public override string TypeNameToApplyTo => typeof(ExpressionTransformation).FullName!;

    /// <summary>
    /// The dbt-context overload required by the base class is not supported here; every call
    /// throws, so callers must use the IEtlIrToSnowflakeContext overload below.
    /// </summary>
    protected override DbtGeneration.ITranslationResult[] Translate(ExpressionTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        throw new System.NotSupportedException(
            $"{nameof(InfPcExpressionToSnowflakeTranslator)} is a Snowflake Scripting translator; invoke it through the IEtlIrToSnowflakeContext overload.");
    }

    /// <summary>
    /// Chooses the output shape in strict precedence: folded strategy carrier, dispatch temp table,
    /// reusable table function, then the inline CTE. Each earlier branch returns at once, so for
    /// example a reusable Expression that also carries an Update Strategy never produces a table
    /// function.
    /// </summary>
    public SnowflakeTranslationResult Translate(Transformation transformation, IEtlIrToSnowflakeContext context)
    {
        // A wrong element type throws instead of returning an empty result, because it means
        // dispatch by TypeNameToApplyTo was bypassed.
        if (transformation is not ExpressionTransformation exprTransformation)
        {
            throw new System.InvalidOperationException(
                $"{nameof(InfPcExpressionToSnowflakeTranslator)} received {transformation.GetType().Name}; dispatch by {nameof(TypeNameToApplyTo)} should prevent this.");
        }

        // Only the PowerCenter context exposes the upstream CTE names, the row-error collector,
        // the lift session and the mapplet flags used below; a null context also fails here and
        // the message then reports "null".
        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            throw new System.InvalidOperationException(
                $"{nameof(InfPcExpressionToSnowflakeTranslator)} requires an {nameof(IInfPcEtlIrToSnowflakeContext)}; got {context?.GetType().Name ?? "null"}.");
        }

        var upstreamCteName = infPcContext.GetUpstreamCteName(exprTransformation);
        // Every shape selects FROM the upstream CTE, so a null or empty name throws before any SQL
        // is built.
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            throw new System.InvalidOperationException(
                $"ExpressionTransformation '{exprTransformation.Name}' has no upstream CTE; cannot build inline SQL.");
        }

        // A folded Update Strategy takes precedence over every other shape, including reusable and
        // abort handling.
        if (exprTransformation.CarriedUpdateStrategy is { } carriedStrategy)
        {
            return BuildDownstreamControlCarrier(exprTransformation, infPcContext, upstreamCteName, carriedStrategy);
        }

        // When this expression feeds an Update Strategy target that dispatches on
        // one of its ports, its rows are staged with the translated dispatch as the
        // DML operation column in a temp table the DML reads by name.
        if (TryBuildControlCarrierTempTable(exprTransformation, infPcContext, upstreamCteName, out var dmlCarrierTempResult))
        {
            return dmlCarrierTempResult;
        }

        // Reusable Expressions become a shared table function and return here, so the row filter,
        // sequence carry columns and lift session prepared below are never used for them.
        if (transformation.IsReusable)
        {
            return GenerateReusableUdtfTranslation(transformation, exprTransformation, context, infPcContext,
                upstreamCteName);
        }

        // Router group condition resolved for this Expression; when non-null it becomes the WHERE
        // of the source-data CTE, so filtered rows never reach the rendered ports.
        SqlExpr? injectedRowErrorFilter = InfPcRouterGroupConditionResolver.ResolveFor(exprTransformation, infPcContext);

        // Columns that a Sequence Generator's sibling source links past this Expression to its
        // downstream transformations; they are threaded through both the source CTE and the final
        // projection.
        var sequenceBypassCarryColumns = ComputeSequenceBypassCarryColumns(exprTransformation, infPcContext);
        if (InfPcSequenceGeneratorToSnowflakeTranslator.CarriesFileRowNumber(exprTransformation, infPcContext))
        {
            // Added after the sibling scan, so it follows any sibling columns in the carry order.
            sequenceBypassCarryColumns.Add("__file_row_number");
        }
        List<SqlExpr>? sequenceBypassCarryExpressions = null;
        // Kept null when there are no carry columns, so BuildSourceDataCte receives no prepended
        // columns at all rather than an empty list.
        if (sequenceBypassCarryColumns.Count > 0)
        {
            sequenceBypassCarryExpressions = sequenceBypassCarryColumns
                .Select(name => (SqlExpr)Sql.SingleNameExpr(Sql.IdentMultipleLines(name)))
                .ToList();
        }

        var isPassiveMapplet = infPcContext.IsPassiveMapplet;
        // For a passive mapplet, __row_id is appended to the source CTE here and, further down, to
        // the rendered columns and row argument names, so each output row stays tied to its input
        // row.
        SqlExpr[]? appendedPassThroughColumns = isPassiveMapplet
            ? [Sql.SingleNameExpr(Sql.IdentMultipleLines("__row_id"))]
            : null;

        // Plans cover every output port (no pruning); hasContinuityOnlyPort later forces
        // temp-table promotion and also keeps the abort gate active.
        var (renderPlans, hasContinuityOnlyPort) = BuildColumnPlans(exprTransformation, infPcContext, pruneUnconnectedOutputs: false);

        // Example: a plain Expression with no continuity-only port, outside any mapplet and
        // needing no local split gives true, so the statement-level abort gate is dropped and row
        // errors are instead collected and turned into a row filter.
        bool suppressAbortGate = !hasContinuityOnlyPort && !isPassiveMapplet
            && !infPcContext.IsInMappletBody
            && !RequiresLocalSplit(exprTransformation);
        SqlExpr? abortReached = null;
        HashSet<string>? abortEvaluatedPorts = null;
        // Computed even when the gate is suppressed, because the evaluated port names are still
        // passed to RenderColumn to decide which ports contribute row-error conditions.
        var (_, computedAbortReached, computedAbortEvaluatedPorts) = BuildExpressionAbortGate(exprTransformation, infPcContext, infPcContext.GetIncomingEntity(exprTransformation));
        // Only the condition is discarded on suppression; abortEvaluatedPorts is always non-null
        // from BuildExpressionAbortGate, which the gating lambda relies on.
        abortReached = suppressAbortGate ? null : computedAbortReached;
        abortEvaluatedPorts = computedAbortEvaluatedPorts;

        var liftSession = new InfPcConstantSpCallLiftSession(
            infPcContext,
            infPcContext.UnconnectedNormalSpCatalog,
            suppressAbortGate,
            exprTransformation.OutputColumns);
        // Installed on the shared context so that expression translation during rendering can
        // reach it; it is cleared in the finally below.
        infPcContext.ConstantSpCallLiftSession = liftSession;
        // The collector exists only when the gate is suppressed; otherwise it stays null and
        // BuildRowFilter returns no filter.
        List<SqlExpr>? rowErrorConditions = suppressAbortGate ? new List<SqlExpr>() : null;
        infPcContext.RowErrorConditions = rowErrorConditions;
        // Issues from column plans and failed translations gather here and are attached,
        // deduplicated, to the outer CTE once it exists.
        var pendingEwis = new List<PendingEwi>();
        List<SqlExpr> renderedColumns;
        Dictionary<string, SqlExpr> renderedColumnsByAlias;
        try
        {
        (renderedColumns, renderedColumnsByAlias) = BuildRenderedColumns(
            renderPlans,
            plan =>
            {
                // Gating applies to a port only when an abort condition survived suppression and
                // the port is one of the evaluated ports, matched case-insensitively.
                return InfPcAbortGate.TranslateGated(
            infPcContext,
            abortReached != null && abortEvaluatedPorts.Contains(plan.AliasName),
            () => RenderColumn(plan, exprTransformation, infPcContext, pendingEwis, liftSession, evaluatedPorts: suppressAbortGate ? abortEvaluatedPorts : null));
            });
        }
        finally
        {
            // A throwing arm must not leak the session or the row-error collector
            // to translations that run after this transformation.
            infPcContext.ConstantSpCallLiftSession = null;
            infPcContext.RowErrorConditions = null;
        }

        // Carry columns are prepended as self-aliased names so they lead the projection, matching
        // their prepended position in the source CTE.
        renderedColumns = PrependCarryColumns(sequenceBypassCarryColumns, renderedColumns);

        // Example: a CTE name of exp_calc gives tmp_exp_calc_sp_rows for the lifted rows CTE here
        // and sp_lift_exp_calc_rows for the pre-hook rows name below.
        var cteName = infPcContext.GenerateCteName(exprTransformation);
        string sourceCteName = upstreamCteName;
        var constantNormalSpRowsCteName = "tmp_" + cteName + "_sp_rows";
        IReadOnlyCollection<string>? appendRowArgumentColumns = null;
        // When lifted stored-procedure calls produced row-level results, the source CTE reads the
        // rows CTE instead of the upstream CTE, its pass-through columns are overwritten with the
        // row source columns, and the lifted argument columns join the projection.
        if (liftSession.HasRowLifts)
        {
            sourceCteName = constantNormalSpRowsCteName;
            appendedPassThroughColumns = liftSession.RowSourceColumnNames
                .Select(name => (SqlExpr)Sql.SingleNameExpr(name))
                .ToArray();
            renderedColumns.AddRange(liftSession.BuildRowArgumentColumns());
            appendRowArgumentColumns = liftSession.RowArgumentColumnNames;
        }

        // Input columns are aliased to the Expression's port names, extra columns are appended,
        // carry columns prepended, and the router filter becomes the WHERE clause.
        var sourceDataCte = BuildSourceDataCte(
            infPcContext,
            exprTransformation,
            sourceCteName,
            aliasWithInputColumnNames: true,
            additionalCols: appendedPassThroughColumns,
            whereCondition: injectedRowErrorFilter,
            prependCols: sequenceBypassCarryExpressions);

        if (isPassiveMapplet)
        {
            // Adds __row_id after rendering so it is the last ordinary column, and names it as the
            // only row argument column for AssembleWithBody.
            renderedColumns = renderedColumns.Append(
                Sql.SingleNameExpr(Sql.IdentMultipleLines("__row_id"))
            ).ToList();
            appendRowArgumentColumns = new[] { "__row_id" };
        }

        // Example: appendRowArgumentColumns null becomes ["__abort_reached"]; ["__row_id"] becomes
        // ["__row_id", "__abort_reached"], so the gate column is carried like the other row
        // arguments.
        if (abortReached != null)
        {
            renderedColumns.Add(abortReached);
            appendRowArgumentColumns = (appendRowArgumentColumns ?? System.Array.Empty<string>())
                .Append("__abort_reached").ToArray();
        }

        // The row filter built from collected row errors is passed as the body's filter;
        // pass-through source data is then inlined where InlinePassThroughSourceData allows.
        var innerQuery = InlinePassThroughSourceData(
            AssembleWithBody(exprTransformation, sourceDataCte, renderedColumns, renderedColumnsByAlias, hasContinuityOnlyPort, appendRowArgumentColumns,
                BuildRowFilter(rowErrorConditions)));
        var innerCte = WrapInOuterCte(cteName, innerQuery);
        // Issues are attached once to the outer CTE under the transformation id, after
        // deduplication, rather than to individual columns.
        innerCte = AttachDedupedEwis(innerCte, infPcContext, exprTransformation.Id, pendingEwis);
        // Pre-hooks materialize the lifted stored-procedure rows from the upstream CTE; the inner
        // query is passed so the hooks can build on it.
        IReadOnlyList<ISqlStatement>? richPreHooks = liftSession.BuildPreHooks(upstreamCteName, constantNormalSpRowsCteName, "sp_lift_" + cteName + "_rows", innerQuery);
        // An empty list is normalized to null so the result reports no pre-hooks.
        if (richPreHooks.Count == 0)
        {
            richPreHooks = null;
        }

        // Inside a mapplet body the gate column travels on without a raise here; outside it, the
        // CTE becomes a temp table and a post-hook raises once a row has reached the abort
        // condition.
        if (abortReached != null && !infPcContext.IsInMappletBody)
        {
            var terminateStatement = InfPcAbortGate.BuildRaiseWhenReached(cteName, exprTransformation.Name);
            return PromoteToTempTable(innerCte, cteName) with
            {
                PreHookStatements = richPreHooks,
                PostHookStatements = new[] { terminateStatement },
            };
        }

        // A continuity-only port forces temp-table promotion even when no abort gate exists.
        if (hasContinuityOnlyPort)
        {
            return PromoteToTempTable(innerCte, cteName) with { PreHookStatements = richPreHooks };
        }

        // Plain case: a single CTE that downstream translations chain onto.
        return SnowflakeTranslationResult.FromCte(innerCte) with { PreHookStatements = richPreHooks };
    }

    /// <summary>
    /// Builds the abort-reached condition over the Expression's retained connected
    /// output columns, returning those columns, the condition and their names.
    /// </summary>
    private static (Column[] Columns, SqlExpr? AbortReached, HashSet<string> AbortEvaluatedPorts) BuildExpressionAbortGate(
        ExpressionTransformation exprTransformation,
        IInfPcEtlIrToSnowflakeContext ctx,
        DagNode<Transformation>? incomingNode)
    {
        // Output columns retained as connected, judged against the incoming node; their names also
        // decide which ports are gated.
        var evaluatedColumns = RetainConnectedOutputColumns(exprTransformation, ctx, incomingNode).ToArray();
        var abortReached = TranslateAbortReached(exprTransformation, ctx, evaluatedColumns);
        // Case-insensitive so plan aliases such as "Amount" match a port named "AMOUNT".
        var abortEvaluatedPorts = evaluatedColumns
            .Select(c => c.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        return (evaluatedColumns, abortReached, abortEvaluatedPorts);
    }

    /// <summary>
    /// Translates the disjunction of evaluated ports' recognizable
    /// termination conditions into the select column abort gate
    /// rendering. Null means no port carries a recognizable termination
    /// condition (or it cannot be translated), so no statement abort gate is emitted.
    /// </summary>
    private static SqlExpr? TranslateAbortReached(
        ExpressionTransformation exprTransformation,
        IInfPcEtlIrToSnowflakeContext ctx,
        IEnumerable<Column> evaluatedColumns)
    {
        // Expressions that need a local split never get a statement abort gate.
        if (RequiresLocalSplit(exprTransformation)) return null;

        // Only ColumnExpression ports carry expressions, so pass-through columns never contribute
        // to the condition.
        var reachedCondition = InfPcAbortGate.BuildReachedCondition(
            evaluatedColumns.OfType<ColumnExpression>().Select(column => column.Expression));
        if (reachedCondition == null) return null;

        // No issue reporter is passed, so a gate condition that fails to translate simply yields
        // no gate instead of recording an issue.
        var translated = ctx.TranslateExpression(reachedCondition, exprTransformation.OutputColumns,
            exprTransformation.VariableReferences, null);
        if (translated == null) return null;

        // Aliased __abort_reached, the name the result schema, the row argument list and the raise
        // post-hook all use.
        return Alias(translated, "__abort_reached");
    }

    /// <summary>
    /// Returns the transformation's declared reusable carry columns; when none are
    /// declared, falls back to the incoming entity's columns linked straight to this
    /// Expression's target transformations that the Expression body does not declare.
    /// </summary>
    private static IReadOnlyList<CarryColumnMapping> ResolveReusableTargetCarryColumns(
        Transformation transformation,
        ExpressionTransformation exprTransformation,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        var targetCarry = transformation.ReusableCarryColumns;
        // Declared carry columns win outright; the DAG scan below runs only when none are
        // declared.
        if (targetCarry is { Count: > 0 }) return targetCarry;

        // The incoming entity is the only source whose edges are scanned; without one there is
        // nothing to carry.
        var sourceQualifier = ctx.GetIncomingEntity(exprTransformation)?.Element;
        if (sourceQualifier is null) return System.Array.Empty<CarryColumnMapping>();

        // Unlike the sequence-generator scan, only direct successors of type TargetTransformation
        // count here.
        var terminalTargets = ctx.DagPipeline.Edges
            .Where(e => ReferenceEquals(e.From?.Element, exprTransformation)
                && e.To?.Element is TargetTransformation)
            .Select(e => e.To.Element)
            .ToHashSet();
        if (terminalTargets.Count == 0) return System.Array.Empty<CarryColumnMapping>();

        // Names the Expression body already declares, compared case-insensitively, so a column the
        // body produces is never carried twice.
        var bodyColumns = exprTransformation.InputColumns
            .Concat(exprTransformation.OutputColumns)
            .Select(c => c.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var carryColumns = new List<CarryColumnMapping>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Example: the source links CUST_ID and REGION to a target this Expression also feeds, and
        // the body declares REGION; the result is one mapping CUST_ID to CUST_ID. Edges without
        // SOURCEFIELD metadata, or repeated names in any casing, are skipped.
        foreach (var edge in ctx.DagPipeline.Edges)
        {
            if (!ReferenceEquals(edge.From?.Element, sourceQualifier)) continue;
            if (edge.To?.Element is null || !terminalTargets.Contains(edge.To.Element)) continue;
            if (!edge.TryGetMetadata("SOURCEFIELD", out string columnName) || string.IsNullOrEmpty(columnName)) continue;
            if (bodyColumns.Contains(columnName)) continue;
            if (!seen.Add(columnName)) continue;
            carryColumns.Add(new CarryColumnMapping(columnName, columnName));
        }

        return carryColumns;
    }

    /// <summary>
    /// Builds the row predicate that keeps only rows for which none of the captured
    /// row-error conditions hold; null when no condition was captured.
    /// </summary>
    private static SqlExpr? BuildRowFilter(List<SqlExpr>? rowErrorConditions)
    {
        // Both null (gate active, no collector) and an empty list (nothing captured) yield no
        // filter.
        if (rowErrorConditions == null || rowErrorConditions.Count == 0) return null;
        // Example: conditions c1 and c2 give NOT (c1 OR c2), keeping only rows where no captured
        // error holds.
        return Sql.Not(Sql.ParenthesizedExpr(new[] { AnyRowError(rowErrorConditions) }));
    }

    /// <summary>
    /// Returns the disjunction of captured row-error conditions.
    /// </summary>
    private static SqlExpr AnyRowError(List<SqlExpr> rowErrorConditions)
    {
        // Left fold with Or; Aggregate throws on an empty list, so both callers check for at least
        // one condition first.
        return rowErrorConditions.Aggregate((left, right) => Sql.Or(left, right));
    }

    /// <summary>
    /// Returns the declared default value of a non-local output port, or null when
    /// none is declared or the default is an ERROR call.
    /// </summary>
    private static string? OutputPortErrorDefault(Column outputColumn,
        ExpressionTransformation exprTransformation)
    {
        // Local expression ports never fall back to a declared default.
        if (outputColumn is ColumnExpression { IsLocal: true }) return null;
        // The first column whose name matches case-insensitively supplies the default.
        var defaultValue = exprTransformation.Columns
            .FirstOrDefault(column => string.Equals(column.Name, outputColumn.Name, StringComparison.OrdinalIgnoreCase))
            ?.DefaultValue;
        // Example: " 0 " is returned as is, while "" or "ERROR('bad')" give null, so an ERROR
        // default falls through to the transform-level row filter.
        return string.IsNullOrWhiteSpace(defaultValue) || IsErrorCall(defaultValue) ? null : defaultValue;
    }

    /// <summary>
    /// True when the default value is an ERROR(...) call.
    /// </summary>
    private static bool IsErrorCall(string defaultValue)
    {
        // Example: "Error ('bad')" is true, because after trimming, "error" is followed by
        // optional spaces and "("; "ERRORCODE" is false because "CODE" follows.
        var trimmed = defaultValue.TrimStart();
        return trimmed.StartsWith("error", StringComparison.OrdinalIgnoreCase)
               && trimmed["error".Length..].TrimStart().StartsWith('(');
    }

    /// <summary>
    /// Translates a port's default value, recording a conversion issue and
    /// falling back to NULL when it cannot be translated.
    /// </summary>
    private static SqlExpr TranslateDefaultValue(string defaultValue, ExpressionTransformation exprTransformation,
        IInfPcEtlIrToSnowflakeContext ctx, List<PendingEwi> pendingEwis)
    {
        // Defaults are translated against the output columns but without variable references.
        var translated = ctx.TranslateExpression(defaultValue, exprTransformation.OutputColumns,
            null, ctx.IssueReporterFor(exprTransformation.Id));
        // An untranslatable default records a conversion issue and becomes a NULL literal, so the
        // column is always present.
        if (translated is null)
        {
            pendingEwis.Add(new PendingEwi(InfPcIssues.TransformationStatementConversionError,
                new object[] { defaultValue }));
            translated = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
        }

        return translated;
    }

    /// <summary>
    /// Renders one planned expression-transformation column to its projected SQL
    /// expression. Expression ports are translated (falling back to NULL with an
    /// issue when translation fails, and to the port's declared default when a
    /// captured row error holds); passthrough ports are self-aliased; default-value
    /// ports translate their default; anything else uses the passthrough fallback.
    /// </summary>
    private (SqlExpr Expression, bool IsLocal) RenderColumn(
        ExpressionColumnPlan plan,
        ExpressionTransformation exprTransformation,
        IInfPcEtlIrToSnowflakeContext ctx,
        List<PendingEwi> pendingEwis,
        InfPcConstantSpCallLiftSession? liftSession = null,
        IReadOnlySet<string>? evaluatedPorts = null)
    {
        // The bool in the result is true for translated and default-value ports, false for
        // self-aliased pass-through, and for the fallback it is the negation of whether the
        // fallback wants an issue.
        switch (plan.Kind)
        {
            case ExpressionColumnKind.Expression:
                // Plan issues are queued whether or not translation below succeeds.
                pendingEwis.AddRange(plan.Issues);

                // A commented-out expression is rendered straight away, skipping the lift session
                // and any row-error capture.
                var commentedOutTranslation = InformaticaPowerCenterExpressionHelper.TryTranslateCommentedOutExpression(plan.ExpressionToTranslate);
                if (commentedOutTranslation != null)
                {
                    return (Alias(CoercePortTypeIfBooleanValued(commentedOutTranslation, plan), plan.AliasName), true);
                }

                // Begin and end bracket a single port; EndPort runs in the finally so a throwing
                // translation does not leave the port open.
                liftSession?.BeginPort(plan.AliasName, plan.OutputColumn, exprTransformation.Id, plan.ExpressionToTranslate);
                // Saved so the finally can restore the transform-level collector after any
                // per-port swap.
                var rowErrorConditionsBefore = ctx.RowErrorConditions;
                var portErrorDefault = OutputPortErrorDefault(plan.OutputColumn, exprTransformation);
                List<SqlExpr>? localRowErrorConditions = null;
                // Ports outside the evaluated set collect into a list that is simply
                // discarded; ports with a declared default collect locally so a row
                // error falls back to that default instead of the transform-level filter.
                if (evaluatedPorts != null && !evaluatedPorts.Contains(plan.AliasName))
                {
                    // A fresh list that nothing else holds: errors from ports outside the
                    // evaluated set are collected and dropped, so they never filter rows.
                    ctx.RowErrorConditions = [];
                }
                else if (portErrorDefault != null)
                {
                    // Only the local list sees this port's errors, which keeps them out of the
                    // transform-level filter.
                    localRowErrorConditions = [];
                    ctx.RowErrorConditions = localRowErrorConditions;
                }

                SqlExpr? translated;
                try
                {
                    translated = ctx.TranslateExpression(plan.ExpressionToTranslate, exprTransformation.OutputColumns,
                                     exprTransformation.VariableReferences, ctx.IssueReporterFor(exprTransformation.Id));
                }
                finally
                {
                    liftSession?.EndPort();
                    // Restoring here also covers the case where the collector was never swapped.
                    ctx.RowErrorConditions = rowErrorConditionsBefore;
                }
                // A failed translation records a conversion issue and projects NULL instead of
                // dropping the column.
                if (translated is null)
                {
                    pendingEwis.Add(new PendingEwi(InfPcIssues.TransformationStatementConversionError,
                        new object[] { plan.ExpressionToTranslate }));
                    translated = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
                }
                // Example: with default "0" and captured error e1, the port becomes CASE WHEN e1
                // THEN 0 ELSE translated END, so a row error yields the default instead of
                // removing the row.
                if (localRowErrorConditions is { Count: > 0 })
                {
                    translated = Sql.CaseExpr(
                        null,
                        new SqlCaseOption[]
                        {
                            Sql.CaseWhen(
                                AnyRowError(localRowErrorConditions),
                                TranslateDefaultValue(portErrorDefault!, exprTransformation, ctx, pendingEwis)),
                            Sql.CaseElse(translated)
                        });
                }

                // The boolean coercion is applied before aliasing so the cast wraps the whole CASE
                // when one was built.
                return (Alias(CoercePortTypeIfBooleanValued(translated, plan), plan.AliasName), true);

            case ExpressionColumnKind.PassthroughUpstreamPort:
                // Upstream pass-through ports keep their name and value unchanged.
                return (InfPcTranslationHelpers.BuildSelfAliasedColumn(plan.AliasName), false);

            case ExpressionColumnKind.PassthroughDefaultValue:
                // A commented-out default is used as is; otherwise the default string is
                // translated, with the NULL fallback.
                var commented = InformaticaPowerCenterExpressionHelper.TryTranslateCommentedOutExpression(plan.ExpressionToTranslate);
                if (commented != null)
                {
                    return (Alias(commented, plan.AliasName), true);
                }

                return (Alias(TranslateDefaultValue(plan.ExpressionToTranslate, exprTransformation, ctx, pendingEwis), plan.AliasName), true);

            default:
                // Any other kind defers to the shared pass-through fallback.
                var (fallbackExpression, emitFallbackEwi) = BuildScriptingFallback(exprTransformation, ctx, plan.OutputColumn);
                return (Alias(fallbackExpression, plan.AliasName), !emitFallbackEwi);
        }
    }

    /// <summary>
    /// Gathers this Expression's incoming entity and its distinct direct predecessors in the DAG,
    /// then lets the shared base-class fallback choose an expression for the output column, telling
    /// it which entities are Sequence Generators and which can resolve an origin column for that
    /// name.
    /// </summary>
    private static (SqlExpr Expr, bool EmitEwi) BuildScriptingFallback(
        ExpressionTransformation exprTransformation,
        IInfPcEtlIrToSnowflakeContext ctx,
        Column outputCol)
    {
        var incomingEntity = ctx.GetIncomingEntity(exprTransformation);
        var upstreamTransformations = ctx.DagPipeline.Edges
            .Where(edge => ReferenceEquals(edge.To?.Element, exprTransformation) && edge.From?.Element != null)
            .Select(edge => edge.From!.Element!)
            .Distinct();

        return DbtGeneration.Translations.ExpressionTranslatorBase.BuildPassthroughFallback(
            outputCol.Name,
            incomingEntity?.Element,
            upstreamTransformations,
            entity => entity is InfPcSequenceGeneratorTransformation,
            entity => ctx.GetOriginColumnName(entity, exprTransformation, outputCol.Name) != null);
    }

    /// <summary>
    /// When the Expression is fed by a Sequence Generator, returns the columns the
    /// generator's sibling source links directly to the Expression's downstream
    /// transformations that the Expression body does not itself declare, so they
    /// are carried through the Expression.
    /// </summary>
    private static List<string> ComputeSequenceBypassCarryColumns(
        ExpressionTransformation exprTransformation,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        // Only a Sequence Generator directly upstream triggers carrying; any other incoming entity
        // yields an empty list.
        if (ctx.GetIncomingEntity(exprTransformation)?.Element is not InfPcSequenceGeneratorTransformation sequenceGenerator)
        {
            return new List<string>();
        }

        // Only the first item of the sibling lookup is used; no sibling means nothing to carry.
        var sibling = InfPcSequenceGeneratorTranslatorBase.FindSiblingSource(sequenceGenerator, ctx.DagPipeline).Item1;
        if (sibling is null)
        {
            return new List<string>();
        }

        // Every direct successor of this Expression counts as a target here, whatever its type.
        var expressionTargets = ctx.DagPipeline.Edges
            .Where(e => ReferenceEquals(e.From?.Element, exprTransformation) && e.To?.Element != null)
            .Select(e => e.To!.Element!)
            .ToHashSet();

        // Body input and output names, case-insensitive, so columns the Expression already exposes
        // are not carried a second time.
        var expressionBodyColumns = exprTransformation.InputColumns
            .Concat(exprTransformation.OutputColumns)
            .Select(c => c.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        var siblingCarryColumns = new List<string>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Example: the sibling links ORDER_ID and ORDER_DT to a successor of this Expression, and
        // the body declares ORDER_DT; the result is ["ORDER_ID"]. Edges without SOURCEFIELD
        // metadata, and repeated names in any casing, are skipped.
        foreach (var edge in ctx.DagPipeline.Edges)
        {
            if (!ReferenceEquals(edge.From?.Element, sibling))
            {
                continue;
            }

            if (edge.To?.Element == null || !expressionTargets.Contains(edge.To.Element))
            {
                continue;
            }

            if (!edge.TryGetMetadata("SOURCEFIELD", out string columnName) || string.IsNullOrEmpty(columnName))
            {
                continue;
            }

            if (expressionBodyColumns.Contains(columnName))
            {
                continue;
            }

            if (!seen.Add(columnName))
            {
                continue;
            }

            siblingCarryColumns.Add(columnName);
        }

        return siblingCarryColumns;
    }

    /// <summary>
    /// Builds the function parameters (one per input column, typed from the port) and the
    /// matching call-site arguments, each casting the resolved source column of the
    /// input table alias to the parameter type.
    /// </summary>
    private (List<SqlParameterDeclaration> ParameterDeclarations, List<SqlArgument> CallArguments) BuildUdtfParameters(
        Transformation transformation,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        ExpressionTransformation exprTransformation,
        DagNode<Transformation>? incomingNode)
    {
        // Parameters and arguments are appended in the same order, so each call argument binds to
        // its parameter by position.
        var parameterDeclarations = new List<SqlParameterDeclaration>();
        var callArguments = new List<SqlArgument>();
        foreach (var inputColumn in transformation.InputColumns)
        {
            // The parameter is named after the Expression port, while the argument reads the
            // upstream column that feeds it, which may have a different name.
            var sourceColumnName = ResolveSourceColumnName(infPcContext, exprTransformation, inputColumn, incomingNode);
            var sourceColumn = Sql.MemberAccessExpr(Sql.SingleNameExpr(InputTableAlias), Sql.SimpleName(sourceColumnName));
            var parameterType = InfPcDataTypeMapping.BuildSizedSnowflakeType(inputColumn.DataType, inputColumn.Precision, inputColumn.Scale);
            // Example: port AMT fed by SRC_AMT gives the parameter AMT of the sized type and the
            // argument CAST(input.SRC_AMT AS that type), so the values match the declared
            // parameter types.
            var castArgument = Sql.CastSpecification(Sql.CastOperand(sourceColumn), Sql.CastTargetType(parameterType));
            callArguments.Add(Sql.Argument(castArgument));
            parameterDeclarations.Add(Sql.ParameterDeclarationValue(parameterType, null, Sql.SimpleName(inputColumn.Name)));
        }

        return (parameterDeclarations, callArguments);
    }

    /// <summary>
    /// Builds the column definitions and select expressions for an Expression transformation
    /// that is wired as a reusable function. Returns the RETURNS TABLE column definitions plus
    /// the carry (input.&lt;SOURCE&gt; AS &lt;ALIAS&gt;) and (expr.&lt;NAME&gt;) SELECT projections used by
    /// the call-site CTE.
    /// The abortGated flag (set by the caller from BuildExpressionAbortGate) appends the
    /// __abort_reached carrier to both lists, keeping the emitted definition
    /// and body query symmetric with the non-centralized path.
    /// </summary>
    private (List<SqlColumnDefinition> ResultTableDeclarations, List<SqlExpr> UdtfBodySelectExpressions) BuildUdtfResultSchema(
        Transformation transformation,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        ExpressionTransformation exprTransformation,
        DagNode<Transformation>? incomingNode,
        bool abortGated)
    {
        // Carry projections come first and read the input side directly, so they are not declared
        // in the RETURNS TABLE list.
        var udtfBodySelectExpressions = new List<SqlExpr>();
        var carryMappings = ResolveReusableTargetCarryColumns(transformation, exprTransformation, infPcContext);
        if (carryMappings.Count > 0)
        {
            foreach (var mapping in carryMappings)
            {
                // Example: mapping CUST_ID to CUST_ID projects input.CUST_ID AS CUST_ID at the
                // call site.
                udtfBodySelectExpressions.Add(Sql.ExprAlias(Sql.MemberAccessExpr(Sql.SingleNameExpr(InputTableAlias), Sql.SimpleName(mapping.SourceColumnName)), Sql.AsClause(Sql.SimpleName(mapping.AliasName), true)));
            }
        }

        var resultTableDeclarations = new List<SqlColumnDefinition>();
        // Local ports are dropped from the function's result only when the Expression has local
        // columns, and set-variable local ports are kept even then.
        var usesLocalColumns = EtlExpressionSqlHelper.HasLocalColumns(exprTransformation);
        foreach (var outputColumn in transformation.OutputColumns)
        {
            if (usesLocalColumns && outputColumn is ColumnExpression outputExpression
                                 && outputExpression.IsLocal
                                 && !InfPcSetVariableTranslationHelper.IsSetVariableLocalPort(outputExpression))
            {
                continue;
            }

            // Each kept output port is read back from the function as expr.<name> and declared in
            // RETURNS TABLE with its sized type, so projections and declarations stay aligned one
            // to one.
            var argumentExpression = Sql.MemberAccessExpr(Sql.SingleNameExpr("expr"), Sql.SimpleName(outputColumn.Name));
            udtfBodySelectExpressions.Add(Sql.ExprAlias(argumentExpression, null));

            resultTableDeclarations.Add(
                Sql.ColumnDefinition(
                    Sql.SimpleName(outputColumn.Name),
                    InfPcDataTypeMapping.BuildSizedSnowflakeType(outputColumn.DataType, outputColumn.Precision, outputColumn.Scale),
                    null
                )
            );
        }

        // The gate column is added to both lists as BOOLEAN, so the function returns it and the
        // call site projects it for the raise post-hook.
        if (abortGated)
        {
            udtfBodySelectExpressions.Add(Sql.ExprAlias(
                Sql.MemberAccessExpr(Sql.SingleNameExpr("expr"), Sql.SimpleName("__abort_reached")), null));
            resultTableDeclarations.Add(Sql.ColumnDefinition(
                Sql.SimpleName("__abort_reached"),
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.BOOLEAN), null),
                null));
        }

        return (resultTableDeclarations, udtfBodySelectExpressions);
    }

    /// <summary>
    /// Builds the body query of the reusable Expression function: renders the planned
    /// columns over a source-data CTE that selects the input parameters and, when the
    /// result is a single-CTE WITH over a select, returns that select without its
    /// FROM clause so it reads the parameters directly.
    /// </summary>
    private ISqlQuery GenerateUdtfBodyQuery(
        ExpressionTransformation exprTransformation,
        Transformation transformation,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        SqlExpr? abortReached,
        IReadOnlySet<string> evaluatedPorts)
    {
        // Uses the same unpruned planning as the inline path, so the body renders every port the
        // plans include.
        var (plans, hasContinuityOnlyPort) = BuildColumnPlans(exprTransformation, infPcContext, pruneUnconnectedOutputs: false);
        var pendingEwis = new List<PendingEwi>();
        var (udtfBodySelectExpressions, renderedColumnsByAlias) = BuildRenderedColumns(
            plans,
            plan =>
            {
                // No lift session and no evaluated-port restriction inside the function body; only
                // the abort gating is applied.
                return InfPcAbortGate.TranslateGated(
            infPcContext,
            abortReached != null && evaluatedPorts.Contains(plan.AliasName),
            () => RenderColumn(plan, exprTransformation, infPcContext, pendingEwis, liftSession: null, evaluatedPorts: null));
            });
        // The gate column joins the body projection as a row argument, matching the BOOLEAN column
        // declared in the result schema.
        IReadOnlyCollection<string>? appendRowArgumentColumns = null;
        if (abortReached != null)
        {
            udtfBodySelectExpressions.Add(abortReached);
            appendRowArgumentColumns = new[] { "__abort_reached" };
        }

        // Inside the function the input column names are the parameter names, so this CTE simply
        // selects the parameters.
        var sourceDataCte = Sql.CommonTableExpression(
            Sql.SimpleName(SourceDataName),
            Sql.Select(
                Sql.SelectBody(
                    null,
                    transformation.InputColumns.Select(icol => (SqlExpr)Sql.SingleNameExpr(icol.Name)).ToArray(),
                    null)),
            null,
            null,
            true);

        // No row filter is passed, so the function body never removes rows.
        var query = AssembleWithBody(exprTransformation, sourceDataCte, udtfBodySelectExpressions, renderedColumnsByAlias, hasContinuityOnlyPort, appendRowArgumentColumns, null);
        // Example: WITH source_data AS (SELECT p1, p2) SELECT ... FROM source_data becomes SELECT
        // ... with its clause list emptied, so the expressions read the parameters directly; any
        // other shape is returned unchanged.
        if (query is SqlWithCte withCte &&
            withCte.CTEs is { Count: 1 } ctes &&
            ctes[0] is SqlCommonTableExpression &&
            withCte.Statement is SqlSelect select)
        {
            return select.Copy(select.SelectBody.Copy(null, null, System.Array.Empty<SqlSelectBodyClause>()));
        }

        return query;
    }

    /// <summary>
    /// Generates the CREATE OR REPLACE FUNCTION ... RETURNS TABLE (...) statement for
    /// the given function name, parameter declarations and result schema, with the
    /// body query inside a $$ ... $$ body.
    /// </summary>
    private ISqlStatement GenerateUdtfDefinition(
        string funcName,
        List<SqlParameterDeclaration> parameterDeclarations,
        List<SqlColumnDefinition> resultTableDeclarations,
        ISqlQuery bodyQuery)
    {
        // Produces CREATE OR REPLACE FUNCTION name(parameters) RETURNS TABLE (columns) with the
        // body query inside a $$ ... $$ routine body.
        return SfEmit.Instance.CreateFunction(
            Sql.CreateFunctionStart(new SqlStartOption[] { Sql.OrReplace() }, null),
            Sql.SimpleName(funcName),
            Sql.ParameterList(true, parameterDeclarations.ToArray(), true),
            Sql.ReturnsClause(
                Sql.ReturnsDataType(
                    Sql.TableType(
                        Sql.TableTypeColumnDefinition(
                            Sql.TableElementList(
                                resultTableDeclarations.ToArray()
                            )
                        )
                    ),
                    null
                )
            ),
            null,
            null,
            null,
            null,
            SfEmit.Instance.RoutineBody(
                SfEmit.Instance.DoubleDollarSignBody(
                    new ISqlStatement[] { SfEmit.Instance.QuerySyntax(bodyQuery) }))
        );
    }

    /// <summary>
    /// Builds the call-site CTE that reads the upstream CTE as input and calls the
    /// table function laterally as expr. Returns the call-site CTE (named {cteName})
    /// projected to the given columns.
    /// </summary>
    private SqlCommonTableExpression GenerateLateralCallSite(
        string funcName,
        string upstreamCteName,
        List<SqlArgument> udtfCallArgs,
        List<SqlExpr> projectedColumns,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        ExpressionTransformation exprTransformation)
    {
        // The CTE name comes from the context for this Expression, so downstream translations find
        // the call site under the same name the inline path would use.
        var cteName = infPcContext.GenerateCteName(exprTransformation);
        // Example: FROM upstream AS input, LATERAL fn(CAST(input.SRC_AMT AS ...)) AS expr,
        // projecting input.* carry columns and expr.* outputs; the function runs once per upstream
        // row.
        var innerSelectBody = Sql.SelectBody(
            null,
            projectedColumns.ToArray(),
            new SqlSelectBodyClause[]
            {
                Sql.FromClause(
                    true,
                    new SqlFromElement[]
                    {
                        Sql.TableOrQueryFactor(
                            Sql.SimpleName(upstreamCteName),
                            new ISqlTableFactorOption[] { Sql.AsCorrelationName(false, Sql.SimpleName(InputTableAlias)) }),
                        Sql.LateralTableFactor(
                            Sql.TableValuedFunctionCall(
                                Sql.SimpleName(funcName),
                                Sql.ArgumentList(udtfCallArgs.ToArray()),
                                null),
                            true,
                            new ISqlTableFactorOption[] { Sql.AsCorrelationName(false, Sql.SimpleName("expr")) })
                    })
            }
        );

        return Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            Sql.Select(innerSelectBody),
            null,
            null,
            true
        );
    }

    /// <summary>
    /// Orchestrates the centralized reusable-Expression translation: keys the table function
    /// on the declaring folder and definition name, builds the parameters and the
    /// function definition, wires the lateral call-site CTE downstream
    /// consumers chain over, and emits the function as a deferred orchestration unit.
    /// </summary>
    private SnowflakeTranslationResult GenerateReusableUdtfTranslation(
        Transformation transformation,
        ExpressionTransformation exprTransformation,
        IEtlIrContext context,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        string upstreamCteName)
    {
        // The function is keyed on folder and definition name so that Expressions sharing one
        // reusable definition resolve to one function name.
        var claimingFolder = InfPcSharedObjectNaming.ResolveDeclaringFolder(transformation.DeclaringFolderName, transformation.ContainingFolderName);
        var claimingDefinition = InfPcSharedObjectNaming.ResolveDefinitionName(transformation.DeclaringDefinitionName, transformation.Name);
        var funcName = InfPcSharedObjectNaming.BuildName(claimingFolder, claimingDefinition);
        // Uses the base context interface; the same node feeds the abort gate, parameter
        // resolution and the result schema below.
        var incomingNode = context.GetIncomingEntity(exprTransformation);

        var (retainedColumns, abortReached, evaluatedPorts) = BuildExpressionAbortGate(
            exprTransformation, infPcContext, incomingNode);
        // The shape check matters only when some output ports were not retained.
        if (retainedColumns.Length != exprTransformation.OutputColumns.Count)
        {
            // When only part of the output ports is retained and the Expression carries
            // an abort condition, key the function on the retained shape so callers with
            // different shapes do not share one definition.
            if (abortReached != null
                || InfPcAbortGate.BuildReachedCondition(
                    exprTransformation.OutputColumns.OfType<ColumnExpression>().Select(column => column.Expression)) != null)
            {
                // Example: retained ports "b" and "A" become ["A","B"] after upper-casing and
                // ordinal sorting, and that JSON text is the third naming argument, so the same
                // shape in any order or casing gives the same name.
                var connectedShape = retainedColumns.Select(column => column.Name.ToUpperInvariant())
                    .Order(StringComparer.Ordinal);
                funcName = InfPcSharedObjectNaming.BuildName(claimingFolder, claimingDefinition,
                    JsonSerializer.Serialize(connectedShape));
            }
        }

        var (udtfParameters, udtfCallArgs) = BuildUdtfParameters(transformation, infPcContext, exprTransformation, incomingNode);
        // The abortGated flag keeps the result schema in step with the body query, which appends
        // __abort_reached under the same condition.
        var (resultTableDeclarations, projectedColumns) =
            BuildUdtfResultSchema(transformation, infPcContext, exprTransformation, incomingNode, abortGated: abortReached != null);

        var callSiteCte = GenerateLateralCallSite(funcName, upstreamCteName, udtfCallArgs, projectedColumns, infPcContext, exprTransformation);
        // The definition is built lazily inside the callback, so the body query is rendered only
        // when TryClaimAndBuild invokes it.
        var unit = InfPcSharedObjectEmitter.TryClaimAndBuild(tracker, funcName, funcName, () =>
            GenerateUdtfDefinition(funcName, udtfParameters, resultTableDeclarations,
                GenerateUdtfBodyQuery(exprTransformation, transformation, infPcContext, abortReached, evaluatedPorts)));

        // The call site is always forced into a temp table.
        var outcome = SnowflakeTranslationResult.FromCte(callSiteCte) with { ForceTempTable = true };

        // A null unit leaves ExtraUnits unset.
        if (unit is not null)
        {
            outcome = outcome with { ExtraUnits = new[] { unit } };
        }

        if (abortReached != null)
        {
            // The raise targets the call-site CTE by its unquoted name, which is the name of the
            // forced temp table.
            var terminateStatement = InfPcAbortGate.BuildRaiseWhenReached(
                callSiteCte.QueryName.GetName(NameFormat.Unquoted), exprTransformation.Name);
            outcome = outcome with { PostHookStatements = new[] { terminateStatement } };
        }

        return outcome;
    }

    /// <summary>
    /// Casts a boolean-valued port expression to the port's declared
    /// type, so the projected column keeps the type of the port it feeds.
    /// </summary>
    private static SqlExpr CoercePortTypeIfBooleanValued(
        SqlExpr translated,
        ExpressionColumnPlan plan)
    {
        // Left unchanged when there is no output column, no declared type, or the expression is
        // not provably boolean.
        var column = plan.OutputColumn;
        if (column is null
            || string.IsNullOrWhiteSpace(column.DataType)
            || !IsBooleanValuedExpression(plan.ExpressionToTranslate))
        {
            return translated;
        }

        // Example: a port declared as an integer type holding REG_MATCH(x, 'a') is cast to that
        // sized type, so the column carries the port's declared type instead of BOOLEAN.
        return Sql.ExplicitCast(
            translated,
            InfPcDataTypeMapping.BuildSizedSnowflakeType(column.DataType!, column.Precision, column.Scale));
    }

    /// <summary>
    /// Functions whose result is BOOLEAN in Snowflake.
    /// </summary>
    private static readonly HashSet<string> BooleanReturningFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "reg_match",
    };

    /// <summary>
    /// Recognizes top-level expressions whose static return type is
    /// BOOLEAN in Snowflake. This is intentionally narrow: anything that
    /// cannot be proved is left alone.
    /// </summary>
    private static bool IsBooleanValuedExpression(string? expression)
    {
        // Blank expressions are never treated as boolean.
        if (string.IsNullOrWhiteSpace(expression))
        {
            return false;
        }

        InfExprExpression parsed;
        try
        {
            // Any parse failure counts as not boolean, so the caller leaves the expression uncast.
            parsed = new InfExprParser().ParseExpr(expression);
        }
        catch (System.Exception)
        {
            return false;
        }

        // Parentheses are unwrapped first, so "((REG_MATCH(x,'a')))" is still recognized as a bare
        // call.
        while (parsed is InfExprNestedExpr nested)
        {
            parsed = nested.Expr;
        }

        // Only a bare call to a known boolean-returning function is recognized.
        return parsed is InfExprCall call && BooleanReturningFunctions.Contains(call.FunctionName.Text);
    }

    /// <summary>
    /// Looks for a downstream Update Strategy target with a preceding strategy that dispatches on
    /// one of this Expression's ports. When found and translatable, it stages the target's input
    /// columns plus the translated dispatch as etl_dml_operation__ into a temp table read from the
    /// upstream CTE, and returns true.
    /// </summary>
    private bool TryBuildControlCarrierTempTable(
        ExpressionTransformation exprTransformation,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        string upstreamCteName,
        out SnowflakeTranslationResult? result)
    {
        // Set to null first so every false return leaves no partial result.
        result = null;
        // Only the first qualifying target is considered, in edge order.
        var strategyTarget = infPcContext.DagPipeline.Edges
            .Where(e => ReferenceEquals(e.From?.Element, exprTransformation))
            .Select(e => e.To?.Element)
            .OfType<UpdateStrategyTargetTransformation>()
            .FirstOrDefault(t => t.PrecedingUpdateStrategy is not null);
        var precedingStrategy = strategyTarget?.PrecedingUpdateStrategy;
        // No preceding strategy, or a dispatch that cannot be resolved against this Expression,
        // sends Translate on to the other shapes.
        if (precedingStrategy is null
            || !UpdateStrategyBarePortControlCarrier.TryResolveDispatch(
                precedingStrategy, exprTransformation,
                out var remoteTargetName, out var strategyOperations))
        {
            return false;
        }

        // The resolved dispatch expression is translated in this Expression's scope, with its
        // output columns and variables.
        var dispatchExpression = infPcContext.TranslateExpression(
            remoteTargetName,
            exprTransformation.OutputColumns,
            exprTransformation.VariableReferences,
            infPcContext.IssueReporterFor(exprTransformation.Id));
        // An untranslatable dispatch also falls through to the other shapes instead of failing.
        if (dispatchExpression is null)
        {
            return false;
        }

        dispatchExpression = UpdateStrategyScriptingPlanner.NormalizeControlColumnCase(dispatchExpression);

        // Columns are named after the target's inputs and read from the upstream CTE, and the DML
        // operation column is appended last.
        var selectColumns = strategyTarget!.InputColumns
            .Select(c => (SqlExpr)Sql.SingleNameExpr(Sql.IdentMultipleLines(c.Name)))
            .Append(Alias(dispatchExpression, "etl_dml_operation__"))
            .ToArray();
        var tempSelect = Sql.Select(
            Sql.SelectBody(
                null,
                selectColumns,
                new SqlSelectBodyClause[]
                {
                    Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(upstreamCteName)) })
                }));
        // The temp table is named by the source-qualifier convention applied to this Expression's
        // name.
        var tempTableName = InfPcInlineNamingConventions.TempTableForSourceQualifier(exprTransformation.Name);
        ISqlStatement dmlCarrierTempHook = InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(tempTableName, tempSelect);

        // The staging statement is tagged with the mid-pipeline control-dispatch issue for this
        // transformation id.
        dmlCarrierTempHook = infPcContext.AddIssueToElementForId(
            dmlCarrierTempHook,
            exprTransformation.Id,
            InfPcIssues.MidPipelineControlDispatchTransformation);

        result = new SnowflakeTranslationResult(
            null, null, false, null, dmlCarrierTempHook, tempTableName, null, null, false, null);
        return true;
    }

    /// <summary>
    /// Builds the carrier for an Update Strategy folded into this Expression: projects the
    /// connected ports (translated, or passed through by name) plus the translated strategy
    /// as the DML operation column. When the strategy dispatches on a control column the rows
    /// are staged in a temporary table; otherwise they stay a CTE.
    /// </summary>
    private SnowflakeTranslationResult BuildDownstreamControlCarrier(
        ExpressionTransformation exprTransformation,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        string upstreamCteName,
        UpdateStrategyTransformation carriedUpdateStrategy)
    {
        // Local helper that translates in this Expression's scope with its issue reporter; it
        // returns null on failure.
        SqlExpr? TranslatePortExpression(string expression) =>
            infPcContext.TranslateExpression(expression, exprTransformation.OutputColumns,
                exprTransformation.VariableReferences, infPcContext.IssueReporterFor(exprTransformation.Id));

        // Only plans for connected output ports are projected; the continuity flag is ignored on
        // this path.
        var (plans, _) = BuildColumnPlans(exprTransformation, infPcContext, pruneUnconnectedOutputs: false);
        var plansKept = plans.Where(p => infPcContext.IsOutputColumnConnected(exprTransformation, p.OutputColumn)).ToList();
        var proceedingSelect = new List<SqlExpr>();
        foreach (var plan in plansKept)
        {
            switch (plan.Kind)
            {
                // Expression and default-value ports are both translated, and a failure projects
                // NULL under the port alias.
                case ExpressionColumnKind.Expression:
                case ExpressionColumnKind.PassthroughDefaultValue:
                    var portExpr = TranslatePortExpression(plan.ExpressionToTranslate);
                    proceedingSelect.Add(Alias(portExpr ?? Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)), plan.AliasName));
                    break;
                default:
                    // All other kinds are referenced by name from the upstream CTE.
                    proceedingSelect.Add(Sql.SingleNameExpr(Sql.IdentMultipleLines(plan.AliasName)));
                    break;
            }
        }

        // An untranslatable strategy expression falls back to the insert builtin.
        var strategyExpr = TranslatePortExpression(carriedUpdateStrategy.UpdateStrategyExpression)
            ?? UpdateStrategyScriptingPlanner.InsertBuiltin();
        strategyExpr = UpdateStrategyScriptingPlanner.NormalizeControlColumnCase(strategyExpr);
        proceedingSelect.Add(
            Alias(strategyExpr, "etl_dml_operation__"));

        var controlSelect = Sql.Select(
            Sql.SelectBody(
                null,
                proceedingSelect.ToArray(),
                new SqlSelectBodyClause[]
                {
                    Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(upstreamCteName)) })
                }));

        // Dispatch on a control column stages rows in a temp table tagged with an issue; any other
        // strategy stays a CTE under this Expression's generated name.
        if (UpdateStrategyScriptingPlanner.IsControlColumnDispatch(
                UpdateStrategyScriptingPlanner.AnalyzeOperations(carriedUpdateStrategy.UpdateStrategyExpression)))
        {
            var tempTableName = InfPcInlineNamingConventions.TempTableForSourceQualifier(exprTransformation.Name);
            ISqlStatement stagingStatement = InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(tempTableName, controlSelect);
            stagingStatement = infPcContext.AddIssueToElementForId(
                stagingStatement,
                exprTransformation.Id,
                InfPcIssues.MidPipelineControlDispatchTransformation);
            return new SnowflakeTranslationResult(
                null, null, false, null, stagingStatement, tempTableName, null, null, false, null);
        }

        var carrierCte = Sql.CommonTableExpression(
            Sql.SimpleName(infPcContext.GenerateCteName(exprTransformation)),
            controlSelect,
            null,
            null,
            true);
        return SnowflakeTranslationResult.FromCte(carrierCte);
    }

    /// <summary>
    /// Renders this Expression's columns over an already-built source CTE and wraps the
    /// result in an outer CTE named <paramref name="cteName"/>, prepending the given carry
    /// columns. Expressions that need temp-table promotion are rejected.
    /// </summary>
    internal SqlCommonTableExpression BuildOuterCteOverSourceData(
        ExpressionTransformation exprTransformation,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        SqlCommonTableExpression sourceCte,
        IReadOnlyList<string> prependCarryColumns,
        string cteName)
    {
        // This shared builder renders over a caller-supplied source CTE and cannot promote to a
        // temp table, so a continuity-only port throws.
        var (plans, hasContinuityOnlyPort) = BuildColumnPlans(exprTransformation, infPcContext, pruneUnconnectedOutputs: false);
        if (hasContinuityOnlyPort)
        {
            throw new System.InvalidOperationException(
                $"{nameof(BuildOuterCteOverSourceData)} cannot render Expression '{exprTransformation.Name}': it carries a SET*VARIABLE output port, which requires temp-table promotion the caller must have declined via IsSimplyRenderableExpressionArm before delegating to the shared outer-CTE builder.");
        }

        var pendingEwis = new List<PendingEwi>();
        // No lift session, no evaluated-port restriction, no abort gate and no row filter are used
        // here.
        var (renderedColumns, renderedColumnsByAlias) = BuildRenderedColumns(
            plans,
            plan => RenderColumn(plan, exprTransformation, infPcContext, pendingEwis, liftSession: null, evaluatedPorts: null));
        renderedColumns = PrependCarryColumns(prependCarryColumns, renderedColumns);
        var query = InlinePassThroughSourceData(
            AssembleWithBody(exprTransformation, sourceCte, renderedColumns, renderedColumnsByAlias, hasContinuityOnlyPort, null, null));
        // Issues collected during rendering are attached, deduplicated, to the returned outer CTE.
        return AttachDedupedEwis(WrapInOuterCte(cteName, query), infPcContext, exprTransformation.Id, pendingEwis);
    }

    private static SqlExpr Alias(SqlExpr expr, string aliasName)
    {
        // Aliasing goes through the shared helper so every projected port uses the same aliasing
        // form.
        return InfPcTranslationHelpers.BuildAliasedExpression(expr, aliasName);
    }

    private static List<SqlExpr> PrependCarryColumns(IReadOnlyList<string> carryColumnNames, List<SqlExpr> columns)
    {
        // Example: carry ["ID"] and columns [A, B] give [ID AS ID, A, B]; with no carry names the
        // same list instance comes back unchanged.
        if (carryColumnNames.Count != 0)
        {
            return carryColumnNames
                .Select<string, SqlExpr>(InfPcTranslationHelpers.BuildSelfAliasedColumn)
                .Concat(columns)
                .ToList();
        }

        return columns;
    }
}
