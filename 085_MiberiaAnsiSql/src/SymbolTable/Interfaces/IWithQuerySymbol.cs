/*
 * Describes a WITH-clause query that acts as a scope and a data origin and is named by its alias.
 */
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;
public interface IWithQuerySymbol : IDataOriginObject, IScopeSymbol
{
    string Alias { get; }
}
