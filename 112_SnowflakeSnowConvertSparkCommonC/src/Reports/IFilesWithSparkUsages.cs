/*
 * Groups file-usage statistics into one IFilesWithSparkUsagesStats each for Python, Scala and
 * Notebook files, plus a Total bucket.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

public interface IFilesWithSparkUsages
{
    public IFilesWithSparkUsagesStats Python { get;  set; }
    public IFilesWithSparkUsagesStats Scala { get; set; }
    public IFilesWithSparkUsagesStats Notebook { get;  set; }
    public IFilesWithSparkUsagesStats Total { get; set; }
}
