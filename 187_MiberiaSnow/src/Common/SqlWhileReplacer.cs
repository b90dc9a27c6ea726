/*
 * Puts a WHILE loop's condition in parentheses and keeps the loop body unchanged. IsApplicable
 * limits this to conditions that are not already parenthesized, so running it again never nests
 * parentheses.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlWhileReplacer : SingleReplaceAstDelegate<SqlWhile, SqlWhile, ToSnowContext>
    {
        /// <summary>
        /// Only a top-level SqlParenthesizedExpr counts; a condition such as (a) AND (b) still gets
        /// wrapped.
        /// </summary>
        protected override bool IsApplicable(SqlWhile node, ToSnowContext context)
        {
            // Check if the condition is NOT already parenthesized
            return !(node.Condition is SqlParenthesizedExpr);
        }

        protected override SqlWhile NewNode(SqlWhile node, ToSnowContext ctx)
        {
            // A new While node is built from only the condition and the body, so no other part of
            // the original node is carried into it.
            return Sql.While(
                Sql.ParenthesizedExpr(new List<SqlExpr> { node.Condition }),
                node.Body);
        }
    }
}
