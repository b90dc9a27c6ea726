/*
 * Owns the CSV writer for ExecutionFlowInventoryRow records. The constructor creates a
 * CsvManagerWriter on the given path, which opens or creates the file and writes the header row at
 * once. Dispose closes that writer. Because the property is settable, the writer can be swapped
 * after construction.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Assessment.CsvManager;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ExecutionFlowInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.CsvInventories;

public class PyPreCollectorInventoriesWriter : IPyPreCollectorInventoriesWriter
{
    public PyPreCollectorInventoriesWriter(string executionFlowInventoryOutputFilePath, ILogger logger = null)
    {
        ExecutionFlowInventory =
            new CsvManagerWriter<ExecutionFlowInventoryRow>(executionFlowInventoryOutputFilePath, logger: logger);
    }

    public ICsvManagerWriter<ExecutionFlowInventoryRow> ExecutionFlowInventory { get; set; }

    public void Dispose()
    {
        ExecutionFlowInventory.Dispose();
    }
}
