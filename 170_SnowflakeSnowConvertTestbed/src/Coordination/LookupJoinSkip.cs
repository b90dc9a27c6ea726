/*
 * Reasons a lookup join is skipped: anti-join, unpaired columns, unresolved endpoint or self-join.
 */
namespace Snowflake.SnowConvert.Testbed.Coordination;

internal enum LookupJoinSkip
{
    AntiJoin = 0,
    UnpairedColumns = 1,
    UnresolvedEndpoint = 2,
    SelfJoin = 3,
}
