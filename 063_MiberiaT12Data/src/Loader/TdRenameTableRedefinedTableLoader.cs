/*
 * Handles a table rename during full semantic analysis by marking both the old and the new table
 * as having altered columns. Each name is resolved through SqlAlteredTableResolver with the
 * injected name configuration. Each resolved table is marked and persisted as a new revision
 * unless it is already marked.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TdRenameTableRedefinedTableLoader : SearchAstDelegate<TdRenameTable, TdSymbolLoaderContext>
{
    private readonly IObjectNameConfiguration configuration;

    [ImportingConstructor]
    public TdRenameTableRedefinedTableLoader(IObjectNameConfiguration configuration)
    {
        this.configuration = configuration;
    }

    public override int Priority => 0;

    protected override void Visit(TdRenameTable node, TdSymbolLoaderContext ctx)
    {
        // A rename node that failed to parse changes nothing.
        if (node.IsError)
        {
            return;
        }

        // The old and new names are handled alike; either may be null and is then skipped.
        var tableNames = new[] { node.OldName, node.NewName };

        foreach (var tableName in tableNames)
        {
            if (tableName is null)
            {
                continue;
            }

            var resolvedTable = SqlAlteredTableResolver.Resolve(tableName, ctx, configuration);
            // An unresolved table, or one already marked, is left as is, so each table gets at
            // most one persisted revision from this loop.
            if (resolvedTable is null || resolvedTable.HasAlteredColumns)
            {
                continue;
            }

            resolvedTable.MarkColumnsAltered();
            ctx.SymbolTableLoader.PersistRevision(resolvedTable);
        }
    }
}
