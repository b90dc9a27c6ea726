/*
 * Excludes the name of each function call entered from single-name binding at low priority, doing
 * nothing when the context has no binding manager, then continues with the base entry logic.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Binding
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class SqlFunctionNameBindingIgnore : BaseSearchAstDelegate<SqlFunctionExpr, PreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override void EnterNodeLogic(SqlFunctionExpr node, PreProcessContext ctx)
        {
            ctx.BindingManager?.IgnoreSingleAccessBinding(node.Name, ctx.ItemInstance);
            base.EnterNodeLogic(node, ctx);
        }
    }
}
