/*
 * Three partition kinds; explicit values keep each number fixed even if the members are reordered.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Waves;

internal enum PartitionKind
{
    SimpleObject = 0,
    UserPrioritized = 1,
    Regular = 2,
}
