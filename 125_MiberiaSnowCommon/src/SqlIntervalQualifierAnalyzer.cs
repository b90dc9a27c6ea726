/*
 * Reads an interval qualifier into a (Start, End) pair of fields and can widen that pair to fit
 * the values an interval actually holds. Keywords, singular or plural, map to fields. A missing
 * qualifier, a null keyword or an unknown kind falls back to Second. The value-aware overload
 * scans fields from Year downward for the first non-zero one and moves Start up to it when the
 * qualifier begins at a smaller unit.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

public class SqlIntervalQualifierAnalyzer
{
    private static readonly Dictionary<DatetimeKeyword, IntervalField> ToFieldUnitMap = new()
    {
        { DatetimeKeyword.Year, IntervalField.Year },
        { DatetimeKeyword.Years, IntervalField.Year },
        { DatetimeKeyword.Months, IntervalField.Month },
        { DatetimeKeyword.Month, IntervalField.Month },
        { DatetimeKeyword.Days, IntervalField.Day },
        { DatetimeKeyword.Day, IntervalField.Day },
        { DatetimeKeyword.Hour, IntervalField.Hour },
        { DatetimeKeyword.Minute, IntervalField.Minute },
        { DatetimeKeyword.Second, IntervalField.Second },
        { DatetimeKeyword.Seconds, IntervalField.Second },
    };

    /// <summary>
    /// Used when no qualifier is given: a seconds-only interval with End set to None.
    /// </summary>
    protected virtual (IntervalField, IntervalField) DefaultQualifier => (IntervalField.Second, IntervalField.None);

    public (IntervalField Start, IntervalField End) GetIntervalQualifierFields(SqlIntervalFieldValues fieldValues, SqlIntervalQualifier qualifier)
    {
        var originalFields = GetIntervalQualifierFields(qualifier);
        var firstNonZeroValueField = GetFirstNonZeroIntervalValue(fieldValues);
        // Check if the field values may require to readjust the qualifier.
        if (firstNonZeroValueField >= originalFields.Start)
        {
            // Values whose first non-zero field is at or below the qualifier's start keep the
            // qualifier unchanged; all-zero values give None, which lies past every field the scan
            // visits, so they also land here.
            return originalFields;
        }

        // Adjust the boundaries with the values given, i.e. casting an Interval YearToMonth to DayToSecond.
        if (originalFields.End == IntervalField.None)
        {
            // A single-field qualifier becomes a range ending at its old field, e.g. DAY with a
            // non-zero Month turns into (Month, Day).
            originalFields.End = originalFields.Start;
        }

        originalFields.Start = firstNonZeroValueField;
        return originalFields;
    }

    public (IntervalField Start, IntervalField End) GetIntervalQualifierFields(SqlIntervalQualifier? qualifier)
    {
        return qualifier is not null ? ExtractFields(qualifier) : DefaultQualifier;
    }

    public string GetUnitNameFromQualifierForSingleUnitInterval(SqlIntervalQualifier qualifier)
    {
        if (qualifier is null)
        {
            return nameof(IntervalField.Second);
        }

        // With a range the end keyword names the unit, otherwise the start keyword; a missing text
        // falls back to 'Second'.
        var unitName = qualifier.End.HasValue
            ? qualifier.End.Value.Keyword.Value?.Text
            : qualifier.Start.Keyword.Value.Text;
        return unitName ?? "Second";
    }

    private (IntervalField Start, IntervalField End) ExtractFields(SqlIntervalQualifier qualifier)
    {
        var start = GetFieldFromKeyword(qualifier.Start.Keyword.Value);
        var end = qualifier.End.HasValue ? GetFieldFromKeyword(qualifier.End.Value.Keyword.Value) : IntervalField.None;
        return new (start, end);
    }

    private IntervalField GetFieldFromKeyword(SqlDateTimeKeyword keyword)
    {
        // The keyword's Kind is converted to DatetimeKeyword through its integer value; kinds
        // absent from the map also give Second.
        var keywordKind = keyword == null ? DatetimeKeyword.Second : (DatetimeKeyword)(int)keyword.Kind;
        return ToFieldUnitMap.GetValueOrDefault(keywordKind, IntervalField.Second);
    }

    private IntervalField GetFirstNonZeroIntervalValue(SqlIntervalFieldValues values)
    {
        for (var field = IntervalField.Year; field < IntervalField.None; field++)
        {
            // Values with a magnitude below 1E-6 count as zero.
            if (Math.Abs(values.GetField(field)) >= 1E-6)
            {
                return field;
            }
        }

        return IntervalField.None;
    }
}
