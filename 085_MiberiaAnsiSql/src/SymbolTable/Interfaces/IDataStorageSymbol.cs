/*
 * Storage-symbol contract with an object name, whose serialized form is only its inner symbols,
 * ignoring the given name.
 */
using Zenletia.Common.Store;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Generic;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

public interface IDataStorageSymbol : IReferenceSymbol, IRepositoryItem
{
    string ObjectName { get; }

    object ISerializableSymbol.Serialize(string name, IEnumerable<object> innerSymbols) => innerSymbols;
}
