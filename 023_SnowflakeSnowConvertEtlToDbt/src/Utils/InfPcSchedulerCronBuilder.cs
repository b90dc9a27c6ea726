/*
 * Turns a PowerCenter scheduler's CUSTOM schedule into a five-field cron string, or explains why
 * it cannot. BuildCronExpression checks the schedule options, start options, start time, schedule
 * type and repeat element in turn. At the first missing or unsupported piece it returns a null
 * cron with a note, except that absent schedule options give two nulls. TryParseTime reads the
 * start time, and WEEKLY repeats pass to BuildWeeklyCron, which maps filter day names to cron day
 * numbers.
 */
using Snowflake.SnowConvert.InfPc.AST;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

internal static class InfPcSchedulerCronBuilder
{
    private const string ScheduleTypeCustom = "CUSTOM";
    private const string RepeatTypeDaily    = "DAILY";
    private const string RepeatTypeWeekly   = "WEEKLY";

    /// <summary>
    /// Keys match case-insensitively, so "monday" and "MONDAY" both give "1"; any name not listed
    /// is skipped by BuildWeeklyCron.
    /// </summary>
    private static readonly Dictionary<string, string> DayNameToCron =
        new(System.StringComparer.OrdinalIgnoreCase)
        {
            ["SUNDAY"]    = "0",
            ["MONDAY"]    = "1",
            ["TUESDAY"]   = "2",
            ["WEDNESDAY"] = "3",
            ["THURSDAY"]  = "4",
            ["FRIDAY"]    = "5",
            ["SATURDAY"]  = "6",
        };

    public static (string? Cron, string? EwiNote) BuildCronExpression(InfPcScheduler scheduler)
    {
        var info = scheduler.ScheduleInfo;

        if (!info.ScheduleOptions.HasValue)
        {
            return (null, null);
        }

        if (!info.StartOptions.HasValue)
        {
            return (null, "Scheduler has no STARTOPTIONS; cannot determine execution time.");
        }

        var startOptions = info.StartOptions.Value;
        if (!startOptions.StartTime.HasValue)
        {
            return (null, "Scheduler STARTOPTIONS has no STARTTIME; cannot determine execution time.");
        }

        string timeStr = startOptions.StartTime.Value.Value.AsString() ?? string.Empty;
        // A null start time value becomes an empty string here, so it gets the parse note rather
        // than an exception.
        if (string.IsNullOrWhiteSpace(timeStr) || !TryParseTime(timeStr, out int hour, out int minute))
        {
            return (null, $"Cannot parse STARTTIME '{timeStr}' as HH:MM.");
        }

        var scheduleOptions = info.ScheduleOptions.Value;
        var scheduleType = scheduleOptions.ScheduleType.Value.AsString();

        if (!string.Equals(scheduleType, ScheduleTypeCustom, System.StringComparison.OrdinalIgnoreCase))
        {
            return (null, $"Schedule type '{scheduleType}' is not supported for CRON translation.");
        }

        if (!scheduleOptions.Custom.HasValue)
        {
            return (null, "CUSTOM schedule has no CUSTOM element.");
        }

        var custom = scheduleOptions.Custom.Value;

        if (!custom.Repeat.HasValue)
        {
            return (null, "CUSTOM schedule has no REPEAT element; cannot determine recurrence pattern.");
        }

        var repeat    = custom.Repeat.Value;
        var repeatType = repeat.Type.HasValue ? repeat.Type.Value.Value.AsString() : null;

        if (string.IsNullOrWhiteSpace(repeatType))
        {
            return (null, "REPEAT element has no TYPE attribute.");
        }

        // Upper-casing lets the constant case labels match any input casing; cron puts minute
        // before hour, so a daily 08:30 start becomes "30 8 * * *".
        switch (repeatType.ToUpperInvariant())
        {
            case RepeatTypeDaily:
                return ($"{minute} {hour} * * *", null);

            case RepeatTypeWeekly:
                return BuildWeeklyCron(minute, hour, repeat);

            default:
                return (null, $"Repeat type '{repeatType}' is not supported for CRON translation.");
        }
    }

    private static (string? cron, string? reason) BuildWeeklyCron(int minute, int hour, InfPcRepeat repeat)
    {
        var days = new List<string>();
        foreach (var filter in repeat.Filters)
        {
            // Days are added in filter order and duplicates are kept, so MONDAY then FRIDAY gives
            // "1,5" and the cron "30 8 * * 1,5".
            if (filter.Day.HasValue && DayNameToCron.TryGetValue(filter.Day.Value.Value.AsString() ?? string.Empty, out var cronDay))
            {
                days.Add(cronDay);
            }
        }

        if (days.Count == 0)
        {
            return (null, "WEEKLY schedule has no valid FILTER DAY entries.");
        }

        var cronDaysPart = string.Join(",", days);
        return ($"{minute} {hour} * * {cronDaysPart}", null);
    }

    private static bool TryParseTime(string timeStr, out int hour, out int minute)
    {
        hour   = 0;
        minute = 0;

        var parts = timeStr.Split(':');

        // Only the first two colon-separated parts are read, so "08:30:00" parses as hour 8 and
        // minute 30.
        if (parts.Length < 2)
        {
            return false;
        }

        // Both parts must be integers within range; "24:00" fails the hour check, so the caller
        // returns the parse note.
        return int.TryParse(parts[0], out hour)
            && int.TryParse(parts[1], out minute)
            && hour is >= 0 and <= 23
            && minute is >= 0 and <= 59;
    }
}
