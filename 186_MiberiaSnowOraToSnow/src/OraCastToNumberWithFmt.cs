/*
 * Translates an Oracle numeric cast that has a format mask into a Snowflake conversion call taking
 * the input, the mask, a precision of 38 and a computed scale. A literal input is unquoted,
 * stripped of currency text under a currency mask, and split by one regex into integer, fraction
 * and exponent pieces. Those pieces give the scale and are checked against the 38-digit limit. Any
 * other input is wrapped in TO_VARCHAR and takes its scale from the digit positions after the
 * mask's decimal separator. Rejected inputs keep the original node and get an issue decoration.
 */
using System;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Ora.SymbolTable;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Converts an Oracle cast to a number that carries a format mask into the
/// Snowflake TO_NUMBER family of functions.
/// </summary>
public static class OraCastToNumberWithFmt
{
    /// <summary>
    /// Five anchored alternatives: groups 1-3 capture integer, fraction and signed exponent, as in
    /// 1.5E+3; groups 4-5 capture integer and fraction; groups 6-7 capture integer and signed
    /// exponent; group 8 captures a bare integer; group 9 captures whitespace only. Groups outside
    /// the alternative that matched yield empty strings, which the shape checks below rely on.
    /// </summary>
    private static readonly Regex InputExprAllowRegex = new(
        @"(^[\d,+-]+)\.([\d+-]+)E([+-][\d]+$)|(^[\d,+-]+)\.([\d-+]+$)|(^[\d,+-]+)E([-+]\d+$)|(^[\d,+-]+$)|(^\s+$)",
        RegexOptions.Compiled);

    /// <summary>
    /// Removes signs and thousands commas so that only digits are counted against the precision.
    /// </summary>
    private static readonly Regex MinusAndCommaRegex = new(@"[+,-]+", RegexOptions.Compiled);

    private static readonly Regex EmptyInputValueRegex = new(@"^\s+$", RegexOptions.Compiled);

    /// <summary>
    /// Matched in any case; after these elements the digit positions do not give the scale.
    /// </summary>
    private static readonly Regex ScaleUndeterminedFormatRegex = new(
        @"EEEE|RN|TM|V|X",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly char[] DecimalSeparatorElements = ['.', 'D', 'd'];
    private static readonly char[] DigitPositionElements = ['9', '0'];
    private static readonly string[] CurrencyFormatElements = ["L", "U", "C"];

    private const string OracleLocalCurrencyElement = "L";
    private const string OracleDualCurrencyElement = "U";
    private const string OracleIsoCurrencyElement = "C";
    private const string LocalCurrencySymbol = "$";
    private const string IsoCurrencyCode = "USD";
    private const string IsoCurrencyFormat = "\"USD\"";
    /// <summary>
    /// Precision for every generated call, and the digit limit in each out-of-range check.
    /// </summary>
    private const int PrecisionValue = 38;

    public static SqlExpr GetCastFunction(OraCastFunction node, OraToSnowContext ctx, IEwiProcessor ewiProcessor)
    {
        var formatNode = node.FmtClause.Value.Format;
        var formatLiteral = formatNode as SqlLiteralExpr;

        // A mask that is not a literal leaves the text empty, so TryGetFormatScale fails and a
        // non-literal input ends in the not-supported decoration.
        var formatText = formatLiteral != null ? formatLiteral.Literal.Text : string.Empty;
        var isCurrencyFormat = OraToSnowFunctionUtils.IsInvalidFunctionParameterValue(formatText, CurrencyFormatElements);
        var formatExpr = formatNode;

        // Every path in this branch returns, so the later branch only sees non-literal operands.
        if (node.CastOperand.Operand.Value is SqlLiteralExpr inputLiteral)
        {
            if (isCurrencyFormat)
            {
                formatExpr = ToLocalCurrencyFormat(formatText);
            }

            var scale = 0;
            var inputExprGroup = FindTheInputExprGroup(inputLiteral, isCurrencyFormat);
            var parts = NumberFormatParts.FromMatch(inputExprGroup);

            if (IsScientificNotation(parts))
            {
                var integerScientificNotationString =
                    MinusAndCommaRegex.Replace(parts.IntegerExponential, string.Empty);
                var decimalScientificNotationString =
                    MinusAndCommaRegex.Replace(parts.DecimalExponential, string.Empty);
                // Digits needed are the larger of the fraction length and the exponent; for
                // '1.2345E+2' the integer '1' plus max(4, 2) gives 5, within 38.
                var requiredDigits = decimalScientificNotationString.Length > int.Parse(parts.ExponentialNumber)
                    ? decimalScientificNotationString.Length
                    : int.Parse(parts.ExponentialNumber);

                if (integerScientificNotationString.Length + requiredDigits > PrecisionValue)
                {
                    return OutOfTheRangeEwi(node, ctx, inputLiteral);
                }

                // Scale counts the fraction digits the exponent does not shift left: '1.2345E+2'
                // gives 4 - 2 = 2, '1.5E-3' gives 1 + 3 = 4, and the result is capped at 37.
                var scientificScale = decimalScientificNotationString.Length > int.Parse(parts.ExponentialNumber)
                    ? decimalScientificNotationString.Length - int.Parse(parts.ExponentialNumber)
                    : 0;
                scale = scientificScale > 37 ? 37 : scientificScale;
            }

            // For '1,234.56' the digits are 4 integer plus 2 fraction, 6 in all, and the scale
            // becomes 2.
            if (IsDecimalNumber(parts))
            {
                var integerWithoutExponentDigits =
                    MinusAndCommaRegex.Replace(parts.IntegerWithOutExponential, string.Empty);
                var decimalWithoutExponentDigits =
                    MinusAndCommaRegex.Replace(parts.DecimalWithOutExponential, string.Empty);

                if (integerWithoutExponentDigits.Length + decimalWithoutExponentDigits.Length > PrecisionValue)
                {
                    return OutOfTheRangeEwi(node, ctx, inputLiteral);
                }

                scale = decimalWithoutExponentDigits.Length;
            }

            // Only a bare integer fills this part, so only its digit count is checked here.
            if (MinusAndCommaRegex.Replace(parts.IntegerPart, string.Empty).Length > PrecisionValue)
            {
                return OutOfTheRangeEwi(node, ctx, inputLiteral);
            }
            if (IsScientificNotationWithOutDecimalOutOfTheRange(parts))
            {
                return OutOfTheRangeEwi(node, ctx, inputLiteral);
            }

            if (inputExprGroup.Groups.Count > 1)
            {
                // Emits the call with the literal as written, the possibly rewritten mask,
                // precision 38 and the scale found above, which stays 0 for a bare integer or
                // whitespace.
                return InstanceFunctionExpr(node, inputLiteral, formatExpr, PrecisionValue, scale);
            }

            ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.OraCastInvalidInputValue, CommentPos.Default,
                inputLiteral.Literal.Text ?? string.Empty);
            return node;
        }

        // A non-literal operand is converted only when the mask yields a scale, and TO_VARCHAR
        // makes the mask apply to text.
        if (node.CastOperand.Operand.Value is SqlExpr operand &&
            TryGetFormatScale(formatText, out var varcharScale))
        {
            var varcharFormatExpr = formatExpr;
            if (isCurrencyFormat)
            {
                varcharFormatExpr = ToLocalCurrencyFormat(formatText);
            }

            return InstanceFunctionExpr(node, AsVarchar(operand), varcharFormatExpr, PrecisionValue, varcharScale);
        }

        ewiProcessor.AddEwiDecoration(node, ctx, IssueName.OraCastNoSupport, CommentPos.Default);
        return node;
    }

