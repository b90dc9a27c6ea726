/*
 * Exported under the "T12->SqlSnow" contract, this replacer turns an expression aliased by a
 * string literal into an expression alias whose name is a double-quoted identifier.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdExprAsLiteralReplacer : TdSingleReplaceAstDelegate<TdExprAsLiteral, SqlExprAlias, T12ToSnowReplacerContext>
    {
        protected override SqlExprAlias NewNode(TdExprAsLiteral node, T12ToSnowReplacerContext ctx)
        {
            // Trim('\'') strips every leading and trailing single quote, so the literal 'total'
            // yields total.
            var literalValue = (node.Alias.LiteralValue as SqlLiteralExpr)?.Literal.Text.Trim('\'');
            // Keeping whether the AS keyword was present preserves the source form.
            return Sql.ExprAlias(node.Expr, Sql.AsClause(Sql.SimpleName(Sql.Ident("\"" + literalValue + "\"")), node.Alias.Aas.HasValue));
        }
    }
}
