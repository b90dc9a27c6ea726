/*
 * Marks each THROW inside a CATCH block as inside a TRY/CATCH handler, using the same test as for
 * ROLLBACK: SnowScript migration and a positive ctx.CatchHandlerDepth. Any positive depth
 * qualifies, so nesting level is not recorded.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using T_Ast = Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlTryCatchHandlerThrowPreprocess : BaseSearchAstDelegate<T_Ast.TSqlThrowStatement, TSqlPreProcessContext>
    {
        protected override bool IsApplicable(T_Ast.TSqlThrowStatement node, TSqlPreProcessContext ctx)
        {
            return ctx.ShouldMigrateToSnowScript && ctx.CatchHandlerDepth > 0;
        }

        protected override void EnterNodeLogic(T_Ast.TSqlThrowStatement node, TSqlPreProcessContext ctx)
        {
            node.SetIsInsideTryCatchHandler(ctx.ItemInstance);
        }
    }
}
