using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translates update strategies into passthrough models. Strategies optimized for a
/// direct target become ephemeral passthroughs, promoted to tables when the expression
/// uses DD_DELETE and the strategy is not overridden on sessions. Other strategies become
/// table models carrying a control column.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
[method: ImportingConstructor]
public class InfPcUpdateStrategyTranslator(ILogger logger)
    : BaseGenericTransformationTranslator<UpdateStrategyTransformation>
{
    /// <summary>
    /// Column name for the control column containing DD operations.
    /// DD_INSERT=0, DD_UPDATE=1, DD_DELETE=2, DD_REJECT=3
    /// </summary>
    private const string ControlColumnName = "etl_dml_operation__";

    /// <summary>
    /// Numeric value for DD_DELETE operation.
    /// </summary>
    private const string NumericValueOfDdDelete = "2";

    private const IssueName OverriddenOnSessionsIssue = (IssueName)748;
    private const IssueName OptimizedPassthroughIssue = (IssueName)749;
    private const IssueName ControlColumnStrategyIssue = (IssueName)752;

    private readonly ILogger logger = logger ?? throw new ArgumentNullException(nameof(logger));

    /// <summary>
    /// Gets the translated transformation type name.
    /// </summary>
    public override string TypeNameToApplyTo => typeof(UpdateStrategyTransformation).FullName!;

    /// <summary>
    /// Translates an update strategy transformation into dbt code.
    /// </summary>
    /// <param name="updateStrategy"></param>
    /// <param name="ctx"></param>
    /// <returns>The translated dbt artifacts.</returns>
    protected override ITranslationResult[] Translate(
        UpdateStrategyTransformation updateStrategy,
        IEtlIrToDbtContext ctx)
    {
        // Only strategies optimized for a direct target skip the control column; every other
        // strategy always gets a table model with the control column and reject filter.
        if (!updateStrategy.IsOptimizedForDirectTarget)
        {
            // Non-optimized path: emit a table-materialized passthrough with a control column.
            return TranslateUpdateStrategy(updateStrategy, ctx);
        }

        // Promote to `table` only if the expression uses DD_DELETE AND the
        // update strategy is not overridden on sessions.
        DbtModelMaterialization materialization = ExpressionContainsDelete(updateStrategy.UpdateStrategyExpression)
                                                  && !updateStrategy.OverridenOnSessions
            ? DbtModelMaterialization.Table
            : DbtModelMaterialization.Ephemeral;
        // The log says ephemeral even when the materialization chosen above is Table.
        logger.LogDebug(
            "Update Strategy {Name} is optimized for direct target - emitting ephemeral passthrough",
            updateStrategy.Name);
        return TranslateAsEphemeralPassthrough(updateStrategy, materialization, ctx);
    }

    /// <summary>
    /// Emit a passthrough SELECT model for a strategy optimized for a direct target,
    /// using the given materialization.
    /// </summary>
    private ITranslationResult[] TranslateAsEphemeralPassthrough(
        UpdateStrategyTransformation transformation,
        DbtModelMaterialization materialization,
        IEtlIrToDbtContext ctx)
    {
        bool overridenOnSessions = transformation.OverridenOnSessions;
        var incomingEntities = ctx.GetIncomingEntities(transformation);
        // A non-update-strategy upstream is preferred; with none, the first incoming entity is
        // used, and with no incoming entities at all it is null and output columns keep their own
        // names.
        Transformation? incomingTransformation =
            incomingEntities.FirstOrDefault(e => e is not UpdateStrategyTransformation)
            ?? incomingEntities.FirstOrDefault();
        SqlFromClause fromClause = CreateFromClauseToModelForFirstConnectedColumn(transformation, ctx);
        List<SqlExpr> outputExpressions = [];
        foreach (var column in transformation.OutputColumns)
        {
            // Each output column is read from its origin name when the upstream maps it to a
            // different name, and aliased back to its own name so downstream models see the
            // strategy's column names.
            var origin = incomingTransformation is not null
                ? ctx.GetOriginColumnName(incomingTransformation, transformation, column.Name) ?? column.Name
                : column.Name;
            SqlSingleNameExpr columnExpression = Sql.SingleNameExpr(Sql.Ident(origin));
            if (origin != column.Name)
            {
                SqlAsClause createAsClause = Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(column.Name)), true);
                outputExpressions.Add(Sql.ExprAlias(columnExpression, createAsClause));
            }
            else
            {
                outputExpressions.Add(columnExpression);
            }
        }

        // An empty column list would yield an invalid SELECT, so no model is emitted at all.
        if (outputExpressions.Count == 0)
        {
            logger.LogError(
                "Update Strategy {Name} has no output columns. This should not happen.",
                transformation.Name);
            return [];
        }

        SqlSelectBody selectBody = Sql.SelectBody(
            null,
            outputExpressions.ToArray(),
            new SqlSelectBodyClause[] { fromClause });
        SqlSelect select = Sql.Select(selectBody);
        // Overriding on sessions already forced Ephemeral above; the issue is attached so the
        // session-level behaviour is flagged for manual review.
        if (overridenOnSessions)
        {
            select = ctx.AddIssueToElement(select, OverriddenOnSessionsIssue);
        }

        var modelName = ctx.GetModelName(transformation);
        // Ephemeral is the default of an empty metadata record, so only Table is written
        // explicitly.
        var metadata = materialization != DbtModelMaterialization.Ephemeral
            ? new DbtArtifactMetadata(Materialization: materialization)
            : new DbtArtifactMetadata();
        // Every optimized passthrough carries this issue, in addition to the session-override one
        // when that applies.
        select = ctx.AddIssueToElement(select, OptimizedPassthroughIssue);
        return [new IntermediateQueryForDbt(select, modelName, transformation, metadata)];
    }

    /// <summary>
    /// Emit a table-materialized passthrough SELECT model for a non-optimized strategy,
    /// with a control column holding the evaluated strategy expression. Rejected rows
    /// are filtered out unless the strategy forwards them.
    /// </summary>
    private ITranslationResult[] TranslateUpdateStrategy(
        UpdateStrategyTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        var incomingEntities = ctx.GetIncomingEntities(transformation);
        Transformation? incomingTransformation =
            incomingEntities.FirstOrDefault(e => e is not UpdateStrategyTransformation)
            ?? incomingEntities.FirstOrDefault();
        SqlFromClause fromClause = CreateFromClauseToModelForFirstConnectedColumn(transformation, ctx);
        List<SqlExpr> outputExpressions = [];
        foreach (var column in transformation.OutputColumns)
        {
            var sourceColumnName = incomingTransformation is not null
                ? ctx.GetOriginColumnName(incomingTransformation, transformation, column.Name) ?? column.Name
                : column.Name;
            var origin = sourceColumnName;
            SqlSingleNameExpr columnExpression = Sql.SingleNameExpr(Sql.Ident(origin));
            if (origin != column.Name)
            {
                SqlAsClause createAsClause = Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(column.Name)), true);
                SqlExprAlias transformedColumnAlias = Sql.ExprAlias(columnExpression, createAsClause);
                outputExpressions.Add(transformedColumnAlias);
            }
            else
            {
                outputExpressions.Add(columnExpression);
            }
        }

        if (outputExpressions.Count == 0)
        {
            logger.LogError(
                "Update Strategy {Name} has no output columns. This should not happen.",
                transformation.Name);
            return [];
        }

        // The control column is appended after all passthrough columns, so it is always the last
        // column of the model.
        SqlExpr controlColumnExpression = BuildControlColumnExpression(transformation, ctx);
        SqlExprAlias controlColumnAlias = Sql.ExprAlias(
            controlColumnExpression,
            Sql.AsClause(Sql.SimpleName(Sql.Ident(ControlColumnName)), true));
        outputExpressions.Add(controlColumnAlias);

        List<SqlSelectBodyClause> bodyClauses = [fromClause];
        // The filter compares against the reject value by column name, so it relies on the control
        // column alias defined just above.
        if (!transformation.ForwardRejectedRows)
        {
            SqlNotEq notRejected = Sql.NotEq(
                Sql.SingleNameExpr(Sql.Ident(ControlColumnName)),
                UpdateStrategyHelper.GetRejectBuiltinExpression());
            bodyClauses.Add(Sql.WhereClause(notRejected));
        }

        SqlSelectBody selectBody = Sql.SelectBody(
            null,
            outputExpressions.ToArray(),
            bodyClauses.ToArray());
        SqlSelect select = Sql.Select(selectBody);
        // Every non-optimized strategy is flagged, because downstream targets must interpret the
        // control column to apply the intended insert, update, delete or reject.
        select = ctx.AddIssueToElement(select, ControlColumnStrategyIssue);
        var modelName = ctx.GetModelName(transformation);
        // Always materialized as a table, whether or not the expression contains DD_DELETE.
        var nonEphemeralMetadata = new DbtArtifactMetadata(
            Materialization: DbtModelMaterialization.Table);
        return [new IntermediateQueryForDbt(select, modelName, transformation, nonEphemeralMetadata)];
    }

    /// <summary>
    /// Builds the SQL expression for the control column by translating the
    /// update strategy expression.
    /// </summary>
    private SqlExpr BuildControlColumnExpression(
        UpdateStrategyTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        var expression = transformation.UpdateStrategyExpression;
        return TranslateExpression(expression, ctx);
    }

    private bool ExpressionContainsDelete(string expression)
    {
        // An empty or blank expression counts as having no delete, which keeps the optimized
        // passthrough ephemeral.
        if (string.IsNullOrWhiteSpace(expression))
        {
            return false;
        }
        var analysis = UpdateStrategyExpressionAnalyzer.AnalyzeExpression(expression);
        return analysis.HasFlag(UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Delete);
    }
}
