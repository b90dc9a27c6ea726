using Zenletia.Common.AST;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.Loader;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Sql symbol type but can be converted in to a symbol type table per every typed field in the contents list.
/// </summary>
public interface ISqlMultiTypeCollectionSymbolType: ISqlSymbolType
{
  /// <summary>
  /// Represents the symbol key that stores an
  /// array of strings the relates the symbol as a column symbol with its symbol key
  /// </summary>
  ISymbolKey Key { get; }

  /// <summary>
  /// Holds the typed fields in form of a list
  /// </summary>
  List<TypedFieldInfo> Contents { get; }

}
