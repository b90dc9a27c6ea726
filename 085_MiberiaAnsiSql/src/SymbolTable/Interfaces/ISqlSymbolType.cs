/*
 * Pairs a SQL type value with its display name.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;
public interface ISqlSymbolType
{
    SqlType Value { get; }
    string Name { get; }
}
