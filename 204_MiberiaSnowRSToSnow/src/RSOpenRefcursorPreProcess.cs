/*
 * Opening a cursor sets IsInsideCursor in BeforeChildren, ahead of the base call, so the OPEN
 * node's children see it; RSCloseRefcursorPreProcess clears it when a CLOSE is exited.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class RSOpenRefcursorPreProcess : BaseSearchAstDelegate<PgCursorOpen, RSToSnowPreProcessContext>
    {
        protected override void BeforeChildren(PgCursorOpen node, RSToSnowPreProcessContext ctx)
        {
            ctx.IsInsideCursor = true;
            base.BeforeChildren(node, ctx);
        }
    }
}
