/*
 * Describes a user-defined SQL type that is also a scope, exposing its underlying kind and whether
 * it is built in.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;
public interface ISqlCustomTypeSymbol : ISqlSymbolType, IScopeSymbol
{
    public ISqlSymbolType Kind { get; }

    public bool IsBuiltInElement { get; }
}
