using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>A column that is also a scope (a column of a structured type, whose fields it holds).</summary>
public interface IScopedColumnSymbol : IColumnSymbol, IScopeSymbol
{
}
