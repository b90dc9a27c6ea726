/*
 * Kinds of update-strategy replay: insert, update, both, delete, or control column.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

public enum UpdateStrategyReplayKind
{
    Insert,
    Update,
    InsertAndUpdate,
    Delete,
    ControlColumn
}
