/*
 * Supplies a run's start time, taken either from a caller-given stamp in the yyyyMMdd.HHmmss
 * pattern or from the local clock at the moment of the call.
 */
using System.Globalization;

namespace Snowflake.SnowConvert.SparkSnowCommon.Utils;

public static class DateTimeUtils
{
    private const string ShortDateTimeFormat = "yyyyMMdd.HHmmss";
    private static DateTime CurrentTime => DateTime.Now;

    public static string GetStartTimeShortFormat(string? startTimestamp)
    {
        // Only null falls back to the clock, so an empty or malformed stamp is returned unchanged,
        // unlike in GetStartTime.
        return startTimestamp ?? CurrentTime.ToString(ShortDateTimeFormat);
    }

    public static DateTime GetStartTime(string? startTimestamp)
    {
        if (string.IsNullOrEmpty(startTimestamp))
        {
            return CurrentTime;
        }

        if (!DateTime.TryParseExact(startTimestamp, ShortDateTimeFormat, null, DateTimeStyles.None, out var parsedStartTime))
        {
            return CurrentTime;
        }

        return parsedStartTime;
    }
}
