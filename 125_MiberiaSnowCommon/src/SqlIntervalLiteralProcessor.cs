/*
 * Turns an interval literal into per-field numeric values. It recognises ISO strings that start
 * with P, free-form quantity-unit pairs such as '1 day 2 hours', and positional ANSI strings such
 * as '1-2 3 4:5:6', whose meaning may depend on the qualifier. ExtractValuesFromInterval settles
 * the sign first and then picks one parser. Each parser adds into one shared
 * SqlIntervalFieldValues through AddField, and Normalize runs on it last. Unit names pass through
 * the alias mapper and then UnitMappings, which gives the target field and a multiplier. Unknown
 * names fall back to seconds with factor 1.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST.Interfaces;

namespace Miberia.Snow.Common;

using Miberia.AnsiSql.AST;

/// <summary>
/// Processor for interval literal <c>SqlIntervalLiteral</c>
/// and extracting numeric values from it.
/// </summary>
public class SqlIntervalLiteralProcessor
{
    protected virtual SqlIntervalUnitAliasMapper AliasMapper { get; } = new();

    protected virtual SqlIntervalQualifierAnalyzer QualifierAnalyzer { get; } = new();

    /// <summary>
    /// A signed number with an optional fraction, then optional whitespace and a run of letters,
    /// e.g. '1.5 hours' gives quantity 1.5 and unit 'hours'; a trailing word such as 'ago' has no
    /// number before it, so it is never a pair.
    /// </summary>
    protected const string QuantityUnitPairRegex = @"(?<quantity>-?\d+(?:\.\d*)?)\s*(?<unit>[a-zA-Z]+)";

    /// <summary>
    /// Keys are compared case-insensitively; Item1 is the field that receives the value and Item2
    /// the multiplier, so '2 quarter' adds 6 to Month and '1500 millisecond' adds 1.5 to Second.
    /// </summary>
    protected Dictionary<string, Tuple<IntervalField, double>> UnitMappings { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        { "Microsecond", new Tuple<IntervalField, double>(IntervalField.Second, 1.0 / 1000000.0) },
        { "Millisecond", new Tuple<IntervalField, double>(IntervalField.Second, 1.0 / 1000.0) },
        { "Second", DefaultSecondsMapping },
        { "Minute", new Tuple<IntervalField, double>(IntervalField.Minute, 1) },
        { "Hour", new Tuple<IntervalField, double>(IntervalField.Hour, 1) },
        { "Day", new Tuple<IntervalField, double>(IntervalField.Day, 1) },
        { "Week", new Tuple<IntervalField, double>(IntervalField.Day, 7) },
        { "Month", new Tuple<IntervalField, double>(IntervalField.Month, 1) },
        { "Quarter", new Tuple<IntervalField, double>(IntervalField.Month, 3) },
        { "Year", new Tuple<IntervalField, double>(IntervalField.Year, 1) },
        { "Decade", new Tuple<IntervalField, double>(IntervalField.Year, 10) },
        { "Century", new Tuple<IntervalField, double>(IntervalField.Year, 100) },
        { "Millennium", new Tuple<IntervalField, double>(IntervalField.Year, 1000) }
    };

    /// <summary>
    /// Fallback for any unit name not found, which reads the value as plain seconds.
    /// </summary>
    private static readonly Tuple<IntervalField, double> DefaultSecondsMapping = new(IntervalField.Second, 1);

    private const string QuantityGroup = "quantity";
    private const string UnitGroup = "unit";
    private const string NumericFieldValueRegex = @"-?\d+(?:\.\d*)?";
    /// <summary>
    /// Anchored to the start, so only a leading 'year-month' pair such as '1-2' is taken.
    /// </summary>
    private const string AnsiYearMonthsRegex = @"^(?<Year>-?\d+(?:\.\d*)?)-(?<Month>-?\d+(?:\.\d*)?)";
    /// <summary>
    /// Not anchored, so matching begins where a number first appears; Day is taken only when
    /// whitespace follows it, so '3 4:5:6' gives Day 3, Hour 4, Minute 5, Second 6, while '4:5'
    /// gives Hour 4 and Minute 5.
    /// </summary>
    private const string AnsiDayToSecondRegex =
        @"(?:(?<Day>-?\d+(?:\.\d*)?)\s+)?(?<Hour>-?\d+(?:\.\d*)?)(?::(?<Minute>-?\d+(?:\.\d*)?))?(?::(?<Second>-?\d+(?:\.\d*)?))?";
    /// <summary>
    /// Year, then an optional '-Month' and '-Day', e.g. '1-2-3' in the date half of an ISO string.
    /// </summary>
    private const string IsoYearPartRegex = @"(?<Year>-?\d+(?:\.\d*)?)(?:-(?<Month>-?\d+(?:\.\d*)?))?(?:-(?<Day>-?\d+(?:\.\d*)?))?";

    public Tuple<IntervalField, double> GetEquivalentUnitFromName(string unitName)
    {
        // Uses the year-to-month context, so 'm' resolves to Month; e.g. 'wk' becomes Week and
        // returns (Day, 7).
        var mappedUnit = AliasMapper.MapIntervalUnit(unitName, false);
        return UnitMappings.GetValueOrDefault(mappedUnit, DefaultSecondsMapping);
    }

    public SqlIntervalFieldValues ExtractValuesFromInterval(ISqlIntervalLiteral literal)
    {
        var literalString = literal.GetStringRepresentation().Trim('\'').Trim();
        // The sign is settled before the leading '-' is cut off, because IsNegativeInterval reads
        // that character.
        var negateInterval = IsNegativeInterval(literal.GetSign(), literalString);
        // A leading '-' is dropped only for unitless text; in '-2 days' it stays as part of the
        // quantity.
        if (literalString.StartsWith('-') && !Regex.IsMatch(literalString, QuantityUnitPairRegex))
        {
            literalString = literalString[1..];
        }
        var fieldValues = new SqlIntervalFieldValues();
        // NegateInterval is called before any field is added.
        if (negateInterval)
        {
            fieldValues.NegateInterval();
        }

        // ISO formats start with letter P
        if (literalString.StartsWith("P", StringComparison.OrdinalIgnoreCase))
        {
            ExtractValuesFromIsoInterval(literalString, fieldValues);
        }
        else if (Regex.IsMatch(literalString, QuantityUnitPairRegex))
        {
            // Free-form pairs are read in day-to-second context, so a bare 'm' means minutes here.
            ExtractValuesWithUnits(literalString, fieldValues, true);
        }
        else
        {
            ExtractValuesFromAnsiInterval(literalString, literal.GetIntervalQualifier(), fieldValues);
        }

        // Make sure interval values are normalized during conversion.
        fieldValues.Normalize();
        return fieldValues;
    }

    protected virtual void ExtractValuesFromAnsiInterval(string literal, SqlIntervalQualifier qualifier, SqlIntervalFieldValues fieldValues)
    {
        // A literal that is a single number as a whole, such as '30', takes its unit from the
        // qualifier rather than from its text.
        if (double.TryParse(literal, NumberStyles.Any, CultureInfo.InvariantCulture, out var singleValue))
        {
            // Regular value with a default unit from the qualifier.
            ExtractValueForSingleUnitInterval(singleValue, qualifier, fieldValues);
            return;
        }

        var yearMonthMatch = Regex.Match(literal, AnsiYearMonthsRegex);
        if (yearMonthMatch.Success)
        {
            // E.g. for '1-2 3 4:5:6' the match '1-2' is consumed here, leaving ' 3 4:5:6' for the
            // day-to-second pattern.
            ExtractValuesFromMatchedGroups(yearMonthMatch, fieldValues);

            // Remove characters from the given interval.
            literal = literal[yearMonthMatch.Length..];
        }

        // Day To Second encoded
        var dayToSecondMatch = Regex.Match(literal, AnsiDayToSecondRegex);
        if (dayToSecondMatch.Success)
        {
           ExtractValuesFromMatchedGroups(dayToSecondMatch, fieldValues);
        }
    }

    /// <summary>
    /// Assigns each number found to consecutive fields starting at startField, e.g. '1 2 3' from
    /// Day gives Day 1, Hour 2, Minute 3; a hyphen before a digit is read as a sign, so '1-2'
    /// yields 1 and -2.
    /// </summary>
    protected void ExtractValuesByPosition(string literalText, IntervalField startField, SqlIntervalFieldValues fieldValues)
    {
        // Unmarked values --> ANSI Format with the qualifier determining the fields.
        var matches = Regex.Matches(literalText, NumericFieldValueRegex);
        var currentField = startField;
        foreach (Match match in matches)
        {
            var value = double.Parse(match.Value, CultureInfo.InvariantCulture);
            fieldValues.AddField(value, currentField);
            currentField++;
        }
    }

    private bool IsNegativeInterval(SqlSign sign, string literalString)
    {
        // Each source of sign toggles the result, so a minus operator on a literal whose text also
        // starts with '-' cancels out to positive.
        var negateInterval = sign is SqlMinusOperator;
        var containsUnits = Regex.IsMatch(literalString, QuantityUnitPairRegex);
        if (literalString.StartsWith('-') && !containsUnits)
        {
            negateInterval = !negateInterval;
        }

        // Reverse the negation when interval is described as 'X ago'
        if (literalString.EndsWith("AGO", StringComparison.OrdinalIgnoreCase))
        {
            // 'ago' flips whatever the earlier checks produced, e.g. '2 days ago' ends up
            // negative.
            negateInterval = !negateInterval;
        }

        return negateInterval;
    }

    #region: Private methods
    private void ExtractValuesFromIsoInterval(string literal, SqlIntervalFieldValues fieldValues)
    {
        // Splits at an uppercase T, or at a lowercase t followed by a sign, digit or dot,
        // separating the date half from the time half; the first part still begins with P.
        var parts = Regex.Split(literal, @"T|t(?=[-\d.])");
        ExtractValuesFromIsoPart(parts[0], true, fieldValues);
        if (parts.Length == 2)
        {
            ExtractValuesFromIsoPart(parts[1], false, fieldValues);
        }
    }

    /// <summary>
    /// Unit letters are read in year-to-month context for the date half and day-to-second context
    /// for the time half, so in 'P1Y2MT3H4M' the first M is Month and the second is Minute.
    /// </summary>
    private void ExtractValuesFromIsoPart(string part, bool isYearPart, SqlIntervalFieldValues fieldValues)
    {
        // ISO may contain explicit units.
        if (Regex.IsMatch(part, QuantityUnitPairRegex))
        {
            // Mixed interval, e.g.: 1 month 15 days 12 hours
            ExtractValuesWithUnits(part, fieldValues, !isYearPart);
            return;
        }
        // Case where the units are segregated per position.
        var pattern = isYearPart ? IsoYearPartRegex : AnsiDayToSecondRegex;
        // Without unit letters the date half is read as 'Y-M-D' and the time half as 'H:M:S'; if
        // the pattern finds nothing, no group succeeds and nothing is added.
        var match = Regex.Match(part, pattern);
        ExtractValuesFromMatchedGroups(match, fieldValues);
    }

    private void ExtractValuesWithUnits(string literalText, SqlIntervalFieldValues fieldValues, bool isDayToSecondContext = false)
    {
        var matches = Regex.Matches(literalText, QuantityUnitPairRegex);
        foreach (Match match in matches)
        {
            var groups = match.Groups;
            var value = double.Parse(groups[QuantityGroup].Value, CultureInfo.InvariantCulture);
            var mappedUnitName = AliasMapper.MapIntervalUnit(groups[UnitGroup].Value, isDayToSecondContext);
            var evalUnit = UnitMappings.GetValueOrDefault(mappedUnitName, DefaultSecondsMapping);
            fieldValues.AddField(value * evalUnit.Item2, evalUnit.Item1);
        }
    }

    private void ExtractValuesFromMatchedGroups(Match match, SqlIntervalFieldValues fieldValues)
    {
        foreach (Group group in match.Groups)
        {
            // Group '0' is the whole match, and unsuccessful groups are optional parts that were
            // absent; both are skipped.
            if (group.Name.Equals("0") || !group.Success)
            {
                continue;
            }
            // Group names equal UnitMappings keys whose multipliers are 1, so only the target
            // field is used.
            var unitDefinition = UnitMappings.GetValueOrDefault(group.Name, DefaultSecondsMapping);
            var value = double.Parse(group.Value, CultureInfo.InvariantCulture);
            fieldValues.AddField(value, unitDefinition.Item1);
        }
    }

    private void ExtractValueForSingleUnitInterval(double singleValue, SqlIntervalQualifier qualifier, SqlIntervalFieldValues fieldValues)
    {
        // With a two-field qualifier the end unit is used, so '30' under DAY TO SECOND reads as 30
        // seconds.
        var unit = QualifierAnalyzer.GetUnitNameFromQualifierForSingleUnitInterval(qualifier);
        unit = AliasMapper.MapIntervalUnit(unit, false);
        var intervalField = UnitMappings.GetValueOrDefault(unit, DefaultSecondsMapping);
        fieldValues.AddField(singleValue * intervalField.Item2, intervalField.Item1);
    }

    #endregion
}
