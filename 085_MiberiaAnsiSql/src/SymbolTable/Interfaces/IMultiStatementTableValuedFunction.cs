namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>A table-valued function whose body fills the table it returns statement by statement.</summary>
public interface IMultiStatementTableValuedFunction : ITableValuedFunction
{
}
