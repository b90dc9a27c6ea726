/*
 * Caller is 0 and ExecutionId 8, by declaration order; adding members before ExecutionId renumbers
 * it.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ExecutionFlowInventory;

public enum ExecutionFlowInventoryColumnIndexes
{
    Caller,
    CallerType,
    Invoked,
    InvokedType,
    FileId,
    CellId,
    Line,
    Column,
    ExecutionId,
}
