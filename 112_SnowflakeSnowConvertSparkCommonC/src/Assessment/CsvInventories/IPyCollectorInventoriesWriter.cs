using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.DataFramesInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories;

/// <summary>
/// Contains the csv writer for the python collector inventories.
/// </summary>
public interface IPyCollectorInventoriesWriter : IDisposable
{
    /// <summary>
    /// Disposing the writer set is expected to release this CSV writer.
    /// </summary>
    public ICsvManagerWriter<DataFramesInventoryRow> DataFramesInventory { get; set; }
}
