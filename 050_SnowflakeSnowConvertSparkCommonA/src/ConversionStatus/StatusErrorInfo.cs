/*
 * Holds one validation error as a line number and message, which ErrorMessage formats for logging.
 */
namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
public class StatusErrorInfo(int lineNumber, string errorMessage)
{
    public int Line { get; } = lineNumber;
    public string Message { get; } = errorMessage;

    public string ErrorMessage => $"Error at line {Line}: {Message}";
}
