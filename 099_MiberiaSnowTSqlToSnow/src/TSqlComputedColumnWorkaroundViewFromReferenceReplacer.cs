/*
 * Decides whether a table reference should be repointed to the computed-column workaround view,
 * adding a T-SQL rule for temporary tables ahead of the inherited check. When the context is a
 * T-SQL context and the reference names a temporary table registered with such a view, the shared
 * helper makes the decision directly. Otherwise the base class decides.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlComputedColumnWorkaroundViewFromReferenceReplacer : SqlComputedColumnWorkaroundViewFromReferenceReplacer
    {
        protected override bool IsApplicable(SqlTableOrQueryFactor node, ToSnowContext ctx)
        {
            if (ctx is TSqlToSnowContext tsqlContext && ReadsTemporaryTableWithView(node, tsqlContext))
            {
                return SqlUnsupportedComputedColumnHelper.ShouldRepointToWorkaroundView(node.TableOrQuery, ctx);
            }

            return base.IsApplicable(node, ctx);
        }

        private static bool ReadsTemporaryTableWithView(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
        {
            if (ctx.TemporaryComputedColumnViewTables.Count == 0)
            {
                return false;
            }

            string referenceName = node.TableOrQuery.GetName(NameFormat.AsReference);
            if (!string.IsNullOrEmpty(referenceName))
            {
                ITableSymbol? referencedSymbol = ctx.SymbolResolver.GetSymbol<ITableSymbol>(referenceName);
                if (referencedSymbol is not null
                    && ctx.TemporaryComputedColumnViewTables.Contains(referencedSymbol.Key))
                {
                    // A registered table that its own statement reads without the view returns
                    // false here, so the base check decides instead.
                    return !TSqlTemporaryComputedColumnView.ReadsOwnTableWithoutView(referencedSymbol.Key, ctx);
                }
            }

            return false;
        }
    }
}
