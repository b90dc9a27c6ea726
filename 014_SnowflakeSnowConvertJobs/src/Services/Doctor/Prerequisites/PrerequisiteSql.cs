using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

internal static class PrerequisiteSql
{
    /// <summary>
    /// The hyphen is allowed after the first character only; a leading digit or hyphen fails.
    /// </summary>
    static readonly Regex BigQueryIdentifier = new(@"^[A-Za-z_][A-Za-z0-9_\-]*$", RegexOptions.Compiled);

    /// <summary>
    /// Whether a validation config identifier is safe to interpolate into a probe or catalog
    /// query. Built-in source probes cannot bind these values as parameters, so the safe shape
    /// is one bare unquoted identifier (no `.`, `[`, `]`, `"`, spaces, or any quotes).
    /// Comparison is left to the caller's SQL, which matches identifiers
    /// case-insensitively for these sources, so this check does not case-fold.
    /// </summary>
    public static bool IsIdentifier(string value) => PruneColumnQuery.IsSafeIdentifierPart(value);

    /// <summary>
    /// Whether a value can be placed unquoted after `WHERE table_name =` or used as a BigQuery quoted
    /// identifier part without escaping. BigQuery-specific: resource names (according to the official documentation -
    /// https://docs.cloud.google.com/bigquery/docs/information-schema-columns?hl=es-419#:~:text=The%20table_name%20value%20is%20case%2Dsensitive)
    /// are case-SENSITIVE and, unlike Teradata/Oracle identifiers, may contain hyphens, so case is
    /// kept and the set is wider (letters, digits, underscore, hyphen, no leading digit).
    /// </summary>
    public static bool IsBigQueryIdentifier(string value) =>
        !string.IsNullOrWhiteSpace(value) && BigQueryIdentifier.IsMatch(value);

    /// <summary>
    /// Row cells are looked up through DoctorResultRow, so every check reads result rows the same
    /// way.
    /// </summary>
    public static object? Cell(IReadOnlyDictionary<string, object?> row, string key) => DoctorResultRow.Cell(row, key);
}
