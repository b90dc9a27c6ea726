/*
 * Members count from 0 in declaration order: Name is 0 and ExecutionId is last, at 12.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.CheckpointsInventory;

public enum CheckpointsInventoryColumnIndexes
{
    Name,
    FileId,
    CellId,
    Line,
    Column,
    Type,
    DataFrameName,
    Location,
    Enabled,
    Mode,
    Sample,
    EntryPoint,
    ExecutionId
}
