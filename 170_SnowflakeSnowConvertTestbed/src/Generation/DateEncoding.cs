/*
 * How a date is encoded: as a date value or as a yyyymmdd integer.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

internal enum DateEncoding
{
    Date = 0,
    YyyyMmddInt = 1,
}
