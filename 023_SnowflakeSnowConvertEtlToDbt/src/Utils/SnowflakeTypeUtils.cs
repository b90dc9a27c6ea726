/*
 * Holds Snowflake type names as constants, plus case-insensitive sets that group type names into
 * string, date/time, numeric and day-truncatable families. The sets hold bare names only, so a
 * name such as VARCHAR(10) is not a member unless its length is stripped first.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Utils;

using System;
using System.Collections.Generic;

public static class SnowflakeTypeUtils
{
    public const string Varchar = "VARCHAR";
    public const string Number = "NUMBER";
    public const string Float = "FLOAT";
    public const string Boolean = "BOOLEAN";
    public const string Timestamp = "TIMESTAMP";
    public const string TimestampNtz = "TIMESTAMP_NTZ";

    /// <summary>
    /// Multi-word names such as CHAR VARYING match only with exactly one space between the words.
    /// </summary>
    public static readonly HashSet<string> StringTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "VARCHAR", "CHAR", "CHARACTER", "NCHAR",
        "STRING", "TEXT",
        "NVARCHAR", "NVARCHAR2", "CHAR VARYING", "NCHAR VARYING"
    };

    public static readonly HashSet<string> DateTimeTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "DATE", "DATETIME", "TIME", "TIMESTAMP", "TIMESTAMP_LTZ", "TIMESTAMP_NTZ", "TIMESTAMP_TZ"
    };

    /// <summary>
    /// Only NUMBER and FLOAT are members, so names such as INT or DECIMAL are not found here.
    /// </summary>
    public static readonly HashSet<string> NumericTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "NUMBER", "FLOAT"
    };

    /// <summary>
    /// Date and timestamp types that can be truncated to the day. <c>TIME</c> is excluded.
    /// </summary>
    public static readonly HashSet<string> DayTruncatableTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "DATE", "DATETIME", "TIMESTAMP", "TIMESTAMP_LTZ", "TIMESTAMP_NTZ", "TIMESTAMP_TZ"
    };
}
