/*
 * Extends the common scope loader with a stack of open scopes, a way to open a scope, a way to add
 * symbols to the root scope, and a step that ends loading with a loader context.
 */
using System.Collections.Generic;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public interface ISclScopeLoader : IScopeLoader
{
    Stack<IScope> ScopeStack { get; }

    void EndLoading(ISclSymbolTableLoaderContext ctx);
    bool OpenScope(IScope scope);
    void AddSymbolInRootScope(ISclSymbol symbol);
}
