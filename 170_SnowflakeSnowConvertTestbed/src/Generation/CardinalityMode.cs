/*
 * Cardinality requirement: at least some count, or exactly zero.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

internal enum CardinalityMode
{
    AtLeast = 0,
    Zero = 1,
}
