/*
 * Recognises emitted column names that spell SQL bound names such as CURRENT_DATE or LOCALTIME,
 * and gives a lower-cased quoted spelling for column identifiers. All set lookups ignore case.
 * TryGetBuiltinBoundName strips one pair of outer delimiters before the lookup and rejects
 * double-quoted spellings that are not fully upper case.
 */
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Snowflake-specific facts about Snowflake column identifiers that collide with
/// standard SQL bound names.
/// </summary>
public static class TSqlReservedColumnNames
{
  private static readonly HashSet<string> BuiltinBoundNames = new(System.StringComparer.OrdinalIgnoreCase)
  {
    "CURRENT_DATE",
    "CURRENT_TIME",
    "CURRENT_TIMESTAMP",
    "CURRENT_USER",
    "LOCALTIME",
    "LOCALTIMESTAMP",
  };

  /// <summary>
  /// Holds a subset of the bound names, looked up separately and also without regard to case.
  /// </summary>
  private static readonly HashSet<string> UndelimitedIdentifierNames = new(System.StringComparer.OrdinalIgnoreCase)
  {
    "LOCALTIME",
    "LOCALTIMESTAMP",
  };

  /// <summary>
  /// Determines whether an emitted column name denotes one of those bound names.
  /// </summary>
  public static bool TryGetBuiltinBoundName(string emittedName, out string builtinName)
  {
    // Examples: [current_date] and "CURRENT_DATE" both match and give CURRENT_DATE, while
    // "current_date" is rejected because it is double-quoted and not upper case.
    var nameWithoutQuotes = RemoveOuterDelimiters(emittedName);
    if (!BuiltinBoundNames.Contains(nameWithoutQuotes) ||
      IsDistinctQuotedSpelling(emittedName, nameWithoutQuotes))
    {
      builtinName = string.Empty;
      return false;
    }

    // The returned name is always upper case, whatever the emitted casing.
    builtinName = nameWithoutQuotes.ToUpperInvariant();
    return true;
  }

  public static bool IsBuiltinBoundName(string unquotedName) =>
    BuiltinBoundNames.Contains(unquotedName);

  public static bool IsUndelimitedIdentifierName(string undelimitedName) =>
    UndelimitedIdentifierNames.Contains(undelimitedName);

  /// <summary>
  /// Spells a column identifier so that it emits case-sensitively.
  /// </summary>
  public static string ToColumnIdentifier(string unquotedName) =>
    $"\"{unquotedName.ToLowerInvariant()}\"";

  /// <summary>
  /// Only a leading double quote makes a spelling distinct; bracketed and single-quoted names are
  /// never rejected here.
  /// </summary>
  private static bool IsDistinctQuotedSpelling(string emittedName, string nameWithoutQuotes) =>
    emittedName.StartsWith('"') &&
    !string.Equals(nameWithoutQuotes, nameWithoutQuotes.ToUpperInvariant(), System.StringComparison.Ordinal);

  /// <summary>
  /// Removes exactly one matching pair of quotes, apostrophes or brackets; mismatched delimiters or
  /// names shorter than two characters are returned unchanged, and a bare pair yields an empty
  /// string.
  /// </summary>
  private static string RemoveOuterDelimiters(string emittedName) =>
    emittedName.Length >= 2 &&
      ((emittedName[0] == '"' && emittedName[^1] == '"') ||
       (emittedName[0] == '\'' && emittedName[^1] == '\'') ||
       (emittedName[0] == '[' && emittedName[^1] == ']'))
      ? emittedName[1..^1]
      : emittedName;
}
