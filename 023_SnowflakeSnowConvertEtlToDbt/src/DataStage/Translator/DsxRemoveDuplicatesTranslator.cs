/*
 * Turns a remove-duplicates transformation into an intermediate dbt query that selects the output
 * columns from the incoming relation and keeps one row per dedup-key group through QUALIFY
 * ROW_NUMBER() OVER (PARTITION BY keys ORDER BY ...) = 1. Case-insensitive keys are compared
 * through UPPER in both the partition and the ordering. KeepLast reverses each sort direction and
 * null placement, so the row that would sort last gets row number 1. With no dedup keys, no
 * QUALIFY is added and the query is a plain passthrough select.
 */
using System.Linq;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator
{
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class DsxRemoveDuplicatesTranslator : BaseGenericTransformationTranslator<DsxRemoveDuplicatesTransformation>
    {
        protected override ITranslationResult[] Translate(
            DsxRemoveDuplicatesTransformation transformation,
            IEtlIrToDbtContext ctx)
        {
            var clauses = new List<SqlSelectBodyClause>();

            var sqlFrom = CreateFromClause(transformation, ctx);
            // The FROM clause is left out when no incoming relation could be built.
            if (sqlFrom is not null)
            {
                clauses.Add(sqlFrom);
            }

            var qualify = BuildDedupQualify(transformation, ctx);
            if (qualify is not null)
            {
                clauses.Add(qualify);
            }

            var sqlBody = Sql.SelectBody(
                columns: CreatePassthroughColumns(transformation),
                selectBodyClauses: clauses.ToArray());

            var sqlSelect = Sql.Select(sqlBody);

            string modelName = ctx.GetModelName(transformation);

            return [new IntermediateQueryForDbt(
                sqlSelect,
                modelName,
                transformation,
                new DbtArtifactMetadata())];
        }

        private static SqlQualify BuildDedupQualify(
            DsxRemoveDuplicatesTransformation transformation,
            IEtlIrToDbtContext ctx)
        {
            // Without keys there is nothing to partition by, so no QUALIFY clause is produced.
            if (transformation.DedupKeys.Count == 0)
            {
                return null;
            }

            var dedupExprs = transformation.DedupKeys
                .Select(key => GroupingExpression(key.ColumnName, key.CaseInsensitive))
                .ToArray();

            var window = Sql.WindowNameOrSpecification(
                Sql.WindowSpecification(
                    partitionClause: Sql.WindowPartitionClause(partitionReference: dedupExprs),
                    orderByClause: BuildWindowOrderBy(transformation)));

            SqlExpr rankCall = Sql.CompositeFunction(
                name: Sql.SingleNameExpr("ROW_NUMBER"),
                argumentList: Sql.ArgumentList(),
                postFunctions: new ISqlPostFunction[] { Sql.OverExpression(window) });

            // When the ordering is a fallback rather than resolved from the job definition, the
            // ROW_NUMBER call is tagged with a DataflowDefinitionError issue so the generated SQL
            // carries that warning.
            if (transformation.OrderIsUnresolvedFallback)
            {
                rankCall = ctx.AddIssueToElement(rankCall, IssueName.DataflowDefinitionError);
            }

            return Sql.Qualify(
                Sql.Eql(
                    rankCall,
                    Sql.LiteralExpr(Sql.Literal(1))));
        }

        private static SqlOrderBy BuildWindowOrderBy(DsxRemoveDuplicatesTransformation transformation)
        {
            // With no explicit ordering, the dedup keys themselves are used, ascending and with no
            // NULLS clause, before any KeepLast inversion.
            var orderKeys = transformation.Ordering.Count > 0
                ? transformation.Ordering
                : transformation.DedupKeys
                    .Select(key => new DsxRemDupOrderKey(key.ColumnName, false, key.CaseInsensitive, DsxRemDupNullPlacement.Unspecified))
                    .ToList();

            var orderItems = orderKeys
                .Select(key => BuildOrderItem(key, transformation.KeepLast))
                .ToArray();

            return Sql.OrderBy(orderItems);
        }

        private static SqlOrderByValue BuildOrderItem(DsxRemDupOrderKey key, bool invert)
        {
            // Example: an ascending key with KeepLast set becomes DESC, so the last row in
            // ascending order gets row number 1 and survives the QUALIFY.
            var descending = invert ? !key.Descending : key.Descending;
            var direction = Sql.AscDescDirection(descending
                ? Miberia.AnsiSql.AST.Direction.Desc
                : Miberia.AnsiSql.AST.Direction.Asc);

            var expression = GroupingExpression(key.ColumnName, key.CaseInsensitive);
            // Null placement is flipped together with direction; Unspecified stays Unspecified and
            // yields no NULLS FIRST/LAST clause.
            var nulls = invert ? Invert(key.Nulls) : key.Nulls;

            return nulls == DsxRemDupNullPlacement.Unspecified
                ? Sql.OrderDirection(
                    expression,
                    direction,
                    null)
                : Sql.OrderDirection(
                    expression,
                    direction,
                    Sql.NullsFirstLast(nulls == DsxRemDupNullPlacement.First
                        ? NullDirection.First
                        : NullDirection.Last));
        }

        /// <summary>
        /// Swaps First and Last; any other value maps to Unspecified.
        /// </summary>
        private static DsxRemDupNullPlacement Invert(DsxRemDupNullPlacement placement)
        {
            return placement switch
            {
                DsxRemDupNullPlacement.First => DsxRemDupNullPlacement.Last,
                DsxRemDupNullPlacement.Last => DsxRemDupNullPlacement.First,
                _ => DsxRemDupNullPlacement.Unspecified
            };
        }

        private static SqlExpr GroupingExpression(string columnName, bool caseInsensitive)
        {
            // The column name is quoted only if DsxSqlIdentifiers requires it, then wrapped as
            // UPPER(column) for case-insensitive keys.
            SqlExpr expr = Sql.SingleNameExpr(QuoteIfNeeded(columnName));
            if (caseInsensitive)
            {
                expr = Sql.FunctionExpr(
                    Sql.SingleNameExpr("UPPER"),
                    Sql.ArgumentList(Sql.Argument(expr)));
            }
            return expr;
        }

        /// <summary>
        /// Output columns are passed through by name only, in OutputColumns order, with no
        /// expressions or aliases.
        /// </summary>
        private static SqlExpr[] CreatePassthroughColumns(DsxRemoveDuplicatesTransformation transformation)
            => transformation.OutputColumns
                .Select(outputCol => (SqlExpr)Sql.SingleNameExpr(QuoteIfNeeded(outputCol.Name)))
                .ToArray();

        private static string QuoteIfNeeded(string name)
            => DsxSqlIdentifiers.QuoteIfNeeded(name);

        private static SqlFromClause CreateFromClause(
            DsxRemoveDuplicatesTransformation transformation,
            IEtlIrToDbtContext ctx)
        {
            return DsxIncomingFromClause.TryCreate(transformation, ctx);
        }

    }
}
