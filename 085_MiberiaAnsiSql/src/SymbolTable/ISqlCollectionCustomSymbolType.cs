using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Sql symbol type but can be converted in to a symbol type table.
/// </summary>
public interface ISqlCollectionCustomSymbolType : ISqlSymbolType
{
  /// <summary>
  /// Represents the symbol key that stores an
  /// array of strings the relates the symbol as a column symbol with its symbol key
  /// </summary>
  ISymbolKey Key { get; }

  /// <summary>
  /// Holds the content type of the collection
  /// </summary>
  SqlSymbolType ContentType { get; }

}
