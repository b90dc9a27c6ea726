/*
 * When a CREATE TABLE is a duplicate scope for the current item instance, finds the table already
 * registered under that name. If that table's columns are not yet flagged as altered, it flags
 * them and persists the revision. Every other case returns without changes.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Extensions;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TSqlDuplicateCreateTableLoader : SearchAstDelegate<SqlCreateTable, TSqlSymbolLoaderContext>
{
    private readonly Miberia.AnsiSql.SymbolTable.IObjectNameConfiguration configuration;

    [ImportingConstructor]
    public TSqlDuplicateCreateTableLoader(Miberia.AnsiSql.SymbolTable.IObjectNameConfiguration configuration)
    {
        this.configuration = configuration;
    }

    public override int Priority => 0;

    protected override void Visit(SqlCreateTable node, TSqlSymbolLoaderContext ctx)
    {
        // A first, non-duplicate CREATE TABLE is left entirely to the other loaders.
        if (!node.IsDuplicateScope(ctx.ItemInstance))
            return;

        var create = node.GetName();
        // Without a name there is nothing to resolve.
        if (create is null)
            return;

        var table = SqlAlteredTableResolver.Resolve(create, ctx, this.configuration);
        // Returns when resolution gives null or the table already has altered columns, so a third
        // definition causes no further revision.
        if (table is not { HasAlteredColumns: false })
            return;

        table.MarkColumnsAltered();
        ctx.SymbolTableLoader.PersistRevision(table);
    }
}
