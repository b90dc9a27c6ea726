namespace Miberia.Snow.Common.AgentJob;

/// <summary>
/// Translates SQL Server Agent schedule definitions to Snowflake CRON expressions.
/// </summary>
public static class AgentJobCronExpressionBuilder
{
    // SQL Server Agent freq_type constants
    private const int FreqTypeOnce = 1;
    private const int FreqTypeDaily = 4;
    private const int FreqTypeWeekly = 8;
    private const int FreqTypeMonthly = 16;
    private const int FreqTypeMonthlyRelative = 32;
    private const int FreqTypeOnStartup = 64;
    private const int FreqTypeOnIdle = 128;

    /// <summary>
    /// Builds a Snowflake CRON expression from a schedule definition.
    /// Returns null if the schedule type has no CRON equivalent.
    /// </summary>
    /// <param name="schedule">Schedule definition from the SQL script</param>
    /// <returns>
    /// A tuple of (CronExpression, Warning).
    /// CronExpression is null if no CRON can be generated.
    /// Warning describes the translation decision or any information lost in translation.
    /// </returns>
    public static (string? cronExpression, string? warning) BuildCronExpression(AgentJobScheduleDefinition schedule)
    {
        // This returns before the loss warnings are added, so sub-day and recurrence settings go
        // unreported here.
        if (schedule.FrequencyType is null)
            return (null, "Agent Job schedule has no frequency type; no CRON expression generated.");

        // Seconds, active_end_time and the active date range play no part in the CRON. A missing
        // start time means 00:00.
        var (hour, min) = ParseTime(schedule.ActiveStartTime);

        (string? cron, string? warning) result = schedule.FrequencyType switch
        {
            FreqTypeOnce =>
                (null, "One-time SQL Server Agent schedules have no CRON equivalent in Snowflake Tasks."),
            FreqTypeDaily =>
                ($"{min} {hour} * * *", null),
            FreqTypeWeekly =>
                BuildWeeklyExpression(schedule.FrequencyInterval, hour, min),
            FreqTypeMonthly =>
                ($"{min} {hour} {schedule.FrequencyInterval ?? 1} * *", null),
            FreqTypeMonthlyRelative =>
                ($"{min} {hour} * * *",
                 "Monthly-relative schedules (e.g. first Monday of the month) have no direct CRON equivalent. " +
                 "Fallback: daily CRON generated. Add a WHEN clause or stored procedure logic to match the original schedule."),
            FreqTypeOnStartup =>
                (null, "SQL Server Agent 'on startup' schedules have no direct CRON equivalent in Snowflake Tasks."),
            FreqTypeOnIdle =>
                (null, "SQL Server Agent 'on idle' schedules have no direct CRON equivalent in Snowflake Tasks."),
            _ =>
                (null, $"Unsupported SQL Server Agent freq_type={schedule.FrequencyType}; no CRON expression generated."),
        };

        // Applied to every branch, including those that produced no CRON.
        return AppendLossWarnings(result, schedule);
    }

    private static (string? cronExpression, string? warning) AppendLossWarnings(
        (string? cronExpression, string? warning) result,
        AgentJobScheduleDefinition schedule)
    {
        var extras = new System.Collections.Generic.List<string>();
        // The branch's own warning comes first, and all warnings are joined with ' | '.
        if (result.warning != null) extras.Add(result.warning);

        // Values above 1 repeat within the day, but the CRON still fires only once at the start
        // time.
        if (schedule.FreqSubdayType is > 1)
            extras.Add($"Sub-day recurrence (freq_subday_type={schedule.FreqSubdayType}, interval={schedule.FreqSubdayInterval}) " +
                       "was not translated. The generated CRON fires once at the active start time. " +
                       "Consider using a shorter CRON interval (e.g. '*/15 8-17 * * *') manually.");

        // A factor of 0 or 1 means every occurrence and adds no warning.
        if (schedule.FreqRecurrenceFactor is > 1)
            extras.Add($"Recurrence factor ({schedule.FreqRecurrenceFactor}) was not translated. " +
                       "Snowflake CRON cannot express 'every N weeks/months'. " +
                       "The generated CRON fires every occurrence. " +
                       "Add a WHEN clause or stored procedure logic to skip off-cycle runs.");

        return extras.Count > 0
            ? (result.cronExpression, string.Join(" | ", extras))
            : result;
    }

    /// <summary>
    /// Parses a SQL Agent time integer (HHMMSS format) into hour and minute components.
    /// </summary>
    public static (int hour, int min) ParseTime(int? timeValue)
    {
        if (!timeValue.HasValue) return (0, 0);
        var t = timeValue.Value;
        // Example: 143015 gives hour 14, minute 30. Values are not range-checked and reach the
        // CRON as computed.
        var hour = t / 10000;
        var min = (t % 10000) / 100;
        return (hour, min);
    }

    private static (string? cronExpression, string? warning) BuildWeeklyExpression(int? bitmask, int hour, int min)
    {
        if (bitmask is null or 0)
            return ($"{min} {hour} * * *", null); // fallback to daily

        // SQL Server Agent bitmask: 1=Sun,2=Mon,4=Tue,8=Wed,16=Thu,32=Fri,64=Sat
        (int bit, int cronDay)[] dayMap =
        [
            (1, 0),   // Sunday = 0
            (2, 1),   // Monday = 1
            (4, 2),   // Tuesday = 2
            (8, 3),   // Wednesday = 3
            (16, 4),  // Thursday = 4
            (32, 5),  // Friday = 5
            (64, 6),  // Saturday = 6
        ];

        var cronDays = new System.Collections.Generic.List<int>();
        // Scanning dayMap in order yields ascending days, as CompressDaysToRange requires. Mask 62
        // gives 1..5 and then '1-5'; mask 65 gives '0,6'.
        foreach (var (bit, cronDay) in dayMap)
            if ((bitmask.Value & bit) != 0)
                cronDays.Add(cronDay);

        // Reached when only bits above 64 are set, e.g. 128. It then falls back to daily.
        if (cronDays.Count == 0)
            return ($"{min} {hour} * * *", null);

        var cronDaysStr = CompressDaysToRange(cronDays);
        return ($"{min} {hour} * * {cronDaysStr}", null);
    }

    /// <summary>
    /// Compresses a sorted list of day integers into a compact CRON day-of-week string,
    /// using range notation for consecutive days (e.g. [1,2,3,4,5] → "1-5").
    /// Non-consecutive groups are comma-joined: [1,2,3,5] → "1-3,5".
    /// </summary>
    public static string CompressDaysToRange(System.Collections.Generic.List<int> sortedDays)
    {
        // Input must be ascending and free of duplicates. A repeated value starts a new group, so
        // [1,1] gives "1,1".
        if (sortedDays.Count == 0) return "*";
        if (sortedDays.Count == 1) return sortedDays[0].ToString();

        var parts = new System.Collections.Generic.List<string>();
        var rangeStart = sortedDays[0];
        var rangeEnd = sortedDays[0];

        for (var i = 1; i < sortedDays.Count; i++)
        {
            if (sortedDays[i] == rangeEnd + 1)
            {
                rangeEnd = sortedDays[i];
            }
            else
            {
                parts.Add(rangeStart == rangeEnd ? rangeStart.ToString() : $"{rangeStart}-{rangeEnd}");
                rangeStart = sortedDays[i];
                rangeEnd = sortedDays[i];
            }
        }

        // Flush the last open group, which the loop never closes.
        parts.Add(rangeStart == rangeEnd ? rangeStart.ToString() : $"{rangeStart}-{rangeEnd}");
        return string.Join(",", parts);
    }
}
