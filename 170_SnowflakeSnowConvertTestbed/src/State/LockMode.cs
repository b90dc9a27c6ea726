/*
 * Lock modes: exclusive or shared, with Exclusive as the zero default.
 */
namespace Snowflake.SnowConvert.Testbed.State;

internal enum LockMode
{
    Exclusive = 0,
    Shared = 1,
}
