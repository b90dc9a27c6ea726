namespace Snowflake.SnowConvert.SparkCommon.Utils;

/// <summary>
/// Pairs an error message with its line, e.g. line 3 and "bad token" give "Error at line 3: bad
/// token".
/// </summary>
public class StatusErrorInfo
{
    public StatusErrorInfo(int lineNumber, string errorMessage)
    {
        Line = lineNumber;
        Message = errorMessage;
    }
    public int Line { get; }
    public string Message { get; }
    public string ErrorMessage => $"Error at line {Line}: {Message}";
}
