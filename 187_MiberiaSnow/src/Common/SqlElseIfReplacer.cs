/*
 * Puts the condition of an ELSEIF branch in parentheses, keeping its start keyword, whether THEN
 * was present and its statements. IsApplicable lets only unparenthesized conditions through, and
 * NewNode depends on that check.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using AST = Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlElseIfReplacer : SingleReplaceAstDelegate<SqlElseIf, SqlElseIf, ToSnowContext>
    {
        /// <summary>
        /// Without this check an already parenthesized condition would be wrapped again, giving
        /// ((cond)).
        /// </summary>
        protected override bool IsApplicable(SqlElseIf node, ToSnowContext context)
        {
            // Check if the condition is NOT already parenthesized
            return !(node.ConditionalExpression is SqlParenthesizedExpr);
        }

        protected override SqlElseIf NewNode(SqlElseIf node, ToSnowContext ctx)
        {
            // Then.HasValue passes only whether THEN appeared, not the token itself.
            return Sql.ElseIf(
                node.ElseIfStart,
                Sql.ParenthesizedExpr(new List<SqlExpr> { node.ConditionalExpression }),
                node.Then.HasValue,
                node.Statements);
        }
    }
}
