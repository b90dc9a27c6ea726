using System.Globalization;
using Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.Common;

/// <summary>
/// Responsible for generating AnsiSql interval literal instances from numeric and unit values.
/// </summary>
/// <remarks>
/// It handles the creation of properly formatted SQL interval literals by determining appropriate
/// interval boundaries based on the left most and right most units present in the input.
/// It also mix units such as years, months, days, hours, minutes, and seconds,converting
/// them into standardized notation according to SQL standards.
/// </remarks>
public class SqlIntervalLiteralGenerator
{
    /// <summary>
    /// SqlEmit singleton used internally to generate AST nodes.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Define if the generated interval should be forced to be of type DayToSecond.
    /// </summary>
    protected virtual bool ForceDayToSecond => false;

    /// <summary>
    /// Represents the precision used to format decimal numbers when converting
    /// interval values to strings.
    /// </summary>
    private const string DoubleFormat = "0.######";

    /// <summary>
    /// Defines the string separator for each interval unit value.
    /// </summary>
    /// <remarks>
    /// The separator rules are described in <a href="https://en.wikibooks.org/wiki/PostgreSQL/Data_Type_Formatting#Formatting_Intervals_(PostgreSQL)">Wikibooks</a>
    /// </remarks>
    private static readonly Dictionary<IntervalField, string> ValueSeparators = new()
    {
        { IntervalField.Year, string.Empty },
        { IntervalField.Month, "-" },
        { IntervalField.Day, " " },
        { IntervalField.Hour, " " },
        { IntervalField.Minute, ":" },
        { IntervalField.Second, ":" }
    };


    /// <summary>
    /// Maps each interval unit to its corresponding SQL datetime keyword.
    /// </summary>
    /// <remarks>
    /// Used when building an interval qualifier ensuring correct unit-to-keyword representation:
    /// <list type="bullet">
    ///     <item>
    ///         <term>Year</term>
    ///         <description>Year</description>
    ///     </item>
    ///     <item>
    ///         <term>Month</term>
    ///         <description>Month</description>
    ///     </item>
    ///     <item>
    ///         <term>Day</term>
    ///         <description>Day</description>
    ///     </item>
    ///     <item>
    ///         <term>Hour</term>
    ///         <description>Hour</description>
    ///     </item>
    ///     <item>
    ///         <term>Minute</term>
    ///         <description>Minute</description>
    ///     </item>
    ///     <item>
    ///         <term>Second</term>
    ///         <description>Second</description>
    ///     </item>
    /// </list>
    /// </remarks>
    private static readonly Dictionary<IntervalField, DatetimeKeyword> UnitToKeywordMap = new()
    {
        { IntervalField.Year, DatetimeKeyword.Year },
        { IntervalField.Month, DatetimeKeyword.Month },
        { IntervalField.Day, DatetimeKeyword.Day },
        { IntervalField.Hour, DatetimeKeyword.Hour },
        { IntervalField.Minute, DatetimeKeyword.Minute },
        { IntervalField.Second, DatetimeKeyword.Second }
    };

    /// <summary>
    /// Creates an <c>AnsiSql</c> interval literal using the given raw values and unit boundaries.
    /// </summary>
    /// <param name="fieldValues">The set unit values for each supported interval field.</param>
    /// <param name="start">The starting interval boundary that expresses what
    /// is the larger present interval units.</param>
    /// <param name="end">The ending interval boundary that expresses what is the smallest
    /// interval unit present.</param>
    /// <returns>
    /// A fully constructed <c>SqlIntervalLiteral</c> class instance.
    /// </returns>
    public SqlIntervalLiteral GenerateIntervalFromValues(SqlIntervalFieldValues fieldValues, IntervalField start, IntervalField end)
    {
        // Boundaries are adjusted first because they can change both which fields are read and
        // whether the single-field or the start-to-end form is chosen.
        AdjustIntervalBoundaries(fieldValues, ref start, ref end);
        // After adjustment, End of None means only one unit is emitted, with no TO clause in the
        // qualifier.
        return end == IntervalField.None
            ? GenerateSingleFieldInterval(fieldValues, start)
            : GenerateStartToEndInterval(fieldValues, start, end);
    }

    /// <summary>
    /// Builds an interval qualifier string based on the time units included in the interval.
    /// </summary>
    /// <param name="start">The starting interval boundary that expresses what
    /// is the larger present interval unit.</param>
    /// <param name="end">The ending interval boundary that expresses what is the smallest
    /// interval unit present.</param>
    /// <returns><c>AnsiSql</c> qualifier string for the given unit interval boundaries.</returns>
    public SqlIntervalQualifier GetIntervalQualifier(IntervalField start, IntervalField end = IntervalField.None)
    {
        var startField = GetQualifierFieldFromIntervalUnit(start);
        // With no end field, the qualifier is a single field such as DAY; otherwise it is written
        // as start TO end.
        if (end != IntervalField.None)
        {
            var endField = GetQualifierFieldFromIntervalUnit(end);
            return Sql.IntervalQualifier(startField, true, endField);
        }

        return Sql.IntervalQualifier(startField, null, null);
    }

