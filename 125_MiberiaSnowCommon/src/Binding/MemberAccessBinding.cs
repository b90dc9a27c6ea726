/*
 * In an embedded context, a dotted member access whose owner is a name is marked as one binding as
 * a whole if the binding manager allows it. Its owner and member parts are excluded from
 * single-name binding.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Binding
{
    /// <summary>
    /// For now let's only consider qualified name expressions like "schema.table".
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class MemberAccessBinding : BaseSearchAstDelegate<SqlMemberAccessExpr, PreProcessContext>
    {
        protected override void EnterNodeLogic(SqlMemberAccessExpr node, PreProcessContext ctx)
        {
            // With s.t.c nested as (s.t).c, the first pass excludes s.t and c, and the second
            // excludes s and t. The loop ends once the owner is no longer a member access.
            SqlMemberAccessExpr? current = node;
            while (current != null)
            {
                ctx.BindingManager.IgnoreSingleAccessBinding(current.Owner, ctx.ItemInstance);
                ctx.BindingManager.IgnoreSingleAccessBinding(current.Member, ctx.ItemInstance);
                current = current.Owner as SqlMemberAccessExpr;
            }

            if (IsApplicable(node, ctx) &&
                ctx.BindingManager.ShouldBeMarkedAsBinding(node, ctx))
            {
                ctx.BindingManager.MarkAsBinding(node, ctx.ItemInstance);
            }

            ctx.Visitor.SkipChildren(false);
            base.EnterNodeLogic(node, ctx);
        }

        private static bool IsApplicable(SqlMemberAccessExpr node, PreProcessContext ctx)
        {
            return ctx.IsEmbedded
                && node.Owner is ISqlName
                && !ctx.BindingManager.MustNotBeBinded(node, ctx.ItemInstance);
        }
    }
}
