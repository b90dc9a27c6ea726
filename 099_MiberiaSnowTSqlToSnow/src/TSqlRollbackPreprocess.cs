using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using T_Ast = Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlRollbackPreprocess : BaseSearchAstDelegate<SqlRollback, TSqlPreProcessContext>
    {
        /// <summary>
        /// Inside a block that opened a transaction, any ROLLBACK qualifies; outside one, it
        /// qualifies only under the procedure-entry rules.
        /// </summary>
        protected override bool IsApplicable(SqlRollback node, TSqlPreProcessContext ctx)
        {
            return ctx.ExplicitTransactionsCount > 0 || IsAfterProcedureBodyBeginTransaction(node, ctx);
        }

        protected override void EnterNodeLogic(SqlRollback node, TSqlPreProcessContext ctx)
        {
            node.SetIsInsideExplicitTransaction(ctx.ItemInstance);

            // A zero count means only the procedure-entry path could have qualified this rollback.
            if (ctx.ExplicitTransactionsCount == 0)
            {
                node.SetIsAfterProcedureBodyBeginTransaction(ctx.ItemInstance);
            }
        }

        protected override void AlwaysOnEnter(SqlRollback node, TSqlPreProcessContext ctx)
        {
            // Every ROLLBACK ends the procedure-entry transaction, so the tracking is
            // reset whether or not the statement itself qualifies.
            ctx.ProcedureBodyOpenedTransaction = false;
        }

        private static bool IsAfterProcedureBodyBeginTransaction(SqlRollback node, TSqlPreProcessContext ctx)
        {
            // Only a plain ROLLBACK (no options) that follows the procedure-entry
            // BEGIN TRAN and runs at most once per call qualifies.
            return ctx.ProcedureBodyOpenedTransaction
                && node.Options.IsEmpty
                && RunsAtMostOncePerCall(ctx);
        }

        /// <summary>
        /// Walks from the nearest parent outward; reaching the routine body through only
        /// single-pass containers proves the statement runs at most once.
        /// </summary>
        private static bool RunsAtMostOncePerCall(TSqlPreProcessContext ctx)
        {
            var parents = ctx.GetParents();
            for (var index = 0; index < parents.Count; index++)
            {
                var parent = parents[index];
                if (parent is T_Ast.TSqlRoutineBody)
                {
                    return true;
                }

                if (parent is T_Ast.TSqlStat
                    || parent is SqlBaseIf
                    || parent is SqlElse
                    || parent is SqlCompoundStat { Exception.HasValue: false }
                    || parent is T_Ast.TSqlTryCatchStatement)
                {
                    continue;
                }

                // Loop bodies, blocks with exception handlers and anything else may
                // run more than once.
                return false;
            }

            // No routine body among the parents means this cannot be shown, so the answer is no.
            return false;
        }
    }
}
