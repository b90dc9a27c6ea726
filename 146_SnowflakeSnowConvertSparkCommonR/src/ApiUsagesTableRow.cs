/*
 * Immutable row of preformatted strings for the Spark API usage table. Each category holds
 * supported and unsupported usage counts for Python and Scala, plus overall, Python and Scala
 * readiness scores. Every value is stored exactly as passed, with no '-' substitution.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

[ExcludeFromCodeCoverage]
public class ApiUsagesTableRow(string category, string pythonSupportedUsages, string pythonUnsupportedUsages,
                               string scalaSupportedUsages, string scalaUnsupportedUsages, string readinessScore, string pythonReadinessScore, string scalaReadinessScore)
{
    public string Category { get; } = category;
    public string PythonSupportedUsages { get; } = pythonSupportedUsages;
    public string PythonUnsupportedUsages { get; } = pythonUnsupportedUsages;
    public string ScalaSupportedUsages { get; } = scalaSupportedUsages;
    public string ScalaUnsupportedUsages { get; } = scalaUnsupportedUsages;
    /// <summary>
    /// The overall readiness score is its own argument; nothing here derives it from the Python and
    /// Scala columns.
    /// </summary>
    public string ReadinessScore { get; } = readinessScore;
    public string PythonReadinessScore { get; } = pythonReadinessScore;
    public string ScalaReadinessScore { get; } = scalaReadinessScore;
}
