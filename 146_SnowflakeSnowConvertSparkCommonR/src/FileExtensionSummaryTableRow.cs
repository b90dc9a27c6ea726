/*
 * Immutable per-extension row with code, comment and blank line counts, file count and file
 * percentage, all stored as the strings passed in.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class FileExtensionSummaryTableRow(string name, string linesOfCode, string commentLines,
    string blankLines, string fileTypeCount, string filesPercentage)
{
    public string Name { get; } = name;
    public string LinesOfCode { get; } = linesOfCode;
    public string CommentLines { get; } = commentLines;
    public string BlankLines { get; } = blankLines;
    public string FileTypeCount { get; } = fileTypeCount;
    public string FilesPercentage { get; } = filesPercentage;
}
