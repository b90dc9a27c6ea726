/*
 * Extends the common symbol with an optional name, which may be null.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;
public interface ISqlSymbol : ISymbol
{
    string? Name { get; }
}
