/*
 * Maintains ctx.ExplicitTransactionsCount as the number of enclosing blocks that hold an explicit
 * transaction. Entering a BEGIN...END block or a TRY/CATCH statement whose statement list includes
 * BEGIN TRANSACTION raises the count, and leaving that block lowers it again.
 * TSqlRollbackPreprocess reads a count above zero as being inside an explicit transaction.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlBlockStatementWithExplicitTransactionPreprocess : BaseSearchAstDelegate<ISqlStatementBlock, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(ISqlStatementBlock node, TSqlPreProcessContext ctx)
        {
            if (!IsApplicable(node))
            {
                return;
            }

            ctx.ExplicitTransactionsCount++;
        }

        protected override void ExitNode(ISqlStatementBlock node, TSqlPreProcessContext ctx)
        {
            if (!IsApplicable(node))
            {
                return;
            }

            ctx.ExplicitTransactionsCount--;
        }

        private static bool ContainsExplicitTransaction(ISqlStatementBlock node)
        {
            return node.GetStatements().Any(x =>
                x is TSqlStat { Stat: TSqlBeginTransaction });
        }

        private static bool IsApplicable(ISqlStatementBlock node)
        {
            // The pattern `is A or B` binds before &&, so both block kinds still need the
            // transaction check. Enter and exit run the same test on the same node, which pairs
            // each increment with one decrement.
            return node is SqlCompoundStat or TSqlTryCatchStatement && ContainsExplicitTransaction(node);
        }
    }
}
