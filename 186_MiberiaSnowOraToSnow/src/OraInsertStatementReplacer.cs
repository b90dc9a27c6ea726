using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Registered under the "Ora-&gt;Snow" contract so the framework applies it to top-level INSERT
    /// statements during conversion.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraInsertStatementReplacer : OraTopLevelQueryReplaceAstDelegate<SqlInsertStatement, SqlInsertStatement>
    {
        private readonly OraConversionService conversionService;
        private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

        [ImportingConstructor]
        public OraInsertStatementReplacer(OraConversionService conversionService, RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
        {
            this.conversionService = conversionService;
            this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
        }

        /// <summary>
        /// Always returns true; when no rewrite applies, result stays as the original node.
        /// </summary>
        protected override bool ReplaceTopLevel(SqlInsertStatement node, OraToSnowContext ctx, out SqlInsertStatement result)
        {
            result = node;

            // === Skip if RowID conversion is disabled ===
            if (!conversionService.EnableRowIdConversion)
            {
                return true;
            }

            // Skip INSERT OVERWRITE (Snowflake doesn't support column lists with OVERWRITE)
            if (node.InsertStart is SfInsertStatementStart sfStart && sfStart.Overwrite.HasValue)
            {
                return true;
            }

            // Only INSERT INTO bodies carry a single target and values clause; other body shapes
            // pass through unchanged.
            if (node.Body is not SqlInsertIntoBody insertIntoBody)
            {
                return true;
            }

            // === Check if target table needs SC_ROW_UID explicit column list ===
            if (!TryGetTargetTableName(insertIntoBody.InsertionTarget, out SqlName tableName) ||
                !OraRowIdConversionUtils.RequiresScRowUid(tableName, ctx, rowIdLocatorTablesRegistry))
            {
                // A target that cannot be resolved to one table name is left untouched, since its
                // declared columns cannot be looked up.
                return true;
            }

            // Get user columns from table declaration for explicit INSERT column list
            var userColumns = OraRowIdConversionUtils.GetDeclaredUserColumns(tableName, ctx);

            // No declared user columns or no insert body:
            // pass through without modification
            if (!userColumns.Any() || !insertIntoBody.InsertBody.HasValue)
            {
                // An empty column list would produce an invalid INSERT, so the statement is kept
                // as written.
                return true;
            }

            // The column list holds only declared user columns, so the generated row-id column is
            // filled by its default rather than by position.
            var columnList = OraRowIdConversionUtils.CreateInsertColumnList(userColumns);

            // Rewrite VALUES to match the explicit column list
            SqlInsertIntoValues? rewrittenValues = RewriteInsertValues(
                insertIntoBody.InsertBody.Value,
                columnList,
                ctx);

            // The insert start is passed as null, which rebuilds it instead of keeping the
            // original start.
            result = node.Copy(
                insertStart: null,
                body: Sql.InsertIntoBody(
                    insertIntoBody.InsertionTarget,
                    insertIntoBody.Into.HasValue,
                    rewrittenValues),
                trackerTokenSource: ctx);

            return true;
        }

        /// <summary>
        /// Handles a plain table name and a single-table expression target; joins, subqueries and
        /// other targets yield false with a null name.
        /// </summary>
        private static bool TryGetTargetTableName(SqlInsertionTarget target, out SqlName tableName)
        {
            if (target is SqlInsertionTargetName nameTarget)
            {
                tableName = nameTarget.InsertionTarget;
                return tableName != null;
            }

            if (target is OraInsertionTargetTableExpression tableExprTarget &&
                tableExprTarget.TableExpression is ISqlSingleTableReference singleTable)
            {
                tableName = singleTable.GetBaseTableName();
                return tableName != null;
            }

            tableName = null;
            return false;
        }

        /// <summary>
        /// Rewrites INSERT VALUES clause to match the explicit column list.
        /// - VALUES constructor: adds the column list
        /// - SELECT subquery: adds the column list and expands SELECT * to columns without SC_ROW_UID
        /// </summary>
        private SqlInsertIntoValues RewriteInsertValues(
            SqlInsertIntoValues values,
            SqlInsertColumnList columnList,
            OraToSnowContext ctx)
        {
            // Case 1: VALUES constructor without a column list
            if (values is SqlInsertValuesConstructor valuesConstructor && !valuesConstructor.ColumnList.HasValue)
            {
                return Sql.InsertValuesConstructor(
                    columnList,
                    valuesConstructor.OverrideClause.Value,
                    lpar: true,
                    tableValueConstructor: valuesConstructor.TableValueConstructor,
                    rpar: true,
                    usingClause: (SqlUsing)valuesConstructor.UsingClause);
            }

            // Case 2: VALUES subquery without a column list
            if (values is SqlInsertValuesSubQuery subQuery && !subQuery.ColumnList.HasValue)
            {
                var rewrittenQuery = ExpandSelectStar(subQuery.QueryExpression, ctx);
                return Sql.InsertValuesSubQuery(rewrittenQuery, columnList, subQuery.OverrideClause.Value, (SqlUsing)subQuery.UsingClause);
            }

            // Values that already carry a column list, or other value shapes, are returned as is
            // so user-written lists are never replaced.
            return values;
        }

        /// <summary>
        /// Expands SELECT * to explicit columns, excluding SC_ROW_UID column.
        /// Only modifies when SELECT * references a single table.
        /// Preserves SELECT * if FROM clause is complex (JOINs, subqueries, multiple tables).
        /// </summary>
        private ISqlQuery ExpandSelectStar(ISqlQuery query, OraToSnowContext ctx)
        {
            // Only a lone asterisk item is expanded; for example "SELECT *, x" has two items and
            // is kept.
            if (query is not SqlSelect selectStatement ||
                selectStatement.SelectBody.Columns.Count != 1 ||
                selectStatement.SelectBody.Columns.First is not ISqlSelectAllColumns asterisk ||
                !asterisk.HasAsterisk)
            {
                return query;
            }

            // Check if source is a single table (safe to expand)
            var tableName = OraRowIdTransformationUtils.GetSingleTableName(selectStatement.SelectBody.FromClause);
            // If the source table lacks the row-id column, its star already lines up with the user
            // column list, so it is left alone.
            if (tableName == null || !OraRowIdConversionUtils.RequiresScRowUid(tableName, ctx, rowIdLocatorTablesRegistry))
            {
                // No single source table that requires SC_ROW_UID - preserve original SELECT *
                return query;
            }

            // Create new SELECT with excluded columns (using shared method)
            var unqualifiedAll = OraRowIdConversionUtils.CreateAsteriskExcludingScRowUid(asterisk);

            // The select list is replaced by a single star item that excludes SC_ROW_UID, so
            // source and target column counts match.
            var newSelectBody = selectStatement.SelectBody.Copy(
                null,
                Sequence.Create<SqlExpr, SqlComma>(unqualifiedAll),
                null,
                ctx);

            return selectStatement.Copy(
                selectBody: newSelectBody,
                trackerTokenSource: ctx);
        }
    }
}
