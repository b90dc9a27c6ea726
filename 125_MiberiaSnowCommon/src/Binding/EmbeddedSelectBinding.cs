/*
 * At very high priority, the binding manager first excludes a SELECT node's select-list columns
 * from binding detection, and then the base's scope opening and closing run.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Binding;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Binding
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class EmbeddedSelectBinding : EmbeddedContext<SqlSelect, PreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override void VisitEmbeddedContext(SqlSelect node, PreProcessContext ctx)
        {
            ctx.BindingManager.IgnoreBindings(node.SelectBody.Columns, ctx);

            base.VisitEmbeddedContext(node, ctx);
        }
    }
}
