using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;

/// <summary>
/// Doubles every single quote so SQL text can be embedded in a Snowflake SQL
/// literal; a single quote would otherwise terminate the literal.
/// </summary>
public static class InfPcExecuteImmediateEscaping
{
    /// <summary>
    /// Matches every single quote, including those already doubled, so that embedded '' pairs
    /// decode back to the original text.
    /// </summary>
    private const string NakedSingleQuoteRegex = @"'";

    public static string EscapeSqlLiteral(string sql)
    {
        if (string.IsNullOrEmpty(sql))
        {
            // Null comes back as an empty string, so callers always get a non-null result.
            return sql ?? string.Empty;
        }

        return Regex.Replace(sql, NakedSingleQuoteRegex, "''");
    }
}