    /// <summary>
    /// Fails on an empty mask or one holding EEEE, RN, TM, V or X. Otherwise it counts the 9 and 0
    /// positions after the first '.', 'D' or 'd', so '999,990.00' gives 2 and a mask with no
    /// separator gives 0.
    /// </summary>
    private static bool TryGetFormatScale(string formatText, out int scale)
    {
        scale = 0;

        var format = LiteralEmitterUtils.RemoveQuotes(formatText);
        if (format.Length == 0 || ScaleUndeterminedFormatRegex.IsMatch(format))
        {
            return false;
        }

        var decimalPos = format.IndexOfAny(DecimalSeparatorElements);
        if (decimalPos < 0)
        {
            return true;
        }

        for (var i = decimalPos + 1; i < format.Length; i++)
        {
            if (Array.IndexOf(DigitPositionElements, format[i]) >= 0)
            {
                scale++;
            }
        }

        return true;
    }

    private static SqlExpr OutOfTheRangeEwi(OraCastFunction node, OraToSnowContext ctx, SqlLiteralExpr inputExpr)
    {
        ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.OutOfRangeTypeSize, CommentPos.Default,
            inputExpr.Literal.Text);

        return node;
    }

    private static bool IsScientificNotation(NumberFormatParts parts)
    {
        return parts.DecimalExponential.Length != 0
            && parts.IntegerExponential.Length != 0
            && int.TryParse(parts.ExponentialNumber, out _);
    }

    private static bool IsDecimalNumber(NumberFormatParts parts)
    {
        return parts.IntegerWithOutExponential.Length != 0
            && parts.IntegerWithOutExponential.Length != 0;
    }

    /// <summary>
    /// Reads only groups 6 and 7; an empty exponent fails TryParse, so other shapes return false.
    /// '5E+40' sums 1 and 40 to 41, over 38.
    /// </summary>
    private static bool IsScientificNotationWithOutDecimalOutOfTheRange(NumberFormatParts parts)
    {
        var integerScientificNotationStringWithoutDecimal =
            MinusAndCommaRegex.Replace(parts.IntegerExponentialWithoutDecimal, string.Empty);
        if (!int.TryParse(parts.ExponentialNumberWithoutDecimal, out _))
        {
            return false;
        }

        return integerScientificNotationStringWithoutDecimal.Length
            + int.Parse(parts.ExponentialNumberWithoutDecimal) > PrecisionValue;
    }

    /// <summary>
    /// U and L become '$' and C becomes a quoted USD, all matched case-insensitively. C is replaced
    /// last because the inserted text contains a U that the earlier replacement would turn into
    /// '$'.
    /// </summary>
    private static SqlLiteralExpr ToLocalCurrencyFormat(string formatText)
    {
        var currencyFormat = LiteralEmitterUtils.RemoveQuotes(formatText);
        currencyFormat = currencyFormat.Replace(OracleDualCurrencyElement, LocalCurrencySymbol, StringComparison.OrdinalIgnoreCase);
        currencyFormat = currencyFormat.Replace(OracleLocalCurrencyElement, LocalCurrencySymbol, StringComparison.OrdinalIgnoreCase);
        currencyFormat = currencyFormat.Replace(OracleIsoCurrencyElement, IsoCurrencyFormat, StringComparison.OrdinalIgnoreCase);
        return SqlEmit.Instance.LiteralExpr(currencyFormat);
    }

    private static SqlExpr AsVarchar(SqlExpr operand)
    {
        return SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr("TO_VARCHAR"),
            SqlEmit.Instance.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>([
                SqlEmit.Instance.Argument(operand)
            ], null, false)));
    }

    private static SqlExpr InstanceFunctionExpr(
        OraCastFunction node,
        SqlExpr inputExpr,
        SqlExpr formatExpr,
        int precisionValue,
        int scaleValue)
    {
        // The name comes from the target type and stays null when the target is not a
        // SqlCastTargetType.
        SqlExprName? targetFunction = null;
        if (node.Target is SqlCastTargetType castTarget)
        {
            targetFunction = SqlEmit.Instance.SingleNameExpr(ToNumberFunctionName(castTarget));
        }

        // Arguments follow the order input, mask, precision, scale.
        var dataTypeSizeSnowFlake = SfEmit.Instance.DataTypeSize(SqlEmit.Instance.LiteralPrecision(precisionValue));
        var dataTypeSizeSnowFlake1 = SfEmit.Instance.DataTypeSize(SqlEmit.Instance.LiteralPrecision(scaleValue));
        var sequence = Sequence.Create<SqlArgumentBase, SqlComma>([
            SqlEmit.Instance.Argument(inputExpr),
            SqlEmit.Instance.Argument(formatExpr),
            dataTypeSizeSnowFlake,
            dataTypeSizeSnowFlake1
        ], null, false);
        return SqlEmit.Instance.FunctionExpr(targetFunction, SqlEmit.Instance.ArgumentList(sequence));
    }

    /// <summary>
    /// DECFLOAT maps to TO_NUMBER; any other upper-cased type name is prefixed with TO_, so NUMBER
    /// also gives TO_NUMBER.
    /// </summary>
    private static string ToNumberFunctionName(SqlCastTargetType target)
    {
        var scalarTypeName = target.TypeTarget.GetName(NameFormat.Upper);
        return string.Equals(scalarTypeName, "DECFLOAT", StringComparison.OrdinalIgnoreCase)
            ? "TO_NUMBER"
            : "TO_" + scalarTypeName;
    }

    private static Match FindTheInputExprGroup(SqlLiteralExpr inputExpr, bool stripCurrency)
    {
        var inputExprText = inputExpr.Literal.Text;
        // Text containing a quote is treated as quoted, and its first and last characters are
        // dropped.
        var inputValue = inputExprText.Contains('\'')
            ? inputExprText.Substring(1, inputExprText.Length - 2)
            : inputExprText;
        if (stripCurrency)
        {
            inputValue = inputValue.Replace(LocalCurrencySymbol, string.Empty);
            inputValue = inputValue.Replace(IsoCurrencyCode, string.Empty, StringComparison.OrdinalIgnoreCase);
        }
        // An all-whitespace value is matched untrimmed so the whitespace alternative applies;
        // trimming would leave an empty string that no alternative accepts.
        return EmptyInputValueRegex.IsMatch(inputValue)
            ? InputExprAllowRegex.Match(inputValue)
            : InputExprAllowRegex.Match(inputValue.Trim());
    }

    /// <summary>
    /// Holds groups 1 to 8 in order. Group 9 is not kept, so a blank input leaves every field empty
    /// and the scale at 0.
    /// </summary>
    private readonly record struct NumberFormatParts(
        string IntegerExponential,
        string DecimalExponential,
        string ExponentialNumber,
        string IntegerWithOutExponential,
        string DecimalWithOutExponential,
        string IntegerExponentialWithoutDecimal,
        string ExponentialNumberWithoutDecimal,
        string IntegerPart)
    {
        public static NumberFormatParts FromMatch(Match inputExprGroup)
        {
            return new NumberFormatParts(
                inputExprGroup.Groups[1].Value,
                inputExprGroup.Groups[2].Value,
                inputExprGroup.Groups[3].Value,
                inputExprGroup.Groups[4].Value,
                inputExprGroup.Groups[5].Value,
                inputExprGroup.Groups[6].Value,
                inputExprGroup.Groups[7].Value,
                inputExprGroup.Groups[8].Value);
        }
    }
}
