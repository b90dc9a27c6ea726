/*
 * Holds a symbol's name, which is fixed at construction, a key that can be assigned later, and a
 * copy of the symbol that can be set only while the object is being initialized.
 */
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public struct SymbolData
{
    readonly string name;
    ISymbolKey key;
    readonly ISymbol symbolCopy;

    /// <summary>
    /// Key and SymbolCopy start as null. An initializer can set SymbolCopy, and Key can be set at
    /// any time.
    /// </summary>
    public SymbolData(string name)
    {
        key = null;
        symbolCopy = null;
        this.name = name;
    }

    public readonly string Name => name;
    public ISymbolKey Key { readonly get => key; set => key = value; }
    public ISymbol SymbolCopy { readonly get => symbolCopy; init => symbolCopy = value; }
}
