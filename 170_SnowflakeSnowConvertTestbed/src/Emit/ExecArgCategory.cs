/*
 * Categories of an exec argument: quoted, numeric or boolean.
 */
namespace Snowflake.SnowConvert.Testbed.Emit;

public enum ExecArgCategory
{
    Quoted = 0,
    Numeric = 1,
    Boolean = 2,
}
