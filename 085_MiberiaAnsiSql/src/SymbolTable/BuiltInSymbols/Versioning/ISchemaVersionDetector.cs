using System.Text.Json;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Versioning;

/// <summary>
/// Interface for detecting schema version from serialized data.
/// Different implementations can detect versions in different formats.
/// </summary>
public interface ISchemaVersionDetector
{
  /// <summary>
  /// Detects the schema version from JsonDocument.
  /// </summary>
  /// <param name="jsonDocument">The JSON document to analyze</param>
  /// <returns>The detected schema version, or -1 if unknown/undetectable</returns>
  int DetectVersion(JsonDocument jsonDocument);
}
