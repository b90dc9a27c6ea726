/*
 * Finds ~Name~ placeholders in SQL Transform query text, either listing their distinct names or
 * rewriting each one as a $$Name token.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Extracts and rewrites ~Name~ tokens in SQL Transform queries.
/// </summary>
public static class InfPcSqlTransformTildeVariables
{
    public const string SqlQueryMetadataName = "SQL_Query";

    /// <summary>
    /// The name must start with a letter or underscore, so text like ~1abc~ is not treated as a
    /// placeholder.
    /// </summary>
    private static readonly Regex TildePattern = new("~([A-Za-z_][A-Za-z0-9_]*)~", RegexOptions.Compiled);

    private const string VariableTokenPrefix = "$$";

    /// <summary>
    /// Deduplicates case-insensitively and keeps the first spelling seen: "~a~ ~A~ ~b~" yields
    /// ["a", "b"]. Null input gives an empty list.
    /// </summary>
    public static IReadOnlyList<string> Extract(string sql)
    {
        var result = new List<string>();
        var seen = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        foreach (Match match in TildePattern.Matches(sql ?? string.Empty))
        {
            var name = match.Groups[1].Value;
            if (seen.Add(name))
            {
                result.Add(name);
            }
        }
        return result;
    }

    /// <summary>
    /// Every occurrence is rewritten, so "~Run_Id~ and ~Run_Id~" becomes "$$Run_Id and $$Run_Id";
    /// null input gives an empty string.
    /// </summary>
    public static string ConvertToVariableTokens(string sql)
    {
        return TildePattern.Replace(sql ?? string.Empty, match => $"{VariableTokenPrefix}{match.Groups[1].Value}");
    }
}
