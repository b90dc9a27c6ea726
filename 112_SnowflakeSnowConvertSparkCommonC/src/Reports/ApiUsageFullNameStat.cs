/*
 * One report row for an API type. It holds supported and unsupported usage counts per language
 * plus a readiness score, all as strings. The only constructor takes all six values in the same
 * order as the properties are declared, and the setters still allow later changes.
 */
using CsvHelper.Configuration.Attributes;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

public sealed class ApiUsageFullNameStat
{
    public ApiUsageFullNameStat(
        string type,
        string pythonSupportedUsages,
        string pythonUnSupportedUsages,
        string scalaSupportedUsages,
        string scalaUnSupportedUsages,
        string readinessScore)
    {
        Type = type;
        PythonSupportedUsages = pythonSupportedUsages;
        PythonUnSupportedUsages = pythonUnSupportedUsages;
        ScalaSupportedUsages = scalaSupportedUsages;
        ScalaUnSupportedUsages = scalaUnSupportedUsages;
        ReadinessScore = readinessScore;
    }

    public string Type { get; set; }

    public string PythonSupportedUsages { get; set; }

    public string PythonUnSupportedUsages { get; set; }

    public string ScalaSupportedUsages { get; set; }

    public string ScalaUnSupportedUsages { get; set; }

    public string ReadinessScore { get; set; }
}
