/*
 * Turns an IDENTITY() select-list item of a SELECT ... INTO into ROW_NUMBER() OVER (ORDER BY ...).
 * It reuses the enclosing SELECT body's ORDER BY and sets a context flag on each replacement.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Select
{
    /// <summary>
    /// Replaces Sybase IDENTITY() with Snowflake ROW_NUMBER() in result columns.
    /// </summary>
    [Export("Sy->Snow", typeof (IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof (IExtensibleAstDelegate))]
    public class TSqlIdentityFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <inheritdoc />
        protected override object SelectionKey => "IDENTITY";

        /// <inheritdoc />
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Embedded-statement contexts are never rewritten.
            if (context is TSqlEmbeddedStatementContext)
                return false;

            var enclosingSelectBody = GetEnclosingSelectBody(context);

            // IDENTITY is only valid as a select-list item with SELECT...INTO.
            return context.Parent is ISqlColumnAlias
                   && enclosingSelectBody?.IntoClause is not null;
        }

        /// <inheritdoc />
        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Each replacement sets this context flag, and nothing here resets it.
            ctx.ShouldAddIdentityFmd = true;

            // The window takes the enclosing body's ORDER BY when there is one, so the numbering
            // follows the query's order. Otherwise ORDER BY NULL fills the window's ordering.
            var orderBy = GetOrderByFromEnclosingSelect(ctx)
                ?? Sql.OrderBy(new SqlOrderByValue[] { Sql.OrderDirection(Sql.SingleNameExpr("NULL")) });

            var defaultOrderingClause = Sql.WindowNameOrSpecification(
                Sql.WindowSpecification(
                    orderByClause: orderBy
                )
            );

            var over = Sql.OverExpression(defaultOrderingClause);

            return Sql.CompositeFunction(Sql.SingleNameExpr("ROW_NUMBER"), null, new ISqlPostFunction[] { over });
        }

        private static SqlOrderBy GetOrderByFromEnclosingSelect(TSqlToSnowContext ctx) =>
            GetEnclosingSelectBody(ctx)?.OrderByClause;

        /// <summary>
        /// This is the nearest SqlSelectBody among the parents. When there is none the result is
        /// null, and IsApplicable returns false.
        /// </summary>
        private static SqlSelectBody GetEnclosingSelectBody(TSqlToSnowContext ctx) =>
            ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
    }
}
