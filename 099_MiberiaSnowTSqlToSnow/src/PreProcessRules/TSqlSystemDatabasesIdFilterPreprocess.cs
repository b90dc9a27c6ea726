/*
 * For each select body, decorates the operand and function of every pair that
 * SystemDatabasesCurrentIdFilter.Find reports, then marks the user-id greater-than filter that
 * SystemDatabasesUserIdFilter.TryFind reports, if any, as a redundant catalog filter and flags it
 * for removal.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSystemDatabasesIdFilterPreprocess : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlSelectBody node, TSqlPreProcessContext ctx)
        {
            // Both halves of each pair get the same decoration, so a later step can recognise
            // either side of the comparison.
            foreach ((SqlExpr operand, SqlFunctionExpr function) in SystemDatabasesCurrentIdFilter.Find(node, ctx.SymbolResolver))
            {
                TSqlDecorations.MarkSystemDatabasesCurrentIdOperand(operand, ctx.ItemInstance);
                TSqlDecorations.MarkSystemDatabasesCurrentIdOperand(function, ctx.ItemInstance);
            }

            // At most one filter per select body is handled here, and only when TryFind succeeds
            // and returns a non-null node.
            if (SystemDatabasesUserIdFilter.TryFind(node, ctx.SymbolResolver, out SqlGt filter) &&
                filter is not null)
            {
                TSqlDecorations.MarkRedundantSystemCatalogFilter(filter, ctx.ItemInstance);
                filter.SetShouldBeRemoved(ctx.ItemInstance);
            }
        }
    }
}
