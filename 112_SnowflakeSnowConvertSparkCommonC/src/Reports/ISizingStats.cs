/*
 * Holds integer counts of cells overall, and of cells and lines of code for Python, Scala and SQL.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

public interface ISizingStats
{
    int CellsCount { get; set; }
    int PythonCellsCount { get; set; }
    int PythonLOCCount { get; set; }
    int ScalaCellsCount { get; set; }
    int ScalaLOCCount { get; set; }
    int SqlCellsCount { get; set; }
    int SqlLOCCount { get; set; }
}
