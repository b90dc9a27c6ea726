/*
 * Marks a table's columns as altered when a named DDL statement declares a scope that is a
 * duplicate within the current item instance, during full semantic analysis. For each such node,
 * the name is resolved to a table through SqlAlteredTableResolver with the injected name
 * configuration. The mark is applied and persisted as a new revision at most once per resolved
 * table.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.T12Data.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TdDuplicateTableNameLoader : SearchAstDelegate<ISqlDdl, TdSymbolLoaderContext>
{
    private readonly IObjectNameConfiguration configuration;

    [ImportingConstructor]
    public TdDuplicateTableNameLoader(IObjectNameConfiguration configuration)
    {
        this.configuration = configuration;
    }

    public override int Priority => 0;

    protected override void Visit(ISqlDdl node, TdSymbolLoaderContext ctx)
    {
        // Unnamed DDL nodes and nodes whose scope is not a duplicate in ctx.ItemInstance are
        // ignored.
        if (node is not ISqlNamedElement namedElement
            || !node.IsDuplicateScope(ctx.ItemInstance))
        {
            return;
        }

        var tableName = namedElement.GetName();
        if (tableName is null)
        {
            return;
        }

        var resolvedTable = SqlAlteredTableResolver.Resolve(tableName, ctx, configuration);
        // A table whose columns are already marked is skipped, so repeated duplicates do not
        // persist extra revisions.
        if (resolvedTable is null || resolvedTable.HasAlteredColumns)
        {
            return;
        }

        resolvedTable.MarkColumnsAltered();
        // Persisting after marking is what makes the change visible in the symbol table loader.
        ctx.SymbolTableLoader.PersistRevision(resolvedTable);
    }
}
