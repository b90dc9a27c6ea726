using System.ComponentModel.Composition;
using System.Text.Json;
using Miberia.Common.Utils;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Versioning;

/// <summary>
/// Manager that orchestrates schema updaters to transform data between versions.
/// </summary>
public interface ISchemaUpdaterManager
{
  /// <summary>
  /// Transforms data from source version to the latest version.
  /// Applies all necessary updaters in sequence.
  /// </summary>
  /// <param name="jsonDocument">Input data in JsonDocument format</param>
  /// <param name="sourceVersion">The source version of the input data</param>
  /// <returns>Transformed data in JsonDocument format</returns>
  JsonDocument UpdateToLatestVersion(JsonDocument jsonDocument, int sourceVersion);

  /// <summary>
  /// Transforms data from source version to a specific target version.
  /// </summary>
  /// <param name="jsonDocument">Input data in JsonDocument format</param>
  /// <param name="sourceVersion">The source version of the input data</param>
  /// <param name="targetVersion">The target version to transform to</param>
  /// <returns>Transformed data in JsonDocument format</returns>
  JsonDocument UpdateToVersion(JsonDocument jsonDocument, int sourceVersion, int targetVersion);

  /// <summary>
  /// Gets or sets the logger for diagnostic messages.
  /// </summary>
  [Import(AllowDefault = true)]
  Miberia.Common.Utils.LoggerUtils.ILogger logger { get; set; }
}
