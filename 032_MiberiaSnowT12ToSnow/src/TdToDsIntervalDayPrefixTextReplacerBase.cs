/*
 * Turns a TO_DSINTERVAL argument made of a character day prefix concatenated with a time into
 * Snowflake interval text. TryGetDayAndTime splits the concatenation, matches and pads the day
 * prefix, and lets the subclass's AdmitsDayField reject it. BuildIntervalText repeats that check,
 * formats the time, prepends the day field and hands the result to CompleteIntervalText.
 */
namespace Miberia.Snow.T12ToSnow
{
  using Zenletia.Common.Tools.Composition;
  using Miberia.AnsiSql.AST;
  using System.Collections.Generic;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using System.Text.RegularExpressions;

  /// <summary>
  /// Converts a day prefix followed by a time literal into a day interval
  /// text accepted by Snowflake's TO_DSINTERVAL.
  /// </summary>
  public abstract class TdToDsIntervalDayPrefixTextReplacerBase : TdToDsIntervalTextReplacerBase
  {
    private const string TimeInputFormat = "HH24:MI:SS.FF";
    /// <summary>
    /// Six fractional digits make the time part 15 characters, so with the five-character day field
    /// and a space the text is 21 characters, the width of the base class's interval constants.
    /// </summary>
    private const string TimeOutputFormat = "HH24:MI:SS.FF6";

    /// <summary>
    /// Blanks may surround the sign and at least one space must follow the digits, so ' -00 '
    /// matches with sign '-' and day '00'.
    /// </summary>
    private static readonly Regex DayPrefix = new(
      "^ *(?<sign>[+-]?) *(?<day>[0-9]+) +$", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Receives the padded day field, such as '   -0'; returning false leaves the call unconverted.
    /// </summary>
    protected abstract bool AdmitsDayField(string dayField);
    protected abstract SqlExpr CompleteIntervalText(SqlExpr intervalText);

    protected override bool IsConvertibleArgument(SqlExpr argument)
    {
      return TryGetDayAndTime(argument, out _, out _);
    }

    protected override SqlExpr BuildIntervalText(SqlExpr argument)
    {
      if (!TryGetDayAndTime(argument, out var dayField, out var time)) return null;

      // TO_CHAR(TO_TIME(TRIM(time), 'HH24:MI:SS.FF'), 'HH24:MI:SS.FF6') yields
      // the time with six fractional digits.
      List<SqlArgumentBase> trimArguments = [Sql.Argument(time)];
      List<SqlArgumentBase> timeArguments =
      [
        Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("TRIM"), Sql.ArgumentList(trimArguments))),
        Sql.Argument(Sql.LiteralExpr(TimeInputFormat))
      ];
      var timeText = Sql.FunctionExpr(Sql.SingleNameExpr("TO_TIME"), Sql.ArgumentList(timeArguments));
      List<SqlArgumentBase> textArguments =
      [
        Sql.Argument(timeText),
        Sql.Argument(Sql.LiteralExpr(TimeOutputFormat))
      ];
      var intervalText = Sql.FunctionExpr(Sql.SingleNameExpr("TO_CHAR"), Sql.ArgumentList(textArguments));

      // For a '-00 ' prefix the result starts with the literal '   -0 ' followed by the formatted
      // time.
      return CompleteIntervalText(Sql.Concatenation(
        Sql.LiteralExpr(dayField + " "),
        intervalText));
    }

    private bool TryGetDayAndTime(
      SqlExpr argument, [NotNullWhen(true)] out string dayField,
      [NotNullWhen(true)] out SqlExpr time)
    {
      dayField = null;
      time = null;

      // Only a day prefix immediately followed by the time is converted.
      if (argument is not SqlConcatenation { Left: { } day, Right: { } operandTime }) return false;
      if (!TryGetCharacterLiteral(day, out var dayPrefix)) return false;

      var match = DayPrefix.Match(dayPrefix);
      // More than four significant day digits fail here, and dayField is reset so no partial value
      // is handed out on failure.
      if (!match.Success || !TryFormatDayField(match, out dayField) || !AdmitsDayField(dayField))
      {
        dayField = null;
        return false;
      }

      time = operandTime;
      return true;
    }
  }

  /// <summary>
  /// Converts a negative zero day prefix and replaces the resulting negative
  /// zero interval text with a plain zero interval text.
  /// </summary>
  [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
  public class TdToDsIntervalNegativeZeroDayPrefixTextReplacer : TdToDsIntervalDayPrefixTextReplacerBase
  {
    protected override bool AdmitsDayField(string dayField)
    {
      // Admits a '-' sign with a day that is zero once leading zeros are stripped, such as '-0' or
      // '- 000'.
      return IsNegativeZeroDayField(dayField);
    }

    protected override SqlExpr CompleteIntervalText(SqlExpr intervalText)
    {
      List<SqlArgumentBase> replaceArguments =
      [
        Sql.Argument(intervalText),
        Sql.Argument(Sql.LiteralExpr(NegativeZeroIntervalText)),
        Sql.Argument(Sql.LiteralExpr(ZeroIntervalText))
      ];
      // The 21-character negative zero text equals the whole built text only when the time is
      // 00:00:00.000000, so any other time keeps its '-0' day.
      return Sql.FunctionExpr(Sql.SingleNameExpr("REPLACE"), Sql.ArgumentList(replaceArguments));
    }
  }
}
