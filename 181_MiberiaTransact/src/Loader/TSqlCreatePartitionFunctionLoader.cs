/*
 * Registers a partition function symbol for each CREATE PARTITION FUNCTION node, and is exported
 * for both partial and full semantic analysis. GetSymbolName yields the node's name.
 * CreateScopeData resolves the object names, rewrites the last one into the partition-function key
 * form, and stores the list in the context as the current top-level information. It then builds
 * the ScopeData from those context values. CreateScope combines that data with the definition read
 * from the node.
 */
using Zenletia.Common.Tools.Composition;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Transact.Loader;

[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TSqlCreatePartitionFunctionLoader : Miberia.AnsiSql.Loader.TopLevelScopeLoader<Miberia.Transact.Sql.Ast.TSqlCreatePartitionFunction, TSqlSymbolLoaderContext>
{
    public override int Priority => 2;

    protected override IEnumerable<ISqlName> GetSymbolName(
        TSqlCreatePartitionFunction node,
        TSqlSymbolLoaderContext ctx)
    {
        yield return node.Name;
    }

    protected override IEnumerable<ScopeData> CreateScopeData(
        TSqlCreatePartitionFunction node,
        TSqlSymbolLoaderContext ctx)
    {
        var names = this.Configuration.GetObjectNames(node.Name);
        // The names list must not be empty, since ^1 indexes its last element. A null last name
        // becomes an empty string before GetKeyName converts it, so the stored key always has the
        // partition-function form.
        names[^1] = TSqlPartitionFunctionSymbol.GetKeyName(names[^1] ?? string.Empty);
        // This has to run before the ScopeData below, which reads CurrentTopLevelName,
        // CurrentTopLevelSchema and CurrentTopLevelDatabase back from the context.
        ctx.SetTopLevelSymbolInformation(names);

        yield return new ScopeData(ctx.CurrentTopLevelName, true, ctx.CurrentTopLevelSchema, ctx.CurrentTopLevelDatabase, false);
    }

    protected override Miberia.Common.SymbolTable.Interfaces.IScopeSymbol CreateScope(
        TSqlCreatePartitionFunction node,
        TSqlSymbolLoaderContext ctx,
        ref ScopeData data)
    {
        // The definition stored here comes from the same TSqlPartitionFunctionDefinition.Read that
        // TSqlRedefinedPartitionFunctionLoader passes to HasSameDefinition.
        return new TSqlPartitionFunctionSymbol(
            data.Key,
            data.Name,
            data.Schema,
            data.Database,
            TSqlPartitionFunctionDefinition.Read(node));
    }
}
