/*
 * Rewrites an UPDATE SET clause that holds a single row-style assignment, (a, b) = (x, y), into
 * one assignment per column. IsApplicable admits only that exact shape, and NewNode depends on
 * those checks because it casts without testing again.
 */
namespace Miberia.Snow.Db2ToSnow
{
    using Zenletia.Common.AST;
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.Snow.Common;
    using Miberia.Snow.Common;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;

    [Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2UpdateSetExprElementListReplacer : SingleReplaceAstDelegate<SqlUpdateSetClause, SqlUpdateSetClause, Db2ToSnowContext>
    {
        protected override bool IsApplicable(SqlUpdateSetClause node, Db2ToSnowContext context)
        {
            if (node.SetClauseList.Count != 1)
            {
                return false;
            }

            if (node.SetClauseList.First is SqlUpdateSetExprElement updateSetExprElement &&
                updateSetExprElement.Expr is SqlEql sqlEql &&
                sqlEql.Right is SqlParenthesizedExpr right &&
                sqlEql.Left is SqlParenthesizedExpr left)
            {
                // Lists of unequal length are left untouched, because the loop below reads both
                // lists by the same position.
                return right.Expr.Count == left.Expr.Count;
            }

            return false;
        }

        protected override SqlUpdateSetClause NewNode(SqlUpdateSetClause node, Db2ToSnowContext ctx)
        {
            List<SqlUpdateSetElement> elements = new List<SqlUpdateSetElement>();

            var mainExpr = (node.SetClauseList.First as SqlUpdateSetExprElement).Expr;
            var right = ((SqlEql)mainExpr).Right as SqlParenthesizedExpr;
            var left = ((SqlEql)mainExpr).Left as SqlParenthesizedExpr;

            // Pairs items by position. For (A, B) = (1, 2) this yields A = 1 and then B = 2,
            // keeping the left-hand order.
            for (int i = 0; i < right.Expr.Count; i++)
            {
                var item = Sql.Eql(left.Expr[i], right.Expr[i], default, default);
                elements.Add(Sql.UpdateSetExprElement(item));
            }

            return Sql.UpdateSetClause(elements);
        }
    }
}
