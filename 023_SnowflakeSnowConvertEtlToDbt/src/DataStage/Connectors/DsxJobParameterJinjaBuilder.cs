/*
 * Rewrites DataStage #name# parameter tokens into dbt Jinja var() expressions or numbered
 * placeholders, and maps parameterized schema.table references to raw model names. Token splitting
 * is done by DsxJobParameterTokenScanner, which each builder feeds one callback for literal text
 * and one for tokens.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

public static class DsxJobParameterJinjaBuilder
{
    /// <summary>
    /// Group 1 is the schema token; the table is either another token (group 2) or a bare word
    /// (group 3).
    /// </summary>
    private static readonly Regex ParameterizedSchemaTableRegex = new Regex(
        @"#([^#]+)#\s*\.\s*(?:#([^#]+)#|(\w+))",
        RegexOptions.Compiled);

    public static string BuildPartKey(string part) =>
        DsxStagingModelNames.Sanitize(part.Replace("#", string.Empty));

    public static string BuildIdentifierExpression(string part)
    {
        var result = new StringBuilder();
        DsxJobParameterTokenScanner.Scan(part,
            literal => result.Append(literal),
            token => result.Append(FormatVarExpression(token)));
        return result.ToString();
    }

    /// <summary>
    /// Builds the per-project Jinja variable expression for a parameter token
    /// (e.g. <c>{{ var('SRC_SCHEMA', 'SRC_SCHEMA') }}</c>). Defaults to
    /// the token name itself so the model still compiles standalone.
    /// </summary>
    public static string FormatVarExpression(string tokenName) =>
        $"{{{{ var('{tokenName}', '{tokenName}') }}}}";

    /// <summary>
    /// Each token occurrence gets SCPLACEHOLDER&lt;n&gt;VAR, where n is its index in the returned
    /// list, so a repeated token is listed twice; two tokens give SCPLACEHOLDER0VAR and
    /// SCPLACEHOLDER1VAR.
    /// </summary>
    public static (string Value, IReadOnlyList<string> UnresolvedTokens) SubstituteTokens(string value)
    {
        var names = new List<string>();
        var result = new StringBuilder();
        DsxJobParameterTokenScanner.Scan(value,
            literal => result.Append(literal),
            token =>
            {
                result.Append($"SCPLACEHOLDER{names.Count}VAR");
                names.Add(token);
            });

        return (result.ToString(), names);
    }

    public static IReadOnlyDictionary<string, (string BaseName, string Expression)> FindParameterizedSchemaGroups(string rawQuery)
    {
        // Keys compare case-insensitively, and a later match for the same table overwrites an
        // earlier one.
        var result = new Dictionary<string, (string BaseName, string Expression)>(StringComparer.OrdinalIgnoreCase);
        foreach (Match match in ParameterizedSchemaTableRegex.Matches(rawQuery))
        {
            var tokenName = match.Groups[1].Value;
            var quotedTableToken = match.Groups[2].Value;
            // Example: "#SRC_DB#.ORDERS" keys ORDERS to "raw_" plus the sanitized SRC_DB, with the
            // var() expression for SRC_DB; a token table is keyed by its sanitized name instead.
            var partKey = match.Groups[3].Value;
            if (!string.IsNullOrEmpty(quotedTableToken))
            {
                partKey = BuildPartKey("#" + quotedTableToken + "#");
            }

            result[partKey] = ("raw_" + DsxStagingModelNames.Sanitize(tokenName), FormatVarExpression(tokenName));
        }

        return result;
    }
}
