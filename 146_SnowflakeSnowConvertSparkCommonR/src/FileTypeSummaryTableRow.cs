/*
 * Per-file-type row exposing type name, lines of code, file count and file percentage as the
 * strings given.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class FileTypeSummaryTableRow(string fileType, string linesOfCode, string commentLines,
    string blankLines, string fileTypeCount, string filesPercentage)
{
    public string FileType { get; } = fileType;
    public string LinesOfCode { get; } = linesOfCode;
    public string FileTypeCount { get; } = fileTypeCount;
    public string FilesPercentage { get; } = filesPercentage;
}
