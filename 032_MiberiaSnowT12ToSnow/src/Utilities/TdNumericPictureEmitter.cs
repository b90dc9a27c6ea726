using System.Collections.Generic;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow.Utilities;

/// <summary>
/// Lowers a parsed Teradata numeric display picture to a Snowflake expression that renders
/// a numeric value the way Teradata's FORMAT does: rounded to the picture's fraction digits,
/// with the picture's separators, and starred over its whole width when the value does not fit.
/// The expression is composed with SqlEmit.Instance.
/// </summary>
public static class TdNumericPictureEmitter
{
    // Widest integer digit count a picture is rendered for.
    private const int MaximumHalfToEvenIntegerDigits = 18;
    // Character used to overwrite a rendered value that does not fit the picture.
    private const string TeradataOverflowFill = "*";
    // REGEXP_REPLACE pattern that matches a whole rendering holding Snowflake's '#'
    // overflow fill, so that rendering is rewritten as a whole.
    private const string AnyStringHoldingOverflowFill = "^.*#.*$";
    private const string GroupSeparator = ",";
    // Written out for a negative operand.
    private const string NegativeSign = "-";
    // Snowflake's fill mode drops the leading blanks TO_CHAR writes for a numeric format.
    private const string FillModePrefix = "FM";
    // Pad character of a fixed-width rendering.
    private const string Blank = " ";

    private const int WidestUnresolvedOperandPicture = MaximumHalfToEvenIntegerDigits;

    // The value MOD(x, 2) takes when x lies exactly halfway above an even integer.
    private const string EvenIntegerHalf = "0.5";

    private const int Two = 2;

    // Precision of the NUMBER an unresolved operand's rounded magnitude is cast to.
    private const int IntegerMagnitudePrecision = 38;

    // SYSTEM$TYPEOF pattern of an exact NUMBER of 19 to 38 digits.
    private const string WideExactNumericTypeName = "NUMBER[(](19|2[0-9]|3[0-8]),.*";
    private const string RoundsToZeroBound = EvenIntegerHalf;

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Builds the Snowflake expression the picture formats <paramref name="operand"/> with,
    /// left unpadded. A fixed-width consumer (such as an INSERT back into a columnar target)
    /// must pass <paramref name="keepFixedWidth"/> so the result is padded to the picture's
    /// display width instead.
    /// </summary>
    public static SqlExpr Build(SqlExpr operand, TdNumericPicture picture, bool keepFixedWidth)
    {
        return Build(operand, picture, keepFixedWidth, "TO_VARCHAR");
    }

    /// <summary>
    /// Builds the unpadded expression the picture formats a numeric <paramref name="operand"/>
    /// with, rendered through TO_CHAR.
    /// </summary>
    public static SqlExpr BuildToChar(SqlExpr operand, TdNumericPicture picture)
    {
        return Build(operand, picture, false, "TO_CHAR");
    }

    /// <summary>
    /// True when the picture is digits only: no fraction digits, no sign position, and no
    /// more than the widest supported integer digit count.
    /// </summary>
    public static bool RendersAnyNumericOperand(TdNumericPicture picture)
    {
        return picture.FractionDigits == 0
            && !picture.HasSignPosition
            && picture.IntegerDigits == picture.DisplayWidth
            && picture.DisplayWidth <= MaximumHalfToEvenIntegerDigits;
    }

