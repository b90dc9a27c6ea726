/*
 * Builds Snowflake interval text from an Oracle interval literal. GetMainPartsOfInterval extracts
 * the qualifier, the unquoted literal text and any leading sign, and GenerateSfIntervalLiteral
 * turns these into comma-separated amounts with unit suffixes. YEAR TO MONTH literals become a
 * year and month pair. Other qualifiers split off an optional day count and colon-separated time
 * fields, cut second fractions to milliseconds, and take suffixes from SfIntervalSuffix starting
 * at the qualifier's start unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
namespace Miberia.Snow.OraToSnow;

public static class OraIntervalLiteralUtils
{
  public static void GetMainPartsOfInterval(SqlIntervalLiteral node, out SqlIntervalQualifier startToEnd, out string literalValue, out string sign)
  {
    startToEnd = (SqlIntervalQualifier) node.IntervalQualifier;
    // Quotes are trimmed from both ends, so '1-2' becomes 1-2.
    literalValue = node.Literal.Text.Trim('\'');
    sign = node.Sign.HasValue ? node.Sign.Value.Operator.Text : string.Empty;
  }

  public static string GenerateSfIntervalLiteral(SqlIntervalQualifier startToEnd, string literalValue, string sign)
  {
    string start = startToEnd.Start.Keyword.Value.Text;
    string end = startToEnd.End.Value.Keyword.Value.Text;
    string content;
    if (OraIntervalLiteralUtils.IsYearToMonth(startToEnd, start))
    {
      // A sign written inside the literal text overrides the sign passed in.
      if (literalValue.StartsWith("-") || literalValue.StartsWith("+"))
      {
        sign = literalValue.Substring(0, 1);
        literalValue = literalValue.Substring(1);
      }
      string[] strArray = literalValue.Split('-');
      string str = sign == "-" ? "-" : string.Empty;
      // Example: literal -1-6 gives sign -, parts 1 and 6, and content -1y, -6mm.
      content = $"{str}{strArray[0]}y, {str}{strArray[1]}mm";
      // The sign was already applied to each part, so it is cleared to avoid prefixing it again at
      // the return.
      sign = string.Empty;
    }
    else
    {
      ArrayList<string> values = new ArrayList<string>();
      if (literalValue.StartsWith("-") || literalValue.StartsWith("+"))
      {
        sign = literalValue.Substring(0, 1);
        literalValue = literalValue.Substring(1);
      }
      string[] timeParts;
      if (start.Equals("DAY", StringComparison.OrdinalIgnoreCase))
      {
        // Example: DAY TO SECOND '2 03:04:05.5' gives day 2 and time parts 03, 04 and 05.5.
        string[] strArray = literalValue.Split(' ');
        string str = strArray[0];
        values.Add(str);
        timeParts = strArray[1].Split(':');
      }
      else
        timeParts = literalValue.Split(':');
      ArrayList<string> newTimeParts = OraIntervalLiteralUtils.GetNewTimeParts(timeParts, end);
      values.AddRange(newTimeParts);
      int timeUnitPosition = OraIntervalLiteralUtils.GetTimeUnitPosition(start);
      // Continuing the example, DAY maps to position 0, so the values 2, 03, 04, 05, 500 become
      // 2d, 03h, 04m, 05s, 500ms.
      OraIntervalLiteralUtils.AddCorrespondingSuffix(ref values, OraIntervalLiteralUtils.SfIntervalSuffix, timeUnitPosition);
      string prefix = sign == "-" ? "-" : string.Empty;
      content = string.Join(", ", values.Select(v => prefix + v));
      sign = string.Empty;
    }
    return sign + content;
  }

  private static bool IsYearToMonth(SqlIntervalQualifier startToEnd, string start)
  {
    return start.Equals("YEAR", StringComparison.OrdinalIgnoreCase) && startToEnd.End.Value.Keyword.Value.Text.Equals("MONTH", StringComparison.OrdinalIgnoreCase);
  }

  private static ArrayList<string> GetNewTimeParts(string[] timeParts, string endField)
  {
    ArrayList<string> newTimeParts = new ArrayList<string>();
    newTimeParts.AddRange(timeParts);
    if (endField.Equals("SECOND", StringComparison.OrdinalIgnoreCase))
    {
      int index = timeParts.Length - 1;
      string[] strArray = timeParts[index].Split('.');
      newTimeParts[index] = strArray[0];
      if (strArray.Length >= 2)
      {
        // The fraction is padded or cut to exactly three digits, so .5 gives 500 and .123456 gives
        // 123.
        string str = strArray[1].PadRight(3, '0').Substring(0, 3);
        newTimeParts.Add(str);
      }
    }
    return newTimeParts;
  }

  private static int GetTimeUnitPosition(string field)
  {
    // A null or unrecognised field falls back to DAY's position.
    switch (field?.ToUpperInvariant())
    {
      case "DAY":
        return 0;
      case "HOUR":
        return 1;
      case "MINUTE":
        return 2;
      case "SECOND":
        return 3;
      case "MS":
        return 4;
      default:
        return 0;
    }
  }

  private static void AddCorrespondingSuffix(ref ArrayList<string> valuesAsArray, List<string> validSufix, int initialPosition)
  {
    int count = valuesAsArray.Count;
    // GetRange throws ArgumentException unless initialPosition plus count is at most five. For
    // example, HOUR (1) with four values reaches exactly 5.
    List<string> range = validSufix.GetRange(initialPosition, count);
    for (int index = 0; index < count; ++index)
      valuesAsArray[index] += range[index];
  }

  /// <summary>
  /// The order of entries matches the positions returned by GetTimeUnitPosition.
  /// </summary>
  private static readonly List<string> SfIntervalSuffix = new List<string>()
  {
    "d",
    "h",
    "m",
    "s",
    "ms"
  };
}
