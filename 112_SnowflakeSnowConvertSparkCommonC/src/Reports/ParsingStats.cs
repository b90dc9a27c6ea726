/*
 * Holds file counts and a parsing score for one run; all values are init-only and are not checked.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

public class ParsingStats
{
    public int ProcessedCodeFiles { get; init; }

    public int ProcessedNotebookFiles { get; init; }

    public int ProcessedCodeFilesWithParsingErrors { get; init; }

    public int ProcessedNotebookFilesWithParsingErrors { get; init; }

    public double ParsingScore { get; init; }
}
