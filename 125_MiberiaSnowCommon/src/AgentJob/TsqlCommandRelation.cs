/*
 * How a T-SQL command touches its target; Execute is zero, the default.
 */
namespace Miberia.Snow.Common.AgentJob;

public enum TsqlCommandRelation
{
    Execute = 0,
    Select = 1,
    Insert = 2,
    Update = 3,
    Delete = 4,
}
