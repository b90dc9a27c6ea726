/*
 * Opens a select scope for each SELECT before its children are visited, seeded with the column
 * names visible in the symbol resolver's current scope. It closes the scope afterwards by
 * computing ambiguous columns and attaching the scope to the node as a decoration.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.BQToSnow.PreProcess
{
    /// <summary>
    /// Processes SELECT nodes to initialize SelectScopes.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQSelectPreProcess : BaseSearchAstDelegate<SqlSelect, BQToSnowPreProcessContext>
    {
        protected override void BeforeChildren(SqlSelect node, BQToSnowPreProcessContext ctx)
        {
            // With a null or empty scope stack, the select scope starts with no known columns.
            var currentScopeColumns = ctx.SymbolResolver.ScopeStack?.TryPeek(out var scopeRef) is true ? scopeRef.Item1 : null;
            // Names are deduplicated case-insensitively and all start as false.
            // BQAmbiguousAliasPreprocess flips an entry to true when a select-list alias reuses
            // that name.
            var columns = currentScopeColumns?.NamedSymbols()
                .OfType<IScope>().SelectMany(scope => scope.Symbols).DistinctBy(symbol => symbol.Key.Key, StringComparer.OrdinalIgnoreCase)
                  .ToDictionary(symbol => symbol.Key.Key, symbol => false, StringComparer.OrdinalIgnoreCase) ?? [];
            var scopeInfo = new SelectScopeInfo(columns);

            ctx.SelectScopes.Push(scopeInfo);
        }

        protected override void AfterChildren(SqlSelect node, BQToSnowPreProcessContext ctx)
        {
            var scopeInfo = ctx.SelectScopes.Pop();
            scopeInfo.UpdateAmbiguousColumns();

            BQDecorations.SetSelectScope(node, ctx.ItemInstance, scopeInfo);
        }
    }
}
