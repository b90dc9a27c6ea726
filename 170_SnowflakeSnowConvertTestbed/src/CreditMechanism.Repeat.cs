/*
 * Five credit mechanisms numbered from 1, so the default value 0 matches none of them.
 */
namespace Snowflake.SnowConvert.Testbed;

internal enum CreditMechanism
{
    LiteralInversion = 1,
    AntiJoinPair = 2,
    CardinalityGate = 3,
    ParameterPin = 4,
    PredicateFill = 5,
}
