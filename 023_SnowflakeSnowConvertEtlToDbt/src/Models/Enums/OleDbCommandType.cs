/*
 * Delete is the zero value, so an unset field reads Delete, not Unknown.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models.Enums;

public enum OleDbCommandType
{
    Delete,
    Update,
    Unknown,
    Execute
}
