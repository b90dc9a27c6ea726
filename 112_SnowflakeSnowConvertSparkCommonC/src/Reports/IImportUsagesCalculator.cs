/*
 * Declares a calculator that loads import-usage inventory items, with the number of levels capped
 * by maxLevelsToTake.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
public interface IImportUsagesCalculator
{
    void LoadData(IEnumerable<ImportUsagesInventoryItem> data, int maxLevelsToTake);
}
