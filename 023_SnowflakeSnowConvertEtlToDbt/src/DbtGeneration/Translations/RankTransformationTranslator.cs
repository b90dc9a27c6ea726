/*
 * Turns a rank transformation into one dbt model query that numbers rows with ROW_NUMBER and keeps
 * only the first N per group. Translate builds one select list with the rank alias last, then
 * chains CTEs: the input CTE, an optional results_with_locals stage, and ranked_data, which
 * filters with QUALIFY. A final SELECT reads ranked_data. The extra stage appears only when
 * HasLocalColumns finds local expression columns, and the final SELECT drops those columns.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// Exported through MEF under the translator interface so it can be discovered without a direct
    /// reference.
    /// </summary>
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class RankTransformationTranslator : RankTranslatorBase
    {
        private const string RowNumberFunctionName = "ROW_NUMBER";
        /// <summary>
        /// The CTE that applies the QUALIFY filter gets this name, and the final SELECT reads from
        /// it by the same name, so the two must stay in step.
        /// </summary>
        private const string RankedDataCte = "ranked_data";

        /// <summary>
        /// The select list must be complete, including the rank alias, before the CTE branch runs,
        /// because whichever CTE evaluates expressions takes it as is.
        /// </summary>
        protected override ITranslationResult[] Translate(
            RankTransformation transformation,
            IEtlIrToDbtContext ctx)
        {
            var inputCte = CreateCteFromInput(transformation, ctx);
            bool hasLocals = HasLocalColumns(transformation);

            var outputColumns = new List<SqlExpr>();

            foreach (var column in transformation.OutputColumns)
            {
                // The rank index column is skipped here because it is appended below as the
                // ROW_NUMBER expression; keeping it would list it twice.
                if (column.Name == transformation.RankIndexColumnName)
                    continue;

                // Only expression columns with non-blank text get an alias expression; a blank
                // expression falls back to a plain column reference.
                if (column is ColumnExpression expr
                    && !string.IsNullOrWhiteSpace(expr.Expression))
                {
                    var exprAlias = GetColumnExpressionAlias(
                        expr.Expression,
                        expr.Name,
                        ctx,
                        transformation.OutputColumns);

                    outputColumns.Add(exprAlias);
                }
                else
                {
                    outputColumns.Add(Sql.SingleNameExpr(column.Name));
                }
            }

            // For example, with IsTop true and a rank port amount grouped by region, this yields
            // ROW_NUMBER() OVER (PARTITION BY region ORDER BY amount DESC) aliased to the rank
            // index name.
            var rankIndexExpr = BuildRankIndexExpression(transformation);

            var rankExprAlias = Sql.ExprAlias(
                rankIndexExpr,
                Sql.AsClause(
                    Sql.SimpleName(transformation.RankIndexColumnName),
                    true));

            // Added last, so the rank index is always the final column of the stage that computes
            // it.
            outputColumns.Add(rankExprAlias);

            var ctes = new List<SqlCommonTableExpression> { inputCte };

            // With locals, expressions are evaluated in results_with_locals, and ranked_data then
            // refers to every column only by name.
            if (hasLocals)
            {
                var localsCte = BuildLocalsCte(outputColumns);
                ctes.Add(localsCte);

                var rankedDataCte = BuildRankedDataCteFromLocals(transformation);
                ctes.Add(rankedDataCte);
            }
            else
            {
                var rankedDataCte = BuildRankedDataCte(transformation, outputColumns);
                ctes.Add(rankedDataCte);
            }

            // The final SELECT always reads ranked_data, whichever branch built it.
            var finalSelect = BuildFinalSelect(transformation);

            var query = Sql.WithCte(
                finalSelect,
                null,
                ctes.ToArray()
            );

            var modelName = ctx.GetModelName(transformation);

            return [
                new IntermediateQueryForDbt(
                    query,
                    modelName,
                    transformation,
                    new DbtArtifactMetadata()
                )];
        }

        private static SqlExpr BuildRankIndexExpression(
            RankTransformation transformation)
        {
            // DESC for top ranks gives the largest rank port value number 1; bottom ranks use ASC
            // so the smallest value comes first.
            var orderDirection = transformation.IsTop ? Direction.Desc : Direction.Asc;

            var orderBy = Sql.OrderDirection(
                Sql.SingleNameExpr(transformation.RankPortName),
                Sql.AscDescDirection(orderDirection));

            var orderByClause = Sql.OrderBy(new SqlOrderByValue[] { orderBy });

            SqlWindowPartitionClause? partitionClause = null;

            // With no group-by columns there is no PARTITION BY, so numbering runs over the whole
            // input as one group.
            if (transformation.GroupByColumns.Count > 0)
            {
                var partitionExprs = transformation.GroupByColumns
                    .Select(col => Sql.SingleNameExpr(col.Name))
                    .ToArray();

                partitionClause = Sql.WindowPartitionClause(
                    true,
                    partitionExprs,
                    true);
            }

            var windowSpec = Sql.WindowSpecification(
                partitionClause: partitionClause,
                orderByClause: orderByClause
            );

            var overExpr = Sql.OverExpression(Sql.WindowNameOrSpecification(windowSpec));

            // ROW_NUMBER takes no arguments. Tied rank port values still get distinct numbers, so
            // which tied row survives the cut is not set by this ordering.
            return Sql.CompositeFunction(
                Sql.SingleNameExpr(RowNumberFunctionName),
                Sql.ArgumentList(),
                new ISqlPostFunction[] { overExpr });
        }

        /// <summary>
        /// The first stage of the locals path: it evaluates the full select list, rank alias
        /// included, against SourceDataName.
        /// </summary>
        private SqlCommonTableExpression BuildLocalsCte(List<SqlExpr> outputColumns)
        {
            var sourceTable = Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName));

            var fromClause = Sql.FromClause(true, new SqlFromElement[] { sourceTable });

            var selectBody = Sql.SelectBody(
                null,
                outputColumns.ToArray(),
                new SqlSelectBodyClause[] { fromClause });

            var localsSelect = Sql.Select(selectBody);

            return Sql.CommonTableExpression(
                Sql.SimpleName("results_with_locals"),
                localsSelect,
                null,
                null,
                true);
        }

        private SqlCommonTableExpression BuildRankedDataCteFromLocals(RankTransformation transformation)
        {
            var selectColumns = new List<SqlExpr>();

            foreach (var column in transformation.OutputColumns)
            {
                // Every output column except the rank index is reselected by name, since its value
                // was already computed in results_with_locals.
                if (column.Name != transformation.RankIndexColumnName)
                {
                    selectColumns.Add(Sql.SingleNameExpr(column.Name));
                }
            }

            // Appended whether or not the rank index appears in OutputColumns, so QUALIFY can
            // always reference it.
            selectColumns.Add(Sql.SingleNameExpr(transformation.RankIndexColumnName));

            var sourceTable = Sql.TableOrQueryFactor(Sql.SimpleName("results_with_locals"));
            var fromClause = Sql.FromClause(true, new SqlFromElement[] { sourceTable });

            // Rows whose rank index exceeds NumberOfRanks are dropped here; with 3 ranks, rows
            // numbered 1 to 3 in each partition remain.
            var qualifyClause = BuildRankQualify(transformation);

            var selectBody = Sql.SelectBody(
                null,
                selectColumns.ToArray(),
                new SqlSelectBodyClause[]
                    {
                        fromClause,
                        qualifyClause
                    });

            var rankedDataSelect = Sql.Select(selectBody);

            return Sql.CommonTableExpression(
                Sql.SimpleName(RankedDataCte),
                rankedDataSelect,
                null,
                null,
                true);
        }

        /// <summary>
        /// The single-stage path: expressions, the rank alias and the QUALIFY filter all sit in one
        /// SELECT over SourceDataName.
        /// </summary>
        private SqlCommonTableExpression BuildRankedDataCte(
            RankTransformation transformation,
            List<SqlExpr> outputColumns)
        {
            var sourceTable = Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName));

            var fromClause = Sql.FromClause(true, new SqlFromElement[] { sourceTable });

            var qualifyClause = BuildRankQualify(transformation);

            var selectBody = Sql.SelectBody(
                null,
                outputColumns.ToArray(),
                new SqlSelectBodyClause[] { fromClause, qualifyClause });

            var rankedDataSelect = Sql.Select(selectBody);

            return Sql.CommonTableExpression(
                Sql.SimpleName(RankedDataCte),
                rankedDataSelect,
                null,
                null,
                true);
        }

        private SqlSelect BuildFinalSelect(RankTransformation transformation)
        {
            // Columns that are not ColumnExpression are always kept; local expression columns are
            // dropped. The rank index appears only if OutputColumns lists it.
            var columnExprs = transformation.OutputColumns
                .Where(col => col is not ColumnExpression expr || !expr.IsLocal)
                .Select(col => Sql.SingleNameExpr(col.Name))
                .ToArray();

            var fromClause = Sql.FromClause(
                true,
                new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(RankedDataCte)) });

            var selectBody = Sql.SelectBody(
                null,
                columnExprs,
                new SqlSelectBodyClause[] { fromClause });

            return Sql.Select(selectBody);
        }
    }
}
