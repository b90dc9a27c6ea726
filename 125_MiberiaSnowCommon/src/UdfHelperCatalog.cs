using System;
using System.Text.RegularExpressions;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common;

/// <summary>
/// Single source of truth for how UDF helper object names are spelled in AST-built,
/// text/template/copied, and late-rendered SQL.
///
/// Helper DDL always lives in the PUBLIC schema of AIM_DB, which are also the build names
/// in bindable format.
/// </summary>
public static class UdfHelperCatalog
{
    private const string NewLine = "\n";
    /// <summary>
    /// Matches either a double-quoted identifier, where a doubled quote stands for one quote, or a
    /// bare identifier that may contain $ after the first character.
    /// </summary>
    private const string IdentifierPattern = @"(?:""(?:[^""]|"""")*""|[A-Za-z_][A-Za-z0-9_$]*)";

    /// <summary>
    /// Captures the CREATE [OR REPLACE] FUNCTION|PROCEDURE prefix and a name of one to three
    /// dot-separated parts, only when an opening parenthesis follows, so names without an argument
    /// list are left alone.
    /// </summary>
    private static readonly Regex CreateTargetRegex = new Regex(
        @"(?im)^(?<prefix>\s*CREATE\s+(?:OR\s+REPLACE\s+)?(?:FUNCTION|PROCEDURE)\s+)" +
        @"(?<name>" + IdentifierPattern + @"(?:\s*\.\s*" + IdentifierPattern + @"){0,2})" +
        @"(?=\s*\()",
        RegexOptions.Compiled);

    private static readonly Regex IdentifierRegex = new Regex(IdentifierPattern, RegexOptions.Compiled);

    /// <summary>
    /// The helper database name in the given write format: build name in bindable format, AIM_DB otherwise.
    /// </summary>
    public static string GetDatabaseName(bool generateBindableFormat) =>
        UdfHelperConstants.GetDatabaseName(generateBindableFormat);

    /// <summary>
    /// True only when the database name is the helper database.
    /// </summary>
    public static bool IsHelperDatabase(string databaseName)
    {
        // Null, empty or whitespace names are never the helper database.
        if (string.IsNullOrWhiteSpace(databaseName))
        {
            return false;
        }

        // Both the plain name and its bindable placeholder spelling count as the helper database.
        return string.Equals(databaseName, "AIM_DB", StringComparison.OrdinalIgnoreCase)
            || string.Equals(databaseName, "<%AIM_DB%>", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Fully qualifies a helper name: AIM_DB(.PUBLIC)? prefix resolved to the write format.
    /// </summary>
    public static string Qualify(string helperName, bool customSchema, bool generateBindableFormat)
    {
        var database = GetDatabaseName(generateBindableFormat);
        // With customSchema the helper name is expected to carry its own schema, e.g. "X.F"
        // becomes "AIM_DB.X.F"; otherwise "F" becomes "AIM_DB.PUBLIC.F".
        return customSchema
            ? $"{database}.{helperName}"
            : $"{database}.PUBLIC.{helperName}";
    }

    /// <summary>
    /// Fully qualifies a helper name, delegating to the manager when one is available.
    /// </summary>
    public static string QualifyOrDefault(UdfManager udfManager, string helperName, bool customSchema = false) =>
        udfManager?.GetQualifiedHelperName(helperName, customSchema)
        ?? Qualify(helperName, customSchema, false);

    /// <summary>
    /// Rewrites helper definition targets in DDL to the target format.
    /// </summary>
    public static string QualifyCreateTargets(string content, bool generateBindableFormat)
    {
        var database = GetDatabaseName(generateBindableFormat);
        return CreateTargetRegex.Replace(
            content,
            match =>
            {
                var name = match.Groups["name"].Value;
                var identifierCount = IdentifierRegex.Matches(name).Count;
                // A name with three identifiers is already fully qualified and is kept as written.
                if (identifierCount >= 3)
                {
                    return match.Value;
                }

                // Two identifiers are taken as schema.name and get only the database prefix, e.g.
                // "S.F" becomes "AIM_DB.S.F".
                var qualifiedName = $"{database}.{name}";
                if (identifierCount == 1)
                {
                    // A single identifier gets database and PUBLIC, e.g. "F" becomes
                    // "AIM_DB.PUBLIC.F".
                    qualifiedName = $"{database}.PUBLIC.{name}";
                }

                return $"{match.Groups["prefix"].Value}{qualifiedName}";
            });
    }

    /// <summary>
    /// Prepares a rendered helper body for file persistence: targets qualified, plus a
    /// USE DATABASE header naming the helper database in the write format.
    /// </summary>
    public static string PrepareForSerialization(string content, bool generateBindableFormat)
    {
        // Targets are qualified before the header is added, so the header line is never rewritten
        // by the CREATE regex.
        var prepared = QualifyCreateTargets(content, generateBindableFormat);

        return $"USE DATABASE {GetDatabaseName(generateBindableFormat)};{NewLine}{NewLine}{prepared}";
    }
}
