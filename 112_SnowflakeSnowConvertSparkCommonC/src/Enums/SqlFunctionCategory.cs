/*
 * Built_In is 0, so an unset category reads as Built_In, not Unknown (3).
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

public enum SqlFunctionCategory
{
    Built_In,
    User_Defined,
    Not_Categorized,
    Unknown
}
