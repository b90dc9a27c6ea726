/*
 * Declares a calculator that loads import-usage items and exposes third-party import stats through
 * a separate getter.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
public interface IThirdPartyImportUsagesCalculator
{
    void LoadData(IEnumerable<ImportUsagesInventoryItem> data);
    ThirdPartyImportsStats GetThirdPartyImportsInformation();
}
