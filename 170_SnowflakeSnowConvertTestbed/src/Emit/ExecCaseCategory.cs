/*
 * Groups exec cases as typical, boundary or not-found.
 */
namespace Snowflake.SnowConvert.Testbed.Emit;

public enum ExecCaseCategory
{
    Typical = 0,
    Boundary = 1,
    NotFound = 2,
}
