/*
 * Appends the foreign keys that an ALTER TABLE statement adds to the symbol of the altered table.
 * The statement is ignored when it is an error, has no name or adds no foreign keys. The table is
 * found through SqlAlteredTableResolver, and one revision is persisted after all keys are added.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.Common.SymbolTable.Interfaces;
using System.Runtime.InteropServices.ComTypes;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlAlterTableAddForeignKeyLoader : SearchAstDelegate<SqlAlterTableStatement, SqlSymbolLoaderContext>
{
    private readonly IObjectNameConfiguration configuration;

    [ImportingConstructor]
    public SqlAlterTableAddForeignKeyLoader(IObjectNameConfiguration configuration)
    {
        this.configuration = configuration;
    }

    public override int Priority => 0;

    protected override void Visit(SqlAlterTableStatement node, SqlSymbolLoaderContext ctx)
    {
        if (node.IsError)
            return;

        var alteredName = node.GetName();
        if (alteredName == null)
            return;

        // The added keys are copied into a list so the emptiness check and the loop read the same
        // items.
        var foreignKeys = new List<SqlOutOfLineForeignKeyInfo>(node.GetAddedForeignKeys());
        if (foreignKeys.Count == 0)
            return;

        // When the table cannot be resolved, the foreign keys are dropped and nothing is
        // persisted.
        var table = SqlAlteredTableResolver.Resolve(alteredName, ctx, configuration);
        if (table != null)
        {
            foreach (var foreignKeyInfo in foreignKeys)
            {
                table.AddOutOfLineForeignKey(foreignKeyInfo);
            }

            ctx.SymbolTableLoader.PersistRevision(table);
        }
    }
}
