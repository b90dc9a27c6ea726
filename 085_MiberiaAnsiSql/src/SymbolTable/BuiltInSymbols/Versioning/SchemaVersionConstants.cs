namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Versioning;

/// <summary>
/// Constants for schema versioning.
/// </summary>
public static class SchemaVersionConstants
{
  /// <summary>
  /// JSON property name for schema version.
  /// </summary>
  public const string SchemaVersionProperty = "schema_version";

  /// <summary>
  /// JSON property name for Symbols in version 2 format.
  /// </summary>
  public const string SymbolsProperty = "SYMBOLS";

  /// <summary>
  /// Schema version when no version information is present (legacy format).
  /// </summary>
  public const int NoSchemaVersion = 1;

  /// <summary>
  /// Initial schema version with schema_version and DS properties.
  /// </summary>
  public const int SchemaVersion = 2;

  /// <summary>
  /// Current schema version.
  /// </summary>
  public const int CurrentVersion = NoSchemaVersion;  //We restart at version 1 because symbol provider project was released.

  /// <summary>
  /// Default schema version.
  /// </summary>
  public const int DefaultVersion = NoSchemaVersion;
}
