using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;

/// <summary>
/// Doubles naked single quotes so SQL text can be embedded in a Snowflake SQL
/// literal; a naked single quote would otherwise terminate the literal.
/// </summary>
public static class InfPcExecuteImmediateEscaping
{
    /// <summary>
    /// Lookarounds skip quotes already doubled, so escaping text that holds '' leaves those pairs
    /// as they are. A run of three quotes is left untouched entirely.
    /// </summary>
    private const string NakedSingleQuoteRegex = @"(?<!')'(?!')";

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
