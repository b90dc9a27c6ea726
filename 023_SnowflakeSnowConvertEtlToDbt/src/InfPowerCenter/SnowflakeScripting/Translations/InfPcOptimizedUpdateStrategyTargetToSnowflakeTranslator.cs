/*
 * Lowers a PowerCenter target that evaluates its own update-strategy expression into Snowflake
 * Scripting DML: a MERGE for update rows, a primary-key DELETE, or an INSERT. The public Translate
 * first checks the element and context and registers write lineage. It then picks one path: a
 * strategy carried by the upstream Expression, an unsupported delete mix, control-column dispatch,
 * a skipped Reject-only target, or the static DML. The static DML can have a preceding
 * router-group or filter predicate folded in. All paths read from the upstream CTE. They share the
 * InfPc context for the DAG, issue registration and table reservation, and may return extra
 * session-override or follow-up statements after the main one.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Snowflake Scripting translator for <see cref="OptimizedUpdateStrategyTargetTransformation"/> — the PowerCenter folding target that
/// owns its <c>UPDATE_STRATEGY</c> evaluation inline. The translator raises if it runs under the Dbt context.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcOptimizedUpdateStrategyTargetToSnowflakeTranslator : TargetTranslatorBase, IEtlIrElementToSnowflakeSqlTranslator
{
    /// <summary>
    /// Correlation name for the target table, used only inside the NOT EXISTS key guard of the
    /// filtered insert.
    /// </summary>
    private const string TargetAlias = "tgt";
    /// <summary>
    /// Correlation name given to every MERGE source and to the filtered insert's CTE;
    /// QualifyColumns and the key guard must use this same alias.
    /// </summary>
    private const string SourceAlias = "src";

    /// <summary>
    /// MEF importing constructor; the logger import allows a default, so it is null when no logger
    /// is exported.
    /// </summary>
    [ImportingConstructor]
    public InfPcOptimizedUpdateStrategyTargetToSnowflakeTranslator(IInfPcSqlValueMigrator sqlValueMigrator,
        IEtlSqlProcessor sqlProcessor,
        [Import(AllowDefault = true)] ILogger? logger = null)
        : base(sqlValueMigrator, sqlProcessor, logger)
    {
    }

    /// <summary>
    /// Dispatch key: the full name of OptimizedUpdateStrategyTargetTransformation, which the type
    /// guard in Translate relies on.
    /// </summary>
    public override string TypeNameToApplyTo => typeof(OptimizedUpdateStrategyTargetTransformation).FullName!;

    // The Dbt context has no scripting-statement channel; callers use the IEtlIrToSnowflakeContext overload below.
    protected override ITranslationResult[] Translate(TargetTransformation transformation, IEtlIrToDbtContext? ctx) =>
        throw new NotSupportedException(
            $"{nameof(InfPcOptimizedUpdateStrategyTargetToSnowflakeTranslator)} is a Snowflake Scripting translator; invoke it through the IEtlIrToSnowflakeContext overload.");

    /// <summary>Scripting-aware translation entry: lowers the folding target to a MERGE, DELETE or INSERT statement.</summary>
    public SnowflakeTranslationResult Translate(Transformation transformation, IEtlIrToSnowflakeContext? context)
    {
        // Only the element type named by TypeNameToApplyTo is expected here, so any other type is
        // a dispatch error.
        if (transformation is not OptimizedUpdateStrategyTargetTransformation target)
            throw new InvalidOperationException(
                $"{nameof(InfPcOptimizedUpdateStrategyTargetToSnowflakeTranslator)} received " +
                         $"{transformation.GetType().Name}; dispatch by TypeNameToApplyTo should prevent this.");

        // The steps below need InfPc-only members: upstream CTE names, the DAG, issue registration
        // and table reservation. A null context also fails here and is reported as "null".
        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
            throw new InvalidOperationException(
                $"{nameof(InfPcOptimizedUpdateStrategyTargetToSnowflakeTranslator)} requires an IInfPcEtlIrToSnowflakeContext; got {context?.GetType().Name ?? "null"}.");

        // Register the target's write lineage under the target's own id.
        RegisterAllTargetWritesLineage(target, infPcContext.CurrentFileName, target.Id);

        // The strategy is carried when the direct upstream element is an Expression transformation
        // with a CarriedUpdateStrategy. With no incoming entity, or another upstream type, carried
        // stays null.
        var carried = context.GetIncomingEntity(target)?.Element is ExpressionTransformation exprStep
            ? exprStep.CarriedUpdateStrategy
            : null;
        if (carried != null)
        {
            // This path does its own upstream-CTE check and plan, and skips every
            // inline-expression step below: fold predicates, issues and session legs.
            return BuildNotDirectlyConnectedDispatch(target, carried, infPcContext);
        }

        // Every DML form below reads its rows from this CTE, so a null or empty name means nothing
        // feeds the target and translation stops.
        var upstreamCteName = infPcContext.GetUpstreamCteName(transformation);
        if (string.IsNullOrEmpty(upstreamCteName))
            throw new InvalidOperationException(NoIncomingEntityMessage);

        // The plan supplies the insert columns, their projections and the resolved table name,
        // which also serves as the table identity in the sibling checks.
        var plan = BuildTargetPlan(target, infPcContext, infPcContext.CurrentFileName);
        var qualifiedName = BuildQualifiedTargetName(plan.Database, plan.SchemaName, plan.ResolvedTableName);
        // Maps a target column name to its column name in the upstream CTE; every source-side
        // reference below goes through it.
        Func<string, string> sourceColumnName = InfPcTargetSourceColumnResolver.Create(target, infPcContext);

        // A router-group fold writes a single operation: Update for update-only write mode, otherwise Insert.
        var operations = UpdateStrategyScriptingPlanner.AnalyzeOperations(target.InlinedUpdateStrategyExpression);
        if (target.PrecedingRouterGroup != null && UpdateStrategyScriptingPlanner.IsControlColumnDispatch(operations))
        {
            // Narrowing to a single flag means the control-column check below no longer matches.
            // The fold therefore reaches the resolved static DML, where the router predicate is
            // applied.
            operations = target.IsUpdateOnlyWriteMode
                ? UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Update
                : UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Insert;
        }

        // Unsupported Delete combinations still emit the static DML, flagged with an issue.
        if (UpdateStrategyScriptingPlanner.IsUnsupportedDeleteCombination(operations))
        {
            // Built without the context or a fold predicate, so no router or filter condition and
            // no sibling-default issues are added; the only annotation is the issue added next.
            var stranded = BuildStaticDml(target, plan, qualifiedName, upstreamCteName, operations, sourceColumnName);
            var stranded2 = infPcContext.AddIssueToElementForId(stranded, target.Id, IssueName.InfPcDeleteEmitsUnconditionalMerge);
            return new SnowflakeTranslationResult(Cte: null, FinalStatement: stranded2);
        }

        // Either kind of per-row dispatch splits rows through the etl_dml_operation__ column, so
        // it returns before the static paths and their issues.
        if (UpdateStrategyScriptingPlanner.IsControlColumnDispatch(operations) || UpdateStrategyScriptingPlanner.IsRejectControlColumnDispatch(operations))
        {
            return BuildControlColumnDispatch(target, plan, qualifiedName, upstreamCteName, operations, sourceColumnName);
        }

        // A Reject-only strategy that does not forward rejected rows writes nothing to the target.
        if (operations == UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Reject && !target.ForwardRejectedRows)
        {
            // Returns an empty query instead of no statement, so the result still has a
            // FinalStatement to carry the skip issue.
            var emptyStub = infPcContext.AddIssueToElementForId(SfEmit.Instance.EmptyQuery(), target.Id, IssueName.InfPcUpdateStrategyRejectNotForwardedTargetSkipped);
            return new SnowflakeTranslationResult(Cte: null, FinalStatement: emptyStub);
        }

        // Table-defaulted columns connected only on another instance of the same table are projected as NULL.
        var defaultedSiblingColumns = ProjectDefaultedPortsConnectedOnAnotherInstance(target, plan, infPcContext);
        // The plan only changes when at least one defaulted column was added; otherwise the same
        // plan and an empty list come back.
        plan = defaultedSiblingColumns.Plan;
        var siblingConnectedDefaults = defaultedSiblingColumns.Defaults;

        // Only the main statement gets the sibling defaults, so their per-column issues appear on
        // it and not on the session-override legs built below.
        var dml = BuildResolvedStaticDml(target, plan, qualifiedName, upstreamCteName, operations, sourceColumnName, infPcContext, siblingConnectedDefaults);

        // Every statement that reaches this point carries the downstream-merge issue, whatever its
        // operations are.
        var dmlWithEwi = infPcContext.AddIssueToElementForId(dml, target.Id, IssueName.InfPcMergeStatementEmittedWithDownstreamEwi);
        if (target.HasMultipleStrategyOverrides)
        {
            // This issue goes through AddIssueAsLineComment, which formats the comment itself and
            // registers it with the assessment report.
            dmlWithEwi = AddIssueAsLineComment(dmlWithEwi, infPcContext, target.Id, IssueName.InfPcUpdateStrategyMultipleOverridesRejectedRowsPortDropped);
        }

        if (target.OverriddenOnSessions)
        {
            // The session-override legs below carry this same issue on their own, so it appears
            // once per emitted statement.
            dmlWithEwi = infPcContext.AddIssueToElementForId(dmlWithEwi, target.Id, IssueName.InfPcUpdateStrategyOverriddenByWorkflowConfigNotRead);
        }

        // The first target of a table shared with another reachable target reports the consolidation issue once.
        if (IsSameTableConsolidation(target, plan, infPcContext) && infPcContext.TryReserveConsolidatedTargetTable(plan.ResolvedTableName))
        {
            // Because && short-circuits, a reservation is only tried when another target writes
            // the same table, so a table with a single target never uses one.
            dmlWithEwi = infPcContext.AddIssueToElementForId(dmlWithEwi, target.Id, IssueName.InfPcUpdateStrategyUnionAllConsolidatedMergeGuardNotEmitted);
        }

        // Leg 0 is the main statement already built. A count of 3 adds two more statements, and a
        // count of 0 or 1 adds none.
        var sessionOverrideDmls = new List<ISqlStatement>();
        for (var leg = 1; leg < target.SessionOverrideLegCount; leg++)
        {
            // Each extra leg is rebuilt from the same plan, operations and fold predicate as the
            // main statement, but without sibling defaults.
            var legDml = BuildResolvedStaticDml(target, plan, qualifiedName, upstreamCteName, operations, sourceColumnName, infPcContext);
            sessionOverrideDmls.Add(infPcContext.AddIssueToElementForId(legDml, target.Id, IssueName.InfPcUpdateStrategyOverriddenByWorkflowConfigNotRead));
        }

        if (sessionOverrideDmls.Count > 0)
        {
            // When extra legs exist, an empty-text EWI breaking comment is appended to the main
            // statement's comment list.
            dmlWithEwi = dmlWithEwi.ApplyToComments(null, null, null, cs => cs.Add(EwiBreakingComment.New(string.Empty)));
        }

        // Positional result: no CTE, the main statement as final statement, and the extra legs as
        // the trailing statement list only when there are some; otherwise that slot is null.
        return new SnowflakeTranslationResult(null, dmlWithEwi, false, null, null, null, null, sessionOverrideDmls.Count > 0 ? sessionOverrideDmls : null);
    }

    /// <summary>
    /// Lowers a target whose update strategy is carried by the upstream Expression transformation.
    /// </summary>
    private SnowflakeTranslationResult BuildNotDirectlyConnectedDispatch(
        OptimizedUpdateStrategyTargetTransformation target,
        UpdateStrategyTransformation updateStrategy,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // The same upstream-CTE check as the main path is repeated, because the carried-strategy
        // branch returns before that check runs.
        var upstreamCteName = context.GetUpstreamCteName(target);
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            throw new InvalidOperationException(NoIncomingEntityMessage);
        }

        var plan = BuildTargetPlan(target, context, context.CurrentFileName);
        var qualifiedName = BuildQualifiedTargetName(plan.Database, plan.SchemaName, plan.ResolvedTableName);
        // The MERGE, DELETE or INSERT is built wholly by the shared not-directly-connected
        // dispatcher from the carried strategy, table name and CTE.
        return UpdateStrategyNotDirectlyConnectedDispatch.Build(
            target,
            updateStrategy,
            qualifiedName,
            upstreamCteName,
            context);
    }

    // True when another reachable target transformation of the DAG writes the same physical table.
    private static bool IsSameTableConsolidation(
        OptimizedUpdateStrategyTargetTransformation target,
        TargetPlan plan,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        var dag = infPcContext.DagPipeline;
        // A target counts as reachable only if some edge points into it; targets with no incoming
        // edge are ignored.
        var connectedElements = dag.Edges.Select(e => e.To.Element).ToHashSet();

        // Table identity is TableName, or Name when TableName is empty, compared
        // case-insensitively. For example, a sibling with no TableName and Name "ORDERS" matches a
        // resolved name "orders".
        return dag.Nodes.Select(n => n.Element).OfType<TargetTransformation>()
            .Where(t => !ReferenceEquals(t, target) && connectedElements.Contains(t))
            .Select(t => !string.IsNullOrEmpty(t.TableName) ? t.TableName : t.Name)
            .Any(name => string.Equals(name, plan.ResolvedTableName, StringComparison.OrdinalIgnoreCase));
    }

    // Folds the preceding router-group condition and filter into the DML when present; Reject legs and targets
    // without a fold predicate take the plain static DML.
    private ISqlStatement BuildResolvedStaticDml(
        OptimizedUpdateStrategyTargetTransformation target,
        TargetPlan plan,
        SqlName qualifiedName,
        string upstreamCteName,
        UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations operations,
        Func<string, string> sourceColumnName,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        IReadOnlyList<string>? siblingConnectedDefaults = null)
    {
        // Reject legs never get the fold predicate; the static path turns them into an INSERT
        // gated by FALSE.
        if (operations == UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Reject)
        {
            return BuildStaticDml(target, plan, qualifiedName, upstreamCteName, operations, sourceColumnName, infPcContext, siblingConnectedDefaults);
        }

        // Null when there is neither a usable router-group condition nor a preceding filter; the
        // unfiltered static DML is then used.
        var foldedPredicate = BuildFoldPredicate(target, infPcContext);
        if (foldedPredicate == null)
        {
            return BuildStaticDml(target, plan, qualifiedName, upstreamCteName, operations, sourceColumnName, infPcContext, siblingConnectedDefaults);
        }

        // The filtered path works from the target's connected input columns, not from the plan, so
        // projections and sibling defaults from the plan do not apply here.
        return BuildFilteredStaticDml(target, qualifiedName, upstreamCteName, operations, foldedPredicate, sourceColumnName);
    }

    /// <summary>
    /// Builds the fold predicate as the router-group condition AND the preceding filter predicate,
    /// either of which may be absent. For example, group "AMT &gt; 100" with filter "A OR B" gives
    /// roughly (AMT &gt; 100) AND (A OR B).
    /// </summary>
    private SqlExpr? BuildFoldPredicate(OptimizedUpdateStrategyTargetTransformation target, IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        // Stays null when neither part is present; a router group without a preceding router
        // contributes nothing.
        SqlExpr? combined = null;

        if (target.PrecedingRouterGroup is { } group)
        {
            if (target.PrecedingRouter is not null)
            {
                // The group condition is translated against the group's columns and the router's
                // variable references. A null translation throws instead of dropping the
                // condition, since the leg would then write every group's rows.
                combined = infPcContext.TranslateExpression(
                        group.Expression,
                        group.Columns,
                        target.PrecedingRouter.VariableReferences,
                        Context.InfPcEtlIrToSnowflakeContextExtensions.IssueCommentReporterFor(infPcContext))
                    ?? throw new InvalidOperationException(
                        $"Router group '{group.Name}' condition '{group.Expression}' could not be translated to Snowflake; " +
                        $"the '{target.Name}' Update Strategy leg would silently write every group's rows.");
                // Parenthesized so that an OR inside the group condition keeps its grouping once
                // it is ANDed with the filter.
                combined = Parenthesize(combined);
            }
        }

        if (target.PrecedingFilter is not null)
        {
            // The filter is translated against its own output columns and variable references.
            // Issues are reported under the filter's id, not through the comment reporter used for
            // the router.
            var filterPredicate = InfPcFilterTranslatorBase.BuildFoldedFilterPredicate(
                target.PrecedingFilter,
                expr => infPcContext.TranslateExpression(
                    expr,
                    target.PrecedingFilter.OutputColumns,
                    target.PrecedingFilter.VariableReferences,
                    Context.InfPcEtlIrToSnowflakeContextExtensions.IssueReporterFor(infPcContext, target.PrecedingFilter.Id)),
                Logger);
            // With no router condition, the filter predicate is used bare; otherwise it is wrapped
            // before the AND.
            combined = combined is null
                ? filterPredicate
                : BaseEtlElementTranslator.Sql.And(combined, Parenthesize(filterPredicate));
        }

        return combined;
    }

    /// <summary>
    /// Wraps a multi-term predicate in parentheses so it can be conjoined safely. A single column, literal, or
    /// already-parenthesized expression is left bare.
    /// </summary>
    private static SqlExpr Parenthesize(SqlExpr predicate)
    {
        // For example, "a OR b" becomes "(a OR b)", while a column, a literal or an expression
        // that is already parenthesized is returned as is, so no double parentheses appear.
        if (predicate is SqlParenthesizedExpr or SqlSingleNameExpr or SqlLiteralExpr)
        {
            return predicate;
        }

        return BaseEtlElementTranslator.Sql.ParenthesizedExpr([predicate]);
    }

    /// <summary>
    /// Reads the whole upstream CTE without a filter. Update gives a MERGE with the CTE itself as
    /// source, Delete gives a key DELETE with no predicate, and every other set gives an INSERT of
    /// the plan's columns. Sibling-default issues are added only when both optional arguments are
    /// supplied and the list is non-empty.
    /// </summary>
    private ISqlStatement BuildStaticDml(
        OptimizedUpdateStrategyTargetTransformation target,
        TargetPlan plan,
        SqlName qualifiedName,
        string upstreamCteName,
        UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations operations,
        Func<string, string> sourceColumnName,
        IInfPcEtlIrToSnowflakeContext? infPcContext = null,
        IReadOnlyList<string>? siblingConnectedDefaults = null)
    {
        if (operations == UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Update)
        {
            return BuildMerge(target, qualifiedName, StaticMergeSource(upstreamCteName), sourceColumnName);
        }

        if (operations == UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Delete)
        {
            return BuildDelete(target, qualifiedName, upstreamCteName, controlColumnPredicate: null, sourceColumnName);
        }

        SqlExpr? insertCondition = null;
        if (operations == UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Reject)
        {
            // Reject still emits the INSERT, but its FALSE condition means no row is ever
            // inserted.
            insertCondition = BaseEtlElementTranslator.Sql.LiteralExpr(BaseEtlElementTranslator.Sql.Literal("FALSE", LiteralKind.Boolean));
        }

        // The INSERT uses the plan's projections and the base class's SourceDataAlias for the CTE,
        // not this file's SourceAlias.
        ISqlStatement insert = TargetTranslatorBase.BuildInsert(qualifiedName, [.. plan.InsertColumns], [.. plan.Projections], upstreamCteName, SourceDataAlias, insertCondition);

        if (infPcContext != null && siblingConnectedDefaults != null && siblingConnectedDefaults.Any())
        {
            foreach (var columnName in siblingConnectedDefaults)
            {
                // One issue is added per defaulted column, each carrying that column's name.
                insert = infPcContext.AddIssueToElementForId(insert, target.Id, IssueName.InfPcUpdateStrategyInsertDefaultsConnectedPortOnSiblingInstance, columnName);
            }
        }

        return insert;
    }

    /// <summary>
    /// Projects NULL for every non-nullable, table-defaulted target column that this instance leaves unconnected but another reachable
    /// instance of the same table connects. Returns the adjusted plan and the names of the columns projected that way.
    /// </summary>
    private static (TargetPlan Plan, IReadOnlyList<string> Defaults) ProjectDefaultedPortsConnectedOnAnotherInstance(
        OptimizedUpdateStrategyTargetTransformation target,
        TargetPlan plan,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        // With no ordered target columns there is nothing to compare, so the plan comes back
        // unchanged.
        if (target.OrderedTargetColumns.Count == 0)
        {
            return (plan, Array.Empty<string>());
        }

        var dag = infPcContext.DagPipeline;
        // As in IsSameTableConsolidation, only targets with an incoming edge are treated as
        // reachable siblings.
        var connectedElements = dag.Edges.Select(e => e.To.Element).ToHashSet();

        // Collects, case-insensitively, every column that any reachable sibling writing the same
        // table leaves connected.
        var connectedOnSiblings = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var sibling in dag.Nodes.Select(n => n.Element).OfType<TargetTransformation>())
        {
            if (ReferenceEquals(sibling, target) || !connectedElements.Contains(sibling))
            {
                continue;
            }

            var siblingName = !string.IsNullOrEmpty(sibling.TableName) ? sibling.TableName : sibling.Name;
            if (!string.Equals(siblingName, plan.ResolvedTableName, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            foreach (var column in sibling.OrderedTargetColumns)
            {
                if (!sibling.UnconnectedColumns.Contains(column))
                {
                    connectedOnSiblings.Add(column.Name);
                }
            }
        }

        // If no sibling connects any column, nothing can qualify for a NULL projection.
        if (!connectedOnSiblings.Any())
        {
            return (plan, Array.Empty<string>());
        }

        var defaultedColumns = new List<string>();

        // Case-insensitive index into the plan; if two plan columns differ only in case, the later
        // index wins.
        var planIndexByName = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < plan.InsertColumns.Count; i++)
        {
            planIndexByName[plan.InsertColumns[i]] = i;
        }

        var projectedColumns = new List<string>();
        var projectedValues = new List<SqlExpr>();

        // Rebuilds the column list in OrderedTargetColumns order, carrying over only the plan
        // columns whose names match an ordered target column. Example: ordered ID, NAME, CREATED
        // with a plan of ID, NAME. If CREATED is defaulted, non-nullable, unconnected here and
        // connected on a sibling, the result is ID, NAME, CREATED with a NULL projection, and the
        // defaults list is [CREATED].
        foreach (var column in target.OrderedTargetColumns)
        {
            if (planIndexByName.TryGetValue(column.Name, out var index))
            {
                projectedColumns.Add(plan.InsertColumns[index]);
                projectedValues.Add(plan.Projections[index]);
            }
            else if (column.HasTableDefault && !column.IsNullable && target.UnconnectedColumns.Contains(column) && connectedOnSiblings.Contains(column.Name))
            {
                projectedColumns.Add(column.Name);
                projectedValues.Add(InfPcTranslationHelpers.BuildNullColumnProjection(column));
                defaultedColumns.Add(column.Name);
            }
        }

        // The original plan is returned untouched unless a column was added, so the reordering
        // only happens when some column is defaulted.
        if (!defaultedColumns.Any())
        {
            return (plan, Array.Empty<string>());
        }

        // The record's with-expression yields a new plan with the rebuilt lists; the caller's plan
        // is not modified.
        return (plan with { InsertColumns = projectedColumns, Projections = projectedValues }, defaultedColumns);
    }

    /// <summary>
    /// Uses the same operation split as BuildStaticDml, but each form is limited by the fold
    /// predicate. Update gives a MERGE over a filtered subquery, Delete puts the predicate inside
    /// the key subquery, and any other set falls to a guarded INSERT. Reject never arrives here
    /// because BuildResolvedStaticDml diverts it.
    /// </summary>
    private ISqlStatement BuildFilteredStaticDml(
        OptimizedUpdateStrategyTargetTransformation target,
        SqlName qualifiedName,
        string upstreamCteName,
        UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations operations,
        SqlExpr bareFilter,
        Func<string, string> sourceColumnName)
    {
        if (operations == UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Update)
        {
            return BuildMerge(target, qualifiedName, FilteredMergeSource(target, upstreamCteName, bareFilter, sourceColumnName), sourceColumnName);
        }

        if (operations == UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Delete)
        {
            return BuildDelete(target, qualifiedName, upstreamCteName, bareFilter, sourceColumnName);
        }

        return BuildFilteredInsert(target, qualifiedName, upstreamCteName, bareFilter, sourceColumnName);
    }

    // MERGE source: a subquery over the upstream CTE that projects the connected columns and keeps only the rows matching the folded predicate.
    private static SqlMergeUsing FilteredMergeSource(
        OptimizedUpdateStrategyTargetTransformation target,
        string upstreamCteName,
        SqlExpr bareFilter,
        Func<string, string> sourceColumnName)
    {
        // Names are mapped to upstream columns and de-duplicated case-insensitively, so a source
        // column read by several target ports is selected once.
        var connectedColumns = ConnectedColumnNames(target)
            .Select(sourceColumnName)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
        var selectBody = BaseEtlElementTranslator.Sql.SelectBody(
            startOptions: null,
            columns: [.. connectedColumns.Select(c => (SqlExpr)BaseEtlElementTranslator.Sql.SingleNameExpr(c))],
            selectBodyClauses:
            [
                BaseEtlElementTranslator.Sql.FromClause(true, [
                    BaseEtlElementTranslator.Sql.TableOrQueryFactor(
                        BaseEtlElementTranslator.Sql.SimpleName(upstreamCteName))
                ]),
                BaseEtlElementTranslator.Sql.WhereClause(bareFilter)
            ]);

        // The subquery is aliased with SourceAlias, through which the MERGE builder reaches source
        // columns.
        return SfEmit.Instance.MergeUsing(
            BaseEtlElementTranslator.Sql.SubQuery(
                BaseEtlElementTranslator.Sql.Select(selectBody), true, true),
            BaseEtlElementTranslator.Sql.AsCorrelationName(true,
                BaseEtlElementTranslator.Sql.SimpleName(SourceAlias)));
    }

    private static ISqlStatement BuildFilteredInsert(
        OptimizedUpdateStrategyTargetTransformation target,
        SqlName qualifiedName,
        string upstreamCteName,
        SqlExpr bareFilter,
        Func<string, string> sourceColumnName)
    {
        // Column names come from the connected inputs, and each value is src.<mapped source
        // column> rather than a plan projection.
        var columnNames = ConnectedColumnNames(target);
        var values = columnNames
            .Select(column => QualifiedName(SourceAlias, sourceColumnName(column)))
            .ToList();

        // Inserts only the rows that pass the folded predicate and whose primary key is not yet in the target.
        var whereCondition = BaseEtlElementTranslator.Sql.And(
            QualifyColumns(bareFilter, SourceAlias),
            BuildNotExistsGuard(target, qualifiedName, sourceColumnName));

        // The CTE is aliased with SourceAlias, the same alias QualifyColumns applied to the
        // predicate and the key guard uses on its source side.
        return TargetTranslatorBase.BuildInsert(qualifiedName, columnNames, values, upstreamCteName, SourceAlias, whereCondition);
    }

    // NOT EXISTS (SELECT 1 FROM <qualifiedName> AS tgt WHERE tgt."K" = src."K" AND …) over the primary key.
    private static SqlExpr BuildNotExistsGuard(
        OptimizedUpdateStrategyTargetTransformation target,
        SqlName qualifiedName,
        Func<string, string> sourceColumnName)
    {
        // One equality per primary-key column, joined by AND. The target side uses the key name,
        // the source side its mapped upstream name; for example, keys ID and REGION give tgt.ID =
        // src.ID AND tgt.REGION = src.REGION when the names map unchanged.
        var keyMatch = BuildAndPredicate(PrimaryKeyColumnNames(target).Select(pk =>
            (SqlExpr)BaseEtlElementTranslator.Sql.Eql(
                QualifiedName(TargetAlias, pk),
                QualifiedName(SourceAlias, sourceColumnName(pk)))));

        return BaseEtlElementTranslator.Sql.Not(
            BaseEtlElementTranslator.Sql.ExistsPredicate(
                BaseEtlElementTranslator.Sql.SubQuery(
                    BaseEtlElementTranslator.Sql.Select(
                        BaseEtlElementTranslator.Sql.SelectBody(
                            startOptions: null,
                            columns: [BaseEtlElementTranslator.Sql.LiteralExpr(BaseEtlElementTranslator.Sql.Literal(1))],
                            selectBodyClauses:
                            [
                                BaseEtlElementTranslator.Sql.FromClause(true, [
                                    BaseEtlElementTranslator.Sql.TableOrQueryFactor(
                                        qualifiedName,
                                        [BaseEtlElementTranslator.Sql.AsCorrelationName(true,
                                            BaseEtlElementTranslator.Sql.SimpleName(TargetAlias))])
                                ]),
                                BaseEtlElementTranslator.Sql.WhereClause(keyMatch)
                            ])), true, true)));
    }

    // Qualifies every bare column reference of the predicate with the given alias.
    private static SqlExpr QualifyColumns(SqlExpr expr, string alias) => expr switch
    {
        SqlSingleNameExpr single => QualifiedName(alias, single.Name.Text),
        SqlBinaryOperation binary => binary.Copy(
            QualifyColumns(binary.Left, alias),
            QualifyColumns(binary.Right, alias)),
        SqlParenthesizedExpr paren => BaseEtlElementTranslator.Sql.ParenthesizedExpr([QualifyColumns(paren.GetExpr(), alias)]),
        _ => expr
    };

    // Attaches the EWI as a comment on the statement and registers it for the assessment report.
    private static T AddIssueAsLineComment<T>(T statement, IInfPcEtlIrToSnowflakeContext infPcContext, string elementId, IssueName issueName) where T : class, ICompound
    {
        // The EWI comment text is created first and registered under the element id for the
        // assessment report, then attached to the statement.
        var ewi = infPcContext.EwiService.EwiFormatter.CreateEwiComment(issueName);
        infPcContext.AssessmentReportsServiceForContainer.RegisterEwi(elementId, issueName);
        return SqlUtils.AddCommentForEwiText(statement, ewi);
    }

    /// <summary>
    /// The target's input columns by name, in input order, with no de-duplication.
    /// </summary>
    private static List<string> ConnectedColumnNames(OptimizedUpdateStrategyTargetTransformation target) =>
        target.InputColumns.Select(c => c.Name).ToList();

    private ISqlStatement BuildMerge(
        OptimizedUpdateStrategyTargetTransformation target,
        SqlName qualifiedName,
        SqlMergeUsing usingSource,
        Func<string, string> sourceColumnName)
    {
        // The MERGE's shape comes entirely from InfPcMergeStatementBuilder; the callers in this
        // file only choose the USING source.
        return InfPcMergeStatementBuilder.Build(target, qualifiedName, usingSource, sourceColumnName);
    }

    /// <summary>
    /// Emits DELETE with WHERE (keys) IN (SELECT mapped keys FROM cte [WHERE predicate]). For
    /// example, key ID with the DELETE control predicate removes only the IDs of rows marked
    /// DELETE, while a null predicate removes every key present in the CTE.
    /// </summary>
    private static ISqlStatement BuildDelete(
        OptimizedUpdateStrategyTargetTransformation target,
        SqlName qualifiedName,
        string upstreamCteName,
        SqlExpr? controlColumnPredicate,
        Func<string, string> sourceColumnName)
    {
        var keyColumns = PrimaryKeyColumnNames(target);
        var innerClauses = new List<SqlSelectBodyClause>
        {
            BaseEtlElementTranslator.Sql.FromClause(true, [BaseEtlElementTranslator.Sql.TableOrQueryFactor(BaseEtlElementTranslator.Sql.SimpleName(upstreamCteName))])
        };

        if (controlColumnPredicate != null)
        {
            innerClauses.Add(BaseEtlElementTranslator.Sql.WhereClause(controlColumnPredicate));
        }

        var innerSelectBody = BaseEtlElementTranslator.Sql.SelectBody(
            startOptions: null,
            columns: [.. keyColumns.Select(pk => (SqlExpr)BaseEtlElementTranslator.Sql.SingleNameExpr(sourceColumnName(pk)))],
            selectBodyClauses: innerClauses.ToArray());

        var innerSelect = BaseEtlElementTranslator.Sql.Select(innerSelectBody);
        // The left tuple names key columns unqualified by target name; the subquery selects their
        // mapped upstream names in the same order, so they pair up by position.
        var keyTuple = BaseEtlElementTranslator.Sql.ParenthesizedExpr([.. keyColumns.Select(pk => (SqlExpr)BaseEtlElementTranslator.Sql.SingleNameExpr(pk))]);
        var inPredicate = BaseEtlElementTranslator.Sql.InPredicate(keyTuple, BaseEtlElementTranslator.Sql.SubQuery(innerSelect, true, true));

        // A FROM clause naming the target table, passed as the Delete emitter's first argument.
        var usingClause = BaseEtlElementTranslator.Sql.FromClause(true, [BaseEtlElementTranslator.Sql.TableOrQueryFactor(qualifiedName)]);

        return SfEmit.Instance.Delete(
            usingClause,
            null,
            BaseEtlElementTranslator.Sql.WhereClause(inPredicate),
            null);
    }

    // Control-column dispatch: a MERGE handles the update rows, followed by conditional DELETE and INSERT statements
    // that select their rows through the per-row DML operation column.
    private Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations.SnowflakeTranslationResult BuildControlColumnDispatch(
        OptimizedUpdateStrategyTargetTransformation target,
        TargetPlan plan,
        SqlName qualifiedName,
        string upstreamCteName,
        UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations operations,
        Func<string, string> sourceColumnName)
    {
        // When inserts exist or rejected rows are forwarded, the MERGE source keeps only rows
        // whose etl_dml_operation__ is the update builtin, so insert and reject rows never reach
        // the MERGE. Otherwise the whole CTE is the source.
        SqlMergeUsing mergeSource;
        if (operations.HasFlag(UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Insert) || target.ForwardRejectedRows)
        {
            // Projects the plan's insert columns, mapped to upstream names and de-duplicated
            // case-insensitively.
            var usingSelectBody = BaseEtlElementTranslator.Sql.SelectBody(
                startOptions: null,
                columns: [.. plan.InsertColumns.Select(sourceColumnName).Distinct(StringComparer.OrdinalIgnoreCase).Select(c => (SqlExpr)BaseEtlElementTranslator.Sql.SingleNameExpr(c))],
                selectBodyClauses:
                [
                    BaseEtlElementTranslator.Sql.FromClause(true, [BaseEtlElementTranslator.Sql.TableOrQueryFactor(BaseEtlElementTranslator.Sql.SimpleName(upstreamCteName))]),
                    BaseEtlElementTranslator.Sql.WhereClause(BaseEtlElementTranslator.Sql
                        .Eql(BaseEtlElementTranslator.Sql.SingleNameExpr("etl_dml_operation__"),
                            UpdateStrategyScriptingPlanner.UpdateBuiltin()))
                ]);

            mergeSource = SfEmit.Instance.MergeUsing(
                BaseEtlElementTranslator.Sql.SubQuery(BaseEtlElementTranslator.Sql.Select(usingSelectBody), true, true),
                BaseEtlElementTranslator.Sql.AsCorrelationName(true, BaseEtlElementTranslator.Sql.SimpleName(SourceAlias)));
        }
        else
        {
            mergeSource = StaticMergeSource(upstreamCteName);
        }

        // A MERGE is always the main statement of this dispatch, even when the operations lack the
        // Update flag.
        var merge = BuildMerge(target, qualifiedName, mergeSource, sourceColumnName);

        // Follow-up statements run after the MERGE, in this order: DELETE first, then INSERT.
        var legacySqlStatements = new List<ISqlStatement>();

        if (operations.HasFlag(UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Delete))
        {
            // Deletes the target rows whose DML operation column selects DELETE.
            var controlColumnPredicate = BaseEtlElementTranslator.Sql
                .Eql(BaseEtlElementTranslator.Sql.SingleNameExpr("etl_dml_operation__"), UpdateStrategyScriptingPlanner.DeleteBuiltin());

            legacySqlStatements.Add(BuildDelete(target, qualifiedName, upstreamCteName, controlColumnPredicate, sourceColumnName));
        }

        if (operations.HasFlag(UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Insert))
        {
            // Inserts the rows whose DML operation column selects INSERT.
            var insertPredicate = BaseEtlElementTranslator.Sql
                .Eql(BaseEtlElementTranslator.Sql.SingleNameExpr("etl_dml_operation__"), UpdateStrategyScriptingPlanner.InsertBuiltin());

            // Values are bare mapped upstream names rather than plan projections, and the CTE gets
            // no alias (null) because the values and predicate are unqualified.
            var insertColumnNames = plan.InsertColumns.ToList();
            var insertValues = plan.InsertColumns
                .Select(c => (SqlExpr)BaseEtlElementTranslator.Sql.SingleNameExpr(sourceColumnName(c)))
                .ToList();
            var insert = TargetTranslatorBase.BuildInsert(qualifiedName, insertColumnNames, insertValues, upstreamCteName, null, insertPredicate);
            legacySqlStatements.Add(insert);
        }

        // The trailing list is null when neither a DELETE nor an INSERT was added.
        return new Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations.SnowflakeTranslationResult(
            null,
            merge,
            false,
            null,
            null,
            null,
            null,
            legacySqlStatements.Count > 0 ? legacySqlStatements : null);
    }

    /// <summary>
    /// The whole upstream CTE, referenced by name and aliased with SourceAlias, with no filtering.
    /// </summary>
    private static SqlMergeUsing StaticMergeSource(string upstreamCteName)
    {
        return SfEmit.Instance.MergeUsing(
            BaseEtlElementTranslator.Sql.SingleNameExpr(upstreamCteName),
            BaseEtlElementTranslator.Sql.AsCorrelationName(true, BaseEtlElementTranslator.Sql.SimpleName(SourceAlias)));
    }

    /// <summary>
    /// These forwarders reuse the static helpers of InfPcUpdateStrategyTranslatorBase, so key
    /// selection, name qualification and AND-joining match that class.
    /// </summary>
    private static List<string> PrimaryKeyColumnNames(OptimizedUpdateStrategyTargetTransformation target) =>
        Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.InfPcUpdateStrategyTranslatorBase.PrimaryKeyColumnNames(target);

    private static List<string> NonPrimaryKeyColumnNames(OptimizedUpdateStrategyTargetTransformation target) =>
        Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.InfPcUpdateStrategyTranslatorBase.NonPrimaryKeyColumnNames(target);

    private static SqlExpr QualifiedName(string alias, string column) =>
        Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.InfPcUpdateStrategyTranslatorBase.QualifiedName(alias, column);

    private static SqlExpr BuildAndPredicate(IEnumerable<SqlExpr> predicates) =>
        Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.InfPcUpdateStrategyTranslatorBase.BuildAndPredicate(predicates);
}
