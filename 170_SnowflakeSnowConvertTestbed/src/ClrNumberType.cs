/*
 * Three .NET numeric types: double, single and decimal.
 */
namespace Snowflake.SnowConvert.Testbed;

internal enum ClrNumberType
{
    Double = 0,
    Single = 1,
    Decimal = 2,
}
