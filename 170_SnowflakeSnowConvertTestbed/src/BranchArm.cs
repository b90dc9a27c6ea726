/*
 * Names the two arms of a branch: satisfying (0) and negating (1).
 */
namespace Snowflake.SnowConvert.Testbed;

internal enum BranchArm
{
    Satisfying = 0,
    Negating = 1,
}
