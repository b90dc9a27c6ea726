using System;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow.Utils;

/// <summary>
/// Helper class that determines when a BigQuery regex pattern requires compatibility handling
/// when converted to Snowflake, and applies the appropriate AST decorations.
/// </summary>
public static class BQRegexCompatibilityUtils
{
    /// <summary>
    /// Substring matches, so an escaped backslash followed by one of these letters is also flagged.
    /// </summary>
    private static readonly string[] InvalidEscapeSequences = 
    [
        @"\p",  // Unicode property classes - not supported in Snowflake
        @"\A",  // Start of text anchor - not supported in Snowflake
        @"\z",  // End of text anchor - not supported in Snowflake
        @"\Q",  // Start literal text - not supported in Snowflake
        @"\E",   // End literal text - not supported in Snowflake
        @"\C",  // Single byte - not supported in Snowflake
    ];

    /// <summary>
    /// Matches any group opening with "(?", such as lookarounds, inline flags and named groups.
    /// </summary>
    private const string CaptureGroupWithQuestionMark = @"\(\?[^\)]*\)";

    /// <summary>
    /// Determines if a SqlExpr contains invalid escape sequences for Snowflake.
    /// </summary>
    /// <param name="regexExpr">The second parameter of the function to check.</param>
    /// <returns>True if the expression contains invalid escape sequences, false otherwise.</returns>
    public static bool RequiresEwi(SqlExpr regexExpr)
    {
        // Only literal patterns are inspected; non-literal patterns get their own warning below.
        if (regexExpr is not SqlLiteralExpr regexLiteral)
            return false;

        string sourcePattern = regexLiteral.Literal.Text;
        return InvalidEscapeSequences.Any(sourcePattern.Contains) ||
           Regex.IsMatch(sourcePattern, CaptureGroupWithQuestionMark);
    }

    public static void ApplyCompatibilityDecorations(SqlExpr result, SqlExpr regexParameter, BQToSnowContext ctx, IEwiProcessor ewiProcessor, string functionName)
    {
        // Apply EWI decoration if the regex contains invalid escape sequences
        if (BQRegexCompatibilityUtils.RequiresEwi(regexParameter))
            ewiProcessor.AddEwiDecoration(result, ctx, IssueName.InvalidRegexEscapeSequence, CommentPos.Left, functionName);

        // Both warnings can be added to the same result.
        if (regexParameter is not SqlLiteralExpr)
            ewiProcessor.AddEwiDecoration(result, ctx, IssueName.NonLiteralRegexPattern, CommentPos.Left, functionName);
    }
}
