/*
 * For each select body, marks the implied kind filter that SystemProceduresQuery reports as a
 * redundant catalog filter and flags it for removal. It then tags every unqualified column it
 * returns with the single qualifier it hands back through qualifyTo.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSystemProceduresQueryPreprocess : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlSelectBody node, TSqlPreProcessContext ctx)
        {
            if (SystemProceduresQuery.TryFindImpliedKindFilter(node, ctx.SymbolResolver, out SqlEql filter) &&
                filter is not null)
            {
                TSqlDecorations.MarkRedundantSystemCatalogFilter(filter, ctx.ItemInstance);
                filter.SetShouldBeRemoved(ctx.ItemInstance);
            }

            // qualifyTo is one value for the whole body and is shared by every column returned
            // here.
            foreach (TSqlSingleNameExpr unqualified in SystemProceduresQuery.UnqualifiedColumns(node, ctx.SymbolResolver, out string qualifyTo))
            {
                TSqlDecorations.SetSystemProceduresColumnQualifier(unqualified, ctx.ItemInstance, qualifyTo);
            }
        }
    }
}
