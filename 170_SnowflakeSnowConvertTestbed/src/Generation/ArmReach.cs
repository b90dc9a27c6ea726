/*
 * Two ways an arm is reached: through arguments or through data.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

internal enum ArmReach
{
    Arguments = 0,
    Data = 1,
}
