/*
 * Marks each ROLLBACK as inside a TRY/CATCH handler when ctx.ShouldMigrateToSnowScript is set and
 * ctx.CatchHandlerDepth is positive, that is, inside a CATCH block as tracked by
 * TSqlTryCatchCatchBodyScopePreprocess.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlTryCatchHandlerRollbackPreprocess : BaseSearchAstDelegate<SqlRollback, TSqlPreProcessContext>
    {
        protected override bool IsApplicable(SqlRollback node, TSqlPreProcessContext ctx)
        {
            return ctx.ShouldMigrateToSnowScript && ctx.CatchHandlerDepth > 0;
        }

        protected override void EnterNodeLogic(SqlRollback node, TSqlPreProcessContext ctx)
        {
            node.SetIsInsideTryCatchHandler(ctx.ItemInstance);
        }
    }
}
