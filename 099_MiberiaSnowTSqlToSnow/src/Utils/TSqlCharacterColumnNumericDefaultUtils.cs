using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Utilities for CHARACTER column DEFAULT clauses holding a numeric literal: T-SQL implicitly converts the
/// number to character text, so
/// <see cref="TryRewriteNumericDefault(SqlDefaultClause, SqlExpr, bool, long?, out SqlDefaultClause, out bool)"/>
/// rewrites the default clause to that converted text while keeping the source expression's shape.  The
/// column shape supplies the character-type and character-length prerequisites (<see cref="IsNonUnicodeSourceKind"/>,
/// <see cref="ExtractLengthFromDataType"/>).
/// </summary>
public static class TSqlCharacterColumnNumericDefaultUtils
{
    private static SqlEmit Sql => SqlEmit.Instance;

    #region Literal Analysis

    /// <summary>
    /// <see cref="TryGetLiteralInfo"/> analyzes the given value expression (unwrapping parentheses and an
    /// optional unary sign) and writes the numeric classification:
    ///
    /// isNegative:
    /// True when the literal is negated by a unary minus or carries a minus sign, but not both.
    ///
    /// rawText:
    /// The numeric literal's raw source text (for example '1.00'); empty for money, scientific, or unrecognized literals.
    ///
    /// isFloatOrMoney:
    /// True for a money or scientific-notation literal, where no rewrite is made.
    ///
    /// returns:
    /// True when <paramref name="isFloatOrMoney"/> is set or the literal yields a digits-only raw text with at most one dot.
    /// </summary>
    public static bool TryGetLiteralInfo(
        SqlExpr valueExpression,
        out bool isNegative,
        out string rawText,
        out bool isFloatOrMoney)
    {
        isNegative = false;
        rawText = string.Empty;
        isFloatOrMoney = false;

        // Parentheses are unwrapped before and after the sign, so -(5) and (-5) are analyzed
        // alike.
        var current = valueExpression.GetSingleInnerExpr();

        if (current is SqlNegate neg)
        {
            isNegative = true;
            current = neg.Expr.GetSingleInnerExpr();
        }
        else if (current is SqlPositive pos)
        {
            current = pos.Expr.GetSingleInnerExpr();
        }

        if (current is SqlDollarExpression)
        {
            isFloatOrMoney = true;
            return true;
        }

        // The signed-literal exclusion keeps money detection to plain literals; signed literals
        // take the digit path below.
        if (current is SqlLiteralExpr moneyLiteral
            && current is not SqlSignedNumericLiteral
            && moneyLiteral.Literal.Kind == LiteralKind.Money)
        {
            isFloatOrMoney = true;
            return true;
        }

        if (current is Transact.Sql.Ast.TSqlSignedNumericELiteral)
        {
            isFloatOrMoney = true;
            return true;
        }

        if (current is not SqlSignedNumericLiteral numericLiteral)
        {
            return false;
        }

        var text = numericLiteral.Literal.Text;

        // Exponent text is flagged for an issue instead of rewritten, since its character
        // conversion is not reproduced here.
        if (text.IndexOfAny(new[] { 'e', 'E' }) >= 0)
        {
            isFloatOrMoney = true;
            return true;
        }

        if (!IsDigitsAndAtMostOneDot(text))
        {
            return false;
        }

        if (numericLiteral.Sign.HasValue && numericLiteral.Sign.Value is SqlMinusOperator)
        {
            // A negated literal that also carries its own minus sign cancels out, e.g. -(-5)
            // yields isNegative false.
            isNegative = !isNegative;
        }

        rawText = text;
        return true;
    }

    #endregion

    #region Conversion

    /// <summary>
    /// <see cref="BuildConversionText"/> computes the character text of a numeric literal's raw source text (sign excluded):
    /// leading zeros of the integer part are trimmed (an empty integer part becomes '0'), the decimal places are kept as written,
    /// and a minus sign is prefixed when the value is negative and holds a nonzero digit.
    /// </summary>
    public static string BuildConversionText(string rawText, bool isNegative)
    {
        var dotIdx = rawText.IndexOf('.');
        if (dotIdx < 0)
        {
            // Only leading zeros are trimmed; e.g. "007" becomes "7" and "000" becomes "0".
            var trimmedOnly = rawText.TrimStart('0');

            string one;

            if (trimmedOnly.Length == 0)
            {
                one = "0";
            }
            else
            {
                one = trimmedOnly;
            }

            // Negative zero is printed without a sign, e.g. -0 becomes "0" while -0.5 becomes
            // "-0.5".
            if (isNegative && HasNonZeroDigit(rawText))
            {
                one = "-" + one;
            }

            return one;
        }
        else
        {
            var intPart = rawText.Substring(0, dotIdx);
            var fracPart = rawText.Substring(dotIdx + 1);

            var trimmedInt = intPart.TrimStart('0');
            string intDisplay;

            if (trimmedInt.Length == 0)
            {
                intDisplay = "0";
            }
            else
            {
                intDisplay = trimmedInt;
            }

            string result;
            if (!string.IsNullOrEmpty(fracPart))
            {
                // The fraction keeps trailing zeros, e.g. "001.50" becomes "1.50"; a trailing dot
                // as in "5." gives "5".
                result = intDisplay
                     + "."
                     + fracPart;
            }
            else
            {
                result = intDisplay;
            }

            if (isNegative && HasNonZeroDigit(rawText))
            {
                result = "-" + result;
            }

            return result;
        }
    }

    #endregion

    #region API

