/*
 * For each DROP TABLE statement that parsed without error, resolves every named table. Any
 * resolved table whose columns are not yet marked altered gets marked, and a new revision of it is
 * persisted through the symbol table loader. Tables that cannot be resolved are skipped.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TSqlDropTableRedefinedTableLoader : SearchAstDelegate<SqlDropTableStatement, TSqlSymbolLoaderContext>
{
    private readonly IObjectNameConfiguration configuration;

    [ImportingConstructor]
    public TSqlDropTableRedefinedTableLoader(IObjectNameConfiguration configuration)
    {
        this.configuration = configuration;
    }

    public override int Priority => 0;

    protected override void Visit(SqlDropTableStatement node, TSqlSymbolLoaderContext ctx)
    {
        // An erroneous statement is ignored as a whole, including any table names it did list.
        if (node.IsError)
            return;

        foreach (var tableName in node.TableNames)
        {
            var table = SqlAlteredTableResolver.Resolve(tableName, ctx, this.configuration);
            // This pattern is false both for a null result and for a table already flagged, so
            // neither gets marked or persisted again.
            if (table is { HasAlteredColumns: false })
            {
                table.MarkColumnsAltered();
                ctx.SymbolTableLoader.PersistRevision(table);
            }
        }
    }
}
