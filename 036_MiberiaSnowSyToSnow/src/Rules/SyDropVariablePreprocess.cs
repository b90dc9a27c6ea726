/*
 * Marks every Sybase drop-variable statement for removal during the preprocess phase, which runs
 * with a SyPreProcessContext.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Sybase.Sql.Ast;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class SyDropVariablePreprocess : BaseSearchAstDelegate<SyDropVariable, SyPreProcessContext>
    {
        protected override void Visit(SyDropVariable node, SyPreProcessContext ctx)
        {
            // The removal mark is tied to ctx.ItemInstance, the item currently being processed.
            Decorations.SetShouldBeRemoved(node, ctx.ItemInstance);
        }
    }
}