    /// <summary>
    /// Mixed year-month and day-second units are folded into a day-based interval; a Day end
    /// collapses to a single DAY field, and any later end field is kept.
    /// </summary>
    protected virtual void AdjustMixedUnitsCase(SqlIntervalFieldValues values, ref IntervalField start, ref IntervalField end)
    {
        // Start becomes Day below, so an end of Day would give DAY TO DAY; clearing it yields a
        // single-field interval instead.
        if (end == IntervalField.Day)
        {
            end = IntervalField.None;
        }
        values.CompressDays();
        start = IntervalField.Day;
    }

    private void AdjustIntervalBoundaries(SqlIntervalFieldValues values, ref IntervalField start, ref IntervalField end)
    {
        // Forcing day-to-second overrides any boundaries given, so the literal always spans DAY TO
        // SECOND, with the values first compressed into days.
        if (ForceDayToSecond)
        {
            // This is used when we need to force transform from YearToMonth to DayToSecond,
            // e.g.: DSINTERVAL function have no equivalent to YearToMonth.
            values.CompressDays();
            start = IntervalField.Day;
            end = IntervalField.Second;
        }
        // Make sure interval units given does not mix dateparts, e.g.: '2 y 2.5 min'.
        else
        {
            // Does the interval represents both year-month and day-second.
            var mixedUnits = start <= IntervalField.Month && end > IntervalField.Month;
            // Only a start of Year or Month together with an end after Month counts as mixed;
            // single-field intervals are never adjusted here.
            if (end == IntervalField.None || !mixedUnits)
            {
                // Mixed not found or already normalized.
                return;
            }
            AdjustMixedUnitsCase(values, ref start, ref end);
        }
    }

    private SqlIntervalLiteral GenerateStartToEndInterval(SqlIntervalFieldValues fieldValues, IntervalField start, IntervalField end)
    {
        // Creates a Literal string with the format 'year-month day hour:minute:second'
        var value = string.Empty;
        // Track if the interval intervals are negative.
        var literalNegateValue = false;
        // The loop relies on IntervalField being ordered from Year to Second, so each field
        // between start and end is written, including zero ones.
        for (var i = start; i <= end; i++)
        {
            var fieldValue = fieldValues.GetField(i);
            // The literal carries a single sign, so the sign of each field is dropped and any
            // negative field makes the whole literal negative.
            if (fieldValue < 0)
            {
                // Negative values are prefixed additionally on the final interval literal.
                fieldValue = Math.Abs(fieldValue);
                literalNegateValue = true;
            }
            // Time fields are padded to two integer digits, e.g. 5 minutes becomes 05 and 2.5
            // seconds becomes 02.5; year, month and day stay unpadded.
            var valueFormat = i == IntervalField.Year ||
                              i == IntervalField.Month ||
                              i == IntervalField.Day ? DoubleFormat : "0" + DoubleFormat;

            // The first written field takes no separator, so a literal that starts at Day does not
            // open with a space.
            var stringSeparatorValue = string.IsNullOrEmpty(value) ? string.Empty : ValueSeparators.GetValueOrDefault(i, string.Empty);
            // Invariant culture keeps the decimal point as '.', whatever the current culture.
            value += stringSeparatorValue + fieldValue.ToString(valueFormat, CultureInfo.InvariantCulture);
        }

        var qualifier = GetIntervalQualifier(start, end);

        if (literalNegateValue)
        {
            // The negative sign is added on the left on the interval.
            // e.g. multiple parts: -'1-2 1:12:13' Day to Second
            value = "-" + value;
        }

        return Sql.IntervalLiteral(Sql.Literal(value), null, qualifier);
    }

    /// <summary>
    /// Generates a SQL interval literal for a single-unit interval.
    /// </summary>
    /// <param name="representation">The representation of the interval, which includes
    /// its unit mappings (e.g., year, month, day, etc.) and their corresponding numeric values.</param>
    /// <param name="unit">The interval unit (e.g., second, day, or month) used to
    /// determine the value from the representation.</param>
    /// <returns>A <see cref="SqlIntervalLiteral"/> instance representing the parsed interval.</returns>

    private SqlIntervalLiteral GenerateSingleFieldInterval(SqlIntervalFieldValues representation, IntervalField unit)
    {
        var value = representation.GetField(unit);
        // The single-field value keeps up to six decimals, e.g. 1.5 hours gives '1.5' HOUR.
        return Sql.IntervalLiteral(Sql.Literal(value.ToString(DoubleFormat, CultureInfo.InvariantCulture)), null, GetIntervalQualifier(unit), null);
    }

    /// <summary>
    /// Gets the <c>SqlSingleDateTimeField</c> corresponding to the that
    /// <see cref="IntervalField"/>.
    /// </summary>
    /// <param name="unit">The interval unit to be converted.</param>
    /// <returns>The <see cref="SqlSingleDateTimeField"/> value.</returns>
    private SqlSingleDateTimeField GetQualifierFieldFromIntervalUnit(IntervalField unit)
    {
        // A unit missing from the map, such as None, falls back to the SECOND_at keyword.
        var value = UnitToKeywordMap.GetValueOrDefault(unit, DatetimeKeyword.Second);
        var keyword = Sql.DateTimeKeyword(value);
        return Sql.SingleDateTimeField(keyword, null);
    }
}
