/*
 * Marks single-name expressions that need colon binding, based on the local variable helper and
 * two flags on the context. The base visit always runs afterward.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSetLocalVariablesBindingPreprocess
        : Miberia.Snow.Common.BaseSearchAstDelegate<Miberia.AnsiSql.AST.SqlSingleNameExpr, T12PreProcessContext>
    {
        /// <summary>
        /// Imported with AllowDefault, so the container may supply null when no helper is exported.
        /// </summary>
        private readonly ITdsLocalVariableHelper LocalVariableHelper;

        [ImportingConstructor]
        public TdSetLocalVariablesBindingPreprocess(
            [Import(AllowDefault = true)] ITdsLocalVariableHelper localVariableHelper)
        {
            LocalVariableHelper = localVariableHelper;
        }

        protected override void Visit(Miberia.AnsiSql.AST.SqlSingleNameExpr node, T12PreProcessContext ctx)
        {
            if (LocalVariableHelper.IsNotConcatenated(node.GetName(Miberia.AnsiSql.AST.NameFormat.FullName)))
            {
                // Either flag is enough. The context, not this node, decides whether colon binding
                // is required.
                if (ctx.ExpressionRequiresColonBinding || ctx.ShouldBindLocalSetVariablesWithColon)
                {
                    TdDecorations.MarkSetLocalVariableRequiresBinding(node, ctx.ItemInstance);
                }
            }

            // Runs whether or not the node was marked, so the base class processing still happens
            // for every name.
            base.Visit(node, ctx);
        }
    }
}
