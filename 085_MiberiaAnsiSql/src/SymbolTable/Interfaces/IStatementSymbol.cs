using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>The scope of a statement that declares names of its own (e.g. the aliases of a MERGE).</summary>
public interface IStatementSymbol : IScopeSymbol
{
}
