/*
 * One row of the pandas API summary table as display strings: category, usage count and percentage
 * of files. ValuesAsCollection returns them in that column order as a new list.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class PandasApiUsageSummaryTableRow(
    string pandasApiCategory,
    string pandasApiUsages,
    string percentageOfAllPythonFiles)
{
    public string PandasApiCategory { get; } = pandasApiCategory;
    public string PandasApiUsages { get; } = pandasApiUsages;
    public string PercentageOfAllPythonFiles { get; } = percentageOfAllPythonFiles;

    public ICollection<string> ValuesAsCollection()
    {
        return new List<string>
        {
            PandasApiCategory,
            PandasApiUsages,
            PercentageOfAllPythonFiles
        };
    }
}
