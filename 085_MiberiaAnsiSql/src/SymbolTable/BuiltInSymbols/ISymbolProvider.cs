namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

/// <summary>
/// Creates symbols of one type from stored symbol entries.
/// </summary>
public interface ISymbolProvider
{
  /// <summary>
  /// The symbol type this provider handles.
  /// </summary>
  string Type { get; }

  /// <summary>
  /// Builds the symbol for one entry; data's type matches Type.
  /// </summary>
  void CreateSymbol(IData data, SymbolLoader factory);
}
