/*
 * Shapes an exec call can take: procedure, scalar function or table function.
 */
namespace Snowflake.SnowConvert.Testbed.Emit;

public enum ExecCallShape
{
    Procedure = 0,
    ScalarFunction = 1,
    TableFunction = 2,
}
