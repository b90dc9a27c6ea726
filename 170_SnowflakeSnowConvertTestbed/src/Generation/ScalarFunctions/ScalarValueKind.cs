/*
 * Kinds a scalar value can hold, with Null as the zero default.
 */
namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

internal enum ScalarValueKind
{
    Null = 0,
    Text = 1,
    Number = 2,
    Date = 3,
    DateTime = 4,
    Truth = 5,
}
