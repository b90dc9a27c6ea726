using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replaces T12 parenthesized select items with their corresponding SQL expressions.
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdColumnsCatalogParenthesizedSelectItemReplacer : TdSingleReplaceAstDelegate<SqlParenthesizedExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Determines whether to replace the node or not.
        /// </summary>
        /// <param name="node">The node to be replaced.</param>
        /// <param name="context">The transformation context.</param>
        /// <returns>True if node is not null and only has one single SqlExpr inside it. Otherwise, returns false.</returns>
        protected override bool IsApplicable(SqlParenthesizedExpr node, T12ToSnowReplacerContext context)
        {
            // Only error-free parentheses directly under a select body that wrap a single
            // expression qualify; "(a, b)" does not.
            return !node.IsError && context.Parent is SqlSelectBody && node.Expr.Count == 1;
        }

        /// <summary>
        /// Creates a new SqlExpr.
        /// </summary>
        /// <param name="node">The node to be replaced.</param>
        /// <param name="ctx">The transformation context.</param>
        /// <returns>A generated SqlExpr.</returns>
        protected override SqlExpr NewNode(SqlParenthesizedExpr node, T12ToSnowReplacerContext ctx)
        {
            // Get the column catalog source select item name
            var columnsCatalogSourceSelectItemName = TdDecorations.GetColumnsCatalogSourceSelectItemName(node, ctx.ItemInstance);

            // If not found, return the node directly
            if (columnsCatalogSourceSelectItemName.Length == 0)
            {
                // With no decorated catalog name, the original parenthesized node is left
                // unchanged.
                return node;
            }

            // If found, apply alias
            return TdColumnsCatalogSelectItemName.ApplyDecoratedAlias(node, node, ctx);
        }
    }
}
