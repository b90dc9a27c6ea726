/*
 * Immutable row of four display strings for one pandas API: name, usage count, file count and
 * share of Python files.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class PandasApiUsagesTableRow(
    string name,
    string usages,
    string countFile,
    string percentageAllPythonFiles)
{
    public string Name { get; } = name;
    public string Usages { get; } = usages;
    public string CountFile { get; } = countFile;
    public string PercentageAllPythonFiles { get; } = percentageAllPythonFiles;
}
