using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// The SymbolTableHelpers class provides static helper methods for working with symbol tables.
/// </summary>
public static class SymbolTableHelper
{
    public static IPySymbol GetSymbol(this IScope scope, string name)
    {
        // A null name gives an unresolved placeholder instead of a key lookup.
        if (name == null)
        {
            return new PyUnresolvedSymbol("null", null, null,
                "Can't resolve a symbol with a null name.");
        }

        ISymbolKey key = PySymbolKeyFactory.CreateKey(name);
        // A symbol that is found but is not an IPySymbol comes back as null.
        return scope.GetSymbol(key) as IPySymbol;
    }
}
