using System;
using System.Collections.Generic;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Turns recognisable T-SQL <c>PATINDEX</c> pattern literals into Snowflake <c>REGEXP_INSTR</c>
/// expressions, avoiding a per-call-site UDF for the common cases.
/// </summary>
internal static class TSqlPatIndexInliner
{
    private const char WildcardAny = '%';
    private const char WildcardSingle = '_';
    private const char ClassOpen = '[';
    private const string CaseInsensitiveFlag = "i";
    private const string RegexStart = "^";
    private const string RegexEnd = "$";
    private const string TrailingBlanks = " *";

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Character string types.
    /// </summary>
    public static IReadOnlySet<SqlType> VaryingCharacterTypes { get; }
        = new HashSet<SqlType>
        {
            SqlType.Varchar, SqlType.Char, SqlType.NChar, SqlType.NVarchar, SqlType.Varchar2, SqlType.NVarChar2
        };

    /// <summary>
    /// Builds a Snowflake <c>REGEXP_INSTR</c> from a pattern matching <c>%body%</c>, or returns
    /// <c>null</c> when the literal calls for the general migration path.
    /// </summary>
    public static SqlFunctionExpr TryBuildInline(SqlFunctionExpr node, bool isSnowScriptUdfBody)
    {
        // Pattern first, searched expression second, following PATINDEX argument order; a
        // non-literal pattern or a missing expression falls back to the general path.
        if (FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0)?.Expr is not SqlLiteralExpr patternLiteral ||
            FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1)?.Expr is not { } searchedExpr)
        {
            return null;
        }

        var patternBody = LiteralEmitterUtils.RemoveQuotes(patternLiteral.Literal.Text);
        if (!IsContainsPattern(patternBody))
        {
            return null;
        }

        // Strips the leading and trailing '%', so '%abc%' gives 'abc'; IsContainsPattern
        // guarantees at least one character remains.
        var innerPattern = patternBody[1..^1];
        // Wildcard-free text is translated as well, so its regex metacharacters match literally.
        // Doubled quotes are collapsed before translation so the regex sees one quote; the
        // escaping step then re-quotes it for the target literal.
        var regex = TSqlPatternRegex.ToRegex(innerPattern.Replace("''", "'", StringComparison.Ordinal));
        var regexBody = isSnowScriptUdfBody
            ? SnowScriptUdfHelperInlineExpr.ToScriptingLiteralBody(regex)
            : TSqlPatternRegex.ToSnowflakeStringLiteralBody(regex);

        return BuildRegexpInstr(searchedExpr, Sql.LiteralExpr(Sql.Literal(regexBody)));
    }

    /// <summary>
    /// Translates a literal anchored at either end into the regex required by Snowflake.
    /// </summary>
    public static bool TryTranslateAnchoredPattern(
        string pattern,
        bool ignoresTrailingBlanks,
        out string regex)
    {
        regex = string.Empty;
        var trailingAnchor = ignoresTrailingBlanks ? TrailingBlanks + RegexEnd : RegexEnd;
        // Contains patterns are left to TryBuildInline, and patterns made only of '%' have no body
        // to anchor.
        if (IsContainsPattern(pattern) ||
            pattern.Trim(WildcardAny).Length == 0 ||
            !TSqlPatternRegex.HasOnlyAscendingRangeClasses(pattern))
        {
            return false;
        }

        if (pattern[0] == WildcardAny)
        {
            // A leading "%%" is refused; with at least one non-'%' character guaranteed,
            // pattern[1] is always in range here.
            if (pattern[1] == WildcardAny)
            {
                return false;
            }

            // Only the end is anchored: '%abc' gives the translation of 'abc' followed by the end
            // anchor, with " *" in front of it when trailing blanks are ignored.
            regex = TSqlPatternRegex.ToRegex(pattern[1..]) + trailingAnchor;
            return true;
        }

        var bodyWithoutTrailingWildcards = pattern.TrimEnd(WildcardAny);
        // A trailing '%' leaves the end open; otherwise the end anchor is added, so 'abc%' gives
        // '^abc' and 'abc' gives '^abc$'.
        var endAnchor = bodyWithoutTrailingWildcards.Length == pattern.Length
            ? trailingAnchor
            : string.Empty;
        regex = RegexStart +
                TSqlPatternRegex.ToRegex(bodyWithoutTrailingWildcards) +
                endAnchor;
        return true;
    }

    /// <summary>
    /// Creates a case-insensitive Snowflake <c>REGEXP_INSTR</c> call for the supplied searched
    /// expression and regular-expression pattern.
    /// </summary>
    public static SqlFunctionExpr BuildRegexpInstr(
        SqlExpr searchExpr,
        SqlExpr regex) => BuildRegexpInstr(searchExpr, regex, CaseInsensitiveFlag);

    /// <summary>
    /// Creates the Snowflake <c>REGEXP_INSTR</c> call for the supplied searched expression,
    /// regular-expression pattern, and Snowflake flags.
    /// </summary>
    public static SqlFunctionExpr BuildRegexpInstr(
        SqlExpr searchExpr,
        SqlExpr regex,
        string flags)
    {
        // Position 1, first occurrence, option 0 (start of the match), then the flags, so the
        // result is 1-based and 0 when nothing matches, as PATINDEX returns.
        List<SqlArgumentBase> regexpArgs =
        [
            Sql.Argument(searchExpr),
            Sql.Argument(regex),
            Sql.Argument(Sql.SignedNumericLiteral(Sql.Literal(1))),
            Sql.Argument(Sql.SignedNumericLiteral(Sql.Literal(1))),
            Sql.Argument(Sql.SignedNumericLiteral(Sql.Literal(0))),
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(flags)))
        ];

        return Sql.FunctionExpr(
            Sql.SingleNameExpr("REGEXP_INSTR"),
            Sql.ArgumentList(regexpArgs));
    }

    /// <summary>
    /// Determines whether a <c>PATINDEX</c> call's pattern argument affects its output shape.
    /// </summary>
    public static bool InlinesPattern(SqlFunctionExpr node, string pattern)
    {
        // Holds only for contains patterns with a searched expression present; in that case the
        // pattern is used inline.
        return FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1)?.Expr is not null
               && IsContainsPattern(pattern);
    }

    /// <summary>
    /// Needs more than two characters, so '%%' and '%' are not contains patterns.
    /// </summary>
    private static bool IsContainsPattern(string pattern) =>
        pattern.Length > 2 && pattern[0] == WildcardAny && pattern[^1] == WildcardAny;
}
