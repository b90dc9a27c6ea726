using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Marks non-distributed <c>BEGIN TRAN</c>/<c>BEGIN TRANSACTION</c> statements that start
    /// an explicit transaction at procedure body scope (a direct statement of
    /// <c>AS BEGIN ... END</c>, with no branch or block statement in between) as the
    /// procedure-body opener.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlProcedureBodyBeginTransactionPreprocess : BaseSearchAstDelegate<TSqlBeginTransaction, TSqlPreProcessContext>
    {
        protected override bool IsApplicable(TSqlBeginTransaction node, TSqlPreProcessContext ctx)
        {
            // A BEGIN DISTRIBUTED TRANSACTION never counts as the procedure-body opener.
            if (node.Distributed.HasValue)
            {
                return false;
            }

            // Only a direct statement of the procedure body statement list
            // (TSqlStat -> TSqlRoutineBody -> SqlCreateProcedure) is a procedure-entry
            // transaction. Body statements nested in an IF, a plain block or a
            // TRY/CATCH statement execute conditionally or repeatedly.
            var parents = ctx.GetParents();
            // Count > 2 guards the three index reads; parents[0] is the nearest parent.
            return parents.Count > 2
                && parents[0] is TSqlStat
                && parents[1] is TSqlRoutineBody
                && parents[2] is SqlCreateProcedure;
        }

        protected override void EnterNodeLogic(TSqlBeginTransaction node, TSqlPreProcessContext ctx)
        {
            // Stays true until a COMMIT or any ROLLBACK clears it.
            ctx.ProcedureBodyOpenedTransaction = true;
        }
    }
}
