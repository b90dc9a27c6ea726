/*
 * Hands each BEGIN TRANSACTION to TSqlExplicitTransactionScope.MarkTransactionScope, together with
 * the current parent chain and ctx.ItemInstance, so the scope marking follows from where the
 * statement sits when the walk enters it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlExplicitTransactionScopePreprocess : BaseSearchAstDelegate<TSqlBeginTransaction, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(TSqlBeginTransaction node, TSqlPreProcessContext ctx)
        {
            TSqlExplicitTransactionScope.MarkTransactionScope(node, ctx.GetParents(), ctx.ItemInstance);
        }
    }
}
