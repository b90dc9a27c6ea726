using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow;

/// <summary>
///   Builder for the restricted Druid-JSON-path subset shared by the JSON_VALUE,
///   JSON_QUERY, JSON_QUERY_ARRAY and JSON_KEYS replacers. Accepts plain ($ or $.a.b)
///   or bracketed ($[0].b) member paths and rewrites them onto Snowflake's GET_PATH,
///   dropping the leading '$' (and the dot after it) from the path.
///   Paths using wildcards (*), recursive descent (..), filters (?) or any character
///   other than letters, digits, '_', '.', '[' and ']' are rejected, so the caller
///   falls back to the unchanged function plus the 24F01_JsonExtractPath marker.
/// </summary>
internal static class DrJsonPath
{
    private const string Root = "$";
    private const string RootDot = "$.";
    private const string RootBracket = "$[";
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    internal static SqlExpr? TryBuildSnowflakeExtract(SqlExpr valueExpr, SqlArgumentBase pathArgument)
    {
        // Only a literal path can be checked; column or parameter paths are rejected.
        if (pathArgument is not SqlArgument { Expr: SqlLiteralExpr literalExpr })
        {
            return null;
        }

        // Exactly "$" returns the value unwrapped, with no GET_PATH call.
        string literal = LiteralEmitterUtils.RemoveQuotes(literalExpr.Literal.Text);
        if (literal == Root)
        {
            return valueExpr;
        }

        string memberPath;
        // Example: "$.a.b" becomes "a.b" and "$[0].b" becomes "[0].b"; anything not starting with
        // "$." or "$[" is rejected, including "$a".
        if (literal.StartsWith(RootDot, StringComparison.Ordinal))
            memberPath = literal.Substring(RootDot.Length);
        else if (literal.StartsWith(RootBracket, StringComparison.Ordinal))
            // Drop the '$' so GET_PATH receives a properly bracketed root.
            memberPath = literal.Substring(Root.Length);
        else
            return null;

        // This check runs after the root is stripped, so a leading "$" never reaches the character
        // filter.
        if (HasUnsupportedJsonPathSyntax(memberPath) || literal.Contains(".."))
        {
            return null;
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr("GET_PATH"),
            Sql.ArgumentList(new[]
            {
                Sql.Argument(valueExpr),
                Sql.Argument(Sql.LiteralExpr(memberPath)),
            }));
    }

    /// <summary>
    /// The explicit '*' and '?' tests are already covered by the character filter; ".." is needed
    /// because dots alone are allowed.
    /// </summary>
    private static bool HasUnsupportedJsonPathSyntax(string memberPath) => memberPath.Contains('*') ||
                                                                           memberPath.Contains("..") ||
                                                                           memberPath.Contains('?') ||
                                                                           memberPath.Any(c => !IsSafePathChar(c));

    /// <summary>
    /// Quotes and spaces fail here, so quoted member names such as ['a b'] are rejected.
    /// </summary>
    private static bool IsSafePathChar(char c) =>
        char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '[' || c == ']';
}
