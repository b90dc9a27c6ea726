/*
 * Shared flow for providers whose symbols form a scope. A key is made from the item's name, and
 * the subclass builds the symbol. The symbol is then registered, either as a top-level object
 * under its database and schema or as a plain symbol. Inner items go back through the loader so
 * providers such as columns add to the current scope, and the scope is then closed with the
 * loader's SerializeScopes setting.
 */
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;

public abstract class ScopeSymbolProvider : ISymbolProvider
{
    public abstract string Type { get; }
    protected abstract IScopeSymbol CreateSymbol(IData data, ISymbolKey key, SymbolLoader factory);

    public virtual void CreateSymbol(IData data, SymbolLoader factory)
    {
        var key = CreateSymbolKey(data, factory);
        var symbol = CreateSymbol(data, key, factory);
        // Symbols loaded by a loader that is not built-in are flagged IsProvided, provided they
        // are SqlScope instances.
        if (!factory.IsBuiltIn && symbol is SqlScope scope)
        {
            scope.IsProvided = true;
        }

        var schema = data.GetSymbolSchema();
        if (!string.IsNullOrEmpty(schema))
        {
            // When AddTopLevelObject returns true, the method ends here: inner items are not
            // loaded and CloseScope is not called.
            if (factory.ScopeLoader.AddTopLevelObject(
                symbol,
                data.GetSymbolDatabase(),
                schema
            ))
            {
                return;
            }
        }
        else
        {
            factory.ScopeLoader.AddSymbol(symbol);
        }

        foreach (var innerData in data.GetInnerSymbolData())
        {
            factory.CreateSymbol(innerData);
        }

        // This must come after the inner items, or they would be added after this symbol's scope
        // is closed.
        factory.ScopeLoader.CloseScope(factory.SerializeScopes);
    }

    public virtual ISymbolKey CreateSymbolKey(IData data, SymbolLoader factory)
    {
        return factory.KeyFactory.CreateKey(data.GetSymbolName());
    }
}
