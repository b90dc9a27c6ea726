/*
 * Turns a target (write-destination) transformation into one or more dbt model results. It
 * registers lineage, builds a column plan, and wraps the incoming data in a CTE. It then emits a
 * SELECT of the planned projections, with materialization, hooks, landing location and Ewi issues
 * attached. A per-table accumulated model is kept in the project generation context. The first
 * target for a table stores a one-leg entry. A later target for the same table appends a leg and
 * gets a UNION ALL query over every leg instead. Pre/post SQL is lowered once and travels either
 * as flat hook text or, under dynamic binding, as references to registered synthetic variables.
 * When the target has an error output model, a second model for rejected rows is appended to the
 * results.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using static Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.BaseEtlElementTranslator;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Target Transformation Translator - Converts target transformations directly to SqlSelect AST
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class TargetTranslator : TargetTranslatorBase
{
    /// <summary>
    /// MEF builds this translator; the logger import allows a default, so it is null when no logger
    /// is exported, and all three values are handed to the base class.
    /// </summary>
    [ImportingConstructor]
    public TargetTranslator(IInfPcSqlValueMigrator sqlValueMigrator, IEtlSqlProcessor sqlProcessor, [Import(AllowDefault = true)] ILogger? logger = null)
        : base(sqlValueMigrator, sqlProcessor, logger) { }

    /// <summary>
    /// Order matters: the duplicate check reads the accumulated model before this target stores its
    /// own. The duplicate path with an existing model returns early, because BuildUnionAllModel
    /// writes the accumulated entry itself. If IsDuplicate is true but ExistingModel is null, the
    /// flow reaches StoreAccumulatedTargetModel, which replaces the stored entry with a single leg.
    /// </summary>
    protected override ITranslationResult[] Translate(TargetTransformation target, IEtlIrToDbtContext ctx)
    {
        // Lineage for every table the target writes is keyed to the current file and to this
        // transformation's lineage id; session-level override lineage is added right after.
        RegisterAllTargetWritesLineage(target, ctx.CurrentFileName, ctx.GetLineageIdForTransformation(target));

        // Include workflow/session-level pre/post SQL (TargetLoadOverride)
        RegisterSessionTargetOverrideLineage(SqlProcessor, target, ctx);

        // ====================================================================
        // PHASE 1: Pre-Analysis - gather all column information
        // ====================================================================
        TargetPlan plan = BuildTargetPlan(target, ctx, ctx.CurrentFileName);

        // ====================================================================
        // PHASE 2: Build SqlCommonTableExpression
        // ====================================================================
        var redirectPredicate = target.HasSplitErrorOutput
            ? Sql.Not(Sql.ParenthesizedExpr(new[] { BuildDestinationRejection(target, ctx) }))
            : null;
        // With a split error output, the main model keeps only rows where NOT(rejection) holds.
        // The error model built in AddDestinationErrorOutput filters with the same rejection
        // expression, so rows it selects are the ones removed here.
        SqlCommonTableExpression cte = CreateCteFromInput(target, ctx, whereCondition: redirectPredicate);

        // ====================================================================
        // PHASE 3: Build final SELECT
        // ====================================================================
        var projections = plan.Projections.ToList();

        // If no projections, use SELECT *
        var noProjections = projections.Count == 0;
        // The flag is captured before "*" is added, because the list is no longer empty afterwards
        // and the flag is still needed to attach the no-projection issue further down.
        if (noProjections)
        {
            // An empty plan becomes SELECT * over the source CTE rather than an invalid empty
            // select list.
            projections.Add(Sql.SingleNameExpr("*"));
        }

        // Lower pre/post SQL and flow to both InfPcAccumulatedTargetModel and MartQueryForDbt
        var lowerPreSql = LowerSlot(plan.PreSqlSlot, target, ctx);
        // Each slot is lowered exactly once, because LowerSlot also reports the slot's Ewis; the
        // resulting strings are reused for metadata, synthetic variables and the accumulated
        // model.
        var lowerPostSql = LowerSlot(plan.PostSqlSlot, target, ctx);
        var lowerSessionPreSql = LowerSlot(plan.SessionPreSqlSlot, target, ctx);
        var lowerSessionPostSql = LowerSlot(plan.SessionPostSqlSlot, target, ctx);
        // Bundles the four lowered bodies (any may be null) so the union path and the preamble
        // builder read the same values.
        var hooks = new HookSqlBodies(lowerPreSql, lowerPostSql, lowerSessionPreSql, lowerSessionPostSql);

        // Get normalized alias for the model name (using shared helper)
        var martName = GetModelName(target, ctx);
        // The check result says whether an accumulated model already exists under this target's
        // table or model name, and supplies the alias to use.
        TargetHelper.TargetModelCheckResult checkResult = GetAliasForTargetModel(target, ctx, martName);
        // An ingestion landing pin overrides the computed alias with the pinned table name.
        string alias = target.IngestionLanding?.Table ?? checkResult.Alias;

        // SELECT with single FROM clause, connected directly to CTE
        var fromClause = Sql.FromClause(
            true, // joinToFollowing: true for SELECT-only statements
            new SqlFromElement[] { Sql.TableOrQueryFactor(
                Sql.SimpleName(SourceDataName),
                new ISqlTableFactorOption[] { Sql.AsCorrelationName(true, Sql.SimpleName(SourceDataAlias)) }
            ) }
        );

        // Build with CTE wrapping the SELECT
        var selectBody = Sql.SelectBody(null, [.. projections], new SqlSelectBodyClause[] { fromClause });
        // The FROM reads SourceDataName under SourceDataAlias, the same correlation alias that
        // BuildUnionAllModel gives every leg.
        var select = Sql.Select(selectBody);
        // Produces WITH <cte> SELECT <projections> FROM SourceDataName AS SourceDataAlias.
        var withCte = Sql.WithCte(select, null, new SqlWithElement[] { cte });

        // ====================================================================
        // PHASE 3b: Duplicate target (issue 730) — UNION ALL model
        // ====================================================================
        if (checkResult.IsDuplicate && checkResult.ExistingModel != null)
        {
            // The early return skips every per-target issue below and the
            // StoreAccumulatedTargetModel call. The union model replaces the earlier model for the
            // same table, and the error output model, if any, is still appended.
            return AddDestinationErrorOutput(target, ctx, BuildUnionAllModel(target, ctx, martName, projections, cte, checkResult, hooks, plan.NeedsDynamicBinding));
        }

        // Add issue setting variable to SELECT AST when duplicate target table detected
        if (checkResult.IsDuplicate)
        {
            // AddIssueToElement returns a possibly wrapped node, so withCte is reassigned after
            // each call and the issues added below stack on the same node.
            withCte = ctx.AddIssueToElement(
                withCte,
                ctx.IssueNameForMultipleTargetForModel,
                target.TableName ?? martName);
        }

        // Add issue setting variable to SELECT AST when sql file is only generating an empty select
        if (noProjections)
        {
            // Flags a model whose select list is only the "*" added above.
            withCte = ctx.AddIssueToElement(
                withCte,
                IssueName.InfPcNoProjection,
                target.TableName ?? martName);
        }

        // Add issue for self-referencing target (INSERT INTO ... SELECT FROM same table)
        if (plan.IsSelfReferencingTarget)
        {
            // Flagged when the plan finds the target reads from the same table it writes.
            withCte = ctx.AddIssueToElement(
                withCte,
                IssueName.SnowConvertEtlTargetTableNameReference,
                target.TableName ?? martName);
        }

        // Report ingestion-relocation pin
        if (target.IngestionLanding is { } pinned)
        {
            // Reports both the original database.schema.table display name and the pinned landing
            // location.
            withCte = ctx.AddIssueToElement(
                withCte,
                IssueName.EtlDatabaseIngestionWriteRetargeted,
                RelationalLandingSqlNames.FormatDisplayName(target.Database, target.SchemaName, target.TableName),
                RelationalLandingSqlNames.FormatDisplayName(pinned));
        }

        // Report EWI for unconnected input columns with defaults
        foreach (var col in target.UnconnectedColumns.Where(c => c.IsNotNullWithoutTableDefault))
        {
            // One issue per unconnected input column flagged IsNotNullWithoutTableDefault; such
            // columns get no value in the generated SELECT.
            withCte = ctx.AddIssueToElement(
                withCte,
                IssueName.SnowConvertEtlNotNullInputFieldIgnored,
                col.Name);
        }

        // Records the access mode in the assessment report when the target has one.
        ReportAccessModeIfAvailable(target, ctx);

        // Adds at most one table-name or schema-variable issue; see ReportTableNamePrefixIssues
        // for the priority order.
        withCte = ReportTableNamePrefixIssues(target, ctx, martName, withCte);

        // Placeholders are replaced where the model is printed (GetModelQueryString).

        // ====================================================================
        // PHASE 3c: Sidecar DML metadata — {{ config(...) }} rendering mode
        // ====================================================================
        // When dynamic binding is needed, the model gets a Jinja2 config
        // preamble built from synthetic variables instead of static hooks.
        string[] targetColumnNames = target.OrderedTargetColumns.Select(c => c.Name).ToArray();
        // Both branches below assign the metadata and the mart; the metadata is also stored in the
        // accumulated model.
        DbtArtifactMetadata martMetadata;
        MartQueryForDbt mart;
        if (plan.NeedsDynamicBinding)
        {
            // This prefix (context name + "_" + synthetic name) is computed the same way in
            // StoreAccumulatedTargetModel and BuildUnionAllModel, so the hook variable names line
            // up with the registered variables.
            var synVarName = DynamicBindingHelper.GenerateSyntheticVarName(target.Name);
            // Yields null when there is no pre or post SQL at all.
            var configPreamble = BuildDynamicBindingPreamble($"{ctx.CurrentContextName}_{synVarName}", hooks);

            // Static hooks stay null in this branch because the hook SQL is carried by the Jinja
            // preamble instead.
            martMetadata = ApplyLandingLocation(new DbtArtifactMetadata(
                Materialization: plan.DynamicBindingMaterialization,
                PreHook: null,
                PostHook: null,
                IncrementalStrategy: null,
                MergeUpdateColumns: null,
                TargetColumnNames: targetColumnNames), target);

            // Registers the session pre/post SQL as synthetic variables under the same name the
            // preamble references.
            DynamicBindingHelper.RegisterSyntheticVariables(ctx, synVarName,
                target.InfPcSession().WorkflowName,
                target.InfPcSession().SessionName,
                sessionSqlOverride: null,
                sessionPreSql: hooks.SessionPreSql,
                sessionPostSql: hooks.SessionPostSql);

            // Self-referencing targets are materialized as a table.
            if (plan.IsSelfReferencingTarget)
            {
                // Doubled braces in the interpolated string produce literal "{{" and "}}". With an
                // existing preamble P the result is "{{ config(materialized='table') }}\nP"; with
                // none, only the config line.
                configPreamble = configPreamble is null
                    ? "{{ config(materialized='table') }}"
                    : $"{{{{ config(materialized='table') }}}}\n{configPreamble}";
            }

            // The mart carries both the metadata and the preamble; the preamble holds the hook
            // wiring.
            mart = new MartQueryForDbt(withCte, martName, target, martMetadata, alias)
            {
                JinjaConfigPreamble = configPreamble,
            };
        }
        else
        {
            // Null or empty lowered SQL gives no hook; otherwise its double quotes are escaped
            // before the text is stored as hook metadata.
            var preHook = !string.IsNullOrEmpty(lowerPreSql) ? DynamicBindingHelper.EscapeDoubleQuotes(lowerPreSql) : null;
            var postHook = !string.IsNullOrEmpty(lowerPostSql) ? DynamicBindingHelper.EscapeDoubleQuotes(lowerPostSql) : null;
            // Starts from the plan's materialization, which may be null; the mapped-sink case
            // below overrides it.
            var materialization = plan.Materialization;
            // When the destination has columns the graph does not map, stage the model as a view
            // and land the mapped columns through an explicit INSERT in the post-hook.
            var mappedSinkInsert = BuildMappedSinkInsert(target, plan);
            // When a mapped-sink INSERT applies, the alias is dropped, the model becomes a view,
            // and the INSERT replaces any lowered post SQL as the only post-hook.
            if (mappedSinkInsert != null)
            {
                alias = null;
                materialization = DbtModelMaterialization.View;
                postHook = mappedSinkInsert;
            }
            // Landing location is applied last, so a pinned database and schema win over defaults.
            martMetadata = ApplyLandingLocation(new DbtArtifactMetadata(
                Materialization: materialization,
                PreHook: preHook,
                PostHook: postHook,
                IncrementalStrategy: null,
                MergeUpdateColumns: null,
                TargetColumnNames: targetColumnNames), target);
            // No preamble here; hooks travel in metadata.
            mart = new MartQueryForDbt(withCte, martName, target, martMetadata, alias);
        }

        // ====================================================================
        // PHASE 4: Store accumulated target model for multi-target UNION ALL (issue 730)
        // ====================================================================
        StoreAccumulatedTargetModel(
            target, ctx, martName, alias, martMetadata, projections, cte,
            lowerPreSql, lowerPostSql, lowerSessionPreSql, lowerSessionPostSql,
            plan.NeedsDynamicBinding);

        // The main mart comes first, followed by an error output model when the target defines
        // one.
        return AddDestinationErrorOutput(target, ctx, [mart]);
    }

    /// <summary>
    /// Builds one predicate per error-output check and combines them into a single expression. Each
    /// check's destination name is matched case-insensitively against the input columns. On a match
    /// the resolved source column name is used; otherwise the destination name is used unchanged.
    /// </summary>
    private static SqlExpr BuildDestinationRejection(TargetTransformation target, IEtlIrToDbtContext ctx)
    {
        var incoming = ctx.GetIncomingEntity(target);
        var redirectPredicates = DestinationErrorOutputRules.BuildRedirectPredicates(
            target.ErrorOutputChecks,
            check =>
            {
                var name = check.DestinationName;
                var inputColumn = target.InputColumns.FirstOrDefault(candidate =>
                    string.Equals(candidate.Name, check.DestinationName, StringComparison.OrdinalIgnoreCase));
                if (inputColumn != null)
                {
                    // Rewrites to the name the source-data CTE exposes, so the predicate refers to
                    // a column that exists in the CTE.
                    name = SourceColumnName(target, ctx, inputColumn, incoming);
                }

                return Sql.SingleNameExpr(Sql.IdentMultipleLines(name));
            });
        return DataConvertDispositionRules.CombineRedirectPredicates(redirectPredicates);
    }

    /// <summary>
    /// Resolves a column through the source-data CTE builder, then sanitizes it. The main and error
    /// models use this, so their column names agree.
    /// </summary>
    private static string SourceColumnName(
        TargetTransformation target,
        IEtlIrToDbtContext ctx,
        Column column,
        Dag.DagNode<Transformation> incoming)
    {
        var resolved = EtlSourceDataCteBuilder.ResolveSourceColumnName(ctx, target, column, incoming);
        return EtlNameUtilities.SanitizeIdentifier(resolved);
    }

    /// <summary>
    /// Returns the results untouched when the target has no error output model; otherwise appends a
    /// model that selects the connected source columns of rejected rows.
    /// </summary>
    private ITranslationResult[] AddDestinationErrorOutput(TargetTransformation target, IEtlIrToDbtContext ctx, ITranslationResult[] results)
    {
        if (!target.HasErrorOutputModel)
        {
            return results;
        }

        var incoming = ctx.GetIncomingEntity(target);
        // Only connected input columns are kept. Names are de-duplicated after resolution, so two
        // input columns resolving to the same source name give one output column.
        var errorColumns = target.InputColumns
            .Where(column => ctx.IsInputColumnConnected(target, column))
            .Select(column => SourceColumnName(target, ctx, column, incoming))
            .Distinct()
            .Select(name => (SqlExpr)Sql.SingleNameExpr(Sql.IdentMultipleLines(name)));

        // Conversion failures already carry their own Ewi through ErrorOutputChecks; a
        // row with no reason at all gets the generic destination rejection below.
        SqlExpr rejection = Sql.LiteralExpr(Sql.Literal("FALSE", Miberia.AnsiSql.AST.LiteralKind.Boolean));
        // Without a split error output the rejection is the literal FALSE and no extra issue is
        // attached.
        IssueName? rejectionIssue = null;
        if (target.HasSplitErrorOutput)
        {
            rejection = BuildDestinationRejection(target, ctx);
            rejectionIssue = IssueName.InfPcFileDestinationRejectSemanticsUnavailable;
        }

        // A fresh CTE without the NOT(...) filter, so the error model sees every incoming row and
        // applies the rejection itself.
        var errorCte = CreateCteFromInput(target, ctx);
        var errorModel = CreateErrorOutputModel(
            target,
            ctx,
            errorCte,
            errorColumns,
            rejection,
            rejectionIssue,
            SsisNameUtilities.GetFormattedSsisIdentifier($"{target.Name}_error_output"),
            "Destination Error Output");

        // Keeps the incoming results in order and appends the error model last.
        return [.. results, errorModel];
    }

    /// <summary>
    /// A landing pin yields a copy (record with) of the metadata carrying the pinned database and
    /// schema, with the schema marked absolute; without a pin the metadata is returned unchanged.
    /// </summary>
    private static DbtArtifactMetadata ApplyLandingLocation(
        DbtArtifactMetadata metadata,
        TargetTransformation target) =>
        target.IngestionLanding is { } landing
            ? metadata with
            {
                TargetDatabase = landing.Database,
                TargetSchema = landing.Schema,
                TargetSchemaIsAbsolute = true,
            }
            : metadata;

    /// <summary>
    /// Returns null for a missing slot. Variable definitions come from the context only when it
    /// implements IContextWithVariables, otherwise null is passed to the migrator. Ewis from the
    /// slot are reported against this target.
    /// </summary>
    private string? LowerSlot(
        SourceIdentificationResult? slot,
        TargetTransformation target,
        IEtlIrToDbtContext ctx)
    {
        if (slot is null) return null;

        var allDefs = (ctx as IContextWithVariables)?.AllDefinitions;
        var body = SqlValueMigrator.MigrateToJinjaBody(slot, allDefs, ctx.CurrentContextName);
        if (slot.Ewis is { Count: > 0 })
            ReportEwisInQueryConversion(target, ctx, slot.Ewis);
        return body;
    }

    /// <summary>
    /// Stores a single-leg <see cref="InfPcAccumulatedTargetModel"/> for the target
    /// so that later targets writing the same table can be combined with UNION ALL.
    /// Pre/post hooks are kept as variable references when dynamic binding is
    /// needed, and as flat hook bodies otherwise.
    /// </summary>
    private void StoreAccumulatedTargetModel(
        TargetTransformation target, IEtlIrToDbtContext ctx,
        string martName, string? alias, DbtArtifactMetadata metadata,
        List<SqlExpr> columns, SqlCommonTableExpression cte,
        string? preSql, string? postSql,
        string? sessionPreSql, string? sessionPostSql,
        bool needsDynamicBinding)
    {
        // Same key as BuildUnionAllModel uses: the table name when present, else the mart name.
        var targetModelName = target.TableName ?? martName;
        // Each leg keeps the CTE's inner query, the projections, no update-strategy operations and
        // the target, so a later union can rebuild this target's SELECT.
        var leg = new InfPcAccumulatedTargetLeg(
            (SqlSelect)cte.Query,
            columns.ToArray(),
            UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.None,
            string.Empty,
            target);

        var syntheticHooks = new List<string>();
        var syntheticPostHooks = new List<string>();

        if (needsDynamicBinding)
        {
            var synVarName = DynamicBindingHelper.GenerateSyntheticVarName(target.Name);
            var varPrefix = $"{ctx.CurrentContextName}_{synVarName}";

            // A pre-hook reference is added when either the target or the session pre SQL exists,
            // even though only the target body is passed in.
            if (!string.IsNullOrEmpty(preSql) || !string.IsNullOrEmpty(sessionPreSql))
            {
                syntheticHooks.Add(DynamicBindingHelper.FormatVarHookElement($"{varPrefix}_pre_sql", preSql));
            }

            if (!string.IsNullOrEmpty(postSql) || !string.IsNullOrEmpty(sessionPostSql))
            {
                syntheticPostHooks.Add(DynamicBindingHelper.FormatVarHookElement($"{varPrefix}_post_sql", postSql));
            }
        }
        else
        {
            // The non-dynamic path copies metadata hooks, which are the escaped bodies, or the
            // mapped-sink INSERT when one replaced the post-hook.
            if (!string.IsNullOrEmpty(metadata.PreHook))
            {
                syntheticHooks.Add(DynamicBindingHelper.FormatFlatHookElement(metadata.PreHook));
            }

            if (!string.IsNullOrEmpty(metadata.PostHook))
            {
                syntheticPostHooks.Add(DynamicBindingHelper.FormatFlatHookElement(metadata.PostHook));
            }
        }

        // Overwrites any entry stored under the same key with this single-leg model.
        ctx.ProjectGenerationContext.SetAccumulatedTargetModel(
            targetModelName,
            new InfPcAccumulatedTargetModel(
                MartName: martName,
                Alias: alias,
                Metadata: metadata,
                Transformation: target,
                Legs: [leg],
                PreHooks: syntheticHooks,
                PostHooks: syntheticPostHooks));
    }

    /// <summary>
    /// Appends this target as a new leg to the existing model and rebuilds the whole query. Each
    /// leg gets a CTE named source_N. Each leg SELECT reads its CTE under SourceDataAlias, and all
    /// leg SELECTs are joined with UNION ALL. The updated model is stored back under the table key.
    /// </summary>
    private ITranslationResult[] BuildUnionAllModel(
        TargetTransformation target, IEtlIrToDbtContext ctx,
        string martName, List<SqlExpr> columns, SqlCommonTableExpression cte,
        TargetHelper.TargetModelCheckResult checkResult, HookSqlBodies hooks,
        bool needsDynamicBinding)
    {
        var existingModel = checkResult.ExistingModel!;

        var legs = new List<InfPcAccumulatedTargetLeg>(existingModel.Legs)
        {
            new InfPcAccumulatedTargetLeg(
                (SqlSelect)cte.Query,
                columns.ToArray(),
                UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.None,
                string.Empty,
                target)
        };

        // Build per-leg CTEs wrapping each leg's SELECT under a correlation
        // alias, connected with UNION ALL.
        var legCtes = new List<SqlWithElement>();
        var legSelects = new List<SqlSelect>();
        for (var i = 0; i < legs.Count; i++)
        {
            // Aliases are 1-based: legs 0 and 1 become source_1 and source_2.
            var legAlias = $"source_{i + 1}";
            var leg = legs[i];
            // The CTE body is the leg's stored inner query.
            legCtes.Add(Sql.CommonTableExpression(Sql.SimpleName(legAlias), leg.CteInnerQuery));
            var legFromClause = Sql.FromClause(
                true, // joinToFollowing
                new SqlFromElement[] { Sql.TableOrQueryFactor(
                    Sql.SimpleName(legAlias),
                    new ISqlTableFactorOption[] { Sql.AsCorrelationName(true, Sql.SimpleName(SourceDataAlias)) }
                ) }
            );
            // Each leg projects its own stored output columns, so every leg's column order must
            // match for UNION ALL.
            var selectBody = Sql.SelectBody(null, [.. leg.OutputColumns], new SqlSelectBodyClause[] { legFromClause });
            legSelects.Add(Sql.Select(selectBody));
        }

        // Build the SetOperation chain: UNION ALL between each connected pair
        var unionParts = new List<ISqlQuery>();
        // Starts at 1 because legSelects[0] is the left side. With three legs: left = select 1,
        // parts = [UNION ALL select 2, UNION ALL select 3]; with one leg, parts is empty.
        for (var i = 1; i < legSelects.Count; i++)
        {
            // joinKeyword = "UNION", setQuantifier = "ALL"
            unionParts.Add(Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), legSelects[i]));
        }

        var setOperation = Sql.SetOperation(
            left: legSelects[0],
            parts: [.. unionParts]);

        // Wrap: WITH source_1 AS (...), source_2 AS (...) SELECT ... UNION ALL SELECT ...
        var withCte = Sql.WithCte(setOperation, null, legCtes.ToArray());
        // Every union model carries the duplicate-targets issue.
        withCte = ctx.AddIssueToElement(
            withCte,
            ctx.IssueNameForDuplicateTargetsUnionAll);

        // Flat hook SQL into additional pre/post hooks. When the incoming leg
        // used dynamic config (SessionVariable-resolved hooks), the new leg's
        // hook bodies must also use Jinja variable references.
        var updatedPreHooks = new List<string>(existingModel.PreHooks);
        var updatedPostHooks = new List<string>(existingModel.PostHooks);

        if (!needsDynamicBinding)
        {
            if (!string.IsNullOrEmpty(hooks.PreSql))
            {
                updatedPreHooks.Add(DynamicBindingHelper.FormatFlatHookElement(hooks.PreSql));
            }

            if (!string.IsNullOrEmpty(hooks.PostSql))
            {
                updatedPostHooks.Add(DynamicBindingHelper.FormatFlatHookElement(hooks.PostSql));
            }
        }
        else
        {
            // Uses the same variable prefix as the single-target paths, so this leg's references
            // resolve to the variables registered just below.
            var synVarName = DynamicBindingHelper.GenerateSyntheticVarName(target.Name);
            var varPrefix = $"{ctx.CurrentContextName}_{synVarName}";

            // Register the new leg session hooks as synthetic variables
            DynamicBindingHelper.RegisterSyntheticVariables(ctx, synVarName,
                target.InfPcSession().WorkflowName,
                target.InfPcSession().SessionName,
                sessionSqlOverride: null,
                sessionPreSql: hooks.SessionPreSql,
                sessionPostSql: hooks.SessionPostSql);

            if (!string.IsNullOrEmpty(hooks.PreSql) || !string.IsNullOrEmpty(hooks.SessionPreSql))
            {
                updatedPreHooks.Add(DynamicBindingHelper.FormatVarHookElement(
                    $"{varPrefix}_pre_sql", hooks.PreSql));
            }

            if (!string.IsNullOrEmpty(hooks.PostSql) || !string.IsNullOrEmpty(hooks.SessionPostSql))
            {
                updatedPostHooks.Add(DynamicBindingHelper.FormatVarHookElement(
                    $"{varPrefix}_post_sql", hooks.PostSql));
            }
        }

        // The stored copy keeps the first model's mart name, alias, metadata and transformation;
        // only the legs and hook lists change.
        ctx.ProjectGenerationContext.SetAccumulatedTargetModel(
            target.TableName ?? martName,
            existingModel with { Legs = legs, PreHooks = updatedPreHooks, PostHooks = updatedPostHooks });

        // Reported here because Translate returns before its own access-mode report on this path.
        ReportAccessModeIfAvailable(target, ctx);
        // When any hooks were accumulated, the mart needs a Jinja config block
        // that lists them.
        if (updatedPreHooks.Count > 0 || updatedPostHooks.Count > 0)
        {
            // When any hooks exist, they move into a Jinja config block. The mart then gets empty
            // default metadata, so the existing model's metadata is not applied in this case.
            var dynamicConfig = DynamicBindingHelper.BuildDynamicConfigBlockWithLists(
                preHookElements: updatedPreHooks,
                postHookElements: updatedPostHooks);
            var mart = new MartQueryForDbt(
                withCte, existingModel.MartName, existingModel.Transformation,
                new DbtArtifactMetadata(), existingModel.Alias)
            {
                JinjaConfigPreamble = dynamicConfig,
            };
            return [mart];
        }

        // Without hooks, the first model's metadata and alias are reused unchanged.
        var unionMart = new MartQueryForDbt(
            withCte, existingModel.MartName, existingModel.Transformation,
            existingModel.Metadata, existingModel.Alias);
        return [unionMart];
    }

    /// <summary>
    /// Pre and post flags each consider target and session SQL; an empty block returns null, so the
    /// self-referencing branch emits only the table config line.
    /// </summary>
    private static string? BuildDynamicBindingPreamble(string varPrefix, HookSqlBodies hooks)
    {
        var hasPreHook = !string.IsNullOrEmpty(hooks.PreSql) || !string.IsNullOrEmpty(hooks.SessionPreSql);
        var hasPostHook = !string.IsNullOrEmpty(hooks.PostSql) || !string.IsNullOrEmpty(hooks.SessionPostSql);
        var block = DynamicBindingHelper.BuildDynamicConfigBlock(
            varPrefix,
            hasPreHook,
            hasPostHook,
            hooks.PreSql,
            hooks.PostSql);
        return !string.IsNullOrEmpty(block) ? block : null;
    }

    /// <summary>
    /// Nothing is recorded when the access mode is null; otherwise its string form is stored under
    /// "accessMode" for the target id.
    /// </summary>
    private static void ReportAccessModeIfAvailable(TargetTransformation target, IEtlIrToDbtContext ctx)
    {
        if (target.AccessMode != null)
        {
            ctx.AssessmentReportsServiceForContainer.RegisterAdditionalInfo(target.Id, "accessMode", target.AccessMode.ToString());
        }
    }

    /// <summary>
    /// Returns an INSERT only when all of these hold: the destination has unmapped columns, the
    /// plan has insert columns, the plan chose no materialization, there is no ingestion landing, a
    /// table name exists and the destination is physical. For schema S and table T with insert
    /// columns a and b, the result is INSERT INTO S'.T' (a, b) SELECT a, b FROM {{ this }}, where
    /// S' and T' are the sanitized names.
    /// </summary>
    private static string? BuildMappedSinkInsert(TargetTransformation target, TargetPlan plan)
    {
        if (target.UnmappedExternalColumns.Count == 0
            || plan.InsertColumns.Count == 0
            || plan.Materialization != null
            || target.IngestionLanding != null
            || string.IsNullOrEmpty(target.TableName)
            || !IsPhysicalTableDestination(target))
        {
            return null;
        }

        var tableName = EtlNameUtilities.SanitizeIdentifier(target.TableName);
        // Without a schema name the relation is the sanitized table name alone.
        var relation = string.IsNullOrEmpty(target.SchemaName)
            ? tableName
            : $"{EtlNameUtilities.SanitizeIdentifier(target.SchemaName)}.{tableName}";
        var columns = string.Join(", ", plan.InsertColumns);
        // Four braces in the interpolated string emit the literal "{{ this }}", which dbt resolves
        // to the model's own view.
        var insert = $"INSERT INTO {relation} ({columns}) SELECT {columns} FROM {{{{ this }}}}";
        return DynamicBindingHelper.EscapeDoubleQuotes(insert);
    }

    /// <summary>
    /// A null access mode, "0" or "3" count as a physical table destination; any other value
    /// disables the mapped-sink INSERT.
    /// </summary>
    private static bool IsPhysicalTableDestination(TargetTransformation target) =>
        target.AccessMode is null or "0" or "3";

    private static TargetHelper.TargetModelCheckResult GetAliasForTargetModel(
        TargetTransformation target, IEtlIrToDbtContext ctx, string martName)
    {
        // Looks up the accumulated-model registry by mart name and table name.
        return TargetHelper.GetAliasForTargetModelName(ctx, martName, target.TableName);
    }

    /// <summary>
    /// Attaches an Ewi to the mart's WITH clause when its target-table name is
    /// over-qualified, when a schema variable could not be resolved, or when a
    /// schema variable fell back without a declared target override.
    /// Returns the possibly-wrapped Ewi-bearing node.
    /// </summary>
    private static T ReportTableNamePrefixIssues<T>(
        TargetTransformation target, IEtlIrToDbtContext ctx,
        string martName, T withCte)
        where T : class, ICompound
    {
        // The checks run in priority order and only the first match adds an issue: over-qualified
        // prefix, then unresolved schema variable, then schema-variable fallback.
        var pin = DbtTargetSchemaPin.Resolve(target, ctx);
        var multiPartPrefix = pin.OverQualifiedPrefix;
        if (multiPartPrefix != null)
        {
            return ctx.AddIssueToElement(
                withCte,
                IssueName.InfPcTargetTableOverQualifiedReference,
                target.TableName ?? martName,
                multiPartPrefix);
        }

        var variableFqn = pin.UnresolvedVariableName;
        if (variableFqn != null)
        {
            return ctx.AddIssueToElement(
                withCte,
                IssueName.InfPcSchemaVariableUnresolved,
                target.TableName ?? martName,
                variableFqn);
        }

        var schemaVarName = pin.SchemaVar;
        // No schema variable means there is nothing more to report.
        if (schemaVarName is null) return withCte;

        // A context that does not implement IInfPcDbtOverrideContext, or has no location override,
        // counts as having no declared override.
        var isDeclaredOverride = (ctx as IInfPcDbtOverrideContext)?.LocationOverride?.FindTargetOverrideForModel(martName) != null;
        if (isDeclaredOverride) return withCte;

        // The fallback issue is added only when a schema variable exists and no declared target
        // override covers this model.
        return ctx.AddIssueToElement(
            withCte,
            IssueName.InfPcSchemaVariableFallbackIgnored,
            target.TableName ?? martName,
            schemaVarName);
    }

    /// <summary>
    /// Returns the normalized model name for the target transformation.
    /// </summary>
    private static string GetModelName(TargetTransformation target, IEtlIrToDbtContext ctx)
    {
        // AccessMode "1" names the model after the input variable's value; otherwise
        // the table name is used when requested, else the context's model name.
        return target.AccessMode == "1"
            ? SsisNameUtilities.GetNormalizedRowsetValue(
                target.VariableReferences.Single(v => v.IsInput).ReferencedVariable.Value.ToString()!)
            : (!string.IsNullOrEmpty(target.TableName) && target.UseTableNameAsFileName
            ? target.TableName!
            : ctx.GetModelName(target));
    }
}
