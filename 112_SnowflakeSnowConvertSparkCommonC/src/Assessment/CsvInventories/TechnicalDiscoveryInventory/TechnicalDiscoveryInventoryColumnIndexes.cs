/*
 * Values are set explicitly, 0 to 3, so reordering lines keeps them.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.TechnicalDiscoveryInventory;

public enum TechnicalDiscoveryInventoryColumnIndexes
{
    ExecutionId = 0,
    SessionId = 1,
    Question = 2,
    Answer = 3,
}
