using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// PreProcess pass over T12 stored procedure bodies. It resets the non-literal exception
    /// message flag before the body and decorates the body when such messages were found, so the
    /// RAISE/EXCEPTION passes in ContextualTransformations can resolve literal vs dynamic exception messages.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdProcedureBodyPreProcess : BaseSearchAstDelegate<TdProcedureBody, T12PreProcessContext>
    {
        /// <summary>
        /// Reset per body so a dynamic message in one procedure does not carry into the next.
        /// </summary>
        protected override void BeforeChildren(TdProcedureBody node, T12PreProcessContext ctx)
        {
            ctx.HasNonLiteralExceptionMessages = false;
        }

        protected override void Visit(TdProcedureBody node, T12PreProcessContext ctx)
        {
            // Read after the children are visited, when nested passes have had the chance to set
            // the flag.
            if (ctx.HasNonLiteralExceptionMessages)
            {
                TdDecorations.SetDecorationHasNonLiteralExceptionMessage(node, ctx.ItemInstance);
            }
        }
    }
}
