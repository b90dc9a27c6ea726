/*
 * Extends the Pg resolver with a cross-schema user-defined function lookup.
 */
using Miberia.AnsiSql.AST;
using Miberia.Pg.SymbolTable.Interfaces;

namespace Miberia.RS.SymbolTable.Interfaces;

public interface IRSSymbolResolver : IPgSymbolResolver
{
    bool HasCrossSchemaUserDefinedFunction(SqlFunctionExpr function);
}
