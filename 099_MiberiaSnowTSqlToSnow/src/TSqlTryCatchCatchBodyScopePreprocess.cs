/*
 * Tracks ctx.CatchHandlerDepth while the walk is inside a CATCH block. Each statement that belongs
 * to the innermost catch body pushed by TSqlTryCatchHandlerPreprocess raises the depth on entry
 * and lowers it on exit. The rollback and throw preprocessors read a positive depth as being
 * inside a handler.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using T_Ast = Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlTryCatchCatchBodyScopePreprocess : BaseSearchAstDelegate<ISqlStatement, TSqlPreProcessContext>
    {
        protected override bool IsApplicable(ISqlStatement node, TSqlPreProcessContext ctx)
        {
            return ctx.TryCatchCatchBodies.Count > 0
                && !IsNestedTryCatch(node)
                && ctx.TryCatchCatchBodies.Peek().Contains(node);
        }

        private static bool IsNestedTryCatch(ISqlStatement node)
        {
            // A nested TRY/CATCH, bare or wrapped, is not counted, because raising the depth for
            // it would also cover its TRY block and tag rollbacks there as inside a handler.
            return node is T_Ast.TSqlTryCatchStatement
                || node is T_Ast.TSqlStat { Stat: T_Ast.TSqlTryCatchStatement };
        }

        protected override void EnterNodeLogic(ISqlStatement node, TSqlPreProcessContext ctx)
        {
            ctx.CatchHandlerDepth++;
        }

        protected override void ExitNode(ISqlStatement node, TSqlPreProcessContext ctx)
        {
            // The exit runs the same test again so that each decrement pairs with an increment;
            // this depends on the innermost set being the same at exit as it was at entry.
            if (!IsApplicable(node, ctx))
            {
                return;
            }

            ctx.CatchHandlerDepth--;
        }
    }
}
