/*
 * Holds one row of the files-with-pandas table as four preformatted strings: the file type, the
 * count with pandas, the total count and the percentage.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class FilesWithPandasUsagesTableRow(
    string fileType,
    string filesWithPandas,
    string allFiles,
    string percentageOfAllFilesWithPandas)
{
    public string FileType { get; } = fileType;
    public string FilesWithPandas { get; } = filesWithPandas;
    public string AllFiles { get; } = allFiles;
    public string PercentageOfAllFilesWithPandas { get; } = percentageOfAllFilesWithPandas;

    /// <summary>
    /// Returns the four cells in column order, as a new list on each call.
    /// </summary>
    public ICollection<string> ValuesAsCollection()
    {
        return new List<string>
        {
            FileType,
            FilesWithPandas,
            AllFiles,
            PercentageOfAllFilesWithPandas
        };
    }
}
