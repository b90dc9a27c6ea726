/*
 * Declares a calculator that loads SQL element inventory items, with a maxLevelsToTake cap.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
public interface ISqlElementsCalculator
{
    void LoadData(IEnumerable<SqlElementsInventoryItem> data, int maxLevelsToTake);
}
