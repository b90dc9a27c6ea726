/*
 * Registers sequence generator definitions as top-level scopes during full semantic analysis,
 * exported as an extensible AST delegate. The symbol name is taken from the sequence generator
 * name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

/// <summary>
/// Scope loader specialized in Sequence Generator definitions 
/// </summary>
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class CreateSequenceLoader
    : TopLevelScopeLoader<SqlSequenceGeneratorDefinition, SqlSymbolLoaderContext>
{
    public override int Priority => 1;

    protected override IEnumerable<ISqlName> GetSymbolName(SqlSequenceGeneratorDefinition node, SqlSymbolLoaderContext ctx)
        => [node.SequenceGeneratorName];

    /// <summary>
    /// Combines the scope key with the top-level name, schema and database that the context holds
    /// for the current statement.
    /// </summary>
    protected override IScopeSymbol CreateScope(SqlSequenceGeneratorDefinition node, SqlSymbolLoaderContext ctx, ref ScopeData data)
        => new SequenceSymbol(data.Key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema, false, ctx.CurrentTopLevelDatabase);
}