    /// <summary>
    /// Builds the expression the picture formats an operand of unknown type with: its magnitude
    /// rounded half to even, bounded and cast to an exact integer, rendered with the picture,
    /// starred on overflow and left-padded to the picture's display width.
    /// </summary>
    public static SqlExpr BuildForUnresolvedOperand(SqlExpr operand, TdNumericPicture picture)
    {
        SqlExpr rounded = RoundMagnitudeHalfToEven(operand);

        // The bound is 1 followed by 19 zeros, wider than any 18-digit picture, so a value too
        // large for the picture still renders too wide and is starred rather than failing the
        // cast.
        SqlLiteralExpr upperBound = Sql.LiteralExpr(Sql.Literal("1"
            + new string('0', 19), LiteralKind.UnsignedInteger));
        // Scale zero makes the cast an exact integer of up to 38 digits, which holds the bound of
        // twenty digits.
        SqlDataTypeSize integerSize = Sql.DataTypeSize(Sql.LiteralPrecision(IntegerMagnitudePrecision), true,
            Sql.LiteralPrecision(0));
        SqlExplicitCast boundedDigits = Sql.ExplicitCast(Call("LEAST", rounded, upperBound),
            Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.DECIMAL), integerSize));

        // This path applies no fill-mode prefix, so leading blanks from the format are removed by
        // the LTRIM that follows.
        SqlExpr digits = Call("TO_VARCHAR", boundedDigits, Sql.LiteralExpr(picture.SnowflakeFormat));
        // Stars are written before padding, so an overflow fills the whole display width and LPAD
        // leaves it as it is.
        return Call("LPAD", StarWholeWidthOnOverflow(Call("LTRIM", digits), picture),
            Sql.LiteralExpr(picture.DisplayWidth), Sql.LiteralExpr(Blank));
    }

    private static SqlExpr Build(SqlExpr operand, TdNumericPicture picture, bool keepFixedWidth, string renderingFunction)
    {
        // A picture without a sign position renders the operand's magnitude.
        SqlExpr magnitude = operand;
        // With a sign position the operand keeps its sign, so the format can place the minus.
        if (!picture.HasSignPosition)
        {
            magnitude = Call("ABS", operand);
        }

        // Round the value to the picture's fraction digits and format it.
        SqlExpr rendered = Render(magnitude, picture, renderingFunction);

        // An overflow shows a run of stars as wide as the picture.
        SqlExpr trimmed = StarWholeWidthOnOverflow(Call("LTRIM", rendered), picture);

        // A fixed-width consumer pads the rendering to the picture's display width.
        if (keepFixedWidth)
        {
            trimmed = Call("LPAD", trimmed, Sql.LiteralExpr(picture.DisplayWidth), Sql.LiteralExpr(Blank));
        }

        return trimmed;
    }

    /// <summary>
    /// True when <paramref name="picture"/> is a signed zero-filled integer field of no more
    /// than the widest supported integer digit count.
    /// </summary>
    public static bool CanBuildSignedInteger(TdNumericPicture picture)
    {
        return picture != null
            && picture.IsSignedZeroFilledInteger
            && picture.IntegerDigits <= MaximumHalfToEvenIntegerDigits;
    }

    /// <summary>
    /// Builds the Snowflake expression a Teradata signed integer field formats
    /// <paramref name="operand"/> with: a leading minus when the value is negative, the
    /// magnitude rounded half to even and zero-filled by the picture, and the whole value
    /// starred when it does not fit the picture.
    /// </summary>
    public static SqlExpr BuildSignedInteger(SqlExpr operand, TdNumericPicture picture)
    {
        // The operand is clamped to one past the picture's widest value on either side, so a
        // value that does not fit still overflows the picture instead of the conversion.
        SqlLiteralExpr minimumValue = Sql.LiteralExpr(Sql.Literal("1"
            + new string('0', picture.IntegerDigits), LiteralKind.Number));
        // The magnitude is rounded half to even before the cast to NUMBER, which alone would round
        // half away from zero. The cast gives GREATEST and LEAST an exact operand, so the clamp
        // does not shift the value.
        SqlCastSpecification operandDigits = Sql.CastSpecification(Sql.CastOperand(RoundMagnitudeHalfToEven(operand)),
            Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Number))));
        SqlExpr operandMagnitude = Call("LEAST", Call("GREATEST", operandDigits,
            Sql.Negate(minimumValue)), minimumValue);
        // Rounding follows the clamp, so a value of any size reaches TO_VARCHAR as a bounded
        // integer that overflows the picture by a single digit at most.
        SqlExpr roundedDigits = Call("ROUND", operandMagnitude, Sql.LiteralExpr(0),
            Sql.LiteralExpr(HalfToEvenRounding));
        // The sign is added separately and only the absolute value is formatted; fill mode removes
        // the blank position TO_VARCHAR keeps for a sign.
        SqlExpr digits = Call("TO_VARCHAR", Call("ABS", roundedDigits),
            Sql.LiteralExpr(FillModePrefix + picture.SnowflakeFormat));
        // The sign is taken from the unrounded operand against a threshold that depends on its
        // type, not from the rounded digits.
        SqlExpr sign = Call("IFF", Sql.Lt(operand, MinusThreshold(operand)),
            Sql.LiteralExpr(NegativeSign), Sql.LiteralExpr(string.Empty));
        // The sign is joined before the star check, so the whole signed text is replaced by one
        // run of stars the width of the picture.
        return StarWholeWidthOnOverflow(Sql.Concatenation(sign, digits), picture);
    }

    /// <summary>
    /// The value below which the operand is written with a minus sign: minus one half for an
    /// exact NUMBER of 19 to 38 digits, zero for any other operand type.
    /// </summary>
    private static SqlExpr MinusThreshold(SqlExpr operand)
    {
        // The type is checked when the query runs, so a single expression handles every operand
        // type.
        SqlExpr operandType = Call("SYSTEM$TYPEOF", operand);
        SqlExpr widthIsExact = Call("REGEXP_LIKE", operandType, Sql.LiteralExpr(WideExactNumericTypeName));
        // An exact wide NUMBER gets a minus only below -0.5; other types get one for any negative
        // value.
        SqlExpr exactWidthThreshold = Sql.Negate(Sql.LiteralExpr(
            Sql.Literal(RoundsToZeroBound, LiteralKind.ApproximateNumeric)));
        return Sql.CaseExpr(null, new SqlCaseOption[]
        {
            Sql.CaseWhen(widthIsExact, exactWidthThreshold),
            Sql.CaseElse(Sql.LiteralExpr(0))
        });
    }

    /// <summary>
    /// ABS(operand) rounded to an integer half to even, for an operand of any numeric or character
    /// type (ROUND's HALF_TO_EVEN mode takes fixed-point input only).
    /// </summary>
    private static SqlExpr RoundMagnitudeHalfToEven(SqlExpr operand)
    {
        SqlExpr magnitude = Call("ABS", operand);

        // A value exactly halfway above an even integer rounds down to it; every other value
        // rounds to the nearest integer.
        SqlEql isHalfAboveEven = Sql.Eql(Call("MOD", magnitude, Sql.LiteralExpr(Two)),
            Sql.LiteralExpr(Sql.Literal(EvenIntegerHalf, LiteralKind.Number)));
        return Call("IFF", isHalfAboveEven, Call("FLOOR", magnitude), Call("ROUND", magnitude));
    }

    private static SqlExpr Render(SqlExpr magnitude, TdNumericPicture picture, string renderingFunction)
    {
        // Half-to-even rounding happens here, before formatting, so TO_CHAR or TO_VARCHAR receives
        // a value already at the picture's fraction digits.
        SqlExpr rounded = Call("ROUND", magnitude, Sql.LiteralExpr(picture.FractionDigits),
            Sql.LiteralExpr(HalfToEvenRounding));
        SqlExpr number = Call(renderingFunction, rounded, Sql.LiteralExpr(picture.SnowflakeFormat));

        // A picture grouped with blanks gets Snowflake's comma separators replaced by blanks.
        if (picture.HasBlankSeparators)
        {
            // Any comma in the rendering is swapped, so this depends on the format writing commas
            // only as group separators.
            return ReplaceAll(number, GroupSeparator, Blank);
        }

        return number;
    }

    private static SqlExpr StarWholeWidthOnOverflow(SqlExpr rendered, TdNumericPicture picture)
    {
        SqlExpr overflowFill = Call("REPEAT", Sql.LiteralExpr(TeradataOverflowFill),
            Sql.LiteralExpr(picture.DisplayWidth));

        // The pattern matches the full string, so one '#' anywhere makes the whole rendering a run
        // of stars as wide as the display width.
        return Call("REGEXP_REPLACE", rendered, Sql.LiteralExpr(AnyStringHoldingOverflowFill),
            overflowFill);
    }

    private const string HalfToEvenRounding = "HALF_TO_EVEN";

    private static SqlExpr ReplaceAll(SqlExpr expr, string search, string replacement)
    {
        return Call("REPLACE", expr, Sql.LiteralExpr(search), Sql.LiteralExpr(replacement));
    }

    /// <summary>
    /// Every argument is wrapped in order; a call with no arguments builds an empty argument list.
    /// </summary>
    private static SqlExpr Call(string name, params SqlExpr[] arguments)
    {
        List<SqlArgumentBase> argumentItems = new List<SqlArgumentBase>();
        foreach (SqlExpr argument in arguments)
        {
            argumentItems.Add(Sql.Argument(argument));
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr(name), Sql.ArgumentList(argumentItems));
    }
}
