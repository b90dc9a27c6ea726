/*
 * Defines how the two pandas report tables are produced, each returned as a list of row objects.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Reports
{
    public interface IPandasUsagesCalculator
    {
        List<FilesWithPandasUsagesTableRow> GenerateFilesWithPandasUsageTable();
        List<PandasApiUsageSummaryTableRow> GeneratePandasApiUsageSummaryTable();
    }
}
