using System.Collections.Generic;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

/// <summary>
/// A stored symbol entry read from a built-in symbol file.
/// </summary>
public interface IData
{
  /// <summary>
  /// Gets the value stored under the given key.
  /// </summary>
  string GetValue(string key);

  /// <summary>
  /// Picks the provider whose Type matches, for example "FUNCTION" or "PARAMETER".
  /// </summary>
  string GetSymbolType();

  string GetSymbolName();

  string GetSymbolSchema();

  string GetSymbolDatabase();

  /// <summary>
  /// Says whether the object may only be referenced with its schema.
  /// </summary>
  bool GetRequireExplicitSchema();

  /// <summary>
  /// The entries nested in this one (parameters, fields, type information).
  /// </summary>
  IEnumerable<IData> GetInnerSymbolData();
}
