/*
 * For each @@IDENTITY reference, matched ignoring case, this looks up the containing scope through
 * TSqlIdentityColumnHelper and marks that scope as using scope identity. A reference with no
 * containing scope is ignored.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using System;
using System.ComponentModel.Composition;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlAtIdentityUsagePreprocess : BaseSearchAstDelegate<TSqlAtNameExpr, TSqlPreProcessContext>
    {
        protected override void Visit(TSqlAtNameExpr node, TSqlPreProcessContext ctx)
        {
            if (!node.Name.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))
                return;

            var scope = TSqlIdentityColumnHelper.FindContainingScope(ctx, false);
            if (scope is null) return;

            TSqlDecorations.SetHasScopeIdentityUsage(scope, ctx.ItemInstance);
        }
    }
}
