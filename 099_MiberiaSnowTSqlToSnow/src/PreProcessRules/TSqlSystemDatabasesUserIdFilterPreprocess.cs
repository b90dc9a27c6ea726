using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Finds the user-id comparison filter in queries over the recognized <c>sys.databases</c> synonyms, marks it as
    /// a redundant system catalog filter and flags it to be removed.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSystemDatabasesUserIdFilterPreprocess : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlSelectBody node, TSqlPreProcessContext ctx)
        {
            // Both checks are needed, since a successful TryFind is not taken as proof that the
            // filter is non-null.
            if (!SystemDatabasesUserIdFilter.TryFind(node, ctx.SymbolResolver, out var filter) || filter is null)
            {
                return;
            }

            // The filter is marked before it is flagged for removal, so later passes can tell why
            // it was dropped.
            TSqlDecorations.MarkRedundantSystemCatalogFilter(filter, ctx.ItemInstance);
            filter.SetShouldBeRemoved(ctx.ItemInstance);
        }
    }
}
