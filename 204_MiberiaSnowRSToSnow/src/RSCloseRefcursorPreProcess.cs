/*
 * A CLOSE statement, on exit, clears the cursor flag that RSOpenRefcursorPreProcess sets and adds
 * one to the ref cursor usage count.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class RSCloseRefcursorPreProcess : BaseSearchAstDelegate<SqlCloseStatement, RSToSnowPreProcessContext>
    {
        protected override void ExitNode(SqlCloseStatement node, RSToSnowPreProcessContext ctx)
        {
            ctx.IsInsideCursor = false;
            ctx.RefCursorUsageCount++;
            // The base exit logic runs after the context update.
            base.ExitNode(node, ctx);
        }
    }
}
