/*
 * Snowflake parameter kinds; Required is zero and so the default.
 */
namespace Miberia.Snow.Common;

public enum SnowflakeParameterKind
{
    Required = 0,
    Optional = 1,
    Output = 2,
}
