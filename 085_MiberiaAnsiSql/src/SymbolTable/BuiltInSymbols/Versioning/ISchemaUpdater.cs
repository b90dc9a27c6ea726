using System.Text.Json;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Versioning;

/// <summary>
/// Interface for schema version updaters.
/// Each updater knows how to transform data from one schema version to another.
/// </summary>
public interface ISchemaUpdater
{
  /// <summary>
  /// The schema version this updater handles as input.
  /// </summary>
  int SourceVersion { get; }

  /// <summary>
  /// The schema version this updater produces as output.
  /// </summary>
  int TargetVersion { get; }

  /// <summary>
  /// Transforms the input data from source version to target version.
  /// </summary>
  /// <param name="jsonDocument">Input data in JsonDocument format (DOM-based, can be modified)</param>
  /// <returns>Transformed data in JsonDocument format</returns>
  JsonDocument Update(JsonDocument jsonDocument);
}
