/*
 * Translates an update-strategy target into Snowflake Scripting SQL, or hands it back to dbt when
 * no dispatch can be resolved. Translate checks the element and context types, records lineage,
 * then takes one of three routes: an expression that carries the update strategy goes to the
 * not-directly-connected builder; a resolvable preceding update strategy goes to
 * BuildControlColumnDispatch; anything else falls back to dbt. The control-column route filters
 * rows of the upstream CTE on etl_dml_operation__. It returns a MERGE as the final statement and
 * post-hook statements in a fixed order: an optional DELETE, then an INSERT.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using System.Linq;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using UpdateStrategyOperations = Snowflake.SnowConvert.EtlToDbt.DbtGeneration.UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Snowflake-scripting translator for InfPowerCenter update-strategy targets.
/// Emits a MERGE sourced from the upstream CTE rows marked for update, followed
/// by trailing statements:
///
/// <list type="bullet">
///   <item>a DELETE (by primary key) for rows marked for delete, when the
///         resolved dispatch includes the delete operation;</item>
///   <item>an INSERT for rows marked for insert.</item>
/// </list>
///
/// <para>
/// Targets whose update strategy is carried by an upstream expression are
/// dispatched separately; targets without a resolvable dispatch fall back to
/// the dbt model.
/// </para>
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcUpdateStrategyTargetToSnowflakeTranslator : TargetTranslatorBase, IEtlIrElementToSnowflakeSqlTranslator
{
    // Aliases of the generated MERGE.
    private const string TargetAlias = "tgt";
    /// <summary>
    /// SourceAlias names the filtered subquery in the MERGE USING clause.
    /// </summary>
    private const string SourceAlias = "src";

    /// <summary>
    /// MEF builds this instance; the logger import is optional and stays null when no logger is
    /// exported.
    /// </summary>
    [ImportingConstructor]
    public InfPcUpdateStrategyTargetToSnowflakeTranslator(
        IInfPcSqlValueMigrator sqlValueMigrator,
        IEtlSqlProcessor sqlProcessor,
        [Import(AllowDefault = true)] ILogger? logger = null)
        : base(sqlValueMigrator, sqlProcessor, logger)
    {
    }

    /// <summary>
    /// Dispatchers match elements to this translator by this full type name.
    /// </summary>
    public string TypeNameToApplyTo => typeof(UpdateStrategyTargetTransformation).FullName!;

    /// <summary>
    /// IR-based dbt translation is not supported for the Snowflake-Scripting
    /// translator — exposed only as an interface member.
    /// </summary>
    protected override ITranslationResult[] Translate(TargetTransformation transformation, IEtlIrToDbtContext ctx)
        => throw new NotSupportedException(
            "InfPcUpdateStrategyTargetToSnowflakeTranslator is a Snowflake Scripting translator; " +
            "invoke it through the IEtlIrToSnowflakeContext overload.");

    /// <summary>
    /// Translates the update-strategy target to a MERGE over the update rows
    /// of the upstream CTE plus trailing DELETE/INSERT statements gated on the
    /// <c>etl_dml_operation__</c> control column. Falls back to the dbt model
    /// when no dispatch can be resolved.
    /// </summary>
    public SnowflakeTranslationResult Translate(
        Models.Transformation transformation,
        IEtlIrToSnowflakeContext context)
    {
        // Type mismatches are thrown, not turned into a fallback, because the TypeNameToApplyTo
        // dispatch should already have filtered them.
        if (transformation is not UpdateStrategyTargetTransformation updateStrategyTarget)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcUpdateStrategyTargetToSnowflakeTranslator)} received " +
                $"{transformation.GetType().Name}; dispatch by {nameof(TypeNameToApplyTo)} should " +
                "prevent this.");
        }

        // The InfPc context is needed for CurrentFileName, GetUpstreamCteName and the target plan;
        // a null context also ends up here.
        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcUpdateStrategyTargetToSnowflakeTranslator)} requires an " +
                $"{nameof(IInfPcEtlIrToSnowflakeContext)}; got " +
                $"{(context?.GetType().Name ?? "null")}.");
        }

        // Lineage is recorded before any branch, so it is registered even when the result later
        // falls back to dbt or throws.
        RegisterAllTargetWritesLineage(
            updateStrategyTarget,
            infPcContext.CurrentFileName,
            updateStrategyTarget.Id);

        // When the incoming expression carries the update strategy, the target
        // is not fed directly by it; that shape is dispatched separately.
        var upstream = context.GetIncomingEntity(updateStrategyTarget)?.Element;
        // This check runs first, so a carried update strategy on the incoming expression takes
        // precedence over the target's PrecedingUpdateStrategy.
        if (upstream is ExpressionTransformation upstreamExpression
            && upstreamExpression.CarriedUpdateStrategy != null)
        {
            return BuildNotDirectlyConnectedDispatch(
                updateStrategyTarget,
                upstreamExpression.CarriedUpdateStrategy,
                infPcContext);
        }

        // Without a preceding update strategy whose dispatch resolves against
        // the incoming expression, the dbt model is used instead.
        if (upstream is not ExpressionTransformation upstreamExpr
            || updateStrategyTarget.PrecedingUpdateStrategy is not { } preceding
            || !UpdateStrategyBarePortControlCarrier.TryResolveDispatch(
                preceding, upstreamExpr, out _, out var dispatchOperations))
        {
            // Reached when the upstream is not an expression, there is no preceding update
            // strategy, or TryResolveDispatch fails; the first out value of that call is
            // discarded.
            return SnowflakeTranslationResult.FallbackToDbt();
        }

        var upstreamCteName = infPcContext.GetUpstreamCteName(updateStrategyTarget);
        // A missing CTE name, whether null or empty, is an error rather than a fallback, because
        // the generated DML must read from that CTE.
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            throw new InvalidOperationException(
                $"Update Strategy target '{updateStrategyTarget.Name}' has no upstream CTE; " +
                $"cannot build dispatch DML.");
        }

        // The plan supplies the database, schema, resolved table name and insert columns used by
        // every generated statement.
        var plan = BuildTargetPlan(updateStrategyTarget, infPcContext, infPcContext.CurrentFileName);
        var qualifiedName = BuildQualifiedTargetName(database: plan.Database,
            schema: plan.SchemaName,
            table: plan.ResolvedTableName);
        return BuildControlColumnDispatch(
            updateStrategyTarget, plan, qualifiedName, upstreamCteName, dispatchOperations);
    }

    /// <summary>
    /// Builds one MERGE plus post-hooks, with each statement reading only the CTE rows whose
    /// etl_dml_operation__ marker matches its operation.
    /// </summary>
    private SnowflakeTranslationResult BuildControlColumnDispatch(
        UpdateStrategyTargetTransformation target,
        TargetPlan plan,
        SqlName qualifiedName,
        string upstreamCteName,
        UpdateStrategyOperations operations)
    {
        var sql = BaseEtlElementTranslator.Sql;
        // The MERGE source projects exactly the plan's insert columns, so the MERGE builder sees
        // no other upstream columns.
        var selectColumns = plan.InsertColumns
            .Select(column => (SqlExpr)sql.SingleNameExpr((SqlIdent)column))
            .ToArray();
        // Builds (SELECT insert columns FROM upstream CTE WHERE etl_dml_operation__ = update
        // builtin) AS src, so only update-marked rows reach the MERGE.
        var usingSource = SfEmit.Instance.MergeUsing(
            sql.SubQuery(
                sql.Select(
                    sql.SelectBody(
                        null,
                        selectColumns,
                        new SqlSelectBodyClause[]
                        {
                            sql.FromClause(true, new[] { sql.TableOrQueryFactor(sql.SimpleName(upstreamCteName)) }),
                            sql.WhereClause(sql.Eql(
                                left: sql.SingleNameExpr((SqlIdent)"etl_dml_operation__"),
                                right: UpdateStrategyScriptingPlanner.UpdateBuiltin())),
                        })),
                true,
                true),
            sql.AsCorrelationName(aas: true, correlationName: sql.SimpleName(SourceAlias)));
        var mergeDml = BuildMerge(target, qualifiedName, usingSource);
        var trailingStatements = new List<ISqlStatement>();

        // Only the Delete flag adds a statement. With operations Update|Insert the post-hooks are
        // [INSERT]; with Update|Insert|Delete they are [DELETE, INSERT].
        if (operations.HasFlag(UpdateStrategyOperations.Delete))
        {
            var deleteCondition = sql.Eql(
                left: sql.SingleNameExpr((SqlIdent)"etl_dml_operation__"),
                right: UpdateStrategyScriptingPlanner.DeleteBuiltin());
            trailingStatements.Add(BuildDelete(target, qualifiedName, upstreamCteName, deleteCondition));
        }

        // The INSERT is added unconditionally, whatever the resolved operations are.
        var insertMarkerCondition = sql.Eql(
            left: sql.SingleNameExpr((SqlIdent)"etl_dml_operation__"),
            right: UpdateStrategyScriptingPlanner.InsertBuiltin());
        // Column names and value expressions are the same identifiers, so each insert-marked CTE
        // row is copied by name into the matching target columns.
        var insertDml = BuildInsert(
            qualifiedName,
            plan.InsertColumns.ToList(),
            plan.InsertColumns.Select(c => (SqlExpr)sql.SingleNameExpr((SqlIdent)c)).ToList(),
            upstreamCteName,
            whereClause: insertMarkerCondition);
        trailingStatements.Add(insertDml);

        // No CTE is emitted; the MERGE is the final statement, and the trailing statements run
        // afterwards in list order.
        return new SnowflakeTranslationResult(
            Cte: null,
            FinalStatement: mergeDml,
            PostHookStatements: trailingStatements);
    }

    /// <summary>
    /// Builds the dispatch for a target that is not fed directly by the
    /// update-strategy expression: the incoming expression carries the
    /// update strategy instead.
    /// </summary>
    private SnowflakeTranslationResult BuildNotDirectlyConnectedDispatch(
        UpdateStrategyTargetTransformation target,
        UpdateStrategyTransformation updateStrategy,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        // This path leaves Translate before the CTE check there, so it repeats that check.
        var upstreamCteName = infPcContext.GetUpstreamCteName(target);
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            throw new InvalidOperationException(
                $"Update Strategy target '{target.Name}' has no upstream CTE; " +
                $"cannot build dispatch DML.");
        }

        // The plan and qualified name are built the same way as on the control-column path.
        var plan = BuildTargetPlan(target, infPcContext, infPcContext.CurrentFileName);
        var qualifiedName = BuildQualifiedTargetName(database: plan.Database, schema: plan.SchemaName, table: plan.ResolvedTableName);

        // The actual SQL for the carried-strategy shape is produced by the shared builder, using
        // the carried update strategy.
        return UpdateStrategyNotDirectlyConnectedDispatch.Build(
            target, updateStrategy, qualifiedName, upstreamCteName, infPcContext);
    }

    /// <summary>
    /// A thin wrapper that passes the alias-bearing USING source straight to the shared MERGE
    /// builder.
    /// </summary>
    private ISqlStatement BuildMerge(
        UpdateStrategyTargetTransformation target,
        SqlName qualifiedName,
        SqlMergeUsing usingSource)
    {
        return InfPcMergeStatementBuilder.Build(target, qualifiedName, usingSource, null);
    }

    /// <summary>
    /// Deletes target rows whose primary-key tuple appears among the CTE rows matching
    /// controlColumnPredicate.
    /// </summary>
    private static ISqlStatement BuildDelete(
        UpdateStrategyTargetTransformation target,
        SqlName qualifiedName,
        string upstreamCteName,
        SqlExpr controlColumnPredicate)
    {
        // The same key list is used twice, for the subquery projection and for the left-hand
        // tuple, so both sides stay aligned column by column.
        var primaryKeys = PrimaryKeyColumnNames(target);
        var sql = BaseEtlElementTranslator.Sql;
        // The key subquery reads from the upstream CTE, not from the target.
        var keySearchClause = sql.FromClause(
            true,
            new[] { sql.TableOrQueryFactor(sql.SimpleName(upstreamCteName)) });
        var whereClause = sql.WhereClause(controlColumnPredicate);
        var body = sql.SelectBody(
            null,
            primaryKeys.Select(pk => (SqlExpr)sql.SingleNameExpr((SqlIdent)pk)).ToArray(),
            new SqlSelectBodyClause[] { keySearchClause, whereClause });
        var keysQuery = sql.Select(body);
        // Example with keys [id, code]: DELETE FROM qualified target WHERE (id, code) IN (SELECT
        // id, code FROM upstream CTE WHERE etl_dml_operation__ = delete builtin).
        var inPredicate = sql.InPredicate(
            sql.ParenthesizedExpr(primaryKeys.Select(pk => (SqlExpr)sql.SingleNameExpr((SqlIdent)pk)).ToList()),
            sql.SubQuery(keysQuery, true, true));
        // The DELETE addresses the target by its qualified name, without an alias.
        var targetFrom = sql.FromClause(true, new[] { sql.TableOrQueryFactor(qualifiedName) });
        return SfEmit.Instance.Delete(
            targetFrom,
            where: sql.WhereClause(inPredicate));
    }

    /// <summary>
    /// Key columns come from the shared update-strategy base, so this translator and that base
    /// agree on what the keys are.
    /// </summary>
    private static List<string> PrimaryKeyColumnNames(UpdateStrategyTargetTransformation target)
        => InfPcUpdateStrategyTranslatorBase.PrimaryKeyColumnNames(target);

    /// <summary>
    /// Forwards to the shared update-strategy base.
    /// </summary>
    private static List<string> NonPrimaryKeyColumnNames(UpdateStrategyTargetTransformation target)
        => InfPcUpdateStrategyTranslatorBase.NonPrimaryKeyColumnNames(target);

    /// <summary>
    /// Forwards to the shared update-strategy base to build an alias-qualified column reference.
    /// </summary>
    private static SqlExpr QualifiedName(string alias, string column)
        => InfPcUpdateStrategyTranslatorBase.QualifiedName(alias, column);

    /// <summary>
    /// Forwards to the shared update-strategy base to combine predicates.
    /// </summary>
    private static SqlExpr BuildAndPredicate(IEnumerable<SqlExpr> predicates)
        => InfPcUpdateStrategyTranslatorBase.BuildAndPredicate(predicates);
}
