/*
 * Clears ctx.ProcedureBodyOpenedTransaction, the flag that
 * TSqlProcedureBodyBeginTransactionPreprocess sets, so that TSqlRollbackPreprocess no longer
 * treats a ROLLBACK after the commit as following the procedure-entry BEGIN TRAN.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using T_Ast = Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Resets the procedure-body transaction tracking at every <c>COMMIT</c>.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlProcedureBodyCommitPreprocess : BaseSearchAstDelegate<ISqlTcl, TSqlPreProcessContext>
    {
        /// <summary>
        /// The search type covers all transaction control statements, and only commits pass this
        /// test.
        /// </summary>
        protected override bool IsApplicable(ISqlTcl node, TSqlPreProcessContext ctx)
        {
            return node is ISqlCommit;
        }

        protected override void EnterNodeLogic(ISqlTcl node, TSqlPreProcessContext ctx)
        {
            ctx.ProcedureBodyOpenedTransaction = false;
        }
    }
}
