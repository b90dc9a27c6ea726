/*
 * Turns an update strategy transformation into a CTE that re-selects the transformation's output
 * columns and adds a computed operation column named etl_dml_operation__. The operations found in
 * the update strategy expression decide the path. An unsupported delete combination falls back to
 * dbt before anything is built. Control-column dispatch returns the CTE together with a temp table
 * name, and any other case returns the CTE alone.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Translator for Informatica Power Center update strategy transformations into CTEs that carry the row operation.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcUpdateStrategyToSnowflakeTranslator
    : BaseGenericInstanceScriptingTranslator<UpdateStrategyTransformation>
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <inheritdoc />
    public override SnowflakeTranslationResult Translate(
        UpdateStrategyTransformation transformation,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        // Operations are analyzed from the raw expression text rather than the translated SQL, so
        // the early fallback below happens before any expression translation runs.
        var updateStrategyOperations =
            UpdateStrategyScriptingPlanner.AnalyzeOperations(transformation.UpdateStrategyExpression);

        if (UpdateStrategyScriptingPlanner.IsUnsupportedDeleteCombination(updateStrategyOperations))
            return SnowflakeTranslationResult.FallbackToDbt();

        var upstreamCteName = infPcContext.GetUpstreamCteName(transformation);
        // When translation returns null, the planner's insert builtin is used instead, so the
        // operation column is present in every CTE built here.
        SqlExpr updateStrategyExpressionExpr =
            infPcContext.TranslateExpression(
                transformation.UpdateStrategyExpression,
                transformation.OutputColumns,
                transformation.VariableReferences,
                infPcContext.IssueReporterFor(transformation.Id))
            ?? UpdateStrategyScriptingPlanner.InsertBuiltin();

        // The control column casing is normalized after the fallback is chosen, so both a
        // translated expression and the builtin pass through it.
        updateStrategyExpressionExpr =
            UpdateStrategyScriptingPlanner.NormalizeControlColumnCase(updateStrategyExpressionExpr);

        // Each output column is selected under its own name, and the operation column is appended
        // last.
        SqlExpr[] columns = [
            .. transformation.OutputColumns.Select(column =>
                Sql.ExprAlias(
                    Sql.SingleNameExpr(column.Name),
                    Sql.AsClause(Sql.SimpleName(column.Name), true))),
            Sql.ExprAlias(
                updateStrategyExpressionExpr,
                Sql.AsClause(Sql.SimpleName("etl_dml_operation__"), true))
        ];

        SqlSelect selectSqlDml;
        // With no upstream CTE name, the select has no FROM clause, so only the column expressions
        // themselves are selected.
        if (!string.IsNullOrEmpty(upstreamCteName))
        {
            var fromClause = Sql.FromClause(true, [
                Sql.TableOrQueryFactor(Sql.SimpleName(upstreamCteName))
            ]);
            selectSqlDml = Sql.Select(
                Sql.SelectBody(null, columns, [fromClause]));
        }
        else
        {
            selectSqlDml = Sql.Select(
                Sql.SelectBody(null, columns));
        }

        var cteName = infPcContext.GenerateCteName(transformation);
        var cte = Sql.CommonTableExpression(Sql.SimpleName(cteName), selectSqlDml, null, null, true);
        // The returned CTE carrying the issue replaces the local one, so the tagged version is
        // what both return paths hand back.
        cte = infPcContext.AddIssueToElementForId(
            cte,
            transformation.Id,
            IssueName.UpdateStrategyTranslatedToDbt);

        if (UpdateStrategyScriptingPlanner.IsControlColumnDispatch(updateStrategyOperations))
        {
            // The temp table name is derived from this transformation's name.
            var tempTable = InfPcInlineNamingConventions.TempTableForSourceQualifier(transformation.Name);
            return new SnowflakeTranslationResult(
                cte,
                null,
                false,
                null,
                null,
                tempTable,
                null,
                null,
                true,
                null);
        }

        // Operation sets that are not control-column dispatch return only the CTE.
        return SnowflakeTranslationResult.FromCte(cte);
    }
}
