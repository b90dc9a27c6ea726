/*
 * Whether an exec argument carries a value, is null or is an output.
 */
namespace Snowflake.SnowConvert.Testbed.Emit;

public enum ExecArgKind
{
    Value = 0,
    Null = 1,
    Output = 2,
}
