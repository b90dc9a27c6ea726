using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Replaces Oracle's original-column-syntax JSON_TABLE in table-factor
    /// position with Snowflake's LATERAL FLATTEN form. The SQL Server family
    /// already ships the equivalent replacer for the identical AST shape.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraJsonTableReplacer : OraSingleReplaceAstDelegate<SqlJsonTable, SqlTableFactor, OraToSnowContext>
    {
        /// <summary>
        /// One alias shared by the FLATTEN source and every projection, so TryBuildBareProjection
        /// and BuildTableFlatten must agree on it.
        /// </summary>
        private const string FlattenAlias = "f";
        private readonly ISqlDataTypeMapper dataTypeMapper;

        /// <summary>
        /// AllowDefault lets composition succeed with no mapper exported, in which case
        /// dataTypeMapper is null.
        /// </summary>
        [ImportingConstructor]
        public OraJsonTableReplacer([Import("Ora->Snow", AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper)
        {
            this.dataTypeMapper = dataTypeMapper;
        }

        /// <summary>
        /// Order matters: the literal-array form is tried first, then the correlated plan, and only
        /// if both decline is the node kept with an unsupported-columns issue.
        /// </summary>
        protected override SqlTableFactor NewNode(SqlJsonTable node, OraToSnowContext ctx)
        {
            var flattenExpression = TryBuildFlattenDerivedTable(node);
            if (flattenExpression != null)
            {
                return flattenExpression;
            }

            var correlatedFlatten = TryBuildCorrelatedFlatten(ctx);
            if (correlatedFlatten != null)
            {
                return correlatedFlatten;
            }

            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.JsonTableUnsupportedColumns_165);
            return node;
        }

        /// <summary>
        /// Builds the correlated FLATTEN compat expression from the validated
        /// decoration plan, gated on whether every virtual column's type is
        /// supported. An unsupported type keeps the issue marker rather than
        /// producing an expression whose conversion loss would be unflagged.
        /// </summary>
        private SqlTableFactor TryBuildCorrelatedFlatten(OraToSnowContext ctx)
        {
            // The plan is a decoration on the innermost enclosing SELECT; without a current SELECT
            // there is nowhere to look it up.
            if (ctx.CurrentSelect == null || ctx.CurrentSelect.Count == 0)
            {
                return null;
            }

            var plan = OraDecorations.GetDecorationJsonTableCorrelatedPlan(ctx.CurrentSelect.Peek(), ctx.ItemInstance);
            if (plan == null
                || !plan.IsReady
                || !OraJsonTableTransformationUtils.CorrelatedTypesAllSupported(plan, dataTypeMapper, ctx))
            {
                return null;
            }

            return OraJsonTableTransformationUtils.BuildCorrelatedFlatten(plan);
        }

        private SqlTableFactor TryBuildFlattenDerivedTable(SqlJsonTable node)
        {
            // The compat expression must be invariant across the executions
            // it serves: FLATTEN emits one row per document VALUE — a root
            // object or scalar yields no row at all — while JSON_TABLE
            // emits a row of NULL columns for any non-matching document. Only
            // an unconditional root ARRAY expression preserves that shape, so
            // every other root form stays unconverted rather than silently
            // narrowed to the one case converted earlier.
            var contextExpr = node.APICommonSyntax.ContextItem.ValueExpression as SqlLiteralExpr;
            // A non-literal context item, such as a column reference, takes the correlated path or
            // stays unconverted.
            if (contextExpr == null || !OraJsonTableTransformationUtils.DocumentIsJsonArray(contextExpr))
            {
                return null;
            }

            // Null means at least one column form is unsupported; the whole table stays
            // unconverted rather than partly converted.
            var columnsValue = OraJsonTableTransformationUtils.TryGetSupportedColumns(node);
            if (columnsValue == null)
            {
                return null;
            }

            var projectedColumns = new List<SqlExpr>();
            foreach (var columnDefinition in columnsValue.TableColumnsClause.ColumnsDefinition)
            {
                // If any single column cannot be projected or named, the whole conversion is
                // abandoned so no column is silently dropped.
                var projection = OraJsonTableTransformationUtils.TryBuildBareProjection(columnDefinition, FlattenAlias);
                var columnName = OraJsonTableTransformationUtils.GetColumnName(columnDefinition);
                if (projection == null || columnName == null)
                {
                    return null;
                }

                // The column name goes into an AS clause so the outer query can still reference
                // the JSON_TABLE output names.
                projectedColumns.Add(Sql.ExprAlias(projection, Sql.AsClause(columnName, true)));
            }

            // An empty column list would produce a SELECT with no projection, so it is rejected.
            if (projectedColumns.Count == 0)
            {
                return null;
            }

            // A self-contained derived-table factor rather than the comma-join
            // shape: consumer chaining goes to the FROM-element level via
            // SqlFromClauseReplacer, which stamps each SqlTableFactor element
            // with the FROM's SeparatorType — and comma silently drops a
            // following INNER JOIN.
            return BuildDerivedTable(
                node,
                document: contextExpr,
                projectedColumns: projectedColumns);
        }

        /// <summary>
        /// VALUE_COLUMN shape: the derived table flattens the json expression
        /// FLATTEN <paramref name="document"/> -> PARSE_JSON(<paramref name="document"/>) AS f.
        /// </summary>
        private SqlTableFactor BuildDerivedTable(SqlJsonTable node, SqlExpr document, List<SqlExpr> projectedColumns)
        {
            // The document literal is wrapped in PARSE_JSON so FLATTEN receives a variant rather
            // than a string.
            var flattenSource = OraJsonTableTransformationUtils.BuildTableFlatten(
                OraJsonTableTransformationUtils.BuildParseJson(document), FlattenAlias);

            var fromClause = Sql.FromClause(true, new List<SqlFromElement> { flattenSource });
            var selectBody = Sql.SelectBody(
                null,
                projectedColumns,
                new List<SqlSelectBodyClause> { fromClause });
            var selectQuery = Sql.Select(selectBody, null, null, null);
            // node.Options are carried over so modifiers attached to the original JSON_TABLE
            // factor, such as its alias, survive on the derived table.
            return Sql.DerivedTableFactor(Sql.SubQuery(selectQuery, true, true), node.Options);
        }
    }
}
