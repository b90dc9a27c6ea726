/*
 * Three priority tiers numbered zero to two, fixed by explicit values.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Waves;

internal enum PriorityTier
{
    UserPrioritized = 0,
    Regular = 1,
    Etl = 2,
}
