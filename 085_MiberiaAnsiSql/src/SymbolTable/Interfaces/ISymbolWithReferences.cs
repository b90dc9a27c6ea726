/*
 * Describes a DDL symbol that records the database and schema it references.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

public interface ISymbolWithReferences: IDdlSymbol
{
    string ReferencedDatabase { get; }
    string ReferencedSchema { get; }
}
