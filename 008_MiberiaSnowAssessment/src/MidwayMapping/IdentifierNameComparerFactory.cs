// Added: the first commit uses this factory (RegistryConversion's source-database formatter; 125's
// bindable-database registry and translation mapping) but does not hold it; written from its callers.
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Assessment.MidwayMapping;

public static class IdentifierNameComparerFactory
{
    /// <summary>
    /// The comparer of identifiers of <paramref name="sourceLanguage"/>: it compares names the way the
    /// key factory of that language's symbol table builds its keys. Without a symbol table for the
    /// language, the ANSI key factory is used.
    /// </summary>
    public static IdentifierNameComparer Create(string sourceLanguage, ISymbolTableProvider symbolTableProvider)
    {
        var symbolTable = string.IsNullOrEmpty(sourceLanguage) ? null : symbolTableProvider?.GetSymbolTable(sourceLanguage);
        var keyFactory = (symbolTable?.CreateSymbolResolver() as IAnsiSymbolResolver)?.KeyFactory ?? SqlSymbolKeyFactory.Instance;
        return new IdentifierNameComparer(keyFactory);
    }
}
