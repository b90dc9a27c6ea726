/*
 * For each error-free CREATE PARTITION FUNCTION, looks up a partition function already registered
 * under the same key. If the new definition differs from the one stored on that symbol, it marks
 * the symbol's boundaries as changed and persists the revision. Marking happens only while
 * HasChangedBoundaries is false.
 */
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Transact.Loader;

/// <summary>
/// Records existing partition functions whose boundary definition is redefined.
/// </summary>
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TSqlRedefinedPartitionFunctionLoader : SearchAstDelegate<TSqlCreatePartitionFunction, TSqlSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override void Visit(TSqlCreatePartitionFunction node, TSqlSymbolLoaderContext ctx)
    {
        if (node.IsError)
        {
            return;
        }

        var name = node.Name?.GetName(NameFormat.Simple);
        // The chain returns early for an empty name, a missing or differently typed symbol, a
        // function already flagged, or an identical definition. Because || short-circuits, Read
        // runs only when a flag could actually be set.
        if (string.IsNullOrEmpty(name) ||
            ctx.SymbolTableLoader.GetSymbol(
                TSqlPartitionFunctionSymbol.GetKeyName(name),
                true) is not TSqlPartitionFunctionSymbol partitionFunction ||
            partitionFunction.HasChangedBoundaries ||
            partitionFunction.HasSameDefinition(TSqlPartitionFunctionDefinition.Read(node)))
        {
            return;
        }

        partitionFunction.MarkBoundariesChanged();
        ctx.SymbolTableLoader.PersistRevision(partitionFunction);
    }
}
