using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export(typeof(SelectTopUtils))]
    public class SelectTopUtils
    {
        private readonly SqlEmit Sql = SqlEmit.Instance;

        public void Replace(SqlSelect node,T12ToSnowReplacerContext ctx,out SqlQuery result)
        {
            // Depends on ValidQuery having already attached a SelectTopCollector decoration to the
            // original select (the pre-process saw that node); a different decoration type would fail this cast.
            var collector = (SelectTopCollector)Decorations.GetTopPercentageDecoration(ctx.OriginalNode as SqlSelect ?? node, ctx.ItemInstance);
            var columns = node.SelectBody.Columns;
            var qualify = EmitQualify(node.SelectBody.OrderByClause, collector);
            // The list order follows SQL clause order, with QUALIFY after WINDOW and before ORDER
            // BY; missing clauses are filtered out.
            var selectBodyClauses = (new List<SqlSelectBodyClause>
            {
                node.SelectBody.FromClause,
                node.SelectBody.WhereClause,
                node.SelectBody.GroupByClause,
                node.SelectBody.HavingClause,
                node.SelectBody.WindowsClause,
                qualify,
                node.SelectBody.OrderByClause,
                node.SelectBody.LimitClause,
            }).Where(x => x != null).ToList();
            // The TOP start options are not passed on, so QUALIFY is what limits the rows.
            var selectBody = Sql.SelectBody(null, columns, selectBodyClauses);
            result = Sql.Select(selectBody, null, null, null);
        }

        /// <summary>
        /// Build QUALIFY ROW_NUMBER() (or RANK() when ties are kept) OVER (ORDER BY ...)
        /// &lt;= ROUND(COUNT(*) OVER () * (percentage / 100)).
        /// </summary>
        private SqlQualify EmitQualify(SqlOrderBy orderBy, SelectTopCollector collector)
        {
            SqlSingleNameExpr rowNumber = null;
            if (collector.HasTies)
            {
                // RANK gives tied rows the same number, so every tie at the cutoff passes the
                // filter.
                rowNumber = Sql.SingleNameExpr("RANK");
            }
            else
            {
                rowNumber = Sql.SingleNameExpr("ROW_NUMBER");
            }
            SqlWindowNameOrSpecification windowBody = Sql.WindowNameOrSpecification(Sql.WindowSpecification(null, null, orderBy, null));
            SqlOverExpression over = Sql.OverExpression(windowBody);
            SqlCompositeFunction v1 = Sql.CompositeFunction(rowNumber, null, new List<ISqlPostFunction> { over });
            // The row count is a window over the query's own rows, so it counts them after WHERE,
            // GROUP BY and HAVING, as TOP does.
            var round = EmitSelectRound(collector.Percentage);
            var pToRound = Sql.LtEq(v1, round);
            return Sql.Qualify(pToRound);
        }

        private SqlFunctionExpr EmitSelectRound(SqlLiteral percentage)
        {
            SqlArgument arg1 = Sql.Argument(Sql.SingleNameExpr("*"));
            SqlOverExpression over = Sql.OverExpression(Sql.WindowNameOrSpecification(Sql.WindowSpecification(null, null, null, null)));
            SqlCompositeFunction v1 = Sql.CompositeFunction(Sql.SingleNameExpr("COUNT"), Sql.ArgumentList(new List<SqlArgumentBase> { arg1 }), new List<ISqlPostFunction> { over });
            // For example, with 10 percent and 57 rows, ROUND(57 * (10 / 100)) gives 6, and rows
            // numbered up to 6 are kept.
            SqlDiv divided = Sql.Div(Sql.SignedNumericLiteral(percentage), Sql.SignedNumericLiteral(100));
            SqlArgument arg = Sql.Argument(Sql.Mult(v1, divided));
            return Sql.FunctionExpr(Sql.SingleNameExpr("ROUND"), Sql.ArgumentList(new List<SqlArgumentBase> { arg }));
        }
    }
}
