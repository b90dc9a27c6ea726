/*
 * Replaces an expression-with-literal-alias node by an expression-alias node whose alias is a bare
 * identifier. It does so only where TSqlDecorations.GetElementForXMLClause returns a non-empty
 * string for the item.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.AnsiToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlExprAsLiteralXmlReplacer : SingleReplaceAstDelegate<SqlExprAsLiteral, SqlExprAlias, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlExprAsLiteral node, TSqlToSnowContext ctx)
        {
            // Throws InvalidCastException if the context parent is not a TSqlSelectBody.
            return !string.IsNullOrEmpty(TSqlDecorations.GetElementForXMLClause((TSqlSelectBody)ctx.Parent, ctx.ItemInstance));
        }

        protected override SqlExprAlias NewNode(SqlExprAsLiteral node, TSqlToSnowContext ctx)
        {

            // Trim strips quote characters at both ends. For example, N'abc' loses its trailing
            // quote and becomes N'abc, and the next step then yields abc.
            string columnAlias = node.Alias.LiteralValue.Text.Trim('\'');
            if (columnAlias.StartsWith("N'"))
            {
                // Only the leading "N'" is removed; the same pair inside the alias stays.
                columnAlias = columnAlias.Substring(2);
            }
            if (columnAlias.StartsWith("@"))
            {
                // Replace removes every @, not just the leading one, so @a@b becomes ab.
                columnAlias = columnAlias.Replace("@", string.Empty);
            }
            var alias = Sql.AsClause(Sql.SimpleName(Sql.Ident(columnAlias)));
            return Sql.ExprAlias(node.Expr, alias);
        }
    }
}
