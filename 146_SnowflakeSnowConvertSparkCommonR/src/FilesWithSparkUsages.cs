/*
 * Groups Spark usage statistics for Python files, Scala files, notebooks and a total. Each group
 * is either built empty or supplied by the caller.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class FilesWithSparkUsages : IFilesWithSparkUsages
{
    /// <summary>
    /// Each group gets a new stats object whose properties are all null until replaced.
    /// </summary>
    public FilesWithSparkUsages() {
        Python = new FilesWithSparkUsagesStats();
        Scala = new FilesWithSparkUsagesStats();
        Notebook = new FilesWithSparkUsagesStats();
        Total = new FilesWithSparkUsagesStats();
    }
    /// <summary>
    /// Arguments are stored without null checks, so a null group passes straight through to
    /// readers.
    /// </summary>
    public FilesWithSparkUsages(IFilesWithSparkUsagesStats python, IFilesWithSparkUsagesStats scala, IFilesWithSparkUsagesStats notebook, IFilesWithSparkUsagesStats total)
    {
        Python = python;
        Scala = scala;
        Notebook = notebook;
        Total = total;
    }
    public IFilesWithSparkUsagesStats Python { get; set; }
    public IFilesWithSparkUsagesStats Scala { get; set; }
    public IFilesWithSparkUsagesStats Notebook { get; set; }
    public IFilesWithSparkUsagesStats Total { get; set; }
}
