/*
 * None is the zero value, so an unset field reads None.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models.Columns;

public enum SetVariableKind
{
    None,
    SetMax,
    SetMin,
    SetVariable,
    SetCount
}
