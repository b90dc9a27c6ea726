// Added: IPgMultiStatementTableValuedFunction and IPgSingleStatementTableValuedFunction (the roles of
// PgMultiStatTableValuedFunctionSymbol and PgSingleStatTableValuedFunctionSymbol) are used by the first commit
// but not held by it; written from those classes: table-valued function symbols of the ANSI contracts (085's
// IMultiStatementTableValuedFunction, ITableValuedFunction), with nothing added.
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Pg.SymbolTable.Interfaces;

/// <summary>A PostgreSQL table-valued function whose body fills the table it returns statement by statement.</summary>
public interface IPgMultiStatementTableValuedFunction : IMultiStatementTableValuedFunction
{
}

/// <summary>A PostgreSQL table-valued function whose body is a single statement returning the table.</summary>
public interface IPgSingleStatementTableValuedFunction : ITableValuedFunction
{
}
