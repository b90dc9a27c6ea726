namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>A function returning a table, referenced in FROM clauses.</summary>
public interface ITableValuedFunction : IFunctionSymbol
{
}
