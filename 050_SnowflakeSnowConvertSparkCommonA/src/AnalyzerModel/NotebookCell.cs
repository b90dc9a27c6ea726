/*
 * Immutable record of one notebook cell: its line count, content and parsing error text, with the
 * element argument exposed as Technology.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;

public class NotebookCell(string element, string content, int lines, string parsingError)
{
    public int Lines { get; } = lines;
    public string Technology { get; } = element;
    public string Content { get; } = content;
    public string ParsingError { get; } = parsingError;
}
