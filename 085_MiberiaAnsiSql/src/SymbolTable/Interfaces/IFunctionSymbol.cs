using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>A user-defined or built-in function: a schema object whose scope holds its parameters.</summary>
public interface IFunctionSymbol : IDdlSymbol, IScopeSymbol
{
}
