/*
 * InnerJoin is the zero value, so an unset field reads InnerJoin.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models.Enums;

public enum JoinType
{
    InnerJoin,
    LeftJoin,
    RightJoin,
    FullJoin
}
