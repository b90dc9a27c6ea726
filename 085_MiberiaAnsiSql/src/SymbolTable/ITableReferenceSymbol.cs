using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// A symbol that refers to a table-like source.
/// </summary>
public interface ITableReferenceSymbol : IScopeSymbol
{
  /// <summary>
  /// The scope of the referenced table.
  /// </summary>
  Scope TableReference { get; }
}
