/*
 * Translates an aggregator that has no group-by into a single WITH query. The query has a source
 * CTE built from the input and, when local variable columns exist, a second with_local_vars CTE
 * that selects everything from the source and adds those locals. The final SELECT reads from
 * whichever CTE is last. For distinct emulation it becomes SELECT DISTINCT over the bare connected
 * columns. Otherwise each connected input column is collapsed with MAX and an empty-input guard is
 * added. Connected passthrough columns add a warning issue to the query, and the translation
 * returns exactly one intermediate dbt query.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class AggregatorNoGroupByTransformationTranslator : AggregatorNoGroupByTranslatorBase
{
    private const string MaxFunctionName = "MAX";
    private const string WithLocalVarsCteName = "with_local_vars";

    /// <summary>
    /// Unconnected output columns still appear, projected as NULL, so the column list matches the
    /// transformation's non-local outputs.
    /// </summary>
    protected override ITranslationResult[] Translate(AggregatorNoGroupByTransformation aggTransformation, IEtlIrToDbtContext ctx)
    {
        var sourceCte = CreateCteFromInput(aggTransformation, ctx);

        var hasLocalColumns = AggregatorTranslatorBase.HasLocalColumns(aggTransformation);

        var outputColumns = BuildOutputColumns(aggTransformation, ctx);

        var isDistinctEmulation = IsDistinctEmulation(aggTransformation);

        // The final SELECT must read from the CTE that holds the local variable columns when there
        // are any, otherwise from the source data CTE.
        var fromSourceName = hasLocalColumns ? WithLocalVarsCteName : SourceDataName;
        var fromSource = Sql.TableOrQueryFactor(Sql.SimpleName(fromSourceName));
        var fromClause = Sql.FromClause(true, [fromSource]);

        SqlSelectBody selectBody;
        if (isDistinctEmulation)
        {
            // DISTINCT takes the place of the aggregation, and no guard is needed because DISTINCT
            // over an empty input already returns no rows.
            var selectOption = Sequence.Create<ISqlSelectBodyStartOption>(Sql.SetQuantifierDistinct());
            selectBody = Sql.SelectBody(selectOption, outputColumns.ToArray(), [fromClause]);
        }
        else
        {
            // Emit an HAVING COUNT(*) > 0 guard so an empty upstream input produces zero rows,
            // instead of the single all-NULL row produced by grouping-less aggregate SQL.
            selectBody = Sql.SelectBody(null, outputColumns.ToArray(), [fromClause, CreateNonEmptyInputGuard()]);
        }

        var innerSelect = Sql.Select(selectBody);
        // The source CTE must come first because the local variables CTE selects from it by name.
        SqlCommonTableExpression[] ctes = hasLocalColumns
            ? [sourceCte, CreateLocalVariablesCte(aggTransformation, ctx)]
            : [sourceCte];
        SqlWithCte withCte = Sql.WithCte(innerSelect, null, ctes);

        // Row order is not treated as proven, and only columns passing the connected-output
        // predicate are considered. For names a and b, the warning argument becomes "a, b".
        var passthroughNames = GetPassthroughColumnNames(aggTransformation,
            col => ctx.IsOutputColumnConnected(aggTransformation, col),
            rowOrderProven: false);
        if (passthroughNames.Count > 0)
        {
            var colNames = string.Join(", ", passthroughNames);
            withCte = ctx.AddIssueToElement(withCte, IssueName.ComponentConvertedWithWarnings, colNames);
        }

        var modelName = ctx.GetModelName(aggTransformation);
        var resultMetadata = new DbtArtifactMetadata();
        var result = new IntermediateQueryForDbt(withCte, modelName, aggTransformation, resultMetadata);

        return [result];
    }

    private static List<SqlExpr> BuildOutputColumns(
        AggregatorNoGroupByTransformation aggTransformation,
        IEtlIrToDbtContext ctx)
    {
        var outputColumns = new List<SqlExpr>();

        // This must match the mode chosen by the caller, so that bare column names are emitted
        // only in the DISTINCT query and never without a GROUP BY.
        bool isDistinctEmulation = IsDistinctEmulation(aggTransformation);

        foreach (var col in AggregatorTranslatorBase.NonLocalOutputColumns(aggTransformation))
        {
            if (col is ColumnExpression columnExpression)
            {
                // Aggregate expression column: translate to expr AS colName
                var translated = TranslateAggregateExpression(columnExpression, ctx, aggTransformation);
                outputColumns.Add(translated);
            }
            else if (ctx.IsInputColumnConnected(aggTransformation, col))
            {
                if (isDistinctEmulation)
                {
                    outputColumns.Add(Sql.SingleNameExpr(col.Name));
                }
                else
                {
                    // Builds MAX(col) AS col. For example, an input column price becomes
                    // MAX(price) AS price, so one value comes back across all input rows.
                    var aggCall = Sql.FunctionExpr(
                        Sql.SingleNameExpr(MaxFunctionName),
                        Sql.ArgumentList(Sql.Argument(Sql.SingleNameExpr(col.Name))));
                    outputColumns.Add(Sql.ExprAlias(aggCall, Sql.AsClause(Sql.SimpleName(col.Name))));
                }
            }
            else
            {
                // An unconnected output becomes a NULL projection under its own name, and it is
                // tagged with an issue naming the column.
                var nullProjection = InfPowerCenter.Translations.InfPcTranslationHelpers.BuildNullColumnProjection(col);
                outputColumns.Add(ctx.AddIssueToElement(nullProjection, IssueName.EtlUnconnectedOutputMappedToNull, col.Name));
            }
        }

        return outputColumns;
    }

    private SqlCommonTableExpression CreateLocalVariablesCte(AggregatorNoGroupByTransformation aggTransformation, IEtlIrToDbtContext ctx)
    {
        // Materialize local variable columns as extra output columns so downstream consumers can
        // reference them via var("name") in the final SELECT.
        var outputColumns = new List<SqlExpr> { Sql.SingleNameExpr("*") };
        // Only ColumnExpression outputs flagged IsLocal are added, and each one is aliased to its
        // own name after the leading * column.
        foreach (var columnExpr in aggTransformation.OutputColumns.OfType<ColumnExpression>()
                     .Where(column => column.IsLocal))
        {
            outputColumns.Add(GetColumnExpressionAlias(
                columnExpr.Expression,
                columnExpr.Name,
                ctx,
                aggTransformation.OutputColumns,
                aggTransformation.VariableReferences));
        }

        // The locals are computed over the raw source rows, before any aggregation, and the final
        // SELECT then reads them from this CTE.
        var fromSource = Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName));
        var fromClause = Sql.FromClause(true, [fromSource]);
        var selectBody = Sql.SelectBody(null, outputColumns.ToArray(), [fromClause]);

        var cte = Sql.CommonTableExpression(
            Sql.SimpleName(WithLocalVarsCteName),
            Sql.Select(selectBody));

        return cte;
    }

    /// <summary>
    /// The receiving column is looked up by this output's name among the transformation's output
    /// columns and is passed as the translation target.
    /// </summary>
    private static SqlExpr TranslateAggregateExpression(
        ColumnExpression colExpr,
        IEtlIrToDbtContext ctx,
        AggregatorNoGroupByTransformation aggTransformation)
    {
        // Translate the inner expression (e.g., sales_amount) to SQL
        var innerSql = BaseEtlElementTranslator.TranslateExpression(
            colExpr.Expression,
            ctx,
            aggTransformation.OutputColumns,
            aggTransformation.VariableReferences,
            targetColumn: ctx.FindReceivingColumn(aggTransformation.OutputColumns, colExpr.Name));

        return Sql.ExprAlias(innerSql, Sql.AsClause(Sql.SimpleName(colExpr.Name)));
    }
}