    /// <summary>
    /// <see cref="TryRewriteNumericDefault"/> rewrites a character-column DEFAULT clause whose source value is a numeric literal to its
    /// character-conversion text.  For a non-unicode column with a known length, an integer literal within the INT range whose
    /// text exceeds that length becomes the '*' sentinel.
    ///
    /// Returns true with <paramref name="needsEwi"/> set and no rewrite for money or scientific literals; returns false
    /// when the source value is not a recognized numeric literal.
    /// </summary>
    public static bool TryRewriteNumericDefault(
        SqlDefaultClause convertedDefaultClause,
        SqlExpr sourceValueExpression,
        bool isNonUnicode,
        long? sourceLength,
        out SqlDefaultClause rewrittenClause,
        out bool needsEwi)
    {
        rewrittenClause = convertedDefaultClause;
        needsEwi = false;

        if (!TryGetLiteralInfo(
            sourceValueExpression,
            out var isNegative,
            out var rawText,
            out var isFloatOrMoney))
        {
            return false;
        }

        if (isFloatOrMoney)
        {
            needsEwi = true;
            return true;
        }

        var conversionText = BuildConversionText(rawText, isNegative);

        // The star replacement applies only to integers in INT range on non-unicode columns, e.g.
        // 12345 into a CHAR(3) column becomes '*'; decimals and longer values keep their full
        // text.
        if (IsIntegerText(rawText)
            && isNonUnicode
            && sourceLength is { } clippedLength
            && conversionText.Length > clippedLength
            && IsIntegerInIntRange(rawText, isNegative))
        {
            var sentinelLit = Sql.LiteralExpr((SqlLiteral)"*");
            // The replacement literal reuses the source expression's shape, so surrounding
            // parentheses are preserved in the output.
            var sentinelShaped = TSqlEmptyStringDefaultUtils.KeepShapeOf(sourceValueExpression, sentinelLit);
            rewrittenClause = convertedDefaultClause.Copy(Sql.DefaultOptionExpression(sentinelShaped));
            return true;
        }

        var lit = Sql.LiteralExpr((SqlLiteral)conversionText);
        var shaped = TSqlEmptyStringDefaultUtils.KeepShapeOf(sourceValueExpression, lit);
        rewrittenClause = convertedDefaultClause.Copy(Sql.DefaultOptionExpression(shaped));

        return true;
    }

    /// <summary>
    /// <see cref="TryRewriteNumericDefault"/> overload for call sites that hold the default's source column shape as a kind plus
    /// a converted data type — e.g. a table-valued function's decomposed RETURNS TABLE column.  Returns false when the clause carries no
    /// expression default option.
    /// </summary>
    public static bool TryRewriteNumericDefault(
        SqlDefaultClause convertedDefaultClause,
        SqlType sourceColumnTypeKind,
        ISqlDataType convertedColumnType,
        out SqlDefaultClause rewrittenClause,
        out bool needsEwi)
    {
        rewrittenClause = convertedDefaultClause;
        needsEwi = false;

        if (convertedDefaultClause.DefaultOption.Value
            is not SqlDefaultOptionExpression defaultOption)
        {
            return false;
        }

        return TryRewriteNumericDefault(
            convertedDefaultClause,
            defaultOption.ValueExpression,
            isNonUnicode: IsNonUnicodeSourceKind(sourceColumnTypeKind),
            sourceLength: ExtractLengthFromDataType(convertedColumnType),
            out rewrittenClause,
            out needsEwi);
    }

    #endregion

    #region Guards

    private static bool IsIntegerText(string rawText)
    {
        return rawText.IndexOf('.') < 0;
    }
    private static bool IsIntegerInIntRange(string rawText, bool isNegative)
    {
        // A value too large for long fails here, so such integers are never replaced with the
        // star.
        if (!long.TryParse(rawText, out var magnitude))
        {
            return false;
        }

        long value;

        if (isNegative)
        {
            value = -magnitude;
        }
        else
        {
            value = magnitude;
        }

        return value >= -2147483648L && value <= 2147483647L;
    }

    // True when any digit is nonzero.
    private static bool HasNonZeroDigit(string rawText)
    {
        foreach (var charValue in rawText)
        {
            if (char.IsDigit(charValue) && charValue != '0')
            {
                return true;
            }
        }

        return false;
    }

    // Any character other than a digit or a single dot fails.
    private static bool IsDigitsAndAtMostOneDot(string text)
    {
        int dotCount = 0;

        foreach (var c in text)
        {
            if (c == '.')
            {
                dotCount += 1;
            }
            else if (!char.IsDigit(c))
            {
                return false;
            }
        }

        return dotCount <= 1;
    }

    /// <summary>
    /// <see cref="IsNonUnicodeSourceKind"/> matches a non-unicode source character type (CHAR, VARCHAR, TEXT and their equivalents).
    /// </summary>
    public static bool IsNonUnicodeSourceKind(SqlType kind)
    {
        return kind
            is SqlType.Character
            or SqlType.CharacterVarying
            or SqlType.Varchar
            or SqlType.String
            or SqlType.Text;
    }
    #endregion

    #region Type Helpers
    /// <summary>
    /// <see cref="ExtractLengthFromDataType"/> extracts the converted character type's length when usable as a clipping threshold:
    /// no size is an implicit length 1 (returns 1), a size without precision or with an unparsable one returns null,
    /// and any other value is the length.
    /// </summary>
    public static long? ExtractLengthFromDataType(ISqlDataType dataType)
    {
        if (dataType is not SqlSimpleDataType simple)
        {
            return null;
        }

        if (!simple.DataTypeSize.HasValue)
        {
            // A character type with no size means length 1, e.g. CHAR alone clips at one
            // character.
            return 1;
        }

        if (!simple.DataTypeSize.Value.HasPrecision)
        {
            return null;
        }

        if (long.TryParse(
            simple.DataTypeSize.Value.TypePrecision.GetPrecisionValue(),
            out var length))
        {
            return length;
        }

        return null;
    }
    #endregion

}
