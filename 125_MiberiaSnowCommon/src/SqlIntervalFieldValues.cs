/*
 * Accumulates SQL interval parts in year-to-second fields and normalizes them into carried,
 * range-limited values. Callers add parts with AddField, optionally after NegateInterval, then
 * call Normalize, which carries overflow upward from seconds, cuts each field down to its
 * remainder, and borrows between fields so that nonzero fields share one sign. Days roll into
 * months and years only when a year or month part was set; CompressDays instead folds years and
 * months into days.
 */
namespace Miberia.Snow.Common;

public class SqlIntervalFieldValues
{
    /// <summary>
    /// Largest absolute difference at which Equals still treats two fields as equal; GetHashCode
    /// scales by it.
    /// </summary>
    private const double Tolerance = 0.000001;
    private const int MaxValueSecondMinute = 60;
    private const int MaxValueHour = 24;
    /// <summary>
    /// A month counts as 30 days here and in CompressDays.
    /// </summary>
    private const int MaxValueDay = 30;
    private const int MaxValueMonth = 12;
    private double years;
    private double months;
    private double days;
    private double hours;
    private double minutes;
    private double seconds;

    /// <summary>
    /// Set by any year or month input, or by the full constructor even with zeros; controls whether
    /// days roll into months and months into years.
    /// </summary>
    private bool yearToMonthAdded;

    /// <summary>
    /// Applied when a part is added, so NegateInterval affects only later AddField calls; calling
    /// it twice restores the sign.
    /// </summary>
    private int intervalSign = 1;

    public SqlIntervalFieldValues() { }

    public SqlIntervalFieldValues(double years, double months, double days, double hours, double minutes, double seconds)
    {
        this.years = years;
        this.months = months;
        this.days = days;
        this.hours = hours;
        this.minutes = minutes;
        this.seconds = seconds;
        yearToMonthAdded = true;
    }

    /// <summary>
    /// Entry k is how many units of field k+1 make one unit of field k, in the order years, months,
    /// days, hours, minutes, seconds.
    /// </summary>
    private static readonly int[] MaxValuesOrdered = { MaxValueMonth, MaxValueDay, MaxValueHour, MaxValueSecondMinute, MaxValueSecondMinute };

    public void NegateInterval() => intervalSign *= -1;

    public void AddField(double value, IntervalField unit)
    {
        switch (unit)
        {
            case IntervalField.Year:
                yearToMonthAdded = true;
                years += value * intervalSign;
                break;
            case IntervalField.Month:
                yearToMonthAdded = true;
                months += value * intervalSign;
                break;
            case IntervalField.Day:
                days += value * intervalSign;
                break;
            case IntervalField.Hour:
                hours += value * intervalSign;
                break;
            case IntervalField.Minute:
                minutes += value * intervalSign;
                break;
            // Unrecognized units also land in seconds.
            case IntervalField.Second:
            default:
                seconds += value * intervalSign;
                break;
        }
    }

