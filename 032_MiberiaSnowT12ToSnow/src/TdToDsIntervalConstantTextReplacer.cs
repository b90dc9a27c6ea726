/*
 * Recognises a character literal shaped as an optional sign, a day count, then hour:minute:second
 * with an optional fraction. It rewrites that literal as canonical day-second text with two-digit
 * time fields and six fraction digits. The applicability check and the rebuild share one parser,
 * so they always agree on which literals convert. A negative-zero result is replaced with the base
 * class's zero text.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Folds a constant Teradata day-second interval text into Snowflake DAY_SECOND notation.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToDsIntervalConstantTextReplacer : TdToDsIntervalTextReplacerBase
{
    private const string HourGroup = "hour";
    private const string MinuteGroup = "minute";
    private const string SecondGroup = "second";
    private const string FractionGroup = "fraction";
    private const int MaximumHour = 23;
    private const int MaximumMinuteOrSecond = 59;
    /// <summary>
    /// Spaces are allowed around the sign and at both ends, and at least one space must separate
    /// day from hour. Time fields take one or two digits and the fraction takes one to six.
    /// </summary>
    private static readonly Regex DayTimeConstant = new(
        "^ *(?<sign>[+-]?) *(?<day>[0-9]+) +(?<hour>[0-9]{1,2}):(?<minute>[0-9]{1,2})" +
        ":(?<second>[0-9]{1,2})(?:\\.(?<fraction>[0-9]{1,6}))? *$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    protected override bool IsConvertibleArgument(SqlExpr argument) =>
        TryFormatIntervalText(argument, out _);

    protected override SqlExpr BuildIntervalText(SqlExpr argument) =>
        TryFormatIntervalText(argument, out var text)
            ? Sql.LiteralExpr(text)
            : null;

    private static bool TryFormatIntervalText(SqlExpr argument, [NotNullWhen(true)] out string text)
    {
        text = null;
        if (!TryGetCharacterLiteral(argument, out var literalText))
            return false;
        var match = DayTimeConstant.Match(literalText);
        // The base class formats the sign and day, and it can still reject a match here.
        if (!match.Success || !TryFormatDayField(match, out var day))
            return false;

        // Parsing cannot overflow because each group holds at most two digits.
        var hour = int.Parse(match.Groups[HourGroup].Value, CultureInfo.InvariantCulture);
        var minute = int.Parse(match.Groups[MinuteGroup].Value, CultureInfo.InvariantCulture);
        var second = int.Parse(match.Groups[SecondGroup].Value, CultureInfo.InvariantCulture);
        // Out-of-range fields reject the literal, so '1 24:00:00' stays unconverted.
        if (hour > MaximumHour || minute > MaximumMinuteOrSecond || second > MaximumMinuteOrSecond)
            return false;

        // Pads the fraction on the right, so '.5' becomes 500000 and a missing fraction becomes
        // 000000, giving for example 01:02:03.500000.
        var fraction = match.Groups[FractionGroup].Value.PadRight(6, '0');
        text = $"{day} {hour:D2}:{minute:D2}:{second:D2}.{fraction}";
        if (text.Equals(NegativeZeroIntervalText, StringComparison.Ordinal))
            text = ZeroIntervalText;
        return true;
    }
}
