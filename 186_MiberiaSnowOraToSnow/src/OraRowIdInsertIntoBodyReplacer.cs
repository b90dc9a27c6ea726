/*
 * Adds an explicit column list to INSERT INTO bodies during Oracle-to-Snowflake conversion,
 * exported through MEF under the "Ora->Snow" contract. NewNode checks the conversion flag and
 * resolves the target table. It asks OraRowIdConversionUtils whether that table needs SC_ROW_UID,
 * then turns the declared user columns into a list that RewriteInsertValues attaches. Every early
 * exit returns the input node itself.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// ROWID conversion for INSERT INTO bodies.
    ///
    /// Handles: SqlInsertIntoBody with a named target or a single table expression target.
    ///
    /// When ROWID conversion is enabled and the target table requires SC_ROW_UID,
    /// adds an explicit column list of the table's declared user columns
    /// to a VALUES constructor or subquery that has none.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraRowIdInsertIntoBodyReplacer
        : OraSingleReplaceAstDelegate<SqlInsertIntoBody, SqlInsertIntoBody, OraToSnowContext>
    {
        /// <summary>
        /// Its EnableRowIdConversion flag is read on every NewNode call.
        /// </summary>
        private readonly OraConversionService conversionService;
        /// <summary>
        /// Passed with the context to RequiresScRowUid to decide per target table.
        /// </summary>
        private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

        [ImportingConstructor]
        public OraRowIdInsertIntoBodyReplacer(OraConversionService conversionService, RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
        {
            this.conversionService = conversionService;
            this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
        }

        protected override SqlInsertIntoBody NewNode(SqlInsertIntoBody node, OraToSnowContext ctx)
        {
            if (!this.conversionService.EnableRowIdConversion)
            {
                return node;
            }

            // Because of short-circuiting, RequiresScRowUid only runs once a non-null table name
            // was resolved.
            if (!TryGetTargetTableName(node.InsertionTarget, out var tableName) ||
                !OraRowIdConversionUtils.RequiresScRowUid(tableName, ctx, rowIdLocatorTablesRegistry))
            {
                return node;
            }

            // No declared user columns means nothing to list, and a missing InsertBody has nothing
            // to extend; both leave the node as is.
            var userColumns = OraRowIdConversionUtils.GetDeclaredUserColumns(tableName, ctx);
            if (!userColumns.Any() || !node.InsertBody.HasValue)
            {
                return node;
            }

            var columnList = OraRowIdConversionUtils.CreateInsertColumnList(userColumns);
            // The rebuilt body keeps the original target and whether INTO was written.
            SqlInsertIntoValues rewrittenValues = RewriteInsertValues(node.InsertBody.Value, columnList);

            return Sql.InsertIntoBody(
                node.InsertionTarget,
                node.Into.HasValue,
                rewrittenValues);
        }

        /// <summary>
        /// Accepts a named target or an Oracle table-expression target holding a single table
        /// reference; anything else yields false and a null name.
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
        /// Values that already carry a column list come back unchanged, so a written list is never
        /// replaced.
        /// </summary>
        private static SqlInsertIntoValues RewriteInsertValues(
            SqlInsertIntoValues values,
            SqlInsertColumnList columnList)
        {
            // Keeps the override clause, row constructors and USING clause, setting both
            // parenthesis flags.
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

            // The query is reused unchanged, so a SELECT * is not expanded here.
            if (values is SqlInsertValuesSubQuery subQuery && !subQuery.ColumnList.HasValue)
            {
                return Sql.InsertValuesSubQuery(subQuery.QueryExpression, columnList, subQuery.OverrideClause.Value, (SqlUsing)subQuery.UsingClause);
            }

            return values;
        }
    }
}
