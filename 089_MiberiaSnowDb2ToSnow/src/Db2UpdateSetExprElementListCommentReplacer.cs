/*
 * Flags an UPDATE SET clause that has exactly one element of the form (a, b) = (...), either when
 * the two parenthesized lists differ in count or when the right side is a subquery. It attaches
 * the EWI that a Snowflake update element must contain one column. The clause itself is returned
 * unchanged.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2UpdateSetExprElementListCommentReplacer : SingleReplaceAstDelegate<SqlUpdateSetClause, SqlUpdateSetClause, Db2ToSnowContext>
    {
        protected override bool IsApplicable(SqlUpdateSetClause node, Db2ToSnowContext context)
        {
            if (node.SetClauseList.Count != 1)
            {
                return false;
            }

            // When the first element is not a SqlUpdateSetExprElement, or its Expr is not a
            // SqlEql, expr is null and the clause is not handled here.
            var expr = (node.SetClauseList.First as SqlUpdateSetExprElement)?.Expr as SqlEql;
            return expr != null && (IsDifferentSize(expr) || IsDifferentType(expr));
        }

        protected override SqlUpdateSetClause NewNode(SqlUpdateSetClause node, Db2ToSnowContext ctx)
        {
            var result = node;
            var originalNode = (SqlUpdateSetClause)(ctx.OriginalNode);
            var updateSetExprElement = (SqlUpdateSetExprElement)originalNode.SetClauseList.First;
            // The decoration goes on the first element of the returned clause, but it takes the
            // expression from the original node so that it points at the source text.
            base.EwiProcessor.AddEwiDecoration(result.SetClauseList.First, updateSetExprElement.Expr, ctx, IssueName.Ewi_SfUpdateElementMustContainOneColumn);

            return result;
        }

        private bool IsDifferentSize(SqlEql expr)
        {
            // (A, B) = (1, 2, 3) has counts 2 and 3 and returns true, while (A, B) = (1, 2)
            // returns false, and so does any pair that is not parenthesized on both sides.
            if ((expr.Right is SqlParenthesizedExpr right) && (expr.Left is SqlParenthesizedExpr left))
                return (right.Expr.Count != left.Expr.Count);
            
            return false;
        }

        private bool IsDifferentType(SqlEql expr)
        {
            // The column count of the subquery is never compared, so any subquery on the right
            // with a parenthesized left side matches.
            return (expr.Right is SqlSubQuery) && (expr.Left is SqlParenthesizedExpr);
        }
    }
}
