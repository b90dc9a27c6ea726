/*
 * Five field value categories, numbered 0 to 4: text, date-time, integer, number and boolean.
 */
namespace Snowflake.SnowConvert.Testbed;

internal enum ClrFieldCategory
{
    Text = 0,
    DateTime = 1,
    Integer = 2,
    Number = 3,
    Boolean = 4,
}
