/*
 * Extracts the day and fractional-second precisions of a DAY TO SECOND interval variable
 * declaration. It also converts the declaration's optional string-literal initializer into a
 * signed count of seconds as invariant text. TryGetPrecisions supplies the precisions that
 * TryGetInitialSeconds uses to round the value and to check it against GetRangeLimitSeconds. Both
 * return false for any shape they do not recognize.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Reads the precisions and the initial value of an ORA
/// <c>INTERVAL DAY TO SECOND</c> variable declaration.
/// </summary>
public static class OraIntervalDayToSecondDeclarationReader
{
    /// <summary>
    /// These precisions are used when the DAY or SECOND field states none. Accepted ranges are 1 to
    /// MaxLeadingPrecision for the leading precision and 1 to SqlBindPrecision for the fractional
    /// one.
    /// </summary>
    public const int DefaultLeadingPrecision = 2;
    public const int DefaultFractionalPrecision = 6;
    public const int SqlBindPrecision = 9;
    public const int MaxLeadingPrecision = 5;

    private const int SecondsPerDay = 86_400;
    /// <summary>
    /// Accepts an optional sign, one to nine day digits, a single space, then h:m:s with up to nine
    /// fractional digits, with surrounding whitespace allowed. Field ranges are checked after
    /// matching.
    /// </summary>
    private static readonly Regex DayToSecondLiteral =
        new(@"^\s*(?<sign>[+-])?(?<days>\d{1,9}) (?<hours>\d{1,2}):(?<minutes>\d{1,2}):(?<seconds>\d{1,2}(\.\d{1,9})?)\s*$",
            RegexOptions.CultureInvariant | RegexOptions.Compiled);

    public static bool TryGetPrecisions(
        OraPlVariableDeclaration declaration,
        out int leadingPrecision,
        out int fractionalPrecision)
    {
        leadingPrecision = 0;
        fractionalPrecision = 0;
        if (declaration.DataType.Value is not OraPlDataTypeAttributeRef
            {
                DataType: SqlIntervalType { IntervalQualifier.HasValue: true } type
            })
        {
            return false;
        }

        SqlIntervalQualifier interval = type.IntervalQualifier.Value;
        // Both ends must be present and must be DAY and SECOND. An explicit precision that has a
        // scale or a non-numeric value rejects the declaration.
        if (!interval.End.HasValue
            || !IsField(interval.Start, DatetimeKeyword.Day)
            || !IsField(interval.End.Value, DatetimeKeyword.Second)
            || !TryGetFieldPrecision(interval.Start, DefaultLeadingPrecision, out leadingPrecision)
            || !TryGetFieldPrecision(interval.End.Value, DefaultFractionalPrecision, out fractionalPrecision))
        {
            return false;
        }

        return leadingPrecision is >= 1 and <= MaxLeadingPrecision
            && fractionalPrecision is >= 1 and <= SqlBindPrecision;
    }

    public static bool TryGetInitialSeconds(
        OraPlVariableDeclaration declaration,
        int leadingPrecision,
        int fractionalPrecision,
        out string? seconds)
    {
        seconds = null;
        // A missing initializer counts as success with seconds left null, so callers must tell
        // that apart from a converted value.
        if (!declaration.AssignExpression.HasValue)
        {
            return true;
        }

        // Only plain or N string literals without embedded quotes are read.
        if (declaration.AssignExpression.Value.Value is not SqlLiteralExpr
            {
                Literal: { Kind: LiteralKind.String or LiteralKind.NlString } literal
            }
            || !TryUnquote(literal.Text, out string literalText))
        {
            return false;
        }

        Match match = DayToSecondLiteral.Match(literalText);
        if (!match.Success)
        {
            return false;
        }

        int hours = int.Parse(match.Groups["hours"].Value, CultureInfo.InvariantCulture);
        int minutes = int.Parse(match.Groups["minutes"].Value, CultureInfo.InvariantCulture);
        decimal wallSeconds = decimal.Parse(match.Groups["seconds"].Value, CultureInfo.InvariantCulture);
        // The regex allows up to two digits per field, so values such as 24 hours or 60 minutes
        // are rejected here.
        if (hours > 23 || minutes > 59 || wallSeconds >= 60)
        {
            return false;
        }

        // For example, '-1 02:03:04.5' with fractional precision 6 gives 86400 + 7200 + 180 + 4.5
        // = 93784.5, which is written as -93784.5. Rounding away from zero can carry 59.9999999 up
        // to 60.
        decimal total = Math.Round(
            decimal.Parse(match.Groups["days"].Value, CultureInfo.InvariantCulture) * SecondsPerDay
            + hours * 3_600 + minutes * 60 + wallSeconds,
            fractionalPrecision,
            MidpointRounding.AwayFromZero);
        // The limit is checked on the magnitude before the sign is applied, so negative values
        // share the same bound.
        if (total >= GetRangeLimitSeconds(leadingPrecision))
        {
            return false;
        }

        // The format keeps at most nine decimals and drops trailing zeros.
        seconds = (match.Groups["sign"].Value == "-" ? -total : total)
            .ToString("0.#########", CultureInfo.InvariantCulture);
        return true;
    }

    /// <summary>
    /// Returns 86400 times 10 to the power of leadingPrecision. Precision 2 gives 8,640,000 and
    /// precision 5 gives 8,640,000,000, which needs a long. Precision zero or below returns 86400.
    /// </summary>
    public static long GetRangeLimitSeconds(int leadingPrecision)
    {
        long limit = SecondsPerDay;
        for (int i = 0; i < leadingPrecision; i++)
        {
            limit *= 10;
        }
        return limit;
    }

    /// <summary>
    /// Compares the numeric values of the two keyword enums, so their matching members must share
    /// values.
    /// </summary>
    private static bool IsField(SqlSingleDateTimeField field, DatetimeKeyword keyword)
        => field.Keyword.HasValue && (int)field.Keyword.Value.Kind == (int)keyword;

    private static bool TryGetFieldPrecision(
        SqlSingleDateTimeField field,
        int defaultPrecision,
        out int precision)
    {
        precision = defaultPrecision;
        if (!field.IntervalPrecision.HasValue)
        {
            return true;
        }

        SqlDataTypeSize size = field.IntervalPrecision.Value;
        // NumberStyles.None rejects signs and whitespace. A failed parse leaves precision at 0 and
        // returns false.
        return size.Scale.HasValue
            ? false
            : size.Precision.HasValue
                && int.TryParse(size.TypePrecision.GetPrecisionValue(),
                    NumberStyles.None, CultureInfo.InvariantCulture, out precision);
    }

    /// <summary>
    /// Requires the text to be wrapped in single quotes and rejects any quote inside, so
    /// doubled-quote escapes are not decoded.
    /// </summary>
    private static bool TryUnquote(string literalText, out string text)
    {
        text = string.Empty;
        if (literalText.Length < 2 || literalText[0] != '\'' || literalText[^1] != '\'')
        {
            return false;
        }
        text = literalText[1..^1];
        return !text.Contains('\'');
    }
}
