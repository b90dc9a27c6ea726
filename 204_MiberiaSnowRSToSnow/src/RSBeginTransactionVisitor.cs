/*
 * Records a BEGIN TRANSACTION inside a procedure on the shared context; unless the procedure is
 * NONATOMIC, it also counts as transaction control and the node is marked to consume the
 * transaction start.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class RSBeginTransactionVisitor : BaseSearchAstDelegate<SqlBeginTransaction, RSToSnowPreProcessContext>
    {
        protected override bool IsApplicable(SqlBeginTransaction node, RSToSnowPreProcessContext ctx)
            => ctx.IsInsideProcedure;

        protected override void EnterNodeLogic(SqlBeginTransaction node, RSToSnowPreProcessContext ctx)
        {
            ctx.ContainsTransactionStart = true;

            // Reads the flag that RSNonAtomicVisitor sets, as it stands when this node is entered.
            if (!ctx.IsNonAtomicProcedure)
            {
                ctx.TransactionControlStatCount++;
                node.SetConsumeTransactionStart(ctx.ItemInstance);
            }
        }
    }
}
