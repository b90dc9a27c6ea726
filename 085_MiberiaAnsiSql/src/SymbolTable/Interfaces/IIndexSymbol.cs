using System.Collections.Immutable;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Symbol for an index.
/// </summary>
public interface IIndexSymbol : ISqlSymbol
{
  /// <summary>
  /// The referential constraints of the index.
  /// </summary>
  ImmutableList<string> ReferentialConstraints { get; }
}
