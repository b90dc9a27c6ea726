using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ExecutionFlowInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories;

/// <summary>
/// Contains the csv writer for the python pre-collector inventories.
/// </summary>
public interface IPyPreCollectorInventoriesWriter : IDisposable
{
    /// <summary>
    /// Disposing the writer set is expected to release this CSV writer.
    /// </summary>
    public ICsvManagerWriter<ExecutionFlowInventoryRow> ExecutionFlowInventory { get; set; }
}
