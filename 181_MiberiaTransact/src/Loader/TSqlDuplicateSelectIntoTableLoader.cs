/*
 * When a SELECT is a duplicate scope for the current item instance, resolves the table named by
 * its select body. If that table's columns are not yet flagged as altered, it marks them and
 * persists the revision. A SELECT with no body, no name, or an unresolvable or already flagged
 * table is left unchanged.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TSqlDuplicateSelectIntoTableLoader : SearchAstDelegate<SqlSelect, TSqlSymbolLoaderContext>
{
    private readonly IObjectNameConfiguration configuration;

    [ImportingConstructor]
    public TSqlDuplicateSelectIntoTableLoader(IObjectNameConfiguration configuration)
    {
        this.configuration = configuration;
    }

    public override int Priority => 0;

    protected override void Visit(SqlSelect node, TSqlSymbolLoaderContext ctx)
    {
        if (!node.IsDuplicateScope(ctx.ItemInstance))
            return;

        // Null when there is no select body or the body yields no name, so an ordinary SELECT
        // without a target is skipped.
        var target = node.SelectBody?.GetName();
        if (target is null)
            return;

        var table = SqlAlteredTableResolver.Resolve(target, ctx, this.configuration);
        // Returns for a null result and for a table already flagged, so the revision is persisted
        // only while HasAlteredColumns is false.
        if (table is not { HasAlteredColumns: false })
            return;

        table.MarkColumnsAltered();
        ctx.SymbolTableLoader.PersistRevision(table);
    }

}
