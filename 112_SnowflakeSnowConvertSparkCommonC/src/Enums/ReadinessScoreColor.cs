/*
 * Green is 0, so an unset value reads as Green.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

public enum ReadinessScoreColor
{
    Green,
    Yellow,
    Red,
}
