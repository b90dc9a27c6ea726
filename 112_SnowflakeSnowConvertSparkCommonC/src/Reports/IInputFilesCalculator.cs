/*
 * Declares a calculator whose only member loads file inventory items.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
public interface IInputFilesCalculator
{
    void LoadData(IEnumerable<FileInventoryItem> data);
}