    public double GetField(IntervalField unit)
    {
        switch (unit)
        {
            case IntervalField.Year:
                return years;
            case IntervalField.Month:
                return months;
            case IntervalField.Day:
                return days;
            case IntervalField.Hour:
                return hours;
            case IntervalField.Minute:
                return minutes;
            case IntervalField.Second:
                return seconds;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Order matters: overflow is counted before fields are reduced to remainders, and sign fixing
    /// works on the reduced values. E.g. 130 s and 59 min: minutes becomes 61 and hours gains 1,
    /// then seconds become 10 and minutes 1.
    /// </summary>
    public void Normalize()
    {
        CalculateOverflow();

        UpdateWithRemainders();

        FixNegativeValues();
    }

    /// <summary>
    /// 1 year 2 months 3 days becomes 428 days; yearToMonthAdded is left as it was, so a later
    /// Normalize can still carry days back into months.
    /// </summary>
    public void CompressDays()
    {
        days += years * 365 + months * 30;
        years = 0;
        months = 0;
    }

    public override bool Equals(object obj)
    {
        if(obj is not SqlIntervalFieldValues other)
        {
            return false;
        }

        return Math.Abs(years - other.years) < Tolerance &&
               Math.Abs(months - other.months) < Tolerance &&
               Math.Abs(days - other.days) < Tolerance &&
               Math.Abs(hours - other.hours) < Tolerance &&
               Math.Abs(minutes - other.minutes) < Tolerance &&
               Math.Abs(seconds - other.seconds) < Tolerance;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(
            Math.Round(years / Tolerance),
            Math.Round(months / Tolerance),
            Math.Round(days / Tolerance),
            Math.Round(hours / Tolerance),
            Math.Round(minutes / Tolerance),
            Math.Round(seconds / Tolerance)
        );
    }

    public override string ToString() =>
        $"Years: {years}\n" +
        $"Months: {months}\n" +
        $"Days: {days}\n" +
        $"Hours: {hours}\n" +
        $"Minutes: {minutes}\n" +
        $"Seconds: {seconds}";

    /// <summary>
    /// Each carry reads the field just updated, so overflow cascades in one pass; negative fields
    /// carry negatively, e.g. -130 s adds -2 to minutes.
    /// </summary>
    private void CalculateOverflow()
    {
        minutes += CalculateFieldOverflow(seconds, MaxValueSecondMinute);
        hours += CalculateFieldOverflow(minutes, MaxValueSecondMinute);
        days += CalculateFieldOverflow(hours, MaxValueHour);
        if (yearToMonthAdded)
        {
            months += CalculateFieldOverflow(days, MaxValueDay);
            years += CalculateFieldOverflow(months, MaxValueMonth);
        }
    }

    private void UpdateWithRemainders()
    {
        // Double % keeps the dividend's sign, so -130 s becomes -10 s.
        seconds %= MaxValueSecondMinute;
        minutes %= MaxValueSecondMinute;
        hours %= MaxValueHour;
        if (yearToMonthAdded)
        {
            days %= MaxValueDay;
            months %= MaxValueMonth;
        }
    }

    private void FixNegativeValues()
    {
        double[] fixedIntervalFields = GetFixedIntervalFields();

        UpdatePropertiesUsingFieldsArray(fixedIntervalFields);
    }

    /// <summary>
    /// Walks nonzero fields left to right, comparing each with the next nonzero one; where signs
    /// differ, one unit is borrowed through every field between them. The walk stops once no
    /// nonzero field follows.
    /// </summary>
    private double[] GetFixedIntervalFields()
    {
        var fields = new double[]{ years, months, days, hours, minutes, seconds };
        var index = 0;
        while (index < fields.Length)
        {
            var currentValue = fields[index];
            if(currentValue == 0)
            {
                index++;
                continue;
            }
            var indexOfNextNonZeroValue = GetIndexOfNextNonZeroValue(index, fields);
            if (indexOfNextNonZeroValue == -1)
            {
                break;
            }

            var currentValueSign = Math.Sign(currentValue);
            var nextCurrentValueSign = Math.Sign(fields[indexOfNextNonZeroValue]);
            if (currentValueSign != nextCurrentValueSign)
            {
                FixNegativesInRange(index, indexOfNextNonZeroValue, ref fields);
            }

            index = indexOfNextNonZeroValue;
        }
        return fields;
    }

    private int GetIndexOfNextNonZeroValue(int currentIndex, double[] fields)
    {
        for (int j = currentIndex + 1; j < fields.Length; j++)
        {
            if (Math.Sign(fields[j]) != 0)
            {
                return j;
            }
        }
        return -1;
    }

    private void FixNegativesInRange(int startIndex, int endIndex, ref double[] fields)
    {
        for (int k = startIndex; k < endIndex; k++)
        {
            CalculateFieldDifference(ref fields[k], ref fields[k + 1], MaxValuesOrdered[k]);
        }
    }

    /// <summary>
    /// Moves one unit of the current field into the next: 1 hour and -10 minutes give 0 hours and
    /// 60 - 10 = 50 minutes; 1 day, 0 hours, -10 minutes borrows through hours to 0 d 23 h 50 min.
    /// </summary>
    private void CalculateFieldDifference(ref double currentField, ref double nextField, int nextFieldMaxValue)
    {
        var sign = Math.Sign(currentField);
        currentField -= sign;
        var nextFieldValue = nextFieldMaxValue * sign;
        nextField = nextField == 0 ? nextFieldValue : nextFieldValue + nextField;
    }

    /// <summary>
    /// Counts whole multiples of the maximum in the magnitude and gives them the field's sign, e.g.
    /// 130 with 60 gives 2 and -130 gives -2.
    /// </summary>
    private double CalculateFieldOverflow(double fieldValue, int maxAllowedValue)
    {
        var overflowValue = Math.Floor(Math.Abs(fieldValue) / maxAllowedValue);
        return fieldValue < 0 ? -1 * overflowValue : overflowValue;
    }

    private void UpdatePropertiesUsingFieldsArray(double[] newValues)
    {
        years = newValues[0];
        months = newValues[1];
        days = newValues[2];
        hours = newValues[3];
        minutes = newValues[4];
        seconds = newValues[5];
    }
}
