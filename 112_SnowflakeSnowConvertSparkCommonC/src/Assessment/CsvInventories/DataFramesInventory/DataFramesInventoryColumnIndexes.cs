/*
 * Values follow declaration order from FullName at 0 to ExecutionId at 10; inserting a member
 * shifts the rest.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.DataFramesInventory;

public enum DataFramesInventoryColumnIndexes
{
    FullName,
    Name,
    FileId,
    CellId,
    Line,
    Column,
    AssignmentNumber,
    RelevantFunction,
    RelatedDataFrames,
    EntryPoints,
    ExecutionId
}
