/*
 * Mutable per-notebook counters of total cells and of cells and lines for Python, Scala and SQL;
 * FileInformation sums the three line counts.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
public class SizingStats : ISizingStats
{
    public int CellsCount { get; set; }

    public int PythonCellsCount { get; set; }
    public int PythonLOCCount { get; set; }

    public int ScalaCellsCount { get; set; }
    public int ScalaLOCCount { get; set; }

    public int SqlCellsCount { get; set; }
    public int SqlLOCCount { get; set; }
}
