namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// A symbol that only refers to another one (by name, in its parent scope) and resolves it when asked:
/// lazy column symbols of queries. The parent scope is what the reference is looked up in.
/// </summary>
public interface ILazySymbol : ISqlSymbol, ISymbolWithParent
{
}
