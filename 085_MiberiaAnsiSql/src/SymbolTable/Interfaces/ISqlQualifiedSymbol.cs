/*
 * Describes a symbol that is also a scope and is addressed by a schema name plus an object name.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;
public interface ISqlQualifiedSymbol : IScopeSymbol, ISqlSymbol
{
    string SchemaName { get; }
    string ObjectName { get; }
}
