/*
 * Owns the CSV writer for DataFramesInventoryRow records. The constructor creates a
 * CsvManagerWriter on the given path, which opens or creates the file and writes the header row
 * straight away. Dispose closes that writer. The property is settable, so the writer in use can be
 * replaced after construction.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Assessment.CsvManager;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.DataFramesInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.CsvInventories;

public class PyCollectorInventoriesWriter : IPyCollectorInventoriesWriter
{
    public PyCollectorInventoriesWriter(string dataFramesInventoryOutputFilePath, ILogger logger = null)
    {
        DataFramesInventory =
            new CsvManagerWriter<DataFramesInventoryRow>(dataFramesInventoryOutputFilePath, logger: logger);
    }

    public ICsvManagerWriter<DataFramesInventoryRow> DataFramesInventory { get; set; }

    public void Dispose()
    {
        DataFramesInventory.Dispose();
    }
}
