/*
 * Decorates plain name expressions that the context resolves as session variable references, and
 * raises the context's SessionVariableInCondition flag whenever it finds one.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQNameExprPreProcess : BaseSearchAstDelegate<SqlExprName, BQToSnowPreProcessContext>
    {
        protected override bool IsApplicable(SqlExprName node, BQToSnowPreProcessContext ctx)
        {
            return ctx.IsSessionVariableReference(node);
        }

        protected override void EnterNodeLogic(SqlExprName node, BQToSnowPreProcessContext ctx)
        {
            // This delegate only sets the flag and never clears it.
            ctx.SessionVariableInCondition = true;
            BQDecorations.SetDecorationIsSessionVariableReference(node, ctx.ItemInstance);
        }
    }
}
