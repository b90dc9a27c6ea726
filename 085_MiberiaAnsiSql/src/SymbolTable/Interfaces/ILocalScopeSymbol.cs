using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// A symbol that lives only inside the scope declaring it (a column, parameter, local variable, alias
/// or derived query), as opposed to the database objects a symbol table keeps across files.
/// </summary>
public interface ILocalScopeSymbol : ISymbol
{
}
