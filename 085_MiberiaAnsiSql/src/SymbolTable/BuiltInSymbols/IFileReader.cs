using System.Collections.Generic;
using System.IO;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

/// <summary>
/// Reads stored symbol entries from a file of a given extension.
/// </summary>
public interface IFileReader
{
  /// <summary>
  /// The file extension this reader handles.
  /// </summary>
  string Extension { get; }

  /// <summary>
  /// Yields every entry stored in the stream.
  /// </summary>
  IEnumerable<IData> Read(StreamReader stream);
}
