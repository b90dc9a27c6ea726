/*
 * Handles each col = value assignment inside an UPDATE SET clause. The assigned column name is
 * added to the current struct record's referenced items. When the right side is a struct literal,
 * that literal is decorated with the column name, and the name becomes the record's parent
 * referenced item.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQUpdateSetPreProcess : BaseSearchAstDelegate<SqlEql, BQToSnowPreProcessContext>
    {
        /// <summary>
        /// Equalities elsewhere, such as in a WHERE clause, are ignored, because only a SET element
        /// as the direct parent qualifies.
        /// </summary>
        protected override bool IsApplicable(SqlEql node, BQToSnowPreProcessContext ctx) =>
            ctx.Parent is SqlUpdateSetExprElement;

        protected override void EnterNodeLogic(SqlEql node, BQToSnowPreProcessContext ctx)
        {
            string leftItem = NameManipulationUtils.GetExpressionName(node.Left, NameFormat.SimpleQualified);
            ctx.StructPreprocessManager.Current.ReferencedItems.Add(leftItem);
            // The as cast gives null for a right side that is not a struct literal, and the helper
            // treats null as nothing to do.
            AddDecorationToStructExpr(leftItem, node.Right as SqlStructLiteralExpr, ctx);
        }

        private static void AddDecorationToStructExpr(string referencedItem, SqlStructLiteralExpr structLiteralExpr, BQToSnowPreProcessContext ctx)
        {
            if (structLiteralExpr == null)
            {
                return;
            }

            Miberia.Snow.Common.Decorations.SetDecorationReferencedItem(structLiteralExpr, referencedItem, ctx.ItemInstance);
            ctx.StructPreprocessManager.Current.ParentReferencedItem = referencedItem;
        }
    }
}
