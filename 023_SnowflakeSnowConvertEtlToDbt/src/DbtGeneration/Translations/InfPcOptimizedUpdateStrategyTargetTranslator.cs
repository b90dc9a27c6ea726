/*
 * Turns a target whose Update Strategy expression is inlined into one or more dbt artifacts,
 * mostly a mart model plus, in some cases, an incremental strategy macro. The expression is
 * analyzed into operation flags, and a branch is chosen: no output for pure REJECT, a DELETE
 * pre-hook with a no-row body for DELETE alone, a DELETE pre-hook plus a filtered merge when
 * DELETE is mixed with other operations, an append or table model for INSERT, and a merge or
 * update_only model for UPDATE or INSERT+UPDATE. Every model built here is registered in the
 * project generation context as an accumulated target model keyed by table name. When a later
 * target resolves to a duplicate model name, its leg is added to the stored model, which is then
 * re-emitted as a UNION ALL of all legs. If those legs mix UPDATE and INSERT, the model is instead
 * rendered as raw Jinja: UPDATE pre-hooks, then NOT EXISTS inserts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using UpdateStrategyOperations = Snowflake.SnowConvert.EtlToDbt.DbtGeneration.UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations;
using UpdateStrategyExpressionAnalyzer = Snowflake.SnowConvert.EtlToDbt.DbtGeneration.UpdateStrategyExpressionAnalyzer;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translator for the optimized <see cref="OptimizedUpdateStrategyTargetTransformation"/>.
/// It inlines the Update Strategy expression onto the target — reading from the data
/// transformation that precedes the targets (skipping the separate Update Strategy node)
/// — and branches on the analyzed <c>DD_*</c> operations.
///
/// <para>
/// Because several optimized targets can share one upstream model, every operation branch
/// is expressed as <see cref="InfPcAccumulatedTargetLeg"/> rows funnelled into the single
/// <see cref="InfPcAccumulatedTargetModel"/> for the mart model. Branch taxonomy:
/// </para>
/// <list type="bullet">
///   <item><description><c>REJECT</c>-only → <see cref="TranslateStaticReject"/> (no model output).</description></item>
///   <item><description>Pure <c>DD_DELETE</c> → emit pre-hook only, with a <c>WHERE FALSE</c> model body.</description></item>
///   <item><description>Union of <c>DD_UPDATE</c>/<c>DD_INSERT</c> (operation expression only) → incremental <c>merge</c> model.</description></item>
///   <item><description>Union including <c>DD_DELETE</c> → DELETE pre_hook plus an incremental <c>merge</c> model filtered to the remaining operations.</description></item>
/// </list>
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class InfPcOptimizedUpdateStrategyTargetTranslator
    : BaseGenericTransformationTranslator<OptimizedUpdateStrategyTargetTransformation>
{
    /// <summary>
    /// Fallback value for <c>unique_key</c> when no primary key is configured on the target.
    /// This should not happen in practice since configurators enforce PK columns.
    /// </summary>
    private const string NoKeyColumnFallbackValue = "NO_KEY_COLUMN";

    // DBT incremental strategy names. These are written literally into the generated
    // configuration (`incremental_strategy='merge'`).
    private const string MergeIncrementalStrategy = "merge";
    private const string AppendIncrementalStrategy = "append";
    /// <summary>
    /// Written as the strategy when the target is in update-only write mode; such models are
    /// returned together with the macro from CreateUpdateOnly so dbt can resolve the strategy name.
    /// </summary>
    private const string UpdateOnlyIncrementalStrategy = "update_only";
    /// <summary>
    /// Set by WithReconciledMergeUpdateColumns when the legs of a merged model update different
    /// non-key column sets. The model is then returned with the macro from CreateMergeByUpdateLeg.
    /// </summary>
    private const string MergeByUpdateLegStrategy = "merge_by_update_leg";
    /// <summary>
    /// Extra column added to every UNION ALL branch when per-leg update columns are in use, holding
    /// the leg number starting at 1. A target that already has a column of this name (compared
    /// case-insensitively) disables per-leg columns entirely.
    /// </summary>
    private const string UpdateLegMarkerColumn = "etl_update_leg__";

    private readonly Microsoft.Extensions.Logging.ILogger logger;

    [ImportingConstructor]
    public InfPcOptimizedUpdateStrategyTargetTranslator(ILogger logger)
    {
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// Entry point called by the base translator. The first incoming entity is the data
    /// transformation before the target. Without one, a warning is logged and an empty result is
    /// returned, so no model and no accumulated leg exist for this target.
    /// </summary>
    protected override ITranslationResult[] Translate(
        OptimizedUpdateStrategyTargetTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // Unlike the classic translator, the optimized flow reads from the data transformation
        // that precedes the targets (the Update Strategy node is gone), and the expression is
        // already inlined onto the target.
        var sourceEntity = ctx.GetIncomingEntities(transformation).FirstOrDefault();
        if (sourceEntity == null)
        {
            logger.LogWarning(
                "Optimized Update Strategy Target {TargetName} has no preceding Update Strategy transformation. This should not happen as the configurator checks for this.",
                transformation.Name);
            return Array.Empty<ITranslationResult>();
        }

        // The DAG node is passed down to BuildSelectForOptimizedPath, which resolves each target
        // column to its source column name through it.
        var incomingNode = ctx.GetIncomingEntity(transformation);

        // Expression-based translation, inlined path only.
        return TranslateWithInlinedCriteria(transformation, sourceEntity, incomingNode, ctx);
    }


    /// <summary>Analyzes the inlined expression and translates the resulting operations.</summary>
    private ITranslationResult[] TranslateWithInlinedCriteria(
        OptimizedUpdateStrategyTargetTransformation transformation,
        Transformation updateStrategyEntity,
        Dag.DagNode<Transformation> incomingNode,
        IEtlIrToDbtContext ctx)
    {
        UpdateStrategyOperations operations;
        // An analyzer failure is logged together with the raw expression and then rethrown, so
        // translating this target fails as a whole instead of producing a model with guessed
        // operations.
        try
        {
            operations = UpdateStrategyExpressionAnalyzer.AnalyzeExpression(
                transformation.InlinedUpdateStrategyExpression);
        }
        catch (Exception ex)
        {
            logger.LogError(
                ex,
                "Failed to analyze Update Strategy expression for target {TargetName}: {Expression}",
                transformation.Name,
                transformation.InlinedUpdateStrategyExpression);
            throw;
        }

        return TranslateForOperations(operations, transformation, updateStrategyEntity, incomingNode, ctx);
    }

    /// <summary>
    /// The order of the checks below decides the branch. Examples: Reject alone goes to the static
    /// reject path. Delete|Reject leaves only Delete after masking and goes to the static delete
    /// path. Delete|Update|Reject goes to TranslateWithDelete with Delete|Update. Insert|Reject
    /// goes to the filtered insert path unless the control-column check takes it first.
    /// </summary>
    private ITranslationResult[] TranslateForOperations(
        UpdateStrategyOperations operations,
        OptimizedUpdateStrategyTargetTransformation transformation,
        Transformation updateStrategyEntity,
        Dag.DagNode<Transformation> incomingNode,
        IEtlIrToDbtContext ctx)
    {
        // Strip REJECT since it doesn't produce model columns; remember the flag so
        // the WHERE filter can exclude rejected rows.
        var isRejected = (operations & UpdateStrategyOperations.Reject) != 0;
        // Reject is masked out so the flag tests below look only at operations that write rows;
        // isRejected keeps the information for the WHERE filters.
        var nonRejectOps = operations & ~UpdateStrategyOperations.Reject;

        var hasInsert = (nonRejectOps & UpdateStrategyOperations.Insert) != 0;
        var hasUpdate = (nonRejectOps & UpdateStrategyOperations.Update) != 0;
        var hasDelete = (nonRejectOps & UpdateStrategyOperations.Delete) != 0;

        // Pure REJECT — no model, no hook, no leg.
        if (operations == UpdateStrategyOperations.Reject)
        {
            // This compares the full flag set, so Reject combined with any other operation goes on
            // to the later branches.
            return TranslateStaticReject(transformation, ctx);
        }

        // DELETE-only path — emit pre-hook and a model that selects no rows.
        if (hasDelete && !hasInsert && !hasUpdate)
        {
            // The Reject flag is not passed here. The static delete hook still filters on the
            // expression value unless the expression is a bare literal, so rows carrying other
            // values are not deleted.
            return TranslateStaticDelete(transformation, updateStrategyEntity, ctx);
        }

        // Combined operations that include DELETE — single model with pre-hook.
        if (hasDelete)
        {
            // At this point hasDelete is combined with insert or update, because DELETE alone was
            // taken above. The non-reject flags are passed so the model's WHERE can list the
            // remaining operations.
            return TranslateWithDelete(nonRejectOps, transformation, updateStrategyEntity, incomingNode, ctx);
        }

        // Control-column DD_INSERT/DD_UPDATE dispatch merges both leg kinds in one model,
        // the same MERGE-by-unique-key shape as the static INSERT + static UPDATE case.
        if (InfPcUpdateStrategyTranslatorBase.IsControlColumnDispatch(nonRejectOps))
        {
            // isRejected is forwarded so the merge model adds an INSERT/UPDATE filter only when
            // the expression can also produce REJECT.
            return TranslateInsertOrUpdate(transformation, updateStrategyEntity, incomingNode, ctx, isRejected);
        }

        // INSERT-only (with optional REJECT decoration) — append model.
        if (hasInsert)
        {
            // With REJECT possible, the model keeps only rows equal to the insert builtin. Without
            // it, every incoming row is an insert and no filter is needed.
            return isRejected
                ? TranslateInsertWithFilter(transformation, updateStrategyEntity, incomingNode, ctx)
                : TranslateStaticInsert(transformation, updateStrategyEntity, incomingNode, ctx);
        }

        // UPDATE-only (with optional REJECT decoration) — merge by unique key.
        if (hasUpdate)
        {
            // Same split as INSERT: the filtered variant keeps only rows whose expression equals
            // the update builtin.
            return isRejected
                ? TranslateUpdateWithFilter(transformation, updateStrategyEntity, incomingNode, ctx)
                : TranslateStaticUpdate(transformation, updateStrategyEntity, incomingNode, ctx);
        }

        // Fallthrough — treat as Delete.
        return TranslateWithDelete(nonRejectOps, transformation, updateStrategyEntity, incomingNode, ctx);
    }

    /// <summary>
    /// Builds an inline SQL WHERE clause covering the provided operation flags against
    /// the target transformation's inlined expression.
    /// </summary>
    private SqlWhereClause BuildWhereClauseForOperations(
        string expression,
        UpdateStrategyOperations operations,
        IEtlIrToDbtContext ctx)
    {
        // The expression text is translated again on every call. The resulting SQL expression is
        // the left side of the predicate built below.
        var expressionSql = TranslateUpdateStrategyExpression(expression, ctx);

        // At most three flags are considered. Their order (insert, delete, update) fixes the order
        // of values in the IN list.
        var comparisons = new List<SqlExpr>(3);
        if (operations.HasFlag(UpdateStrategyOperations.Insert))
            comparisons.Add(UpdateStrategyHelper.GetInsertBuiltinExpression());
        if (operations.HasFlag(UpdateStrategyOperations.Delete))
            comparisons.Add(UpdateStrategyHelper.GetDeleteBuiltinExpression());
        if (operations.HasFlag(UpdateStrategyOperations.Update))
            comparisons.Add(UpdateStrategyHelper.GetUpdateBuiltinExpression());

        SqlExpr predicate;
        // For example, Insert|Update yields "expr IN (insertBuiltin, updateBuiltin)", Update alone
        // yields "expr = updateBuiltin", and with no flags the translated expression itself is the
        // WHERE condition.
        if (comparisons.Count > 1)
        {
            predicate = Sql.InPredicate(
                expressionSql,
                Sql.ParenthesizedExpr(
                    new Sequence<SqlExpr, SqlComma>(comparisons.ToArray(), Comments.Empty(), Comments.Empty())));
        }
        else if (comparisons.Count == 1)
        {
            predicate = Sql.Eql(expressionSql, comparisons[0]);
        }
        else
        {
            predicate = expressionSql;
        }

        return Sql.WhereClause(predicate);
    }

    /// <summary>
    /// Only the expression text is supplied; all other translation arguments are null.
    /// </summary>
    private static SqlExpr TranslateUpdateStrategyExpression(string expression, IEtlIrToDbtContext ctx)
        => ctx.TranslateExpression(expression, null, null, null, null, null);

    /// <summary>
    /// Translates an optimized target that mixes DELETE with any non-REJECT operations.
    /// The DELETE pre-hook removes the flagged rows, and the model selects the rows that carry
    /// the remaining operations, merged by unique key.
    /// </summary>
    private ITranslationResult[] TranslateWithDelete(
        UpdateStrategyOperations operations,
        OptimizedUpdateStrategyTargetTransformation transformation,
        Transformation updateStrategyEntity,
        Dag.DagNode<Transformation> incomingNode,
        IEtlIrToDbtContext ctx)
    {
        // ExtractUniqueKey returns the primary key names, or a single first-column or fallback
        // name when no key is configured. The list is used both for the hook's tuple comparison
        // and for unique_key.
        var uniqueKey = ExtractUniqueKey(transformation, ctx);
        if (uniqueKey.Length == 0)
        {
            logger.LogWarning(
                "No unique key available for target {TargetName}. Cannot generate DELETE pre_hook.",
                transformation.Name);
            return Array.Empty<ITranslationResult>();
        }

        var inlinedExpression = transformation.InlinedUpdateStrategyExpression;
        // The hook reads the model of the entity that precedes the target, formatted as an
        // intermediate model name.
        var updateStrategyModelRef = DbtModelNameFormatter.FormatModelName(
            ctx.GetModelName(updateStrategyEntity),
            ReferencedModelKind.Intermediate);

        // Target-side key list, e.g. keys ID and REGION give "(ID, REGION)". The source-side list
        // on the next line comes from the shared base helper and is compared against it with IN.
        var uniqueKeyList = string.Join(", ", uniqueKey);
        var sourceKeyList = InfPcUpdateStrategyTranslatorBase.SourceKeyList(transformation, uniqueKey, ctx);
        // Records in the shared project context that a hook string refers to this model. The
        // reference sits inside raw hook text, not in the model's SQL.
        ctx.ProjectGenerationContext.MarkModelAsHookReferenced(updateStrategyModelRef);

        // A literal DD_DELETE flags every incoming row, so the subquery needs no filter.
        var expressionSql = TranslateUpdateStrategyExpression(inlinedExpression, ctx);
        string deleteHookRaw;
        if (expressionSql is SqlLiteralExpr { Literal.Text: "2" })
        {
            // In this verbatim interpolated string, each "{{{{" and "}}}}" pair renders as "{{"
            // and "}}". The hook text therefore contains the Jinja "{{ this }}" and "{{
            // ref('model') }}" expressions.
            deleteHookRaw = $@"
      DELETE FROM {{{{ this }}}}
      WHERE ({uniqueKeyList}) IN (
        SELECT {sourceKeyList}
        FROM {{{{ ref('{updateStrategyModelRef}') }}}}
      )
    ";
        }
        else
        {
            // Otherwise the subquery keeps only rows whose expression equals the delete builtin.
            // The condition is pretty-printed because the hook is plain text, not part of the
            // model AST.
            var expressionString = NodePrinter.PrettyPrint(
                Sql.Eql(expressionSql, UpdateStrategyHelper.GetDeleteBuiltinExpression()));
            deleteHookRaw = $@"
      DELETE FROM {{{{ this }}}}
      WHERE ({uniqueKeyList}) IN (
        SELECT {sourceKeyList}
        FROM {{{{ ref('{updateStrategyModelRef}') }}}}
        WHERE {expressionString}
      )
    ";
        }

        // Only the column list is reused. The SELECT returned here has no WHERE and is replaced
        // below by one that carries the operation filter.
        var (inlinedSelect, allColumnExpressions) = BuildSelectForOptimizedPath(transformation, incomingNode, ctx);
        // For example, Delete|Update becomes Update, so the model body selects rows with "expr =
        // updateBuiltin" while the pre-hook handles the deleted keys.
        var preHookOnly = operations
            & ~UpdateStrategyOperations.Delete
            & ~UpdateStrategyOperations.Reject;

        // The model keeps only the rows flagged with the non-DELETE operations.
        var whereClause = BuildWhereClauseForOperations(inlinedExpression, preHookOnly, ctx);
        var fromClause = CreateFromClauseToModelForFirstConnectedColumn(transformation, ctx);
        var queryBody = Sql.SelectBody(
            null,
            new Sequence<SqlExpr, SqlComma>(allColumnExpressions.ToArray(), Comments.Empty(), Comments.Empty()),
            new Sequence<SqlSelectBodyClause>(new SqlSelectBodyClause[] { fromClause, whereClause }));
        inlinedSelect = Sql.Select(queryBody);

        // Calls from TranslateForOperations where DELETE is mixed with other flags always set
        // insert or update here. The else branch is reached only through its final fallthrough
        // call, where neither flag is set.
        var hasInsert = (operations & UpdateStrategyOperations.Insert) != 0;
        var hasUpdate = (operations & UpdateStrategyOperations.Update) != 0;

        DbtArtifactMetadata martMetadata;
        Dbt.UpdateStrategyReplayPlan replayPlan;
        // With rows to upsert, the merge gets the non-key columns to update, and the replay plan
        // uses the control-column scratch SQL, which carries the operation value per row.
        if (hasInsert | hasUpdate)
        {
            var mergeUpdateColumns = ExtractMergeUpdateColumnsOptimized(transformation);
            martMetadata = new DbtArtifactMetadata(
                Materialization: DbtModelMaterialization.Incremental,
                PreHook: deleteHookRaw,
                PostHook: null,
                IncrementalStrategy: MergeIncrementalStrategy,
                UniqueKey: uniqueKey,
                MergeUpdateColumns: mergeUpdateColumns);

            replayPlan = BuildReplayPlan(
                UpdateStrategyReplayKind.ControlColumn,
                transformation,
                ctx,
                BuildControlColumnScratchSql(transformation, incomingNode, ctx));
        }
        else
        {
            // Without insert or update, the merge has no update columns, and the replay plan
            // carries a scratch SELECT of the rows flagged for deletion.
            martMetadata = new DbtArtifactMetadata(
                Materialization: DbtModelMaterialization.Incremental,
                PreHook: deleteHookRaw,
                PostHook: null,
                IncrementalStrategy: MergeIncrementalStrategy,
                UniqueKey: uniqueKey,
                MergeUpdateColumns: null);

            replayPlan = BuildReplayPlan(
                UpdateStrategyReplayKind.Delete,
                transformation,
                ctx,
                BuildDeleteScratchSql(transformation, ctx, TranslateUpdateStrategyExpression(inlinedExpression, ctx)));
        }

        // Attaches the replay plan and registers this target as a leg, or folds it into an
        // existing model of the same name.
        return CreateMartQueryResult(
            transformation,
            inlinedSelect,
            martMetadata,
            ctx,
            replayPlan);
    }

    /// <summary>
    /// Attaches a warning to the generated model when more than one Update Strategy override
    /// feeds the target.
    /// </summary>
    private static SqlSelect CheckForMultipleSessionsOverride(
        OptimizedUpdateStrategyTargetTransformation transformation,
        IEtlIrToDbtContext ctx,
        SqlSelect selectAst)
    {
        // The warning is attached to the SELECT AST, so it travels with the generated model text.
        if (transformation.HasMultipleStrategyOverrides)
        {
            selectAst = ctx.AddIssueToElement(selectAst, IssueName.MultipleStrategyOverridesInPipeline);
        }
        return selectAst;
    }

    /// <summary>
    /// Emits a <c>merge</c> model for a mixed INSERT+UPDATE target (no DELETE involvement).
    /// When the expression can also reject, the model keeps only the INSERT and UPDATE rows.
    /// Registered alongside the other legs via <see cref="CreateMartQueryResult"/>.
    /// </summary>
    private ITranslationResult[] TranslateInsertOrUpdate(
        OptimizedUpdateStrategyTargetTransformation transformation,
        Transformation updateStrategyEntity,
        Dag.DagNode<Transformation> incomingNode,
        IEtlIrToDbtContext ctx,
        bool isRejected)
    {
        // Reached for control-column dispatch. One merge by unique key covers both inserted and
        // updated rows.
        logger.LogDebug(
            "Optimized Update Strategy Target {TargetName} has INSERT+UPDATE operations - generating merge strategy",
            transformation.Name);

        var (inlinedSelect, allColumnExpressions) = BuildSelectForOptimizedPath(transformation, incomingNode, ctx);

        var fromClause = CreateFromClauseToModelForFirstConnectedColumn(transformation, ctx);
        // When REJECT is possible, the filter is "expr IN (insertBuiltin, updateBuiltin)" so
        // rejected rows never reach the merge. Otherwise the SELECT has only its FROM clause.
        var bodyClauses = isRejected
            ? new SqlSelectBodyClause[]
            {
                fromClause,
                BuildWhereClauseForOperations(
                    transformation.InlinedUpdateStrategyExpression,
                    UpdateStrategyOperations.Insert | UpdateStrategyOperations.Update,
                    ctx),
            }
            : new SqlSelectBodyClause[] { fromClause };
        var queryBody = Sql.SelectBody(
            null,
            new Sequence<SqlExpr, SqlComma>(allColumnExpressions.ToArray(), Comments.Empty(), Comments.Empty()),
            new Sequence<SqlSelectBodyClause>(bodyClauses));
        inlinedSelect = Sql.Select(queryBody);

        // No DELETE hook is built here, so the key is used only as the merge's unique_key.
        var uniqueKey = ExtractUniqueKey(transformation, ctx);
        // The update column list may be null when every column is a primary key; a warning is
        // logged in that case.
        var mergeUpdateColumns = ExtractMergeUpdateColumnsOptimized(transformation);

        var martMetadata = new DbtArtifactMetadata(
            Materialization: DbtModelMaterialization.Incremental,
            PreHook: null,
            PostHook: null,
            IncrementalStrategy: MergeIncrementalStrategy,
            UniqueKey: uniqueKey,
            MergeUpdateColumns: mergeUpdateColumns);

        // No scratch SQL is attached; the replay plan carries only the key and column lists.
        var replayPlan = BuildReplayPlan(UpdateStrategyReplayKind.InsertAndUpdate, transformation, ctx);
        return CreateMartQueryResult(transformation, inlinedSelect, martMetadata, ctx, replayPlan);
    }

    /// <summary>Emits an <c>append</c> model for a static DD_INSERT-only expression.</summary>
    private ITranslationResult[] TranslateStaticInsert(
        OptimizedUpdateStrategyTargetTransformation transformation,
        Transformation updateStrategyEntity,
        Dag.DagNode<Transformation> incomingNode,
        IEtlIrToDbtContext ctx)
    {
        // A static INSERT expression flags every row, so the plain SELECT without a WHERE is used
        // as is.
        var inlinedSelect = BuildSelectForOptimizedPath(transformation, incomingNode, ctx).selectAst;

        // With TruncateTarget, a table materialization rebuilds the target on every run. That
        // result carries no replay plan.
        if (transformation.TruncateTarget)
        {
            return CreateTableMaterializationResult(transformation, inlinedSelect, ctx);
        }

        logger.LogDebug(
            "Optimized Update Strategy Target {TargetName} has pure DD_INSERT expression - generating incremental append",
            transformation.Name);

        // Plain append with no unique key: each run adds the selected rows as they are.
        var martMetadata = new DbtArtifactMetadata(
            Materialization: DbtModelMaterialization.Incremental,
            PreHook: null,
            PostHook: null,
            IncrementalStrategy: AppendIncrementalStrategy,
            UniqueKey: null,
            MergeUpdateColumns: null);

        var replayPlan = BuildReplayPlan(UpdateStrategyReplayKind.Insert, transformation, ctx);
        return CreateMartQueryResult(transformation, inlinedSelect, martMetadata, ctx, replayPlan);
    }

    /// <summary>Emits an <c>append</c> model for a DD_INSERT-with-REJECT expression.</summary>
    private ITranslationResult[] TranslateInsertWithFilter(
        OptimizedUpdateStrategyTargetTransformation transformation,
        Transformation updateStrategyEntity,
        Dag.DagNode<Transformation> incomingNode,
        IEtlIrToDbtContext ctx)
    {
        logger.LogDebug(
            "Optimized Update Strategy Target {TargetName} has INSERT expression with REJECT - generating incremental append with WHERE filter",
            transformation.Name);

        var (inlinedSelect, allColumnExpressions) = BuildSelectForOptimizedPath(transformation, incomingNode, ctx);

        // Keeps only rows whose expression equals the insert builtin, which excludes the rejected
        // ones.
        var whereClause = BuildWhereClauseForOperations(
            transformation.InlinedUpdateStrategyExpression,
            UpdateStrategyOperations.Insert,
            ctx);

        // Rebuild the SELECT with the operation filter.
        var fromClause = CreateFromClauseToModelForFirstConnectedColumn(transformation, ctx);
        var queryBody = Sql.SelectBody(
            null,
            new Sequence<SqlExpr, SqlComma>(allColumnExpressions.ToArray(), Comments.Empty(), Comments.Empty()),
            new Sequence<SqlSelectBodyClause>(new SqlSelectBodyClause[] { fromClause, whereClause }));

        // The filtered SELECT replaces the unfiltered one and is used by both the table and the
        // incremental branches below.
        inlinedSelect = Sql.Select(queryBody);

        // Truncate path — the target is rebuilt as a table from the filtered rows.
        if (transformation.TruncateTarget)
        {
            return CreateTableMaterializationResult(transformation, inlinedSelect, ctx);
        }

        // Same append configuration as the static insert path, but over the filtered SELECT.
        var martMetadata = new DbtArtifactMetadata(
            Materialization: DbtModelMaterialization.Incremental,
            PreHook: null,
            PostHook: null,
            IncrementalStrategy: AppendIncrementalStrategy,
            UniqueKey: null,
            MergeUpdateColumns: null);

        var replayPlan = BuildReplayPlan(UpdateStrategyReplayKind.Insert, transformation, ctx);
        return CreateMartQueryResult(transformation, inlinedSelect, martMetadata, ctx, replayPlan);
    }

    /// <summary>
    /// Emits a mart model for a TRUNCATE-backed INSERT target. The model uses DBT's
    /// <c>table</c> materialization, so every run rebuilds the target from scratch.
    /// </summary>
    private ITranslationResult[] CreateTableMaterializationResult(
        OptimizedUpdateStrategyTargetTransformation transformation,
        SqlSelect selectAst,
        IEtlIrToDbtContext ctx)
    {
        // No strategy, key or hooks apply to a table model, and no replay plan is passed on.
        var martMetadata = new DbtArtifactMetadata(
            Materialization: DbtModelMaterialization.Table,
            PreHook: null,
            PostHook: null,
            IncrementalStrategy: null,
            UniqueKey: null,
            MergeUpdateColumns: null);

        return CreateMartQueryResult(
            transformation,
            selectAst,
            martMetadata,
            ctx);
    }

    /// <summary>Emits a <c>merge</c> model for a static DD_UPDATE-only expression.</summary>
    private ITranslationResult[] TranslateStaticUpdate(
        OptimizedUpdateStrategyTargetTransformation transformation,
        Transformation updateStrategyEntity,
        Dag.DagNode<Transformation> incomingNode,
        IEtlIrToDbtContext ctx)
    {
        // TRUNCATE decoration is ignored for UPDATE-only paths — `table` materialization
        // only fits INSERT semantics. Emit a warning so the user knows their decoration is being ignored.
        if (transformation.TruncateTarget)
        {
            // Only a warning is logged; translation continues with the incremental model built
            // below.
            logger.LogWarning(
                "Optimized Update Strategy Target {TargetName} has TruncateTarget=true but is configured for DD_UPDATE semantics — table materialization is not emitted for non-INSERT operations. This is a deferred follow-up.",
                transformation.Name);
        }

        logger.LogDebug(
            "Optimized Update Strategy Target {TargetName} has pure DD_UPDATE expression - generating incremental merge",
            transformation.Name);

        // A static UPDATE expression flags every row, so no WHERE filter is added.
        var inlinedSelect = BuildSelectForOptimizedPath(transformation, incomingNode, ctx).selectAst;
        var uniqueKey = ExtractUniqueKey(transformation, ctx);
        var mergeUpdateColumns = ExtractMergeUpdateColumnsOptimized(transformation);

        // In update-only write mode the strategy name switches to update_only. The key and update
        // columns are the same in both modes.
        var martMetadata = new DbtArtifactMetadata(
            Materialization: DbtModelMaterialization.Incremental,
            PreHook: null,
            PostHook: null,
            IncrementalStrategy: transformation.IsUpdateOnlyWriteMode
                ? UpdateOnlyIncrementalStrategy
                : MergeIncrementalStrategy,
            UniqueKey: uniqueKey,
            MergeUpdateColumns: mergeUpdateColumns);

        var replayPlan = BuildReplayPlan(UpdateStrategyReplayKind.Update, transformation, ctx);
        // In update-only write mode, the macro defining that strategy is returned next to the
        // model.
        return CreateMartQueryResultWithUpdateOnlyMacro(
            transformation,
            inlinedSelect,
            martMetadata,
            ctx,
            replayPlan);
    }

    /// <summary>Emits a <c>merge</c> model for a DD_UPDATE-with-REJECT expression.</summary>
    private ITranslationResult[] TranslateUpdateWithFilter(
        OptimizedUpdateStrategyTargetTransformation transformation,
        Transformation updateStrategyEntity,
        Dag.DagNode<Transformation> incomingNode,
        IEtlIrToDbtContext ctx)
    {
        // Same reasoning as TranslateStaticUpdate — TRUNCATE decoration on UPDATE
        // paths is ignored.
        if (transformation.TruncateTarget)
        {
            // Only a warning is logged, exactly as in TranslateStaticUpdate.
            logger.LogWarning(
                "Optimized Update Strategy Target {TargetName} has TruncateTarget=true but is configured for DD_UPDATE semantics — table materialization is not emitted for non-INSERT operations. This is a deferred follow-up.",
                transformation.Name);
        }

        logger.LogDebug(
            "Optimized Update Strategy Target {TargetName} has UPDATE expression with REJECT - generating incremental merge with WHERE filter",
            transformation.Name);

        var (inlinedSelect, allColumnExpressions) = BuildSelectForOptimizedPath(transformation, incomingNode, ctx);

        // Keeps only rows whose expression equals the update builtin, so rejected rows are not
        // merged.
        var whereClause = BuildWhereClauseForOperations(
            transformation.InlinedUpdateStrategyExpression,
            UpdateStrategyOperations.Update,
            ctx);

        var fromClause = CreateFromClauseToModelForFirstConnectedColumn(transformation, ctx);
        var queryBody = Sql.SelectBody(
            null,
            new Sequence<SqlExpr, SqlComma>(allColumnExpressions.ToArray(), Comments.Empty(), Comments.Empty()),
            new Sequence<SqlSelectBodyClause>(new SqlSelectBodyClause[] { fromClause, whereClause }));

        inlinedSelect = Sql.Select(queryBody);

        var uniqueKey = ExtractUniqueKey(transformation, ctx);
        var mergeUpdateColumns = ExtractMergeUpdateColumnsOptimized(transformation);

        var martMetadata = new DbtArtifactMetadata(
            Materialization: DbtModelMaterialization.Incremental,
            PreHook: null,
            PostHook: null,
            IncrementalStrategy: transformation.IsUpdateOnlyWriteMode
                ? UpdateOnlyIncrementalStrategy
                : MergeIncrementalStrategy,
            UniqueKey: uniqueKey,
            MergeUpdateColumns: mergeUpdateColumns);

        // Same metadata and macro handling as the unfiltered update path, differing only in the
        // filtered SELECT.
        var replayPlan = BuildReplayPlan(UpdateStrategyReplayKind.Update, transformation, ctx);
        return CreateMartQueryResultWithUpdateOnlyMacro(
            transformation,
            inlinedSelect,
            martMetadata,
            ctx,
            replayPlan);
    }

    /// <summary>
    /// Emits a hardcoded DELETE pre-hook for static DD_DELETE-only expressions — the model
    /// SQL itself is just a <c>WHERE FALSE</c> placeholder for DBT.
    /// <para>
    /// The optimized topology removed the standalone Update Strategy node, so the DELETE mask
    /// is read here, from the transformation's own inlined expression, rather than being
    /// resolved to an upstream transformation.
    /// </para>
    /// </summary>
    private ITranslationResult[] TranslateStaticDelete(
        OptimizedUpdateStrategyTargetTransformation transformation,
        Transformation updateStrategyEntity,
        IEtlIrToDbtContext ctx)
    {
        // TRUNCATE + DELETE is contradictory (a DELETE over an emptied relation is a no-op).
        // Warn the user and still emit the DELETE pre-hook.
        if (transformation.TruncateTarget)
        {
            // Only a warning is logged; the DELETE pre-hook is still emitted below.
            logger.LogWarning(
                "Optimized Update Strategy Target {TargetName} has TruncateTarget=true but is configured for DD_DELETE semantics — table materialization is not emitted for non-INSERT operations. This is a deferred follow-up.",
                transformation.Name);
        }

        logger.LogDebug(
            "Optimized Update Strategy Target {TargetName} has DELETE-only expression - generating pre_hook with WHERE FALSE",
            transformation.Name);

        // The unique key supplies both the target tuple in the hook and the merge's unique_key.
        var uniqueKey = ExtractUniqueKey(transformation, ctx);
        if (uniqueKey.Length == 0)
        {
            logger.LogWarning(
                "No unique key available for target {TargetName}. Cannot generate DELETE pre_hook.",
                transformation.Name);
            return Array.Empty<ITranslationResult>();
        }

        var inlinedExpression = transformation.InlinedUpdateStrategyExpression;

        // The DELETE pre-hook reads the incoming model itself.
        var updateStrategyModelRef = BaseEtlElementTranslator.FormatModelRefName(
            ctx.GetIncomingDbtModelName(transformation) ?? "UNKNOWN",
            ctx.GetIncomingModelKind(transformation),
            ctx);

        // The incoming model is referenced only from inside the hook string, so it is registered
        // as hook-referenced in the shared context.
        ctx.ProjectGenerationContext.MarkModelAsHookReferenced(updateStrategyModelRef);

        // The hook is rendered as an isolated string, so the expression is pretty-printed.
        var uniqueKeyList = string.Join(", ", uniqueKey);
        // Source-side key expressions are compared with the target-side list; the lists pair up by
        // position.
        var sourceKeyList = InfPcUpdateStrategyTranslatorBase.SourceKeyList(transformation, uniqueKey, ctx);
        var expressionSql = TranslateUpdateStrategyExpression(inlinedExpression, ctx);

        string deleteHookRaw;
        // When the expression translates to the bare decimal literal 2, the subquery takes every
        // incoming key with no WHERE. The next branch filters on the same value.
        if (expressionSql is SqlLiteralExpr { Literal.Text: "2" })
        {
            deleteHookRaw = $@"
      DELETE FROM {{{{ this }}}}
      WHERE ({uniqueKeyList}) IN (
        SELECT {sourceKeyList}
        FROM {{{{ ref('{updateStrategyModelRef}') }}}}
      )
    ";
        }
        else
        {
            // Here the comparison value is the decimal literal 2 itself rather than a builtin
            // expression.
            var expressionString = NodePrinter.PrettyPrint(
                Sql.Eql(expressionSql, Sql.LiteralExpr(Sql.Literal("2", LiteralKind.Decimal))));
            deleteHookRaw = $@"
      DELETE FROM {{{{ this }}}}
      WHERE ({uniqueKeyList}) IN (
        SELECT {sourceKeyList}
        FROM {{{{ ref('{updateStrategyModelRef}') }}}}
        WHERE {expressionString}
      )
    ";
        }

        // The model body selects the target columns but no rows.
        var fromClause = CreateFromClauseToModelForFirstConnectedColumn(transformation, ctx);
        // All target columns are listed by plain name, connected or not, because the body returns
        // no rows.
        var allColumns = transformation.Columns.Select(col => Sql.SingleNameExpr(col.Name)).ToList();
        // With WHERE FALSE the incremental merge receives no rows, so the only change to the
        // target on a run comes from the DELETE pre-hook.
        var whereFalse = Sql.WhereClause(Sql.LiteralExpr(Sql.Literal("FALSE", LiteralKind.Boolean)));
        SqlExpr[] columnExpressions = allColumns.ToArray();
        var queryBody = Sql.SelectBody(
            null,
            new Sequence<SqlExpr, SqlComma>(columnExpressions, Comments.Empty(), Comments.Empty()),
            new Sequence<SqlSelectBodyClause>(new SqlSelectBodyClause[] { fromClause, whereFalse }));
        var deleteSelect = Sql.Select(queryBody);

        // Merge with the unique key and no update columns; with an empty body it only satisfies
        // dbt's incremental configuration.
        var martMetadata = new DbtArtifactMetadata(
            Materialization: DbtModelMaterialization.Incremental,
            PreHook: deleteHookRaw,
            PostHook: null,
            IncrementalStrategy: MergeIncrementalStrategy,
            UniqueKey: uniqueKey,
            MergeUpdateColumns: null);

        // The same translated expression decides whether the scratch SELECT gets a WHERE, keeping
        // it consistent with the hook.
        var deleteScratchSql = BuildDeleteScratchSql(transformation, ctx, expressionSql);
        var replayPlan = BuildReplayPlan(
            UpdateStrategyReplayKind.Delete,
            transformation,
            ctx,
            deleteScratchSql);

        return CreateMartQueryResult(
            transformation,
            deleteSelect,
            martMetadata,
            ctx,
            replayPlan);
    }

    /// <summary>
    /// Nothing is returned and no accumulated model is stored, so a pure-REJECT target leaves no
    /// trace in the generated project apart from the log entry.
    /// </summary>
    private ITranslationResult[] TranslateStaticReject(
        OptimizedUpdateStrategyTargetTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        logger.LogInformation(
            "Optimized Update Strategy Target {TargetName} has static DD_REJECT expression - no model generated",
            transformation.Name);
        return Array.Empty<ITranslationResult>();
    }

    /// <summary>
    /// Returns both the SELECT and its column list, because several callers rebuild the SELECT with
    /// an extra WHERE clause while reusing the columns.
    /// </summary>
    private (SqlSelect selectAst, List<SqlExpr> columnExpressions) BuildSelectForOptimizedPath(
        OptimizedUpdateStrategyTargetTransformation transformation,
        Dag.DagNode<Transformation> incomingNode,
        IEtlIrToDbtContext ctx)
    {
        var fromClause = CreateFromClauseToModelForFirstConnectedColumn(transformation, ctx);

        // Include only columns that have connected input.
        // Column renames (e.g. AccountId → Account__c) are emitted as `AS alias`.
        var columns = new List<SqlExpr>();
        // Columns without connected input are left out entirely; the NULL placeholders are added
        // only when legs are combined for UNION ALL.
        foreach (var col in transformation.Columns.Where(c => ctx.IsInputColumnConnected(transformation, c)))
        {
            // The source name is resolved through the incoming node, since the upstream column
            // name can differ from the target column name.
            var resolvedSource = EtlSourceDataCteBuilder.ResolveSourceColumnName(ctx, transformation, col, incomingNode);
            var targetColumnName = col.Name;
            var columnExpr = Sql.SingleNameExpr(resolvedSource);
            // For example, a source column AccountId feeding target column Account__c yields
            // "AccountId AS Account__c", while matching names give a bare reference.
            if (resolvedSource != targetColumnName)
            {
                var aliasClause = Sql.AsClause(
                    Sql.SimpleName(Sql.IdentMultipleLines(targetColumnName)),
                    true);
                var aliasedExpr = Sql.ExprAlias(columnExpr, aliasClause);
                columns.Add(aliasedExpr);
            }
            else
            {
                columns.Add(columnExpr);
            }
        }

        // An empty column list would produce invalid SQL, so an InvalidOperationException stops
        // this target's translation.
        if (columns.Count == 0)
        {
            logger.LogError(
                "Optimized Update Strategy Target {TargetName} has no columns to select. This should not happen.",
                transformation.Name);
            throw new InvalidOperationException($"No columns found for target {transformation.Name}");
        }

        var queryBody = Sql.SelectBody(null, new Sequence<SqlExpr, SqlComma>(columns.ToArray(), Comments.Empty(), Comments.Empty()),
            new Sequence<SqlSelectBodyClause>(new SqlSelectBodyClause[] { fromClause }));
        var selectAst = Sql.Select(queryBody);
        return (selectAst, columns);
    }

    /// <summary>
    /// Builds the replay plan for the target: primary key columns, connected columns,
    /// non-primary-key columns and the optional scratch SQL.
    /// </summary>
    private Dbt.UpdateStrategyReplayPlan BuildReplayPlan(
        UpdateStrategyReplayKind kind,
        OptimizedUpdateStrategyTargetTransformation transformation,
        IEtlIrToDbtContext ctx,
        string? scratchSql = null)
    {
        // The plan records key columns, connected column names in target column order, non-key
        // columns, and the optional scratch SQL.
        var primaryKeyColumns = InfPcUpdateStrategyTranslatorBase.PrimaryKeyColumnNames(transformation);
        var selectColumns = transformation.Columns
            .Where(column => ctx.IsInputColumnConnected(transformation, column))
            .Select(column => column.Name)
            .ToList();
        var nonPrimaryKeyColumns = InfPcUpdateStrategyTranslatorBase.NonPrimaryKeyColumnNames(transformation);

        return new Dbt.UpdateStrategyReplayPlan(kind, primaryKeyColumns, selectColumns, nonPrimaryKeyColumns, scratchSql);
    }

    /// <summary>
    /// Builds a flat SELECT of the connected columns plus an <c>etl_dml_operation__</c> column
    /// carrying the inlined Update Strategy expression value; rejected rows are filtered out.
    /// </summary>
    private string BuildControlColumnScratchSql(
        OptimizedUpdateStrategyTargetTransformation transformation,
        Dag.DagNode<Transformation> incomingNode,
        IEtlIrToDbtContext ctx)
    {
        // Reuses the connected column list, including any renames, so the scratch SELECT has the
        // same shape as the model body.
        var columnExpressions = BuildSelectForOptimizedPath(transformation, incomingNode, ctx).columnExpressions;
        var operationAlias = Sql.AsClause(
            Sql.SimpleName(Sql.IdentMultipleLines("etl_dml_operation__")),
            true);
        // The translated expression is appended as the last column under the alias
        // etl_dml_operation__, giving each row its operation value.
        var selectColumns = new List<SqlExpr>(columnExpressions)
        {
            Sql.ExprAlias(TranslateUpdateStrategyExpression(transformation.InlinedUpdateStrategyExpression, ctx), operationAlias)
        };
        var clauses = new List<SqlSelectBodyClause>
        {
            CreateFromClauseToModelForFirstConnectedColumn(transformation, ctx)
        };

        // The expression is analyzed again here. When it can yield REJECT, rows equal to the
        // reject builtin are filtered out with a not-equal condition.
        var operations = UpdateStrategyExpressionAnalyzer.AnalyzeExpression(transformation.InlinedUpdateStrategyExpression);
        if (operations.HasFlag(UpdateStrategyOperations.Reject))
        {
            clauses.Add(Sql.WhereClause(Sql.NotEq(
                TranslateUpdateStrategyExpression(transformation.InlinedUpdateStrategyExpression, ctx),
                UpdateStrategyHelper.GetRejectBuiltinExpression())));
        }

        var queryBody = Sql.SelectBody(
            null,
            new Sequence<SqlExpr, SqlComma>(selectColumns.ToArray(), Comments.Empty(), Comments.Empty()),
            new Sequence<SqlSelectBodyClause>(clauses.ToArray()));
        // Formatted to text without a trailing semicolon so it can be stored in the replay plan.
        return FormatScratchSelect(Sql.Select(queryBody));
    }

    /// <summary>
    /// Builds a flat SELECT of the target columns restricted to the rows flagged as DD_DELETE.
    /// </summary>
    private static string BuildDeleteScratchSql(
        OptimizedUpdateStrategyTargetTransformation transformation,
        IEtlIrToDbtContext ctx,
        SqlExpr expressionSql)
    {
        var clauses = new List<SqlSelectBodyClause>
        {
            CreateFromClauseToModelForFirstConnectedColumn(transformation, ctx)
        };

        // The passed expression is used only for the literal test; the WHERE below translates the
        // inlined expression text again.
        if (expressionSql is not SqlLiteralExpr { Literal.Text: "2" })
        {
            clauses.Add(Sql.WhereClause(Sql.Eql(
                TranslateUpdateStrategyExpression(transformation.InlinedUpdateStrategyExpression, ctx),
                Sql.LiteralExpr(Sql.Literal("2", LiteralKind.Decimal)))));
        }

        // Every target column is listed by name, not only the connected ones.
        var columns = transformation.Columns
            .Select(col => (SqlExpr)Sql.SingleNameExpr(col.Name))
            .ToArray();

        var queryBody = Sql.SelectBody(
            null,
            new Sequence<SqlExpr, SqlComma>(columns, Comments.Empty(), Comments.Empty()),
            new Sequence<SqlSelectBodyClause>(clauses.ToArray()));
        return FormatScratchSelect(Sql.Select(queryBody));
    }

    /// <summary>
    /// Formats the query and strips the trailing semicolon so the text can be embedded elsewhere.
    /// </summary>
    private static string FormatScratchSelect(SqlSelect select)
        => DbtSqlFormatter.StripTrailingSemicolon(DbtSqlFormatter.FormatSqlQuery(select, null));

    /// <summary>
    /// Emits the mart model for the target and registers its leg on the accumulated model.
    /// When another target already produced a model with the same name, the legs are combined
    /// via <see cref="BuildUnionAllForOptimizedDuplicate"/> instead.
    /// </summary>
    private ITranslationResult[] CreateMartQueryResult(
        OptimizedUpdateStrategyTargetTransformation transformation,
        SqlSelect selectAst,
        DbtArtifactMetadata metadata,
        IEtlIrToDbtContext ctx,
        Dbt.UpdateStrategyReplayPlan? replayPlan = null)
    {
        // The model name comes from the context. It is also the key used when checking for an
        // already-emitted duplicate model.
        var martName = ctx.GetModelName(transformation);

        selectAst = CheckForMultipleSessionsOverride(transformation, ctx, selectAst);

        // The helper reports whether a model with this name already exists and, if so, which
        // accumulated model it is.
        var modelNameCheck = TargetHelper.GetAliasForTargetModelName(ctx, martName, transformation.TableName);

        // Suppress alias on duplicate models so DBT sees identical ModelClassName (prevents DBT004)
        var martAlias = modelNameCheck.IsDuplicate ? null : modelNameCheck.Alias;

        // A duplicate with a known existing model is merged into that model's UNION ALL, and only
        // the re-emitted combined model is returned. A duplicate without an existing model falls
        // through with a null alias.
        if (modelNameCheck.IsDuplicate && modelNameCheck.ExistingModel != null)
        {
            var sharedOutputColumns = BuildOutputColumnsForUnionAll(transformation, ctx);
            return BuildUnionAllForOptimizedDuplicate(
                transformation,
                selectAst,
                metadata,
                ctx,
                modelNameCheck.ExistingModel,
                outputColumns: sharedOutputColumns);
        }

        var fullCteQuery = selectAst;

        // Flag unconnected NOT NULL columns without a table default on the emitted model.
        if (!transformation.IsUpdateOnlyWriteMode)
        {
            foreach (var unconnectedCol in transformation.UnconnectedColumns.Where(c => c.IsNotNullWithoutTableDefault))
            {
                fullCteQuery = ctx.AddIssueToElement(fullCteQuery, IssueName.TargetMissingRequiredDataColumn, unconnectedCol.Name);
            }
        }

        // The replay plan is copied onto the metadata record with a non-destructive "with" update;
        // the caller's record is unchanged.
        var replayPlanForMetadata = replayPlan;
        if (replayPlanForMetadata is not null)
        {
            metadata = metadata with { UpdateStrategyReplay = replayPlanForMetadata };
        }

        var martModel = new MartQueryForDbt(fullCteQuery, martName, transformation, metadata, martAlias);

        // The stored leg keeps selectAst, which carries the multiple-override warning but not the
        // missing-column issues added to fullCteQuery.
        StoreAccumulatedModelForOptimized(transformation, ctx, martName, martAlias, metadata, selectAst);

        return [martModel];
    }

    /// <summary>
    /// Same as <see cref="CreateMartQueryResult"/>, plus the update-only incremental strategy
    /// macro when the target is in update-only write mode.
    /// </summary>
    private ITranslationResult[] CreateMartQueryResultWithUpdateOnlyMacro(
        OptimizedUpdateStrategyTargetTransformation transformation,
        SqlSelect selectAst,
        DbtArtifactMetadata metadata,
        IEtlIrToDbtContext ctx,
        Dbt.UpdateStrategyReplayPlan? replayPlan = null)
    {
        // The base result always holds the mart model, or the combined model for duplicates.
        var baseResults = CreateMartQueryResult(transformation, selectAst, metadata, ctx, replayPlan);
        if (!transformation.IsUpdateOnlyWriteMode) return baseResults;

        // Only update-only write mode adds the macro that defines the update_only strategy.
        var macro = Dbt.IncrementalStrategyMacroFactory.CreateUpdateOnly();
        return baseResults.Concat([macro]).ToArray();
    }

    /// <summary>
    /// Registers an <see cref="InfPcAccumulatedTargetModel"/> for the current
    /// optimized target translation, holding a single leg.
    /// </summary>
    private void StoreAccumulatedModelForOptimized(
        OptimizedUpdateStrategyTargetTransformation transformation,
        IEtlIrToDbtContext ctx,
        string martName,
        string? alias,
        DbtArtifactMetadata metadata,
        SqlSelect cteInnerQuery)
    {
        // Prefer the target table name when present so every optimized
        // target routed through the same physical table collapses into one model.
        var tableName = transformation.TableName ?? martName;

        // The output columns project from the shared source alias. They are what a later UNION ALL
        // uses for this leg.
        var outputColumns = BuildOutputColumnsForUnionAll(transformation, ctx);
        var leg = CreateLeg(transformation, cteInnerQuery, outputColumns, ctx);

        // Hooks are kept as lists of formatted elements so later legs can append their own hooks
        // in order.
        var preHooks = new List<string>();
        var postHooks = new List<string>();
        if (!string.IsNullOrEmpty(metadata.PreHook))
            preHooks.Add(DynamicBindingHelper.FormatFlatHookElement(metadata.PreHook));
        if (!string.IsNullOrEmpty(metadata.PostHook))
            postHooks.Add(DynamicBindingHelper.FormatFlatHookElement(metadata.PostHook));

        // Stores the model under its key, holding exactly one leg. A later duplicate target reads
        // this entry as existing.
        ctx.ProjectGenerationContext.SetAccumulatedTargetModel(
            tableName,
            new InfPcAccumulatedTargetModel(martName, alias, metadata, transformation, [leg], preHooks, postHooks));
    }

    /// <summary>
    /// Adds the current target as a new leg of an existing model with the same name and
    /// re-emits that model as a <c>UNION ALL</c> of all legs.
    /// </summary>
    private ITranslationResult[] BuildUnionAllForOptimizedDuplicate(
        OptimizedUpdateStrategyTargetTransformation transformation,
        SqlSelect cteInnerQuery,
        DbtArtifactMetadata metadata,
        IEtlIrToDbtContext ctx,
        InfPcAccumulatedTargetModel existing,
        SqlExpr[] outputColumns)
    {
        // The existing legs are copied into a new list, so the stored model is changed only
        // through the SetAccumulatedTargetModel call below.
        var newLeg = CreateLeg(transformation, cteInnerQuery, outputColumns, ctx);
        var allLegs = new List<InfPcAccumulatedTargetLeg>(existing.Legs) { newLeg };
        // Names of non-nullable unconnected columns that every leg leaves unconnected. Only these
        // are dropped from the combined column list.
        var sharedOmit = ComputeSharedOmitColumnNames(allLegs);

        // Re-project every leg so all UNION ALL branches share the same column list.
        for (var legIndex = 0; legIndex < allLegs.Count; legIndex++)
        {
            // Every leg, including earlier ones, is re-projected with the shared omit set. This
            // makes all branches produce the same columns in the same order.
            var legColumns = BuildOutputColumnsForUnionAll(allLegs[legIndex].SourceTransformation, ctx, sharedOmit);
            allLegs[legIndex] = allLegs[legIndex] with { OutputColumns = legColumns };
        }

        // Legs mixing UPDATE and INSERT cannot share one merge, so a raw Jinja model with update
        // hooks and NOT EXISTS inserts is built instead.
        if (HasConflictingDmlOperations(allLegs))
        {
            var placeholderQuery = BuildUnionAllCteQuery(allLegs);
            return BuildConflictingStrategyModel(transformation, allLegs, placeholderQuery, metadata, ctx, existing);
        }

        string[][]? perLegUpdateColumns = null;
        var existingStrategy = existing.Metadata.IncrementalStrategy;
        // Per-leg update columns are considered only when the existing model already uses one of
        // the merge-like strategies.
        if (existingStrategy == MergeIncrementalStrategy
            || existingStrategy == UpdateOnlyIncrementalStrategy
            || existingStrategy == MergeByUpdateLegStrategy)
        {
            perLegUpdateColumns = TryBuildPerLegUpdateColumns(allLegs);
        }

        if (perLegUpdateColumns != null)
        {
            // Each leg gets its number as an extra last column, e.g. three legs add the literals
            // 1, 2 and 3 as etl_update_leg__.
            for (var legIndex = 0; legIndex < allLegs.Count; legIndex++)
            {
                var legColumns = new SqlExpr[allLegs[legIndex].OutputColumns.Length + 1];
                allLegs[legIndex].OutputColumns.CopyTo(legColumns, 0);
                legColumns[legColumns.Length - 1] = BuildUpdateLegMarker(legIndex + 1);
                allLegs[legIndex] = allLegs[legIndex] with { OutputColumns = legColumns };
            }
        }

        var unionQuery = BuildUnionAllCteQuery(allLegs);
        // The combined model is marked with an issue saying that several targets were merged into
        // one model.
        unionQuery = ctx.AddIssueToElement(unionQuery, IssueName.MultipleTargetsMergedIntoSingleModel);

        // Gathers, case-insensitively, columns missing from any leg that is not in update-only
        // write mode. A column counts if it is NOT NULL without a table default, or if it is
        // non-nullable and not omitted by every leg.
        var missingColumnNames = allLegs
            .Select(leg => leg.SourceTransformation)
            .OfType<TargetTransformation>()
            .Where(target => !(target is OptimizedUpdateStrategyTargetTransformation { IsUpdateOnlyWriteMode: true }))
            .SelectMany(target => target.UnconnectedColumns
                .Where(c => c.IsNotNullWithoutTableDefault || (!c.IsNullable && !sharedOmit.Contains(c.Name))))
            .Select(col => col.Name)
            .Distinct(StringComparer.OrdinalIgnoreCase);
        foreach (var columnName in missingColumnNames)
        {
            unionQuery = ctx.AddIssueToElement(unionQuery, IssueName.TargetMissingRequiredDataColumn, columnName);
        }

        // Hooks accumulate in arrival order: the existing model's hooks first, then this target's.
        var preHooks = new List<string>(existing.PreHooks);
        var postHooks = new List<string>(existing.PostHooks);
        if (!string.IsNullOrEmpty(metadata.PreHook))
            preHooks.Add(DynamicBindingHelper.FormatFlatHookElement(metadata.PreHook));
        if (!string.IsNullOrEmpty(metadata.PostHook))
            postHooks.Add(DynamicBindingHelper.FormatFlatHookElement(metadata.PostHook));

        // Recomputes the update columns, or switches to per-leg merging, now that the leg set has
        // changed.
        var reconciledMetadata = WithReconciledMergeUpdateColumns(existing.Metadata, allLegs, perLegUpdateColumns);
        // Replaces the stored model under the same key with the full leg list, the reconciled
        // metadata and the hook lists.
        ctx.ProjectGenerationContext.SetAccumulatedTargetModel(
            transformation.TableName ?? existing.MartName,
            existing with { Legs = allLegs, Metadata = reconciledMetadata, PreHooks = preHooks, PostHooks = postHooks });

        MartQueryForDbt martModel;
        // With any hooks, they are rendered as lists in a Jinja config preamble, and the
        // metadata's single PreHook/PostHook are cleared so hooks appear only through those lists.
        if (preHooks.Count > 0 || postHooks.Count > 0)
        {
            var configBlock = DynamicBindingHelper.BuildDynamicConfigBlockWithLists(preHooks, postHooks);
            martModel = new MartQueryForDbt(
                unionQuery,
                existing.MartName,
                existing.Transformation,
                reconciledMetadata with { PreHook = null, PostHook = null },
                existing.Alias)
            {
                JinjaConfigPreamble = configBlock,
            };
        }
        else
        {
            martModel = new MartQueryForDbt(unionQuery, existing.MartName, existing.Transformation, reconciledMetadata, existing.Alias);
        }

        // When per-leg update columns are set, the macro implementing merge_by_update_leg is
        // returned with the model.
        var mergeUpdateLegs = reconciledMetadata.MergeUpdateLegs;
        if (mergeUpdateLegs != null && mergeUpdateLegs.Length > 0)
        {
            return [martModel, Dbt.IncrementalStrategyMacroFactory.CreateMergeByUpdateLeg()];
        }

        return [martModel];
    }

    /// <summary>
    /// Names of the unconnected NOT NULL columns that every leg omits.
    /// </summary>
    private static HashSet<string> ComputeSharedOmitColumnNames(IReadOnlyList<InfPcAccumulatedTargetLeg> allLegs)
    {
        // Stays null until the first leg with a source transformation, then holds that leg's set
        // and shrinks by intersection.
        HashSet<string>? shared = null;
        foreach (var leg in allLegs)
        {
            if (leg.SourceTransformation == null) continue;

            // A leg's omit set is the names of its unconnected non-nullable columns; names are
            // compared case-sensitively.
            var legOmit = new HashSet<string>(leg.SourceTransformation.UnconnectedColumns
                .Where(c => !c.IsNullable)
                .Select(c => c.Name));
            if (shared == null)
            {
                shared = legOmit;
            }
            else
            {
                // For example, one leg omitting {X, Y} and another omitting {Y} leave {Y}.
                shared.IntersectWith(legOmit);
            }
        }

        // With no leg having a source transformation, the result is an empty set and nothing is
        // treated as shared.
        return shared ?? new HashSet<string>();
    }

    /// <summary>
    /// Builds the SELECT list for a leg's <c>UNION ALL</c> branch. Adds one SQL expression per
    /// target column:
    /// <list type="bullet">
    ///   <item><description>connected columns → <c>alias.col AS col</c>;</description></item>
    ///   <item><description>unconnected columns → a typed <c>NULL</c> projection, so the
    ///     schema matches across legs.</description></item>
    /// </list>
    /// </summary>
    private SqlExpr[] BuildOutputColumnsForUnionAll(
        TargetTransformation transformation,
        IEtlIrToDbtContext ctx,
        HashSet<string>? sharedOmitColumnNames = null)
    {
        // Use OrderedTargetColumns when available to guarantee deterministic column order
        if (transformation.OrderedTargetColumns.Count > 0)
        {
            var sdAlias = Sql.SingleNameExpr(SourceDataAlias);
            // A column is kept unless it is unconnected and non-nullable, or when a shared set is
            // given and does not contain it. For example, a NOT NULL column unconnected here but
            // connected in another leg stays, as a NULL.
            return transformation.OrderedTargetColumns
                .Where(col => !(transformation.UnconnectedColumns.Contains(col) && !col.IsNullable)
                              || (sharedOmitColumnNames != null && !sharedOmitColumnNames.Contains(col.Name)))
                .Select(col =>
                {
                    // Kept unconnected columns become typed NULL projections, so every branch has
                    // the same schema.
                    if (transformation.UnconnectedColumns.Contains(col))
                    {
                        return InfPcTranslationHelpers.BuildNullColumnProjection(col);
                    }

                    var columnName = col.Name;
                    // Connected columns are read from the source alias and renamed to themselves,
                    // e.g. "sd.NAME AS NAME" when the alias is sd.
                    SqlExpr reference = Sql.MemberAccessExpr(sdAlias, Sql.SimpleName(Sql.IdentMultipleLines(columnName)));
                    var aliasClause = Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(columnName)), true);
                    return Sql.ExprAlias(reference, aliasClause);
                })
                .ToArray();
        }

        // Fallback: use Columns list (for targets without OrderedTargetColumns populated)
        var sdAliasFallback = Sql.SingleNameExpr(SourceDataAlias);
        // Without ordered target columns, only connected columns are projected, with no NULL
        // placeholders; the shared omit set is not used.
        return transformation.Columns
            .Where(c => ctx.IsInputColumnConnected(transformation, c))
            .Select(col =>
            {
                var columnName = col.Name;
                SqlExpr reference = Sql.MemberAccessExpr(sdAliasFallback, Sql.SimpleName(Sql.IdentMultipleLines(columnName)));
                var aliasClause = Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(columnName)), true);
                return (SqlExpr)Sql.ExprAlias(reference, aliasClause);
            })
            .ToArray();
    }

    /// <summary>
    /// Reconciles the merge update columns of a merge-like model after a leg was added:
    /// per-leg update columns switch the model to the per-leg merge strategy, otherwise the
    /// update columns become the union across all legs.
    /// </summary>
    private static DbtArtifactMetadata WithReconciledMergeUpdateColumns(
        DbtArtifactMetadata metadata,
        IReadOnlyList<InfPcAccumulatedTargetLeg> legs,
        string[][]? perLegUpdateColumns)
    {
        var strategy = metadata.IncrementalStrategy;
        // Non-merge strategies such as append have no update columns, so their metadata is
        // returned unchanged.
        if (strategy != MergeIncrementalStrategy
            && strategy != UpdateOnlyIncrementalStrategy
            && strategy != MergeByUpdateLegStrategy)
        {
            return metadata;
        }

        // When no leg can update, the update columns are left as they are.
        if (!legs.Any(leg => (leg.LegOperations & UpdateStrategyOperations.Update) != 0))
        {
            return metadata;
        }

        if (perLegUpdateColumns != null)
        {
            // The flag for inserting unmatched rows is kept only if the model was already
            // merge_by_update_leg with the flag set; otherwise it becomes false.
            var insertsUnmatched = metadata.IncrementalStrategy == MergeByUpdateLegStrategy
                && metadata.MergeUpdateLegInsertsUnmatched;
            return metadata with
            {
                IncrementalStrategy = MergeByUpdateLegStrategy,
                MergeUpdateColumns = null,
                MergeUpdateLegs = perLegUpdateColumns,
                MergeUpdateLegInsertsUnmatched = insertsUnmatched,
            };
        }

        // With identical column sets across legs, one update list holds the union of all legs'
        // non-key columns.
        return metadata with { MergeUpdateColumns = UnionMergeUpdateColumns(legs) };
    }

    private static string[][]? TryBuildPerLegUpdateColumns(IReadOnlyList<InfPcAccumulatedTargetLeg> legs)
    {
        var perLeg = new List<string[]>();
        HashSet<string>? firstSet = null;
        var anyDiffers = false;

        foreach (var leg in legs)
        {
            var transformation = leg.SourceTransformation;
            // A leg without a source transformation, or a target already using the marker column
            // name, rules out per-leg columns.
            if (transformation is null) return null;

            if (transformation.OrderedTargetColumns.Any(column =>
                    string.Equals(column.Name, UpdateLegMarkerColumn, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            var columns = InfPcUpdateStrategyTranslatorBase.NonPrimaryKeyColumnNames(transformation).ToArray();
            perLeg.Add(columns);

            // Sets are compared case-insensitively: legs with {A, B} and {b, a} count as equal.
            var set = new HashSet<string>(columns, StringComparer.OrdinalIgnoreCase);
            if (firstSet is null) firstSet = set;
            else if (!firstSet.SetEquals(set)) anyDiffers = true;
        }

        // For example, legs with non-key columns {A, B} and {A} give [[A, B], [A]]. When every leg
        // has the same set, the result is null and one shared list is used.
        return anyDiffers ? perLeg.ToArray() : null;
    }

    private static SqlExpr BuildUpdateLegMarker(int legNumber)
    {
        // For example, legNumber 2 produces the select item "2 AS etl_update_leg__".
        var literal = Sql.LiteralExpr(Sql.Literal(legNumber.ToString(), LiteralKind.Decimal));
        return Sql.ExprAlias(
            literal,
            Sql.AsClause(
                Sql.SimpleName(Sql.IdentMultipleLines(UpdateLegMarkerColumn)),
                true));
    }

    /// <summary>Deduped union of the non-PK columns across every <see cref="InfPcAccumulatedTargetLeg"/>,
    /// in target column order where available.</summary>
    private static string[]? UnionMergeUpdateColumns(IReadOnlyList<InfPcAccumulatedTargetLeg> legs)
    {
        // Only legs whose source is a TargetTransformation contribute columns.
        var updateSources = legs
            .Select(leg => leg.SourceTransformation)
            .OfType<TargetTransformation>()
            .ToList();

        var updateColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var target in updateSources)
        {
            foreach (var column in InfPcUpdateStrategyTranslatorBase.NonPrimaryKeyColumnNames(target))
            {
                updateColumns.Add(column);
            }
        }

        // Null when no leg has any non-key column, leaving the merge without explicit update
        // columns.
        if (updateColumns.Count == 0) return null;

        // The first non-empty ordered column list sets the output order. For example, order [ID,
        // B, A] with columns {A, B} gives [B, A].
        var orderedColumns = updateSources
            .Select(target => target.OrderedTargetColumns)
            .FirstOrDefault(columns => columns.Count > 0);
        var result = new List<string>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (orderedColumns is not null)
        {
            foreach (var column in orderedColumns)
            {
                if (updateColumns.Contains(column.Name) && seen.Add(column.Name))
                {
                    result.Add(column.Name);
                }
            }
        }

        // Columns missing from that ordering are then appended in leg order, skipping
        // case-insensitive duplicates.
        foreach (var target in updateSources)
        {
            foreach (var column in InfPcUpdateStrategyTranslatorBase.NonPrimaryKeyColumnNames(target))
            {
                if (seen.Add(column))
                {
                    result.Add(column);
                }
            }
        }

        return result.ToArray();
    }

    private string[]? ExtractMergeUpdateColumnsOptimized(OptimizedUpdateStrategyTargetTransformation transformation)
    {
        var columns = InfPcUpdateStrategyTranslatorBase.NonPrimaryKeyColumnNames(transformation).ToArray();
        // When every column is a primary key there is nothing to update; null is returned with a
        // warning.
        if (columns.Length == 0)
        {
            logger.LogWarning(
                "No columns to update for target {TargetName}. All columns are primary keys.",
                transformation.Name);
            return null;
        }

        return columns;
    }

    private string[] ExtractUniqueKey(OptimizedUpdateStrategyTargetTransformation transformation, IEtlIrToDbtContext ctx)
    {
        var primaryKeyColumns = InfPcUpdateStrategyTranslatorBase.PrimaryKeyColumnNames(transformation);
        // Without primary keys, the first input column's name is used, or NO_KEY_COLUMN when there
        // are no input columns. The result therefore has at least one element.
        if (primaryKeyColumns.Count == 0)
        {
            logger.LogWarning(
                "No primary key columns found for target {TargetName}. Using first column as unique_key.",
                transformation.Name);
            var firstColumnName = transformation.InputColumns.FirstOrDefault()?.Name;
            return new[] { firstColumnName ?? NoKeyColumnFallbackValue };
        }

        return primaryKeyColumns.ToArray();
    }

    /// <summary>True when the legs mix UPDATE and INSERT operations.</summary>
    internal static bool HasConflictingDmlOperations(IReadOnlyList<InfPcAccumulatedTargetLeg> legs)
    {
        // True when at least one leg can update and at least one leg can insert, including one leg
        // flagged for both. For example, legs {Update} and {Insert|Reject} conflict, but {Update}
        // and {Delete} do not.
        if (legs.Any(l => (l.LegOperations & UpdateStrategyOperations.Update) != 0))
        {
            return legs.Any(l => (l.LegOperations & UpdateStrategyOperations.Insert) != 0);
        }

        return false;
    }

    private static UpdateStrategyOperations TryAnalyzeLegOperations(string expression)
    {
        // Unlike TranslateWithInlinedCriteria, analysis failures here yield None. Such a leg then
        // counts as neither insert nor update in the conflict and reconcile checks.
        try
        {
            return UpdateStrategyExpressionAnalyzer.AnalyzeExpression(expression);
        }
        catch
        {
            return UpdateStrategyOperations.None;
        }
    }

    private InfPcAccumulatedTargetLeg CreateLeg(
        OptimizedUpdateStrategyTargetTransformation transformation,
        SqlSelect cteInnerQuery,
        SqlExpr[] outputColumns,
        IEtlIrToDbtContext ctx)
    {
        var legOperations = TryAnalyzeLegOperations(transformation.InlinedUpdateStrategyExpression);
        // The upstream reference falls back to "UNKNOWN" when the context has no incoming model
        // name. It is later marked as hook-referenced for update legs.
        var upstreamModelRef = BaseEtlElementTranslator.FormatModelRefName(
            ctx.GetIncomingDbtModelName(transformation) ?? "UNKNOWN",
            ctx.GetIncomingModelKind(transformation),
            ctx);
        return new InfPcAccumulatedTargetLeg(cteInnerQuery, outputColumns, legOperations, upstreamModelRef, transformation);
    }

    /// <summary>
    /// Emits a model for legs that mix UPDATE and INSERT: UPDATE-only legs become pre-hooks,
    /// INSERT-only legs are appended when their keys are not present yet, and the first run
    /// loads every non-DELETE leg.
    /// </summary>
    private ITranslationResult[] BuildConflictingStrategyModel(
        OptimizedUpdateStrategyTargetTransformation transformation,
        List<InfPcAccumulatedTargetLeg> allLegs,
        ICompound fullCteQueryPlaceholder,
        DbtArtifactMetadata newLegMetadata,
        IEtlIrToDbtContext ctx,
        InfPcAccumulatedTargetModel existing)
    {
        // Legs whose only non-reject flag is Update. The query is enumerated twice below, once for
        // hooks and once for marking references.
        var updateOnlyLegs = allLegs
            .Where(l => (l.LegOperations & ~UpdateStrategyOperations.Reject) == UpdateStrategyOperations.Update);
        // Legs whose only non-reject flag is Insert. Legs flagged for both operations fall in
        // neither group and appear only in the first-run SELECT.
        var insertOnlyLegs = allLegs
            .Where(l => (l.LegOperations & ~UpdateStrategyOperations.Reject) == UpdateStrategyOperations.Insert)
            .ToList();
        // Every leg without the Delete flag feeds the first full load.
        var nonDeleteLegs = allLegs
            .Where(l => !l.LegOperations.HasFlag(UpdateStrategyOperations.Delete))
            .ToList();

        // Key and non-key columns come from the current target and are applied to every update
        // hook and insert check.
        var pkColumns = InfPcUpdateStrategyTranslatorBase.PrimaryKeyColumnNames(transformation);
        var nonPkColumns = InfPcUpdateStrategyTranslatorBase.NonPrimaryKeyColumnNames(transformation);
        var sharedOmit = ComputeSharedOmitColumnNames(allLegs);

        // With ordered columns, the list drops the shared omitted columns; otherwise it is the
        // connected columns of the current target.
        var targetColumns = transformation.OrderedTargetColumns.Count > 0
            ? transformation.OrderedTargetColumns
                .Where(c => !sharedOmit.Contains(c.Name))
                .Select(c => c.Name)
                .ToList()
            : transformation.Columns
                .Where(c => ctx.IsInputColumnConnected(transformation, c))
                .Select(c => c.Name)
                .ToList();

        // One UPDATE statement per update-only leg, built from that leg's own SELECT.
        var updateHooks = updateOnlyLegs
            .Select(leg => GenerateUpdatePreHook(leg.CteInnerQuery, pkColumns, nonPkColumns));

        foreach (var leg in updateOnlyLegs)
        {
            ctx.ProjectGenerationContext.MarkModelAsHookReferenced(leg.UpstreamModelRef);
        }

        // Update hooks come first, then the existing model's hooks, then this target's hook, so
        // updates run before any carried-over DELETE hooks.
        var preHooks = new List<string>(updateHooks.Select(hook => DynamicBindingHelper.FormatFlatHookElement(hook)));
        preHooks.AddRange(existing.PreHooks);
        if (!string.IsNullOrEmpty(newLegMetadata.PreHook))
        {
            preHooks.Add(DynamicBindingHelper.FormatFlatHookElement(newLegMetadata.PreHook));
        }

        var configBlock = DynamicBindingHelper.BuildDynamicConfigBlockWithLists(preHooks, new List<string>());

        // The issue is registered in the assessment report and written as a SQL line comment in
        // the raw model text.
        ctx.AssessmentReportsServiceForContainer.RegisterEwi(transformation.Name, IssueName.MultipleTargetsMergedIntoSingleModel);
        var ewiComment = "--" + ctx.CreateEwiCommentString(IssueName.MultipleTargetsMergedIntoSingleModel, false, null);

        // Insert legs are first aligned to the ordered target columns so their SELECT lists match
        // the column list used in the insert query.
        var incrementalSelect = GenerateIncrementalInsertSelect(
            AlignInsertLegsForIncremental(insertOnlyLegs, existing, transformation, sharedOmit),
            pkColumns,
            targetColumns);
        var initialSelect = GenerateInitialSelect(nonDeleteLegs);

        // Layout: config block, issue comment, then an is_incremental() switch between the keyed
        // inserts and the initial full load.
        var contents = new StringBuilder();
        if (!string.IsNullOrEmpty(configBlock))
        {
            contents.Append(configBlock);
            contents.AppendLine();
        }
        contents.AppendLine(ewiComment);
        contents.AppendLine("{% if is_incremental() %}");
        contents.AppendLine(incrementalSelect.TrimEnd());
        contents.AppendLine("{% else %}");
        contents.AppendLine(initialSelect.TrimEnd());
        contents.AppendLine("{% endif %}");

        // Append is used because updates run as pre-hooks and inserts already exclude existing
        // keys.
        var martMetadata = new DbtArtifactMetadata(
            Materialization: DbtModelMaterialization.Incremental,
            PreHook: null,
            PostHook: null,
            IncrementalStrategy: AppendIncrementalStrategy,
            UniqueKey: null,
            MergeUpdateColumns: null);

        // The stored metadata is left as it was; only the legs and pre-hooks are updated.
        ctx.ProjectGenerationContext.SetAccumulatedTargetModel(
            transformation.TableName ?? existing.MartName,
            existing with { Legs = allLegs, PreHooks = preHooks });

        // The union query acts only as a placeholder; RawContentsOverride supplies the actual
        // model text.
        var martModel = new MartQueryForDbt(fullCteQueryPlaceholder, existing.MartName, existing.Transformation, martMetadata, existing.Alias)
        {
            RawContentsOverride = contents.ToString(),
        };

        return [martModel];
    }

    private static string GenerateUpdatePreHook(
        SqlSelect cteInnerQuery,
        IReadOnlyList<string> pkColumns,
        IReadOnlyList<string> nonPkColumns)
    {
        // The leg's SELECT is inlined as the FROM subquery aliased src.
        var sourceSql = DbtSqlFormatter.StripTrailingSemicolon(DbtSqlFormatter.FormatSqlQuery(cteInnerQuery, null));
        // For example, non-key columns NAME and AMT give "NAME = src.NAME, AMT = src.AMT" on
        // separate lines.
        var setList = string.Join(",\n      ", nonPkColumns.Select(c => c + " = src." + c));
        // Keys ID and REGION give "{{ this }}.ID = src.ID AND {{ this }}.REGION = src.REGION".
        var joinCondition = string.Join(" AND ", pkColumns.Select(c => "{{ this }}." + c + " = src." + c));

        // Wrapped in is_incremental() so the UPDATE runs only when the target table already
        // exists, not on the first build.
        return $"{{% if is_incremental() %}}\n  UPDATE {{{{ this }}}}\n  SET {setList}\n  FROM (\n{sourceSql}\n  ) AS src\n  WHERE {joinCondition}\n{{% endif %}}";
    }

    private static List<InfPcAccumulatedTargetLeg> AlignInsertLegsForIncremental(
        List<InfPcAccumulatedTargetLeg> insertLegs,
        InfPcAccumulatedTargetModel existing,
        OptimizedUpdateStrategyTargetTransformation currentTransformation,
        HashSet<string>? sharedOmitColumnNames = null)
    {
        // Without ordered target columns there is no reference order, so legs are returned
        // unchanged.
        if (currentTransformation.OrderedTargetColumns.Count == 0)
        {
            return insertLegs;
        }

        return insertLegs
            .Select(leg =>
            {
                // A leg without its own source falls back to the existing model's transformation,
                // when that is a target.
                var legTransformation = leg.SourceTransformation ?? existing.Transformation as TargetTransformation;
                if (legTransformation != null)
                {
                    var unconnected = legTransformation.UnconnectedColumns;
                    // Only legs with unconnected columns need NULL placeholders; the others keep
                    // their SELECT.
                    if (unconnected != null && unconnected.Count > 0)
                    {
                        return leg with
                        {
                            CteInnerQuery = BuildAlignedSubquery(leg.CteInnerQuery, legTransformation, sharedOmitColumnNames),
                        };
                    }
                }

                return leg;
            })
            .ToList();
    }

    private static SqlSelect BuildAlignedSubquery(
        SqlSelect originalQuery,
        TargetTransformation legTransformation,
        HashSet<string>? sharedOmitColumnNames = null)
    {
        var orderedColumns = legTransformation.OrderedTargetColumns;
        var unconnectedColumns = legTransformation.UnconnectedColumns;
        // Connected columns are taken from the original SELECT in sequence, so its list must
        // follow the ordered target columns.
        var originalColumns = originalQuery.SelectBody.Columns.ToList();
        var alignedColumns = new List<SqlExpr>(orderedColumns.Count);
        var sourceIndex = 0;

        // For example, ordered [ID, CODE, NAME] with CODE unconnected and nullable, and original
        // [ID, NAME], give [ID, NULL AS CODE, NAME].
        foreach (var column in orderedColumns)
        {
            if (unconnectedColumns.Contains(column))
            {
                // With a shared set, a column is dropped only if every leg omits it. Without one,
                // every non-nullable unconnected column is dropped.
                var omitted = sharedOmitColumnNames != null
                    ? sharedOmitColumnNames.Contains(column.Name)
                    : !column.IsNullable;
                if (!omitted)
                {
                    alignedColumns.Add(InfPcTranslationHelpers.BuildNullColumnProjection(column));
                }
            }
            else if (sourceIndex < originalColumns.Count)
            {
                alignedColumns.Add(originalColumns[sourceIndex]);
                sourceIndex++;
            }
        }

        // Rebuilds the select body with the aligned columns, and the whole query around that body.
        var alignedBody = originalQuery.SelectBody.Copy(
            null,
            new Sequence<SqlExpr, SqlComma>(alignedColumns.ToArray(), Comments.Empty(), Comments.Empty()),
            null,
            null);
        return originalQuery.Copy(alignedBody, null, null, null, null);
    }

    private static string GenerateIncrementalInsertSelect(
        IReadOnlyList<InfPcAccumulatedTargetLeg> insertLegs,
        IReadOnlyList<string> pkColumns,
        IReadOnlyList<string> targetColumns)
    {
        var columnList = string.Join(",\n   ", targetColumns);
        // Keys ID and REGION give "tgt.ID = src.ID AND tgt.REGION = src.REGION", so only keys
        // absent from the target are inserted.
        var keyCondition = string.Join(" AND ", pkColumns.Select(c => "tgt." + c + " = src." + c));

        var builder = new StringBuilder();
        // One keyed insert branch per leg, joined with UNION ALL. With no insert-only legs the
        // result is an empty string.
        for (var legIndex = 0; legIndex < insertLegs.Count; legIndex++)
        {
            if (legIndex > 0)
            {
                builder.AppendLine("UNION ALL");
            }

            var legSql = DbtSqlFormatter.StripTrailingSemicolon(DbtSqlFormatter.FormatSqlQuery(insertLegs[legIndex].CteInnerQuery, null));
            builder.AppendLine($"SELECT\n   {columnList}\nFROM (\n{legSql}\n) AS src\nWHERE NOT EXISTS (\n   SELECT 1\n   FROM {{{{ this }}}} AS tgt\n   WHERE {keyCondition}\n)");
        }

        return builder.ToString();
    }

    /// <summary>
    /// The first full load is the plain UNION ALL of the given legs, formatted without a trailing
    /// semicolon.
    /// </summary>
    private string GenerateInitialSelect(List<InfPcAccumulatedTargetLeg> nonDeleteLegs)
        => DbtSqlFormatter.StripTrailingSemicolon(DbtSqlFormatter.FormatSqlQuery(BuildUnionAllCteQuery(nonDeleteLegs), null));

    /// <summary>
    /// Builds <c>WITH source_1 AS (...), source_2 AS (...) SELECT ... UNION ALL SELECT ...</c>,
    /// one CTE and one branch per leg.
    /// </summary>
    private static ICompound BuildUnionAllCteQuery(IReadOnlyList<InfPcAccumulatedTargetLeg> legs)
    {
        // Each leg becomes a CTE named source_N, N starting at 1, and a branch selecting that
        // leg's output columns from it.
        var withElements = new List<SqlWithElement>();
        var branchSelects = new List<SqlSelect>();

        for (var legIndex = 0; legIndex < legs.Count; legIndex++)
        {
            var cteName = $"source_{legIndex + 1}";
            var leg = legs[legIndex];

            withElements.Add(Sql.CommonTableExpression(Sql.SimpleName(cteName), leg.CteInnerQuery, null, null, true));

            // Each branch reads its own CTE under the shared source alias that the output columns
            // refer to.
            var fromElements = new SqlFromElement[]
            {
                Sql.TableOrQueryFactor(
                    Sql.SimpleName(cteName),
                    new Sequence<ISqlTableFactorOption>(new ISqlTableFactorOption[]
                    {
                        Sql.AsCorrelationName(true, Sql.SimpleName(SourceDataAlias)),
                    })),
            };
            var fromClause = Sql.FromClause(
                true,
                new Sequence<SqlFromElement, SqlComma>(fromElements, Comments.Empty(), Comments.Empty()));
            var queryBody = Sql.SelectBody(
                null,
                new Sequence<SqlExpr, SqlComma>(leg.OutputColumns, Comments.Empty(), Comments.Empty()),
                new Sequence<SqlSelectBodyClause>(new SqlSelectBodyClause[] { fromClause }));
            branchSelects.Add(Sql.Select(queryBody));
        }

        var unionParts = new List<ISqlQuery>();
        // Branches after the first become UNION ALL parts; the first branch heads the set
        // operation, so at least one leg is required.
        for (var branchIndex = 1; branchIndex < branchSelects.Count; branchIndex++)
        {
            unionParts.Add(Sql.SetOperationPart(
                Sql.Union(Sql.SetQuantifierAll()),
                branchSelects[branchIndex]));
        }

        var setOperation = Sql.SetOperation(
            branchSelects[0],
            new Sequence<ISqlQuery>(unionParts.ToArray()),
            null,
            null,
            null);

        // Every CTE goes into one WITH clause in front of the set operation.
        return Sql.WithCte(
            setOperation,
            null,
            new Sequence<SqlWithElement, SqlComma>(withElements.ToArray(), Comments.Empty(), Comments.Empty()),
            null);
    }
}
