/*
 * In an embedded context, a qualified name expression is marked as a single binding as a whole
 * when the binding manager allows it. Unlike member access, its left side need not be a name.
 * Every left and right part is excluded from single-name binding.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Binding
{
    /// <summary>
    /// This class detects qualified name binding variables. For now, this class
    /// will handle identifiers like: "[schema/database/table/column].name".
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class QualifiedNameBinding : BaseSearchAstDelegate<SqlQualifiedNameExpr, PreProcessContext>
    {
        protected override void EnterNodeLogic(SqlQualifiedNameExpr node, PreProcessContext ctx)
        {
            // For a.b.c nested as (a.b).c, the loop excludes a.b and c, then a and b, and stops
            // when the left side is not qualified.
            SqlQualifiedNameExpr? current = node;
            while (current != null)
            {
                ctx.BindingManager.IgnoreSingleAccessBinding(current.Left, ctx.ItemInstance);
                ctx.BindingManager.IgnoreSingleAccessBinding(current.Right, ctx.ItemInstance);
                current = current.Left as SqlQualifiedNameExpr;
            }

            if (IsApplicable(node, ctx) && ctx.BindingManager.ShouldBeMarkedAsBinding(node, ctx))
            {
                ctx.BindingManager.MarkAsBinding(node, ctx.ItemInstance);
            }

            ctx.Visitor.SkipChildren(false);
            base.EnterNodeLogic(node, ctx);
        }

        private bool IsApplicable(SqlQualifiedNameExpr node, PreProcessContext ctx)
        {
            return ctx.IsEmbedded
                && !ctx.BindingManager.MustNotBeBinded(node, ctx.ItemInstance);
        }
    }
}
