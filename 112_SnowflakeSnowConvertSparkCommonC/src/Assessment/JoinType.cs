/*
 * Inner is 0, so an unset JoinType reads as Inner.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public enum JoinType
{
    Inner,
    Outer,
    Left,
    Right,
    Cross,
    Anti,
    Semi
}
