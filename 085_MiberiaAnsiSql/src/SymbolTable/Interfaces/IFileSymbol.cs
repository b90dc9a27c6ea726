using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// A symbol that points to the file where statements where loaded from.
/// </summary>
public interface IFileSymbol: IScopeSymbol
{
  /// <summary>
  /// The name of the file.
  /// </summary>
  string FileName { get; }
}
